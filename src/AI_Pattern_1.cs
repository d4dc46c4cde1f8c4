/*
 * Drives one monster's behaviour as coroutines, one per motion state, and each ends by choosing
 * the next state with SetMotion. COMBATREADINESS waits in place and hands off to RETREAT or
 * ATTACK. RETREAT backs away briefly and returns to readiness. ATTACK either fires a skill at once
 * or first closes to a distance between the attack range's minimum and maximum, and LOOKAROUND
 * wanders until a target distance appears. Hits arrive through OnTriggerEnter2D, where the
 * attacker's Skill_Movement computes the damage.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using FenneVo;

public class AI_Pattern_1 : MonsterMovement
{
    /// <summary>
    /// Latest GetTargetDistance reading, shared by LOOKAROUND and ATTACK; a negative value is
    /// treated as no target.
    /// </summary>
    float fTargetDistance;

    #region [COMBATREADINESS]
	/// <summary>
	/// Loops every StandByTime seconds while control is banned or the chosen motion is STANDBY;
	/// RETREAT or ATTACK follows for the two STAND_LATER cases, and any other choice just ends the
	/// coroutine.
	/// </summary>
	private IEnumerator COMBATREADINESS()
	{
        while (true)
        {
            // This break leaves the loop, while the break under STANDBY only leaves the switch, so
            // standing keeps looping.
            if (IsMotion(E_Motion.DEATH))
                break;

			// A new target is requested on every tick, even while control is banned.
			ExtensionMethods.Call<int>(RequestReTageting, nRadeIndex);

	        if (!IsControlBan())
	        {
		        SetMotionSelect();
		        switch (GetMotion())
		        {
			        case E_Motion.STANDBY:
				        DirMove.x = 0;
				        break;
			        case E_Motion.STAND_LATER_RETREAT:
				        SetMotion(E_Motion.RETREAT);
				        yield break;
			        case E_Motion.STAND_LATER_ATTACK:
				        SetMotion(E_Motion.ATTACK);
				        yield break;
			        default:
				        yield break;
		        }
	        }

	        yield return new WaitForSeconds(StandByTime);
        }
        yield return null;
	}

	#endregion

    #region [RETREAT]
    /// <summary>
    /// Moves with back-move set and returns to COMBATREADINESS after six moves or on touching a
    /// wall.
    /// </summary>
    private IEnumerator RETREAT()
    {
        SetBackMove(true);
        // Only the sender reports the retreat; its start and end each go out with their own action
        // code, and the facing is sent as 1 or 0.
        if (sender)
        {
            NetworkScript.Instance.SendPveAction(nRadeIndex, bInvert ? 1 : 0, 5, 0);
        }


        // Counts only ticks where control was allowed; with the 0.2 s wait, six such ticks take
        // about 1.2 s.
        int nMoveCnt = 0;

        while (true)
        {
            if (IsMotion(E_Motion.DEATH))
                break;

	        if (!IsControlBan())
	        {
	            MovetoTarget();
	            nMoveCnt++;

	            //일정시간안에 플레이어 못 잡으면 또 다른 방법으로 대처.
	            if (nMoveCnt > 5  || bTouchWall)
	            {
	                SetMotion(E_Motion.COMBATREADINESS);
	                break;
	            }
	        }
            yield return new WaitForSeconds(0.2f);
        }
        // Both exits from the loop, death included, reach here, so movement and back-move are
        // cleared and the closing action is sent.
        DirMove.x = 0;
        SetBackMove(false);

        if (sender)
        {
            NetworkScript.Instance.SendPveAction(nRadeIndex, bInvert ? 1 : 0, 6, 0);
        }
    }
	#endregion

    #region [LOOKAROUND]
	/// <summary>
	/// Runs every 0.5 s while the motion stays LOOKAROUND and switches to ATTACK as soon as the
	/// target distance is zero or more.
	/// </summary>
	private IEnumerator LOOKAROUND()
    {
        int nCnt = 0;
        while (true)
        {
            if (!IsMotion(E_Motion.LOOKAROUND))
                break;

            if (!IsControlBan())
	        {
	            fTargetDistance = GetTargetDistance();

	            if (fTargetDistance >= 0)
	            {
	                SetMotion(E_Motion.ATTACK);
	                break;
	            }

	            // A wall turns the monster by GetInvert and restarts the count, so random
	            // wandering resumes only on the fifth later tick without a wall.
	            if (bTouchWall)
	            {
	                DirMove.x = GetInvert() ? -1 : 1;
	                nCnt = 0;
	            }
	            else
	            {
	                if (nCnt > 4)
	                {
	                    // The integer Range excludes its upper bound, so this picks -1, 0 or 1.
	                    DirMove.x = UnityEngine.Random.Range(-1, 2);
	                }
	            }
	            nCnt++;
	        }
            // Set eight seconds into the past on every tick, banned ticks included.
            hitTime = Time.time - 8;
            yield return new WaitForSeconds(0.5f);
        }
    }
	#endregion

    #region [ATTACK]
    /// <summary>
    /// When SelectAttackCall(false) does not start an attack, it steers first: closer than MinRange
    /// it backs away, at MaxRange or beyond it approaches, and in between it stops, faces the
    /// target and attacks. Death and a lost target leave through yield break; otherwise it waits
    /// StandByTime after the attack and returns to COMBATREADINESS.
    /// </summary>
    private IEnumerator ATTACK()
    {
        // Start time for the five-second retry limit below.
        float AttackTime = Time.time;
        bool bExcuteAttack = SelectAttackCall(false);

        if (bExcuteAttack == false)
        {
	        float MaxRange, MinRange;
	        GetAttackRange(out MaxRange, out MinRange);

            while (true)
            {
	            if (IsMotion(E_Motion.DEATH))
		            yield break;

				if (!IsControlBan())
		        {
	                fTargetDistance = GetTargetDistance();
	                if (fTargetDistance < 0)
	                {
	                    SetMotion(E_Motion.LOOKAROUND);
	                    yield break;
	                }

					if(fTargetDistance < MaxRange)
					{
						if (fTargetDistance < MinRange)
	                	{
	                    	SetBackMove(true);
							MovetoTarget();
	                	}
	                	else
	                	{
	                    	SetBackMove(false);
	                    	DirMove.x = 0;
	                    	// While a damage animation plays it holds still and retries after an
	                    	// extra 0.5 s instead of attacking.
	                    	if (CurrentAnim != HashIDs.Damage_1 && CurrentAnim != HashIDs.Damage_2)
	                    	{
								LookTarget();
	                        	break;
	                    	}
	                    	yield return new WaitForSeconds(0.5f);
	                	}
					}
	                else
	                {
	                    SetBackMove(false);
						MovetoTarget();
						
						// After five seconds every approach tick retries SelectAttackCall(true);
						// on failure the ranges are fetched again before the next tick.
						if(Time.time - AttackTime > 5.0f)
						{
							if(SelectAttackCall(true) == true)
							{
								break;
							}
							GetAttackRange(out MaxRange, out MinRange);
						}
	                }
		        }
                yield return new WaitForSeconds(0.1f);
            }
        }
        
		                
        yield return StartCoroutine(AttackCalculate());
        
        yield return new WaitForSeconds(StandByTime);
        SetMotion(E_Motion.COMBATREADINESS);
    }

    /// <summary>
    /// Plays the selected attack, reports nSelectSkillIndex for the sender, freezes movement and
    /// waits in DelayCheck.
    /// </summary>
    private IEnumerator AttackCalculate()
    {
        SetAttackMotion();

        if (sender)
        {
            NetworkScript.Instance.SendPveAction(nRadeIndex, bInvert ? 1 : 0, nSelectSkillIndex, 0);
        }


        SetNotMove(true);

        yield return StartCoroutine(DelayCheck());
    }

    private IEnumerator DelayCheck()
    {
        // One frame passes before the first check, so an Idle state left from the starting frame
        // does not end the wait at once; after that CurrentAnim is polled every 0.2 s.
        yield return null;
         
        while (true)
        {
            if (HashIDs.Idle == CurrentAnim)
                break;
            yield return new WaitForSeconds(0.2f);
        }
    }
    #endregion

    #region [DEATH]
    private IEnumerator DEATH()
    {
        DirMove.x = 0;
        yield break;
    }
	#endregion

    void OnTriggerEnter2D(Collider2D Col)
    {
        switch (Col.gameObject.layer)
        {
            // Layers other than 17 and 14 are ignored.
            case 17:        //PlayerAttack
                if (CheckInvincibility() || IsMotion(E_Motion.DEATH))
                {
                    return;
                }

                // Movement is frozen before the hit-check message, so it stays frozen even when
                // the hit is then skipped.
                SetNotMove(true);

                TriggerInfo Info = new TriggerInfo(MyTransform, true);
                Col.SendMessage("TriggerEnter2D", Info, SendMessageOptions.DontRequireReceiver);

                // A hit the collider marks as already checked applies no effect or damage.
                if (Info.isHitCheck)
                {
                    return;
                }

                // The Skill_Movement on the attacker's root object fills StruckInfo for this
                // monster.
                Skill_Movement Movement = Col.transform.root.GetComponent<Skill_Movement>();
                stDamage StruckInfo = new stDamage();

                Movement.CalculateDamage(this, ref StruckInfo);
                SetHitEffect(StruckInfo.data.nUID, Col.transform.position, StruckInfo.Critical);

                CalculateDamage(StruckInfo, nRadeIndex);

                // Without super armor the monster is turned by the hit direction fDir.
                if (cBuff.nSuperArmor == 0)
                    MustFlip(StruckInfo.fDir);
                
                break;

			// Bot hits skip the invincibility, death and hit-check steps; the effect always plays,
			// but damage lands only when IsSubjectBot is true.
			case 14: //BotAttack
				
                Skill_Movement Movement2 = Col.transform.root.GetComponent<Skill_Movement>();
                stDamage StruckInfo2 = new stDamage();

                Movement2.CalculateDamage(this, ref StruckInfo2);
                SetHitEffect(StruckInfo2.data.nUID, Col.transform.position, StruckInfo2.Critical);

				if(Movement2.IsSubjectBot()) {
                	CalculateDamage(StruckInfo2, nRadeIndex);
				}
				
                if (cBuff.nSuperArmor == 0)
                    MustFlip(StruckInfo2.fDir);
                break;

        }
    }

    /// <summary>
    /// Only the nInvincibility buff counter matters; any positive value blocks player attacks.
    /// </summary>
    public override bool CheckInvincibility()
    {
        if (cBuff.nInvincibility > 0)
            return true;



        return false;
    }

    private int GetIdleDirectionMove()
    {
         // Range(0, 100) gives 0 to 99, so -1 and 1 each come up 20% of the time and 0 the other
         // 60%.
         int rate = UnityEngine.Random.Range(0, 100);
        if (rate < 20)
        { 
           return -1;
        }
        else if (rate < 40)
        {
           return 1;
        }
        else
        {
            return 0;
        }
    }
	
}
