/*
 * Drives a CharacterMovement as a computer opponent in PvP by setting its remote inputs
 * (RemoteDirMove, RemoteAttack, RemoteJump and the avoid button) instead of player input.
 * StartPvpAutoBot sets the difficulty numbers, hooks the death and hit callbacks and starts
 * AI_Switching. AI_Switching keeps running the coroutine named by _motion, and each routine sets
 * _motion before it ends to choose the next one. HitAutoBot can break into that loop to force a
 * dodge. Skill cooldowns are tracked here in _coolTime by timer coroutines, which the routines
 * check before they pick a skill.
 */
using UnityEngine;
using System.Collections;

public class PvpAutoBot : MonoBehaviour
{
    public CharacterMovement thisMovement;
    /// <summary>
    /// Opponent that the routines measure against. It is set from CharacterMovement.Gamer when the
    /// bot starts, so it is null until StartPvpAutoBot runs.
    /// </summary>
    private CharacterMovement _target;

    /// <summary>
    /// Defaults to Rutine_Moving, the first enum value, so that is the routine AI_Switching runs
    /// first.
    /// </summary>
    private Motion _motion; // 자동봇모션
    private Level _level; // 자동봇레벨
    private Tendency _tendency; // 반격성향

    /// <summary>
    /// Multiplier for skill cooldowns and for AvoidDelay. Below 1 makes the bot quicker: at 0.9, a
    /// 10 s cooldown becomes 9 s.
    /// </summary>
    private float coolTimePercent = 1;
    /// <summary>
    /// Used twice: as the percent chance that HitAutoBot dodges, and as the threshold when
    /// _tendency is rolled.
    /// </summary>
    private int avoidPercent = 50;
    /// <summary>
    /// One flag per skill slot 0..2, true while CheckCoolTime's timer for that slot is running.
    /// </summary>
    private bool[] _coolTime = new bool[3];

    public enum Level { VeryEasy,  Easy, Normal, Hard, VeryHard }
    /// <summary>
    /// Member names must match the coroutine method names exactly, because AI_Switching starts them
    /// with _motion.ToString().
    /// </summary>
    public enum Motion { Rutine_Moving, Rutine_Defend, Rutine_Attack }
    public enum Tendency { Aggressive, Protective }

    /// <summary>
    /// 오토 배틀 시작
    /// </summary>
    public void StartPvpAutoBot(Level level)
    {
        _level = level;
        switch (_level)
        {
            case Level.VeryEasy:
                coolTimePercent = 1.2f;
                avoidPercent = 20;
                // A 0..99 roll above avoidPercent gives Protective. On VeryEasy (20) that is 79%
                // Protective, while on VeryHard (90) only 91..99 do, so higher levels are mostly
                // Aggressive.
                _tendency = Random.Range(0, 100) > avoidPercent ? Tendency.Protective : Tendency.Aggressive;
                break;
            case Level.Easy:
                coolTimePercent = 1.1f;
                avoidPercent = 40;
                _tendency = Random.Range(0, 100) > avoidPercent ? Tendency.Protective : Tendency.Aggressive;
                break;
            case Level.Normal:
                coolTimePercent = 1f;
                avoidPercent = 70;
                _tendency = Random.Range(0, 100) > avoidPercent ? Tendency.Protective : Tendency.Aggressive;
                break;
            case Level.Hard:
                // The resistances are added, not set, so each start on Hard or VeryHard raises
                // them by another 0.1.
                thisMovement.PercentState.CP_BurnResistance += 0.1f;
                thisMovement.PercentState.CP_FreezResistance += 0.1f;
                thisMovement.PercentState.CP_SlowResistance += 0.1f;
                thisMovement.PercentState.CP_ElectricResistance += 0.1f;
                thisMovement.PercentState.CP_PoisonResistance += 0.1f;
                thisMovement.PercentState.CP_StunResistance += 0.1f;
                thisMovement.PercentState.CP_MaehogResistance += 0.1f;
                coolTimePercent = 0.95f;
                avoidPercent = 80;
                _tendency = Random.Range(0, 100) > avoidPercent ? Tendency.Protective : Tendency.Aggressive;
                break;
            case Level.VeryHard:
                thisMovement.PercentState.CP_BurnResistance += 0.1f;
                thisMovement.PercentState.CP_FreezResistance += 0.1f;
                thisMovement.PercentState.CP_SlowResistance += 0.1f;
                thisMovement.PercentState.CP_ElectricResistance += 0.1f;
                thisMovement.PercentState.CP_PoisonResistance += 0.1f;
                thisMovement.PercentState.CP_StunResistance += 0.1f;
                thisMovement.PercentState.CP_MaehogResistance += 0.1f;
                coolTimePercent = 0.9f;
                avoidPercent = 90;
                _tendency = Random.Range(0, 100) > avoidPercent ? Tendency.Protective : Tendency.Aggressive;
                break;
        }
        // Scales the dodge delay by the level multiplier, for example longer by 1.2 on VeryEasy
        // and shorter by 0.9 on VeryHard.
        thisMovement.AvoidDelay *= coolTimePercent;

        // DeathCall is added to, so each start adds another subscription, while HitCall is
        // assigned and replaces any earlier handler.
        thisMovement.DeathCall += EndPvpAutoBot;
        thisMovement.HitCall = HitAutoBot;
        _target = CharacterMovement.Gamer;

        // Started by name so that HitAutoBot can stop it with StopCoroutine("AI_Switching").
        StartCoroutine("AI_Switching");
    }

