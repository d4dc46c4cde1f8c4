/*
 * Drives a skill object that moves, hits targets and ends itself according to its inspector
 * settings. CommonInit resets the per-use state and, when MoveSpeed is non-zero, starts the
 * CalculateMove coroutine, which moves the object each frame and calls ActiveFinish once the
 * distance is passed. TriggerEnter2D counts down the penetration budget for each hit and, when it
 * runs out, acts on ePenetratAfter. OnTriggerEnter2D handles contact with layer 8 according to
 * eGroundCrash. bGroundCrash is shared by both hit paths, and MyTransform, MyAnimator and
 * MyGameObject must be non-null before these methods run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_Root : CObjectSound
{

	// --------------------------------------------------------------------------
	// ■ 전체 옵션 , 각 스킬별로 특정 옵션만 발원
	// --------------------------------------------------------------------------
	public enum E_ActiveFinish
	{
		DEACTIVE = 0,	// 그냥 바로 Deactive
		EXTINCTION,		// delete
		NONE,			// 앞에서 특별히 일을 처리 중... case가 알아서 처리함.
	}
	
	public enum E_PenetrateFinish
	{
		NONE	= 0,	// 그냥 닿으면 대상만 죽이고 날라감.
		DEACTIVE,		// 닿으면 바로 비활성화됨.
		EXTINCTION,		// 닿으면 소멸 애니메이션을 재생함.
		CRASH,			// 부딪친후 밑으로 떨어짐
		MOVE_AFTER_TARGETFOLLOW,	// 적에게 맞으면 정지후 사라질때 까지 대상을 따라가게 함.
		REMEMBER_TARGETS,	// 관통했던 모든 적을 기억해서 그 대상에게 만족하는 효과를 얻도로고 함.
		HITE_AFTER_MOTION,	//움직이지 않는다. 어셋 모션후 맞은것으로 적처리
	}

	public enum E_Ground_Crash
	{
		NONE = 0,		// 무시한다.
		DEACTIVE,		// 원래 있던 자리에서 사라진다.
		EXTINCTION,		// 원래 있던 자리에서 부셔진다.
		CRASH,			// 부딪친후 밑으로 떨어짐
		CUSTOM_EFFECT,	// 커스텀 이펙트를 사용한다.

	}


	[Tooltip("이동 속도")]
	public Vector2 MoveSpeed;

	[Tooltip("이동 거리")]
	public float MoveDistance;

	[Tooltip("회전 각도")]
	public float fDrop_Angle;

	[Tooltip("관통 횟수")]
	public int nPenetration;

	[Tooltip("동작 완료후 소멸 형태 (버프시간 완료 또는 이동 완료 후)")]
	public E_ActiveFinish eActiveFinishAfter;

	[Tooltip("관통후 수행 타입")]
	public E_PenetrateFinish ePenetratAfter;

	[Tooltip("바닥과 충돌했을때 수행 타입")]
	public E_Ground_Crash eGroundCrash;

	public int[] customEffect;

	// --------------------------------------------------------------------------
	// ■ 참조 변수
	// --------------------------------------------------------------------------
	[HideInInspector]
	public Transform Subject;		// 자신을 만들어낸 주체
	[HideInInspector]
	public Transform Target;		// 자신을 만들어낸 주체가 설정한 목표지
	public Collider2D Collider;		// 충돌체
	public Transform Checker;		// 타일 충돌시(CRASH) 적당히 스킬 충돌지문과 바닥의 차이를 보정해줌
	
	// --------------------------------------------------------------------------
	// ■ 내부 변수
	// --------------------------------------------------------------------------
	protected int nPenetrationCount;
	protected Vector2 localPos;
	protected Vector2 InitPos;
	public bool bInvert;
	public AnimationCurve curve = AnimationCurve.Linear(0, 1, 1, 1);
	protected bool bGroundCrash;
	private bool hitCheck;
	private bool moveOver;
	
	// --------------------------------------------------------------------------
	// ■ 보호 참조 변수
	// --------------------------------------------------------------------------
	protected EffectManager EffectMgr;
	protected Transform MyTransform;
	protected Animator MyAnimator;			
	[HideInInspector]
	public GameObject MyGameObject;

	protected List<Transform> hitObjects;

	protected float multiFloat;		//멀티히트되는 스킬일때 사용할 변수입니다.
	public System.Action TriggerCallBack;

	/// <summary>
	/// The target list exists only in REMEMBER_TARGETS mode; the code that clears it and the code
	/// that adds to it both check that mode first, because for other modes the list stays null.
	/// </summary>
	protected virtual void Awake()
	{
		// ★ 스킬이 끝날때 까지 기억해 두는 갯수는 최소한으로 유지해야 한다는 것을 명심할것.
		if(ePenetratAfter == E_PenetrateFinish.REMEMBER_TARGETS)
		{
			hitObjects = new List<Transform>();
		}
	}

	/// <summary>
	/// Runs at each activation so a reused object starts with a full penetration count, an enabled
	/// collider, no crash flag and an empty hit list.
	/// </summary>
	protected void CommonInit()
	{
		if(MyAnimator)
		{
			MyAnimator.speed = 1.0f;
		}

		//경사로 인한 회전각 세팅
		if(fDrop_Angle != 0)
		{
			SetRotate(fDrop_Angle);
		}

		nPenetrationCount = nPenetration;
		
		if(Collider) Collider.enabled = true;

		// The coroutine is started by its string name because the code stops it later with
		// StopCoroutine("CalculateMove"), which only matches coroutines started by name.
		if(MoveSpeed != Vector2.zero)
		{
			StartCoroutine("CalculateMove");
		}

		bGroundCrash = false;
		// Only in HITE_AFTER_MOTION mode is the first trigger turned into a Hit animation and a
		// stop, bypassing the penetration count.
		hitCheck = (ePenetratAfter == E_PenetrateFinish.HITE_AFTER_MOTION);
		if(ePenetratAfter == E_PenetrateFinish.REMEMBER_TARGETS)
		{
			hitObjects.Clear();
		}
	}

	protected virtual bool IsEnableEffectCall()
	{
		return true;
	}

	/// <summary>
	/// Checks the index against customEffect's length and adds 100000 to the stored id before
	/// lookup. With a Subject, it passes Subject and copies this object's local scale; otherwise it
	/// passes this transform and uses its world (lossy) scale.
	/// </summary>
	protected void EffectCall(int nIndex)
	{
		if(IsEnableEffectCall() && (customEffect.Length > nIndex))
		{
			if(Subject != null)
				EffectMgr.GetStorageEffect(customEffect[nIndex] + 100000, Subject).transform.localScale = MyTransform.localScale;
			else
				EffectMgr.GetStorageEffect(customEffect[nIndex] + 100000, MyTransform).transform.localScale = MyTransform.lossyScale;

		}

	}

	/// <summary>
	/// Each frame takes the straight-line distance from InitPos and evaluates curve at distance /
	/// MoveDistance. For example, MoveDistance 10 at distance 5 samples the curve at 0.5, and the
	/// default flat curve keeps speed unchanged. ActiveFinish runs once thanks to moveOver, but
	/// translation keeps going until the coroutine is stopped or the object is deactivated.
	/// Translate works in local space, so SetRotate tilts the path.
	/// </summary>
	protected IEnumerator CalculateMove()
	{
		moveOver = false;
		float evaluate = 1.0f;

		while(true)
		{
			float distance = Vector2.Distance(InitPos, MyTransform.position);
			evaluate = curve.Evaluate(distance / MoveDistance);

			if(distance > MoveDistance && !moveOver)
			{
				ActiveFinish();
				moveOver = true;
			}

			Vector2 speed = MoveSpeed * evaluate;
			MyTransform.Translate(speed * Time.deltaTime);

			yield return new WaitForEndOfFrame();
		}
	}

	// 스킬 완료
	protected void ActiveFinish()
	{
		// NONE does nothing here, leaving the ending to other code.
		switch(eActiveFinishAfter)
		{
			case E_ActiveFinish.DEACTIVE:
				CallDeActive();
				break;
			case E_ActiveFinish.EXTINCTION:
				SetAnimation(HashIDs.Extinction);
				break;
		}
	}

	protected void SetAnimation(int ID)
	{
		// Playing at layer 0 and normalized time 0 restarts the state from the beginning even if
		// it is already playing.
		MyAnimator.Play(ID, 0, 0);
	}

	public virtual void CallDeActive()
	{
		MustDeActive();
	}

	// 스킬에서 강제로 비활성화시킬때
	public virtual void MustDeActive()
	{
		MyGameObject.SetActive(false);
	}

	public virtual void SetAnimSpeed(float fSpeed)
	{
		if(MyAnimator)
		{
			MyAnimator.speed = fSpeed;
		}
	}

	public void InitPenetration()
	{
		nPenetrationCount = nPenetration;

		if(Collider) Collider.enabled = true;
	}

	/// <summary>
	/// Resetting to identity first makes the angle absolute, so repeated calls do not add up.
	/// </summary>
	protected void SetRotate (float fAngle)
	{
		MyTransform.rotation = Quaternion.identity;
		MyTransform.Rotate(Vector3.forward, fAngle);
	}

	public void SetPosition(Vector2 Pos)
	{
		MyTransform.position = Pos;
	}

	/// <summary>
	/// Keeps the sign of x so facing is preserved; for example, x = -1 with scale 2 gives (-2, 2).
	/// The Vector2 conversion also sets z to 0.
	/// </summary>
	public void SetScale(float scale)
	{
		if(MyTransform.localScale.x > 0)
		{
			MyTransform.localScale = new Vector2(scale,scale);
		}
		else
		{
			MyTransform.localScale = new Vector2(-scale,scale);
		}
	}

	/// <summary>
	/// Layer 22 treats Subject as a monster and 17 as a character. A zero TargetPos is taken as
	/// "none found", so the subject stays put.
	/// </summary>
	public void MoveSubjectToTarget()
	{
		if(MyGameObject.layer == 22)
		{
			MonsterMovement mmove = Subject.GetComponent<MonsterMovement>();
			
			if(mmove.PossibilityMoveToTarget())
			{
				Subject.position = mmove.GetTarget().position;
			}

		}
		else if(MyGameObject.layer == 17)
		{
			CharacterMovement cmove = Subject.GetComponent<CharacterMovement>();
			Vector2 TargetPos = Vector2.zero;

			cmove.FindApproachMonster(ref TargetPos);

			if(TargetPos != Vector2.zero)
			{
				Subject.position = TargetPos;
			}
		}
	}

	/// <summary>
	/// The current hitCheck is copied into targetInfo before it is cleared, so the caller can tell
	/// that this hit only triggered the motion.
	/// </summary>
	public void TriggerEnter2D(TriggerInfo targetInfo)
	{
		targetInfo.isHitCheck = hitCheck;

		if(hitCheck)
		{
			SetAnimation(HashIDs.Hit);
			hitCheck = false;
			StopCoroutine("CalculateMove");
			return;
		}

		// ★ 관통이 끝났다해도 충돌시 할수있는건 다함.
		if(0 < nPenetrationCount)
		{
			// A non-penetrating target uses up the whole budget. For example, with nPenetration 3
			// and penetrating targets the count goes 3 to 2 to 1 to 0, and the third hit ends it.
			// Once the count is 0, later calls skip this block.
			if(targetInfo.penetration)
			{
				nPenetrationCount--;
			}
			else
			{
				nPenetrationCount = 0;
			}
			
			TriggerCallBack.Call();
			if(ePenetratAfter == E_PenetrateFinish.REMEMBER_TARGETS)
			{
				if(!hitObjects.Contains(targetInfo.target))
				{
					hitObjects.Add(targetInfo.target);
				}
			}

			if(nPenetrationCount <= 0)
			{
				if(Collider != null)
				{
					Collider.enabled = false;
				}
				// REMEMBER_TARGETS and HITE_AFTER_MOTION have no case, so reaching zero only
				// disables the collider.
				switch(ePenetratAfter)
				{
					case E_PenetrateFinish.NONE:
						return;
					case E_PenetrateFinish.EXTINCTION:
						SetAnimation(HashIDs.Extinction);
						break;
					case E_PenetrateFinish.DEACTIVE:
						CallDeActive();
						break;
					case E_PenetrateFinish.CRASH:
						// bGroundCrash is shared with the ground handler, so the Crash animation
						// starts at most once across both paths.
						if(!bGroundCrash)
						{
							bGroundCrash = true;
							SetAnimation(HashIDs.Crash);
							StopCoroutine("CalculateMove");
						}
						break;
					case E_PenetrateFinish.MOVE_AFTER_TARGETFOLLOW:
							StopCoroutine("CalculateMove");
							// TargetFollow is started by reference, not by name, so no string
							// StopCoroutine stops it; it runs until the object is deactivated or
							// destroyed.
							StartCoroutine(TargetFollow(targetInfo.target));
							SetAnimation(HashIDs.Crash);
							Target = targetInfo.target;
						break;						

				}
			}
		}


	}

	IEnumerator TargetFollow(Transform Target)
	{
		while(true)
		{
			MyTransform.position = Target.position;
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Only layer 8 counts as ground. For EXTINCTION, Checker's position (when set) moves the
	/// object before the animation plays.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D Col)
	{
		// ★ 부딪친 조건 (해당 레이어만 충돌한걸로 처리
		if(Col.gameObject.layer.Equals(8))
		{

			switch(eGroundCrash)
			{
				case E_Ground_Crash.NONE:
					return;
				case E_Ground_Crash.DEACTIVE:
					CallDeActive();
					break;
				case E_Ground_Crash.EXTINCTION:
					if(Checker != null)
					{
						MyTransform.position = Checker.position;
					}
					SetAnimation(HashIDs.Extinction);
					break;
				case E_Ground_Crash.CRASH:
					if(!bGroundCrash)
					{
						bGroundCrash = true;
						SetAnimation(HashIDs.Crash);
						StopCoroutine("CalculateMove");
					}
					break;
				case E_Ground_Crash.CUSTOM_EFFECT:
					EffectCall(0);
					CallDeActive();
					break;
			}
		}
	}

	/// <summary>
	/// Sends every remembered target a Pull message whose Vector3 carries the subject's x and y,
	/// with multiFloat in z.
	/// </summary>
	public void Pull()
	{
		for(int i = 0; i < hitObjects.Count; ++i)
		{
			hitObjects[i].SendMessage("Pull", new Vector3(Subject.position.x, Subject.position.y, multiFloat));
		}
	}

	public void SetMultiFloat(float multiFloat)
	{
		this.multiFloat = multiFloat;
	}

	/// <summary>
	/// Calls the base cleanup first, then drops the references held by this component.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy ();
		Subject = null;		// 자신을 만들어낸 주체
		Target = null;		// 자신을 만들어낸 주체가 설정한 목표지
		Collider = null;	// 충돌체
		Checker = null;		// 타일 충돌시(CRASH) 적당히 스킬 충돌지문과 바닥의 차이를 보정해줌
		EffectMgr = null;
		MyTransform = null;
		MyAnimator = null;			
		MyGameObject = null;
		TriggerCallBack = null;
	}

}
