using UnityEngine;

using FenneVo;

public abstract class AI_Original : MonoBehaviour
{
	protected MonsterMovement Movement;
	public Transform CameraPos;
	public Uni2DSprite[] uni2DSprite = new Uni2DSprite[] { };

	public virtual void Awake()
	{
		Movement = GetComponent<MonsterMovement>();
		Movement.fncSetColor = SetColor;
		// Init is run by MonsterMovement through this callback, not by Unity.
		Movement.InitCallBack = Init;
	}

	/// <summary>
	/// Init this instance.
	/// 보스 몬스터의 초기 상황에 대한 설정 부분
	/// </summary>
	protected virtual void Init()
	{
		// Each sibling step adds 100 to the sorting order. Sibling 2 adds 200, keeping bosses
		// apart as long as each uses fewer than 100 orders.
		int SortOrder = transform.GetSiblingIndex();

		// 그릴 순서 설정 
		for (int i = 0;i < Movement.spRender.Length;++i)
		{
			SpriteRenderer Render = Movement.spRender[i];
			Render.sortingOrder += SortOrder * 100;
		}

		// 그릴 순서 설정?
		for (int i = 0;i < uni2DSprite.Length;++i)
		{
			uni2DSprite[i].SortingOrder += SortOrder * 100;
		}
	}

	public virtual int[] GetMotionTable()
	{
		return Movement.GetMotionTable();
	}

	public virtual bool SelectAttack(bool ExcuteNow)
	{
		return Movement.SelectAttack(ExcuteNow);
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	public virtual void OnDestroy()
	{
		Movement = null;
		uni2DSprite = null;
	}

	public void SetColor(ref Color color)
    {
		Movement.SetColor(ref color);
		// 이펙트 보정
		for (int i = 0; i < uni2DSprite.Length; ++i)
		{
			// Uni2D sprites are not handled by Movement.SetColor, so they are tinted here.
			uni2DSprite[i].VertexColor = color;
		}
    }
}