    /// <summary>
    /// 피격자가 방어를 사용함
    /// </summary>
    private void HitAutoBot()
    {
        // 피격당함
        if (!thisMovement.IsControlBan() && thisMovement.IsAvoidEnable() && !thisMovement.CurrentAnim.Equals(HashIDs.Damage_1) && !thisMovement.CurrentAnim.Equals(HashIDs.Damage_2) && Random.Range(0, 100) < avoidPercent)
        {
            // The dodge fires only if the character is not control-banned, avoid is available, no
            // damage animation is playing, and a 0..99 roll is under avoidPercent (for example 70%
            // of hits on Normal). The button is pressed here at once, and Rutine_Defend then holds
            // and releases it.
            thisMovement.AMTSetValue(HashIDs.bAvoidBtn, true);
            _motion = Motion.Rutine_Defend;
            // Stops the switching loop and its motion routines, leaving cooldown timers running,
            // then restarts the loop so Rutine_Defend runs next.
            StopCoroutine("AI_Switching");
            StopCoroutine("Rutine_Moving");
            StopCoroutine("Rutine_Defend");
            StopCoroutine("Rutine_Attack");
            StopPlayer();
            StartCoroutine("AI_Switching");
        } 
    }

    /// <summary>
    /// AI를 스위칭 시킨다
    /// </summary>
    private IEnumerator AI_Switching()
    {
        // Each pass waits for the chosen routine to finish and then reads _motion again to start
        // the next one.
        for (; ; )
            yield return StartCoroutine(_motion.ToString());
    }

    /// <summary>
    /// 오토배틀을 멈춤니다
    /// </summary>
    public void EndPvpAutoBot()
    {
        // Cancels the switching loop, the motion routine and every cooldown timer. The _coolTime
        // flags keep whatever values they had.
        StopAllCoroutines();
        StopPlayer();
    }

