/*
 * Raises a selected monster card's rating by consuming a second card taken from
 * Pop_MonsterSelect.selection. While the page is active, SelectCard is subscribed to the caller's
 * selection event. Every change goes through Replace, which redraws the star rows, the soul cost,
 * the button state and the two monster models. The upgrade button sends a request, and on success
 * the handler charges soul, copies the server's card into the selected one, drops the consumed
 * card and starts the animator. EndAnimation redraws, resorts and turns events back on.
 */
using com.zalronix.p2;
using FenneVo;
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class UI_MonsterCombinationPage : CWindowSound
{
	public GameObject[] CombiBaseObject = new GameObject[2];

	public Transform combinPos;

	public Button CombiBtn;

	public Text CombiSoulText;

	public Transform LeftMonsterPos;

	public Transform RightMonsterPos;

	private Transform trfLeftMonster;

	private Transform trfRightMonster;

	public SUB_RatingStar BeforeRating;

	public SUB_RatingStar AfterRating;

	public SUB_RatingStar ratingSubject1;

	public SUB_RatingStar ratingSubject2;

	public Image ImgEvent_SoulHalf;

	public Action OnSort;

	private IngameCardData selectCard;

	private PopupMgr cPopupMgr;

	private Animator myAnimator;

	private bool bActive;

	private void Awake()
	{
		cPopupMgr = PopupMgr.Instance;
		myAnimator = GetComponent<Animator>();
	}

	public void SetActive(bool bActive, ref Action<IngameCardData> OnSelect)
	{
		if (this.bActive != bActive)
		{
			this.bActive = bActive;
			base.gameObject.SetActive(bActive);
			if (bActive)
			{
				// Delegate.Remove matches a new delegate for the same method and instance, so
				// hiding removes the handler added here.
				OnSelect = (Action<IngameCardData>)Delegate.Combine(OnSelect, new Action<IngameCardData>(SelectCard));
				BeforeRating.SetRatingStar(E_Rating.None);
				AfterRating.SetRatingStar(E_Rating.None);
				ratingSubject1.SetRatingStar(E_Rating.None);
				ratingSubject2.SetRatingStar(E_Rating.None);
				// The same event check halves the soul cost in Replace and in the upgrade handler.
				if (GlobalController.Instance.IsEvent(5, 2))
				{
					ImgEvent_SoulHalf.enabled = true;
				}
				else
				{
					ImgEvent_SoulHalf.enabled = false;
				}
			}
			else
			{
				OnSelect = (Action<IngameCardData>)Delegate.Remove(OnSelect, new Action<IngameCardData>(SelectCard));
				selectCard = null;
				ImgEvent_SoulHalf.enabled = false;
				if (trfLeftMonster != null)
				{
					UnityEngine.Object.Destroy(trfLeftMonster.gameObject);
				}
				if (trfRightMonster != null)
				{
					UnityEngine.Object.Destroy(trfRightMonster.gameObject);
				}
			}
		}
	}

	public void SelectCard(IngameCardData selectCard)
	{
		this.selectCard = selectCard;
		Replace();
	}

	private void Replace()
	{
		if (selectCard != null)
		{
			BeforeRating.SetRatingStar(selectCard.eRating);
			ratingSubject1.SetRatingStar(selectCard.eRating);
			// An S card has no next rating, so the after row is blank; any other card shows the
			// rating one step up.
			if (selectCard.eRating == E_Rating.S)
			{
				AfterRating.SetRatingStar(E_Rating.None);
			}
			else
			{
				AfterRating.SetRatingStar((E_Rating)(selectCard.eRating + 1));
			}
			CombiBaseObject[0].SetActive(true);
			// The cost is the table value for the current rating, halved with integer division
			// during event (5, 2): a C card costs 30, or 15 during the event.
			CombiSoulText.text = (CombinationSoulCheck(selectCard.eRating) / (GlobalController.Instance.IsEvent(5, 2) ? 2 : 1)).ToString();
		}
		else
		{
			ratingSubject1.SetRatingStar(E_Rating.None);
			CombiBaseObject[0].SetActive(false);
		}
		if (Pop_MonsterSelect.selection.Count > 0)
		{
			ratingSubject1.SetRatingStar(selectCard.eRating);
			ratingSubject2.SetRatingStar(Pop_MonsterSelect.selection[0].eRating);
			CombiBaseObject[1].SetActive(true);
		}
		else
		{
			ratingSubject2.SetRatingStar(E_Rating.None);
			CombiBaseObject[1].SetActive(false);
			// Clearing the text here means the cost shows only while a second card is selected.
			CombiSoulText.text = string.Empty;
		}
		if (selectCard != null && Pop_MonsterSelect.selection.Count > 0)
		{
			CombiBtn.interactable = true;
		}
		else
		{
			CombiBtn.interactable = false;
		}
		MonsterSummons();
	}

	public void OnButtonUpCombi(int nBtn)
	{
		switch (nBtn)
		{
		case 0:
		{
			// Checks the same halved cost that Replace shows; with too little soul the soul-lack
			// warning appears and nothing is sent.
			if (CharacterStorage.CharacSoul < CombinationSoulCheck(selectCard.eRating) / (GlobalController.Instance.IsEvent(5, 2) ? 2 : 1))
			{
				Pop_CommonWarning pop_CommonWarning = cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true) as Pop_CommonWarning;
				pop_CommonWarning.Replace(E_Warning_Type.SOUL_LACK);
				break;
			}
			IngameCardData card = selectCard;
			IngameCardData ingameCardData = Pop_MonsterSelect.selection[0];
			// Each card is identified to the server by its LIndex1 and LIndex2 pair.
			long lindex = card.LIndex1;
			long lindex2 = card.LIndex2;
			long lindex3 = ingameCardData.LIndex1;
			long lindex4 = ingameCardData.LIndex2;
			NetworkScript.Instance.SendMonsterUpgrade(lindex, lindex2, lindex3, lindex4);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MONSTERCARD_UPGRADE_RESULT, delegate(OneMessage message)
			{
				// Only a success result changes local state, but every reply clears the handler
				// afterward by registering null.
				if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
				{
					AchievemenInfoManager.GetInstance().AddCount(2, 8, 1, true);
					AchievemenInfoManager.GetInstance().AddCount(8, 4, 1, true);
					cPopupMgr.EventEnable(false);
					CombiSoulText.text = string.Empty;
					// The cost is computed from the sent card's rating before Copy applies the
					// upgraded rating, so the old rating's price is what gets charged.
					CharacterStorage.AddSoul(-(CombinationSoulCheck(card.eRating) / (GlobalController.Instance.IsEvent(5, 2) ? 2 : 1)), false);
					// The selected card keeps its object but takes the server's upgraded data, and
					// its experience is reset.
					card.Copy(CardData.MixClientData(message.monsterCardUpgradeResult.card));
					card.ResetExp();
					// The consumed card is the one picked when the request was sent, whatever is
					// selected now.
					CharacterStorage.Current.MonsterCardData.Remove(ingameCardData);
					CharacterStorage.Current.SortCardData();
					Pop_MonsterSelect.selection.Clear();
					// The animator gets the upgraded rating as its Rating parameter before the
					// Action trigger fires.
					myAnimator.SetInteger("Rating", (int)card.eRating);
					myAnimator.SetTrigger("Action");
					ratingSubject2.SetRatingStar(E_Rating.None);
				}
				NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MONSTERCARD_UPGRADE_RESULT, null);
			});
			break;
		}
		case 1:
			if (selectCard != null)
			{
				// Upgrading needs a card below S at level 5 or higher; otherwise the combination
				// warning shows instead of the selection popup.
				if (selectCard.eRating == E_Rating.S || selectCard.byLevel < 5)
				{
					Pop_CommonWarning pop_CommonWarning2 = cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true) as Pop_CommonWarning;
					pop_CommonWarning2.Replace(E_Warning_Type.COMBI_FOUL);
				}
				else
				{
					cPopupMgr.ShowPopup(E_UI_Index.MONSTERSELECT_COM, true);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Clears both monster models and spawns the compose effect at the origin of combinPos, scaled
	/// 100 like the other spawned objects.
	/// </summary>
	private void CombineEffect()
	{
		DestroyMonster();
		Transform transform = UnityEngine.Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_monstercard_compose")).transform;
		transform.SetParent(combinPos);
		transform.localPosition = new Vector2(0f, 0f);
		transform.localScale = new Vector3(100f, 100f, 1f);
	}

	/// <summary>
	/// Unlike the hide path in SetActive, this also nulls both fields after destroying the models.
	/// </summary>
	private void DestroyMonster()
	{
		if (trfLeftMonster != null)
		{
			UnityEngine.Object.Destroy(trfLeftMonster.gameObject);
			trfLeftMonster = null;
		}
		if (trfRightMonster != null)
		{
			UnityEngine.Object.Destroy(trfRightMonster.gameObject);
			trfRightMonster = null;
		}
	}

	/// <summary>
	/// These rating setters read selectCard without a null check, so a card must be selected when
	/// they run.
	/// </summary>
	private void SetBeforRating()
	{
		BeforeRating.SetRatingStar(selectCard.eRating);
	}

	private void SetAfterRating()
	{
		if (selectCard.eRating == E_Rating.S)
		{
			AfterRating.SetRatingStar(E_Rating.None);
		}
		else
		{
			AfterRating.SetRatingStar((E_Rating)(selectCard.eRating + 1));
		}
	}

	private void SetSubjectRating()
	{
		ratingSubject1.SetRatingStar(selectCard.eRating);
	}

	/// <summary>
	/// Places the refresh effect at a fixed offset in this page and the star effect on the monster
	/// card popup's star image indexed by the card's current rating, then redraws, resorts and
	/// calls EventEnable(true), undoing the EventEnable(false) in the upgrade handler.
	/// </summary>
	private void EndAnimation()
	{
		Transform transform = UnityEngine.Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_monstercard_refresh")).transform;
		transform.SetParent(base.transform);
		transform.localPosition = new Vector2(-368f, 28f);
		transform.localScale = new Vector3(100f, 100f, 1f);
		transform = UnityEngine.Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_monstercard_star")).transform;
		transform.SetParent(cPopupMgr.ui_MonsterCard.RatingStarImage[(int)selectCard.eRating].transform);
		transform.localPosition = new Vector2(0f, 0f);
		transform.localScale = new Vector3(100f, 100f, 1f);
		Replace();
		OnSort.Call();
		cPopupMgr.EventEnable(true);
	}

	public void ReturnCalculate()
	{
		Replace();
	}

	/// <summary>
	/// Soul cost by current rating: D 10, C 30, B 50, A 100; any other rating, S included, costs 0.
	/// </summary>
	private int CombinationSoulCheck(E_Rating eRating)
	{
		int result = 0;
		switch (eRating)
		{
		case E_Rating.D:
			result = 10;
			break;
		case E_Rating.C:
			result = 30;
			break;
		case E_Rating.B:
			result = 50;
			break;
		case E_Rating.A:
			result = 100;
			break;
		}
		return result;
	}

	public void MonsterSummons()
	{
		// Each redraw replaces the left model: the old one is destroyed and a new one loads from
		// "PrefabMonster/Mon" plus the monster ID, so ID 12 loads PrefabMonster/Mon12.
		if (selectCard != null)
		{
			if (trfLeftMonster != null)
			{
				UnityEngine.Object.Destroy(trfLeftMonster.gameObject);
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendFormat("PrefabMonster/Mon{0}", selectCard.MonsterID);
			trfLeftMonster = UnityEngine.Object.Instantiate(AssetManager.Load<GameObject>(stringBuilder.ToString())).transform;
			trfLeftMonster.SetParent(LeftMonsterPos);
			trfLeftMonster.localScale = new Vector3(100f, 100f, 1f);
			trfLeftMonster.localPosition = Vector2.zero;
			// The Gravity component is destroyed on each spawned model after placement.
			Gravity component2 = trfLeftMonster.GetComponent<Gravity>();
			UnityEngine.Object.Destroy(component2);
		}
		else if (trfLeftMonster != null)
		{
			UnityEngine.Object.Destroy(trfLeftMonster.gameObject);
		}
		// The right model goes through the same steps for the first card in the selection.
		if (Pop_MonsterSelect.selection.Count > 0)
		{
			if (trfRightMonster != null)
			{
				UnityEngine.Object.Destroy(trfRightMonster.gameObject);
			}
			string text = string.Format("PrefabMonster/Mon{0}", Pop_MonsterSelect.selection[0].MonsterID);
			trfRightMonster = UnityEngine.Object.Instantiate(AssetManager.Load<GameObject>(text)).transform;
			trfRightMonster.SetParent(RightMonsterPos);
			trfRightMonster.localScale = new Vector3(100f, 100f, 1f);
			trfRightMonster.localPosition = Vector2.zero;
			Gravity component4 = trfRightMonster.GetComponent<Gravity>();
			UnityEngine.Object.Destroy(component4);
		}
		else if (trfRightMonster != null)
		{
			UnityEngine.Object.Destroy(trfRightMonster.gameObject);
		}
	}

	public void OnDestroy()
	{
		// Dispose runs first, then the references are cleared, including the soul text's font.
		Dispose();
		CombiBaseObject = null;
		cPopupMgr = null;
		myAnimator = null;
		BeforeRating = null;
		AfterRating = null;
		ratingSubject1 = null;
		ratingSubject2 = null;
		combinPos = null;
		CombiBtn = null;
		CombiSoulText.font = null;
		CombiSoulText = null;
		trfLeftMonster = null;
		LeftMonsterPos = null;
		trfRightMonster = null;
		RightMonsterPos = null;
	}
}
