/*
 * Places and moves a pooled visual effect relative to a subject transform. Init mirrors the effect
 * to match the subject, sets its rotation from a drop angle plus random jitter, and places it at
 * the subject position plus OffSet, optionally scattered. It then starts coroutines for
 * straight-line travel and for following the subject. Follow steers the child Move toward a target
 * point and reports arrival through a callback. Ending depends on eActiveFinishAfter: either an
 * "Extinction" animation or immediate deactivation. Awake must run before Init because Init uses
 * the cached transform.
 */
using UnityEngine;
using System.Collections;

public class Effect_Movement : CObjectSound
{
	public bool		bFollowSubject;
	public bool		bSmoothFollow = false;
	public bool		bNotFilp;
    /// <summary>
    /// DEACTIVE disables the object at once. EXTINCTION plays the "Extinction" state and leaves the
    /// object active.
    /// </summary>
    public E_ActiveFinish eActiveFinishAfter = E_ActiveFinish.DEACTIVE;
	public Vector2  MoveSpeed;
	public float    MoveDistance;
	public float	fDrop_Angle;
	public float	fRandomAngle;
	public float	fRandomPos;

	public enum E_ActiveFinish
    {
        DEACTIVE,
        EXTINCTION
    }

	enum FacingDirection
	{
		/// <summary>
		/// These are degrees subtracted from the atan2 angle in Follow. Follow only uses RIGHT (0),
		/// so the subtraction leaves the angle unchanged.
		/// </summary>
		UP		= 270,
		DOWN	= 90,
		LEFT	= 180,
		RIGHT	= 0,
	}
	
	/// <summary>
	/// Holds the current mirroring so Flip acts only on a change. It is also passed to the EndMove
	/// callback.
	/// </summary>
	bool 			bInvert;
	protected 		Vector2 InitPos;
	public			Vector2 OffSet;

	bool			bDistanceOver;

	Transform Subject;
	Transform MyTransform;
	Animator  MyAnimator;

	public Transform Move;

	void Awake()
	{
		MyTransform = transform;
		MyAnimator = GetComponent<Animator>();

        AssetManager.RestorShader_Sprite(this.gameObject);
    }

	public void Init(Transform Subject)
	{
		this.Subject = Subject;

		if (!bNotFilp)
		{
			// A subject scale x below 1 mirrors the effect. Because this runs before the rotation
			// below, the negated fDrop_Angle is the one applied.
			Flip(Subject.localScale.x < 1f? true : false);
		}
		

		// Resetting first keeps repeated pooled Init calls from accumulating rotation. For
		// example, fDrop_Angle 30 and fRandomAngle 10 give a final z angle between 20 and 40.
		MyTransform.rotation = Quaternion.identity;
		MyTransform.Rotate(Vector3.forward, fDrop_Angle);

		float fRandom = Random.Range(-fRandomAngle, fRandomAngle);
		MyTransform.Rotate(Vector3.forward, fRandom);
        MyTransform.position = (Vector2)Subject.position+OffSet; 
		// Captured before RandomPosition runs, so the travel distance in CalculateMove is measured
		// from the unscattered point.
		InitPos = MyTransform.localPosition;
		bDistanceOver = false;

		if( fRandomPos != 0)
            RandomPosition();

	    if(MoveSpeed != Vector2.zero)
	    	StartCoroutine(CalculateMove());

        if (bFollowSubject)
            StartCoroutine(CalculateFollow());
	}

	//x,y축 랜덤 반경 
	void RandomPosition()
	{
		// Each axis is drawn independently, so the offset falls inside a square of half-width
		// fRandomPos, not a circle.
		Vector2 RandomPos = new Vector2(Random.Range(-fRandomPos, fRandomPos),Random.Range (-fRandomPos, fRandomPos));

		MyTransform.position = (Vector2)MyTransform.position + RandomPos;
	}

	public void SetFollow(Vector2 TargetPos, System.Action<Vector2,int,bool> EndMove = null, int Key = 0)
	{
		// Move restarts at its parent's origin, unrotated, before steering begins.
		Move.localPosition = Vector2.zero; Move.localRotation = Quaternion.identity;
		StartCoroutine(Follow(TargetPos, EndMove, Key));
	}