    /// <summary>Update 대신하는 함수.. 원격조종함
    /// 이동모션
    /// </summary>
    private IEnumerator Rutine_Moving()
    {
        for (; ; )
        {
            // 조종 못하면 빠져나감
            if (thisMovement.IsControlBan() || thisMovement.bNotMove)
            {
                // While the character cannot act, inputs are cleared every frame and the routine
                // waits instead of leaving.
                StopPlayer();
                yield return null;
                continue;
            }

            // Only when the target's skill index is 0..12 and this character is not invincible
            // does the bot decide by whether it stands inside the target's reach.
            if (_target.GetSkillIndex() >= 0 && _target.GetSkillIndex() < 13 && !thisMovement.CheckInvincibility())
            {
                // Compares squared values. With an execute range of 4, plus 1, against a squared
                // distance of 6, 5 < 6, so the bot is out of reach and goes to attack.
                if (_target.GetExcuteSkillSqrRange() + 1 < thisMovement.GetsqrMagnitudeTarget(_target.MyTransform.position))
                {
                    _motion = Motion.Rutine_Attack;
                    yield break;
                }
                else
                {
                    // Inside reach, a roll of 0..19 backs off, 20..39 switches to attacking, and
                    // 40..99 stands still this frame: 20%, 20% and 60%.
                    int rand = Random.Range(0, 100);
                    if (rand < 20)
                    {
                        thisMovement.RemoteBackMoveX(_target.MyTransform.position, 6);
                    }
                    else if (rand < 40)
                    {
                        _motion = Motion.Rutine_Attack;
                        yield break;
                    }
                    else
                    {
                        StopPlayer();
                    }
                }
            }
            else
            {
                // Otherwise (target index outside 0..12, or this character invincible) the bot
                // attacks straight away.
                _motion = Motion.Rutine_Attack;
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>Update 대신하는 함수.. 원격조종함
    /// 방어만 하다가 멈춤
    /// </summary>
    private IEnumerator Rutine_Defend()
    {
        // 모션 다시 교체시는 이동모션으로 바로 셋팅
        _motion = Motion.Rutine_Moving;
        // Clears any attack input left over from the previous routine before dodging.
        thisMovement.RemoteAttack = false;
        float delay = 0;

        // Both early exits release the avoid button that HitAutoBot may have pressed.
        if (!thisMovement.IsAvoidEnable())
        {
            thisMovement.AMTSetValue(HashIDs.bAvoidBtn, false);
            yield break;
        }
        if (thisMovement.IsControlBan())
        {
            thisMovement.AMTSetValue(HashIDs.bAvoidBtn, false);
            yield break;
        }

        thisMovement.AMTSetValue(HashIDs.bAvoidBtn, true);
        yield return new WaitForEndOfFrame();

        // Holds the dodge while BeginAvoid stays set, for at most about 0.5 s summed from frame
        // deltas.
        while (thisMovement.BeginAvoid)
        {
            yield return new WaitForEndOfFrame();
            delay += Time.deltaTime;
            if (delay > 0.5f)
            {
                break;
            }
            // On a counter chance, the bot waits 0.15 s and rolls. Aggressive strikes back facing
            // the target on rolls above 30 (69%), Protective on rolls above 70 (29%). Either way
            // the loop ends.
            if (thisMovement.eCounterState == CharacterMovement.CounterState.COUNTER)
            {
                yield return new WaitForSeconds(0.15f);
                int rand = Random.Range(0, 100);
                if (_tendency == Tendency.Aggressive)
                {
                    if (rand > 30)
                    {
                        thisMovement.RemoteAttack = true;
                        thisMovement.LookAtPos(_target.MyTransform.position.x);
                        yield return new WaitForSeconds(0.2f);
                    }
                }
                else
                {
                    if (rand > 70)
                    {
                        thisMovement.RemoteAttack = true;
                        thisMovement.LookAtPos(_target.MyTransform.position.x);
                        yield return new WaitForSeconds(0.2f);
                    }
                }
                break;
            }
        }
        // Releases the avoid button on every normal exit from the hold loop.
        thisMovement.AMTSetValue(HashIDs.bAvoidBtn, false);
    }

    /// <summary>Update 대신하는 함수.. 원격조종함
    /// 그냥 그자리에서 공격
    /// </summary>
    private IEnumerator Rutine_Attack()
    {
        // rangeGap widens the reach check by 0..1.5. skillPercent (0..199) picks a skill when
        // under 30 (15%), and its copy in attackType sets the normal-attack rhythm.
        float rangeGap = Random.Range(0.0f, 1.5f);
        int skillPercent = Random.Range(0, 200);
        int attackType = skillPercent;
        float sqrMagnitude = 0;

        for (; ; )
        {
            // 스킬일때 대기
            if (thisMovement.GetSkillIndex() > 6)
            {
                // An own skill index above 6 means a skill is playing, so the routine waits
                // without input until it ends.
                yield return null;
                continue;
            }

            // 조종 못하면 빠져나감
            if (thisMovement.IsControlBan())
            {
                StopPlayer();
                yield return null;
                continue;
            }
            // 피격대기
            if (thisMovement.CurrentAnim.Equals(HashIDs.Damage_1) || thisMovement.CurrentAnim.Equals(HashIDs.Damage_2))
            {
                // While a damage animation plays, the attack input is released.
                thisMovement.RemoteAttack = false;
                yield return null;
                continue;
            }

            FenneVo.E_Action_Index selectSkill = FenneVo.E_Action_Index.ATTACK_1;
            int skillIndex = 0;
            if (skillPercent < 30)
            {
                // The scan starts at slot skillPercent / 10 and moves upward to the first open
                // slot that is off cooldown; the action index is 9 plus that slot. For example, 17
                // starts at slot 1 and tries 1 then 2, never 0.
                int index = skillPercent / 10;
                while (index < 3)
                {
                    if (thisMovement.IsOpenSkill(index))
                        if (!_coolTime[index])
                        {
                            selectSkill = (FenneVo.E_Action_Index)(9 + index);
                            skillIndex = index;
                            break;
                        }
                    index++;
                }
            }

            // Steps toward the target every frame before the range test.
            thisMovement.RemoteMoveX(_target.MyTransform.position, 1);
            yield return null;

            if (!thisMovement.IsLookAt(_target.MyTransform.position.x))
                thisMovement.LookAtPos(_target.MyTransform.position.x);

            // 공격 범위 체크
            sqrMagnitude = thisMovement.GetsqrMagnitudeTarget(_target.MyTransform.position);

            // If the target holds a skill index 0..12, the bot is in range and not invincible, it
            // uses any ready skill at once and returns to Rutine_Moving. ExcuteSkill's result is
            // ignored, so the switch happens even if nothing fired.
            if (_target.GetSkillIndex() >= 0 && _target.GetSkillIndex() < 13 && sqrMagnitude < _target.GetSkillSqrRange(selectSkill) + rangeGap && !thisMovement.CheckInvincibility())
            {
                ExcuteSkill();
                _motion = Motion.Rutine_Moving;
                yield break;
            }
            else if (sqrMagnitude < _target.GetSkillSqrRange(selectSkill) + rangeGap)
            {
                if (thisMovement.IsLookAt(_target.MyTransform.position.x))
                {
                    // When in range and facing the target, the bot stops, then prefers the final
                    // attack, then the chosen skill, and otherwise a normal attack.
                    thisMovement.RemoteDirMove.x = 0;
                    // 분노
                    if (thisMovement.IsFullAnger())
                    {
                        thisMovement.ExcuteFinalAttack();
                    }
                    // 스킬
                    else if (selectSkill != FenneVo.E_Action_Index.ATTACK_1)
                    {
                        thisMovement.SetSkillIndex((int)selectSkill);
                        thisMovement.AMTSetPlay(HashIDs.Skill[skillIndex]);
                        // The cooldown flag set here makes the next frame's scan skip this slot.
                        SetCoolTime(skillIndex, thisMovement.GetCoolTime(skillIndex) * coolTimePercent);
                    }
                    // 일반
                    else
                    {
                        // Rerolls for the next frame, so a new skillPercent under 30 can pick a
                        // skill then.
                        rangeGap = Random.Range(0.0f, 1.5f);
                        skillPercent = Random.Range(0, 200);

                        // 연타가 아니면 조금텀이후 연타
                        if (thisMovement.CurrentAnim == HashIDs.Attack3 || thisMovement.CurrentAnim == HashIDs.Attack4 || thisMovement.CurrentAnim == HashIDs.Attack6)
                        {
                            // During Attack3, Attack4 or Attack6, only the new roll is stored as
                            // attackType and the attack input is left as it is.
                            attackType = skillPercent;
                        }
                        else
                        {
                            // An attackType of 0..69 keeps pressing. 70..139 holds off until
                            // Attack1 is 90% through, and 140..199 does the same on Attack2, which
                            // gives a short pause before the next hit.
                            if (attackType < 70)
                            {
                                thisMovement.RemoteAttack = true;
                            }
                            else if (attackType < 140)
                            {
                                if (thisMovement.CurrentAnim == HashIDs.Attack1 && thisMovement.GetAMTNormalizedTime() < 0.9f)
                                    thisMovement.RemoteAttack = false;
                                else
                                    thisMovement.RemoteAttack = true;
                            }
                            else
                            {
                                if (thisMovement.CurrentAnim == HashIDs.Attack2 && thisMovement.GetAMTNormalizedTime() < 0.9f)
                                    thisMovement.RemoteAttack = false;
                                else
                                    thisMovement.RemoteAttack = true;
                            }
                        }
                    }
                }
                else
                    thisMovement.RemoteAttack = false;
            }
            else thisMovement.RemoteAttack = false;
            yield return null;
        }
    }

    /// <summary>
    /// 스킬을 사용함(타겟이 있어야함)
    /// </summary>
    private bool ExcuteSkill()
    {
        // Returns false without acting while a skill (index above 6) is already playing.
        if (thisMovement.GetSkillIndex() > 6)
            return false;
        
        // 분노스킬
        if (thisMovement.IsFullAnger())
        {
            thisMovement.ExcuteFinalAttack();
            return true;
        }

        // 스킬
        for (int n = 0; n < _coolTime.Length; ++n)
        {
            // Unlike the scan in Rutine_Attack, this checks every slot from 0 and takes the first
            // one that is open and off cooldown. It returns false if there is none.
            if (thisMovement.IsOpenSkill(n))
                if (!_coolTime[n])
                {
                    int skillIndex = 9 + n;
                    thisMovement.SetSkillIndex(skillIndex);
                    thisMovement.AMTSetPlay(HashIDs.Skill[n]);
                    SetCoolTime(n, thisMovement.GetCoolTime(n) * coolTimePercent);
                    return true;
                }
        }

        return false;
    }

    /// <summary>
    /// 조종 멈춤
    /// </summary>
    private void StopPlayer()
    {
        // Clears all three remote inputs. The avoid button is not touched here.
        thisMovement.RemoteDirMove = Vector2.zero;
        thisMovement.RemoteAttack = false;
        thisMovement.RemoteJump = false;
    }

    /// <summary>
    /// 버튼 쿨타임 코루틴
    /// </summary>
    private void SetCoolTime(int nBtnIndex, float coolTime)
    {
        // Started unnamed, so the dodge's StopCoroutine calls leave it running; only
        // StopAllCoroutines in EndPvpAutoBot cancels it.
        StartCoroutine(CheckCoolTime(nBtnIndex, coolTime));
    }
    private IEnumerator CheckCoolTime(int index, float coolTime)
    {
        // The flag stays true for coolTime seconds, so GetCoolTime 10 on VeryHard keeps the slot
        // blocked for 9 s.
        _coolTime[index] = true;
        yield return new WaitForSeconds(coolTime);
        _coolTime[index] = false;
    }

    public void OnDestroy()
    {
        thisMovement = null;
    }
}
