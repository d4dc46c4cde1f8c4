/*
 * Runs a CharacterMovement automatically in a hunting stage, chasing and hitting monsters from
 * MonsterList through its remote inputs. StartRadeAutoHunting picks a coroutine for the stage by
 * reflection and falls back to AutoBot_Base. Either loop selects a target, then repeats the
 * one-frame Hunting pass until that target is lost. Hunting picks a skill when the auto-skill buff
 * allows it, sends the skill use over NetworkScript and tracks cooldowns in _coolTime with timer
 * coroutines. EndRadeAutoHunting runs on death, stops everything and clears those flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using FenneVo;
public class RadeAutoBot : MonoBehaviour
{
    public CharacterMovement thisMovement;
    /// <summary>
    /// The monster being chased. Hunting reads it, and the selection loops rewrite it on each pass.
    /// </summary>
    private MonsterMovement Target;
    /// <summary>
    /// Targeting candidates. Only entries that are alive and share the character's GetCollider
    /// result are chosen.
    /// </summary>
    public List<MonsterMovement> MonsterList = new List<MonsterMovement>();
    private bool[] _coolTime = new bool[3];

    /// <summary>
    /// 오토 사냥 시작
    /// </summary>
    public void StartRadeAutoHunting()
    {
        thisMovement.DeathCall += EndRadeAutoHunting;
        // Looks up an instance method, public or private, named AutoBot_ plus the negated
        // LoadStage, so LoadStage -4 gives AutoBot_4. When no such method exists, AutoBot_Base
        // runs.
        MethodInfo auto = GetType().GetMethod("AutoBot_" + -GlobalController.LoadStage, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        if (auto == null)
            StartCoroutine("AutoBot_Base");
        else
            StartCoroutine(auto.Name);
    }

    /// <summary>
    /// 오토 사냥 멈춤
    /// </summary>
    public void EndRadeAutoHunting()
    {
        StopAllCoroutines();
        // The timers were cancelled above, so the flags are reset here; otherwise the slots would
        // stay blocked.
        for (int i = 0; i < _coolTime.Length; ++i)
            _coolTime[i] = false;
        StopPlayer();
    }

    /// <summary>
    /// 조종 멈춤
    /// </summary>
    private void StopPlayer()
    {
        // Clears DirMove and the RemoteDirMove steering used by the bot.
        thisMovement.DirMove = Vector2.zero;
        thisMovement.RemoteDirMove.x = 0;
        thisMovement.RemoteAttack = false;
        thisMovement.RemoteJump = false;
    }

    /// <summary>
    /// 기본 오토
    /// </summary>
    private IEnumerator AutoBot_Base()
    {
        // Random start delay of 0.3 to 1.5 s.
        yield return new WaitForSeconds(Random.Range(0.3f, 1.5f));

        for (; ; )
        {
            // 타겟 가져옴
            Target = null;
            // Takes the first living monster whose GetCollider result equals the character's.
            for (int n = 0; n < MonsterList.Count; ++n)
                if (!MonsterList[n].IsDeath())
                    if (thisMovement.GetCollider() == MonsterList[n].GetCollider())
                    {
                        Target = MonsterList[n];
                        break;
                    }
            // 타겟이 없다면 대기
            if (Target == null)
            {
                StopPlayer();
                yield return new WaitForEndOfFrame();
                continue;
            }
            // 타겟이 있다면
            for (; ; )
            {
                // Hunting repeats until the target dies or its collider stops matching, and then a
                // new target is chosen.
                if (Target.IsDeath() || thisMovement.GetCollider() != Target.GetCollider())
                {
                    StopPlayer();
                    break;
                }
                yield return StartCoroutine("Hunting");
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// 쫒아가서 때림
    /// </summary>
    private IEnumerator Hunting()
    {
        // rangeGap shifts the reach by up to ±0.3. nAttackType (0..99) picks a skill when below 30
        // and otherwise adds an attack pause.
        float rangeGap = Random.Range(-0.3f, 0.3f);

        int nAttackType = Random.Range(0, 100);
        E_Action_Index selectSkill = E_Action_Index.ATTACK_1;
        int skillIndex = 0;
        if (thisMovement.cBuff.bAutoSkill && nAttackType < 30)
        {
            // The scan does not stop on a match, so the last ready slot from nAttackType / 10 up
            // to 2 wins: a roll of 5 with all slots ready picks slot 2. It stops early while a
            // skill plays or a damage animation runs, keeping any pick made so far.
            int nIndex = nAttackType / 10;
            while (nIndex < 3)
            {
                if (thisMovement.IsOpenSkill(nIndex))
                    if(!_coolTime[nIndex])
                    {
                        if (thisMovement.GetSkillIndex() > 6)
                            break;
                        if (thisMovement.CurrentAnim.Equals(HashIDs.Damage_1) || thisMovement.CurrentAnim.Equals(HashIDs.Damage_2))
                            break;

                        selectSkill = (E_Action_Index)(9 + nIndex);
                        skillIndex = nIndex;
                    }
                nIndex++;
            }
        }

        // Steps toward the target, then compares the absolute value RemoteMoveX returns with the
        // chosen action's range plus rangeGap.
        if (Mathf.Abs(thisMovement.RemoteMoveX(Target.MyTransform.position, 1)) < thisMovement.GetSkillRange(selectSkill) + rangeGap)
        {
            thisMovement.RemoteDirMove.x = 0;
            thisMovement.LookAtPos(Target.MyTransform.position.x);

            if (thisMovement.cBuff.bAutoSkill)
            {
                // 분노
                if (thisMovement.IsFullAnger())
                {
                    thisMovement.RadeFinalAttack.Call(thisMovement);
                }
                // 스킬
                else if (selectSkill != E_Action_Index.ATTACK_1)
                {
                    thisMovement.SetSkillIndex((int)selectSkill);
                    thisMovement.AMTSetPlay(HashIDs.Skill[skillIndex]);
                    // Sends the character index, 1 when inverted and 0 otherwise, the action index
                    // and 0.
                    NetworkScript.Instance.SendPveAction(thisMovement.nIndex, thisMovement.GetInvert() ? 1 : 0, (int)selectSkill, 0);
                    // Unlike the PvP bot, the cooldown here is used without scaling.
                    SetCoolTime(skillIndex, thisMovement.GetCoolTime(skillIndex));
                }
            }

            thisMovement.RemoteAttack = true;

            // For rolls of 31..99, the attack input is released and pressed again after 0.2 /
            // AttackSpeed seconds during Attack1 or Attack2, for example 0.1 s at AttackSpeed 2.
            if (nAttackType > 30)
            {
                thisMovement.RemoteAttack = false;
                float fGapTime = 0.2f / thisMovement.PercentState.AttackSpeed;
                if (thisMovement.CurrentAnim == HashIDs.Attack1)
                    yield return new WaitForSeconds(fGapTime);
                else if (thisMovement.CurrentAnim == HashIDs.Attack2)
                    yield return new WaitForSeconds(fGapTime);

                thisMovement.RemoteAttack = true;
                rangeGap = Random.Range(-0.3f, 0.3f);

                nAttackType = Random.Range(0, 100);
            }

        }
        else
        {
            thisMovement.RemoteAttack = false;
        }
        // Each pass ends after a frame, so the caller's loop re-checks the target once per frame.
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 버튼 쿨타임 코루틴
    /// </summary>
    private void SetCoolTime(int nBtnIndex, float coolTime)
    {
        StartCoroutine(CheckCoolTime(nBtnIndex, coolTime));
    }
    private IEnumerator CheckCoolTime(int index, float coolTime)
    {
        _coolTime[index] = true;
        yield return new WaitForSeconds(coolTime);
        _coolTime[index] = false;
    }


    private IEnumerator AutoBot_4()
    {
        // Monsters with this Data.nUID get the knock-down jump sequence below instead of normal
        // hunting.
        int blokUID = 163;
        yield return new WaitForSeconds(Random.Range(0.3f, 1.5f));

        for (; ; )
        {
            // 타겟 가져옴
            Target = null;
            for (int n = 0; n < MonsterList.Count; ++n)
                if (!MonsterList[n].IsDeath())
                    if (thisMovement.GetCollider() == MonsterList[n].GetCollider())
                    {
                        Target = MonsterList[n];
                        break;
                    }
            // 타겟이 없다면 대기
            if (Target == null)
            {
                StopPlayer();
                yield return new WaitForEndOfFrame();
                continue;
            }

            // 상자가 죽으면 뽁!!
            if (Target.Data.nUID == blokUID && Target.CurrentAnim == HashIDs.KnockDown)
            {
                // Walks to the knocked-down target until the absolute value RemoteMoveX returns is
                // at most 1, then jumps.
                while (Mathf.Abs(thisMovement.RemoteMoveX(Target.MyTransform.position, 0)) > 1)
                {
                    // 보통 걸리는 시간 딜레이
                    yield return new WaitForEndOfFrame();
                }

                thisMovement.RemoteJump = true;
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();

                // 상자나는 파핑~
                if (Target.CurrentAnim == HashIDs.KnockDown)
                {
                    // If the target is still knocked down, the bot waits to land, jumps again,
                    // waits until its vertical velocity reaches -1 or lower, and then jumps a
                    // third time.
                    while (!thisMovement.cGravity.bGrounded)
                    {
                        yield return new WaitForEndOfFrame();
                    }

                    thisMovement.RemoteJump = true;
                    yield return new WaitForEndOfFrame();
                    yield return new WaitForEndOfFrame();

                    while (thisMovement.GetGravityVelocity().y > -1)
                    {
                        yield return new WaitForEndOfFrame();
                    }

                    thisMovement.RemoteJump = true;
                }

                yield return new WaitForEndOfFrame();

                continue;
            }

            // 타겟이 있다면
            for (; ; )
            {
                // Hunting also stops when that special monster is knocked down, so the jump
                // sequence above runs on the next pass.
                if (Target.IsDeath() || thisMovement.GetCollider() != Target.GetCollider() || ((Target.Data.nUID == blokUID) && (Target.CurrentAnim == HashIDs.KnockDown)))
                {
                    StopPlayer();
                    break;
                }
                yield return StartCoroutine("Hunting");
            }
        }
    }

    public void OnDestroy()
    {
        Target = null;
        thisMovement = null;
        MonsterList.Clear();
        MonsterList = null;
    }
}
