/*
 * Shows a monster's icon, level text and rating stars in a bottom slot, and plays two scale
 * animations on it: a horizontal flip and an endless pulse. Awake caches the Image on this object
 * and the first Text and SUB_RatingStar among its children, which SetIcon and AppendString then
 * rely on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using FenneVo;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// 하단 몬스터 숫자 및 레벨 정보, 퀄리티 등급 표시
/// </summary>
public class SUB_MonsterBottom : MonoBehaviour 
{
	SUB_RatingStar sub_RatingStar = null;
	Image BottomMonsterIcon = null;
	Text BottomMonsterLevel = null;
	[HideInInspector]
	public Transform MyTransform = null;

	void Awake()
	{
		MyTransform = transform;
		BottomMonsterIcon = GetComponent<Image>();
		BottomMonsterLevel = GetComponentInChildren<Text>();
		sub_RatingStar = GetComponentInChildren<SUB_RatingStar>();
	}

	public void SetIcon(Sprite _Icon, int nLevel, E_Rating eRating, bool bMonsterPiece = false)
	{
		if (BottomMonsterIcon == null)
			return;

		// nLevel -1 hides the level text and shows stars only for a monster piece. Any other level
		// shows the icon, "lv." plus the level, and the stars.
		if (nLevel == -1)
		{
			BottomMonsterIcon.sprite = _Icon;
			BottomMonsterLevel.enabled = false;
			if (bMonsterPiece)
			{
				sub_RatingStar.gameObject.SetActive(true);
				sub_RatingStar.SetRatingStar(eRating);
			}
			else
			{
				sub_RatingStar.gameObject.SetActive(false);
			}
		}
		else
		{
			BottomMonsterIcon.enabled = true;
			BottomMonsterLevel.enabled = true;

			sub_RatingStar.gameObject.SetActive(true);
			BottomMonsterIcon.sprite = _Icon;
			BottomMonsterLevel.text = "lv." + nLevel;
			sub_RatingStar.SetRatingStar(eRating);
		}
	}

	/// <summary>
	/// 하단 몬스터의 레벨 정보 뒤에 추가 문구를 넣습니다.
	/// </summary>
	/// <param name="AddString">추가 문구</param>
	public void AppendString(string AddString)
	{
		// Puts the extra text on a new line after the current label, so repeated calls stack
		// lines.
		StringBuilder stBuilder = new StringBuilder();
		stBuilder.AppendFormat("{0}\r\n{1}", BottomMonsterLevel.text, AddString);
		BottomMonsterLevel.text = stBuilder.ToString();
	}

	public void ChangeAnimation()
	{
		StopCoroutine("ChangeAnimationRoutine");
		StartCoroutine("ChangeAnimationRoutine");
	}

	IEnumerator ChangeAnimationRoutine()
	{
		float scale = 1f;
		// Squeezes the x scale from 1 to 0 at 5 per second, about 0.2 s. It then mirrors the small
		// overshoot, so -0.03 becomes 0.03, and grows back to 1 before snapping to exactly one.
		while (scale > 0f)
		{
			yield return null;
			scale -= Time.deltaTime * 5f;
			MyTransform.localScale = new Vector2(scale, 1);
		}
		scale = -scale;
		while (scale < 1f)
		{
			yield return null;
			scale += Time.deltaTime * 5f;
			MyTransform.localScale = new Vector2(scale, 1);
		}
		MyTransform.localScale = Vector2.one;
	}

	public void StartBoubleAnimation()
	{
		StopBoubleAnimation();
		StartCoroutine("BoubleAnimation");
	}

	public void StopBoubleAnimation()
	{
		StopCoroutine("BoubleAnimation");
		transform.localScale = Vector2.one;
	}

	IEnumerator BoubleAnimation()
	{
		Transform myTransform = transform;
		float scale = 1f;
		float speed = 0.6f;
		// Pulses uniformly between 1 and 1.1 at 0.6 per second, reversing at each bound, until
		// StopBoubleAnimation stops it and resets the scale.
		while (true)
		{
			scale += speed * Time.deltaTime;
			if (scale > 1.1f)
			{
				speed = -speed;
				scale = 1.1f;
			}
			else if (scale < 1f)
			{
				speed = -speed;
				scale = 1f;
			}
			myTransform.localScale = new Vector2(scale, scale);
			yield return null;
		}
	}

	public void OnDestroy()
	{
		sub_RatingStar = null;
		if (BottomMonsterIcon != null)
		{
			BottomMonsterIcon.sprite = null;
			BottomMonsterIcon = null;
		}
		if (BottomMonsterLevel != null)
		{
			BottomMonsterLevel.font = null;
			BottomMonsterLevel = null;
		}
	}
}