	IEnumerator Follow(Vector2 TargetPos, System.Action<Vector2,int,bool> EndMove, int Key, int nAngleType = 0)
    {
		FacingDirection facing = FacingDirection.RIGHT;

		float CurveValue = 2.5f;

		// Type 0 sends the effect left at a fixed 90°, or otherwise aims 60° above the straight
		// line. Type 1 aims directly at the target. Higher types add an integer jitter in -60..59.
		if (nAngleType == 0)
		{
			if (TargetPos.x < Move.position.x)
				Move.rotation = Quaternion.AngleAxis(90f, Vector3.forward);
			else
			{
				Vector2 VectorToTarget = TargetPos - (Vector2)Move.transform.position;
				float Angle = Mathf.Atan2(VectorToTarget.y, VectorToTarget.x) * Mathf.Rad2Deg;

				Angle -= (int)facing;

				Move.rotation = Quaternion.AngleAxis(Angle+60f, Vector3.forward);
			}
		}
		else if (nAngleType >= 1)
		{
			Vector2 VectorToTarget = TargetPos - (Vector2)Move.transform.position;
			float Angle = Mathf.Atan2(VectorToTarget.y, VectorToTarget.x) * Mathf.Rad2Deg;

			Angle -= (int)facing;

			if (nAngleType != 1)
				Angle += Random.Range(-60,60);

			Move.rotation = Quaternion.AngleAxis(Angle, Vector3.forward);
		}
		

		while (true)
		{

			Vector2 VectorToTarget = TargetPos - (Vector2)Move.transform.position;
			float Angle = Mathf.Atan2(VectorToTarget.y, VectorToTarget.x) * Mathf.Rad2Deg;

			Angle -= (int)facing;

			Quaternion Result = Quaternion.AngleAxis(Angle, Vector3.forward);
			// The turn rate grows each step. With fixedDeltaTime 0.02, CurveValue goes from 2.5 to
			// 3.1, so the heading tightens onto the target while moving at a constant 10 units/s
			// along local x, mirrored when scale x is negative.
			Move.rotation = Quaternion.Slerp(Move.rotation, Result, Time.fixedDeltaTime * CurveValue);
			CurveValue += Time.fixedDeltaTime * 30f;

			if (transform.localScale.x < 0f)
				Move.Translate(-Time.fixedDeltaTime * 10f, 0, 0);
			else
				Move.Translate(Time.fixedDeltaTime * 10f, 0, 0);

			float fDistance = Vector2.Distance(TargetPos, Move.position);
			// Within 0.3 units, Move snaps to the target, the callback fires once, and the loop
			// ends.
			if (fDistance < 0.3f)
			{
				Move.position = TargetPos;
				EndMove.Call(TargetPos, Key, bInvert);
				break;
			}

			yield return new WaitForFixedUpdate();
		}

		// Only angle types of 1 or more spawn effect 70002 here and then deactivate.
		if (nAngleType >= 1)
		{
			EffectManager.Instance.GetStorageEffect(70002, MyTransform);
			DeActive();
		}
			
	}

	public void Play(string stateName) 
	{
		MyAnimator.Play(stateName, 0, 0);
	}

	public void SetBool(int hashID, bool value)
	{
		MyAnimator.SetBool(hashID, value);
	}

	public void DeActive()
    {
        if (eActiveFinishAfter.Equals(E_ActiveFinish.EXTINCTION))
            MyAnimator.Play("Extinction",0,0);
        else
		    gameObject.SetActive(false);
	}

	public void MustDeActive()
	{
		gameObject.SetActive(false);
	}

	public void SetDeActiveTime(float fTime)
	{
		// Cancelling first restarts the timer instead of queuing several DeActive calls.
		CancelInvoke("DeActive");
		Invoke("DeActive", fTime);
	}
		
	public void SetSubject(Transform Subject)
	{
		this.Subject = Subject;
	}

	IEnumerator CalculateMove()
	{
		while(true)
	    {
        	MyTransform.Translate(MoveSpeed * Time.deltaTime);
            // bDistanceOver keeps DeActive to a single call, although the loop keeps translating.
            if( Vector2.Distance(InitPos,MyTransform.localPosition) > MoveDistance && !bDistanceOver)
            {
                DeActive();
                bDistanceOver = true;
            }
            yield return new WaitForEndOfFrame();
	    }
	}

	IEnumerator CalculateFollow()
	{
		while (true)
		{
			// The flag is rechecked each frame, so clearing it pauses following. A null Subject
			// ends the coroutine.
			if (bFollowSubject)
			{
                if (Subject == null)
                    break;

                if(bSmoothFollow)
                    MyTransform.position = Vector2.Lerp(MyTransform.position, (Vector2)Subject.position + OffSet,Time.deltaTime);
                else
                    MyTransform.position = (Vector2)Subject.position + OffSet;
			}

			yield return new WaitForEndOfFrame();
		}
	}

	public void SetPosition(Vector2 Pos)
	{
		MyTransform.position = Pos;
	}

	public void SetRotate(float fAngle)
	{
		MyTransform.rotation = Quaternion.identity;
		MyTransform.Rotate(Vector3.forward, fAngle);
	}

	public void Flip(bool _bInvert)
	{
		if(bInvert != _bInvert)
		{
			 bInvert = _bInvert;
			 fDrop_Angle =  -fDrop_Angle;
			 Vector3 Flip = MyTransform.localScale;
			 Flip.x *= -1f;
			 MyTransform.localScale = Flip;
		}
	}
	

    IEnumerator CoinClearCoroutine(int nAngleType)
    {
        yield return new WaitForSeconds(1.5f);

		// The position is mapped through screen space into the second camera's world space.
		// Gravity is then zeroed so the Rigidbody2D does not pull against Follow.
		Vector2 SummonPos = Camera.main.WorldToScreenPoint(MyTransform.position);
		SummonPos = Camera.allCameras[1].ScreenToWorldPoint(SummonPos);
		SetPosition(SummonPos);

		GetComponent<Rigidbody2D>().gravityScale = 0f;

        StartCoroutine(Follow(InterfaceMgr.Instance.CharacterIcon.transform.position, null,0, nAngleType));
    }

	public void SelfDestroy()
    {
        Destroy(this.gameObject);
    }

	public void SelfUnload()
	{
		Destroy(this.gameObject);
		GlobalController.Instance.ReserveUnload();
	}

	public override void OnDestroy()
	{
		Subject = null;
		MyTransform = null;
		MyAnimator = null;
		Move = null;
	}
}
