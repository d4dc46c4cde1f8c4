/*
 * Positions a child part of a skill each time it is enabled. Deactivation and animation attack
 * events are reported through delegates the owner assigns.
 */
using System;
using UnityEngine;
using System.Collections;

public class Skill_Child_Movement : Skill_Root
{
	public Vector2	RandomPos;
	public Vector2  StandPos;

	public Action DeActiveCall;
	public Action<Transform> NoticeTargetAttackCall;

	public bool LinkSubject;

	protected override void Awake()
	{ 
		MyTransform		= transform;
		MyGameObject	= gameObject;
		MyAnimator		= GetComponent<Animator>();
		// The editor local position is captured once as the base for every later enable.
		localPos 		= MyTransform.localPosition;
	}

	void OnEnable()
	{
		if( RandomPos != Vector2.zero)
		{
			// StandPos is only added in the random branch. Each axis gets base plus StandPos plus
			// a value within ±RandomPos.
			float fX = UnityEngine.Random.Range(-RandomPos.x, RandomPos.x) + StandPos.x + localPos.x;
			float fY = UnityEngine.Random.Range(-RandomPos.y, RandomPos.y) + StandPos.y + localPos.y;

			MyTransform.localPosition = new Vector2(fX, fY);
		}
		else
		{
			MyTransform.localPosition = localPos;
		}

		// The world start point is recorded after placement and before CommonInit.
		InitPos = MyTransform.position;

		CommonInit();
	}

	public void SetEffectMgr(ref EffectManager _EffectMgr)
	{
		EffectMgr = _EffectMgr;

		for (int i = 0; i < customEffect.Length; i++)
        {
			// Custom effect ids are shifted by 100000 before stocking.
			EffectMgr.StockEffect(customEffect[i] + 100000);
        }
	}
		
	public void Flip(bool _bInvert)
	{
		if(bInvert != _bInvert)
		{
			 bInvert = _bInvert;
			 fDrop_Angle =  -fDrop_Angle;
		}
	}

	IEnumerator CalculateFollow()
	{
		while (true)
		{
			MyTransform.position = Subject.position;
			yield return new WaitForEndOfFrame();
		}
	}

	public override void CallDeActive()
	{
		DeActive();
	}

	public void DeActive()
	{
		// DeActiveCall must be assigned, or invoking it throws before the object is disabled.
		DeActiveCall();
		gameObject.SetActive(false);
	}

	//Frame Event
	void NoticeTargetAttack()
	{
		NoticeTargetAttackCall(Target);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();

		DeActiveCall = null;
		NoticeTargetAttackCall = null;
	}
}
