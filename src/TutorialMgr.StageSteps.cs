/*
 * Runs scripted stage tutorial steps as coroutines on this manager, mostly in one pattern: freeze
 * time through GlobalController, ban player control, show talk lines through InterfaceMgr and
 * yield on each one, then lift the ban and restart time. Tuto_5 takes over a nearby monster's AI
 * and walks it into two timed attacks, which the player answers with the avoid button; the second
 * round ends in a forced counter attack. Tuto_6, Tuto_6_1 and Tuto_7 cover the auto toggle, a
 * reminder, and the full-gauge button, and Tuto_8 freezes a block's monsters and ends the stage
 * through Tuto_StageEnd, which the skip popup also reaches. Start_UI_Tutorial sets a guide face
 * for some UIDs and starts a matching Lobby_ coroutine by reflection. The TimeStop/TimeStart
 * calls, the control-ban calls and the nInvincibility changes have to stay paired, because later
 * steps depend on them.
 */
using UnityEngine;
using System.Collections;
using System;
public partial class TutorialMgr : MonoBehaviour {

    /// <summary>
    /// Holds the player, keeps the monster nearest the player in Block_2-1 invincible until the
    /// player is free to act, then stops that monster's AI and drives it by hand. The scripted
    /// approach, attack and freeze happens twice: first for a plain avoid press, and then for an
    /// avoid press followed by an attack press that plays the counter attack.
    /// </summary>
    IEnumerator Tuto_5()
    {
        CharacterMovement.Gamer.SetControlBan((int)FenneVo.E_ControlBan.Other);

        // Both lookups are used without a check, so Block_2-1 must exist and hold a monster near
        // the player when this step starts.
        BlockController nowBlock = GameObject.Find("Block_2-1").GetComponent<BlockController>();
        MonsterMovement FindMonster = nowBlock.FindMonsterNearBy(CharacterMovement.Gamer.MyTransform.position, null);
		
        FindMonster.LookTarget();

        while (true)
        {
            // This is set again on every frame of the wait, so it stays 1 even if something else
            // changes it while the loop runs.
            FindMonster.cBuff.nInvincibility = 1;
            // The loop ends only when the player's skill index is at most 6 and the current
            // animation is neither Damage_1 nor Damage_2.
            if (CharacterMovement.Gamer.GetSkillIndex() <= 6 && !CharacterMovement.Gamer.CurrentAnim.Equals(HashIDs.Damage_1) && !CharacterMovement.Gamer.CurrentAnim.Equals(HashIDs.Damage_2))
                break;

            yield return null;
        }
        // This is an assignment, not a decrement, so any other invincibility count on the monster
        // is cleared as well.
        FindMonster.cBuff.nInvincibility = 0;

        yield return null;

        // Stopping by name only affects coroutines that were started with the string overload. The
        // monster's MotioinSwitching loop and the coroutine named after its current Motion are
        // both stopped, and Motion is set to ATTACK so this script can drive the monster.
        FindMonster.StopCoroutine("MotioinSwitching");
        FindMonster.StopCoroutine(FindMonster.Motion.ToString());
        FindMonster.Motion = FenneVo.E_Motion.ATTACK;
        FindMonster.SetBackMove(false);

        while (true)
        {
            // The distance is taken in 2D, because the Vector2 conversion drops z. MovetoTarget
            // runs once per frame until the gap is under 3.4 units, and if the monster never gets
            // that close this loop never ends.
            if (Vector2.Distance(FindMonster.MyTransform.position, CharacterMovement.Gamer.MyTransform.position) < 3.4f)
                break;

            FindMonster.MovetoTarget();
            yield return null;
        }



        // Time stays frozen while each Big talk box is shown. Each SetTalk call is yielded, so the
        // lines play one after another.
        GlobalController.Instance.TimeStop();
        yield return InterfaceMgr.Instance.SetTalk("저렇게 거대한 적이!!", TalkBox.BoxType.Big, true);
        yield return InterfaceMgr.Instance.SetTalk("저 정도의 크기면 누군가가 임의로 변이를 일으켰다 라고 생각할 수 있을 정도네요.", TalkBox.BoxType.Big, true);
        yield return InterfaceMgr.Instance.SetTalk("일반적인 방법으로 상대하기가 쉽지 않을 것 같아요", TalkBox.BoxType.Big, true);

        // GUNSWORD and the default case get the same line, and ARCHER and THIEF share a different
        // one. The later prompts follow the same split.
        switch ((FenneVo.E_Job)CharacterMovement.Gamer.nJob)
        {
            case FenneVo.E_Job.GUNSWORD:
                yield return InterfaceMgr.Instance.SetTalk("퍼펙트 방어를 사용해서 방어력을 순간적으로 높이면 충분히 상대할 수 있을 거에요.", TalkBox.BoxType.Big, true);
                break;
            case FenneVo.E_Job.ARCHER:
            case FenneVo.E_Job.THIEF:
                yield return InterfaceMgr.Instance.SetTalk("퍼펙트 회피를 사용해서 공격력을 순간적으로 높이면 충분히 상대할 수 있을 거에요.", TalkBox.BoxType.Big, true);
                break;
            default:
                yield return InterfaceMgr.Instance.SetTalk("퍼펙트 방어를 사용해서 방어력을 순간적으로 높이면 충분히 상대할 수 있을 거에요.", TalkBox.BoxType.Big, true);
                break;
        }

        yield return InterfaceMgr.Instance.SetTalk("일단 적의 공격을 기다려 보세요.", TalkBox.BoxType.Big, true);

        GlobalController.Instance.TimeStart();

        // Time is running again here, and the monster is walked in closer, to under 1.5 units, so
        // the attack below starts within reach.
        FindMonster.SetBackMove(false);
        while (true)
        {
            if (Vector2.Distance(FindMonster.MyTransform.position, CharacterMovement.Gamer.MyTransform.position) < 1.5f)
                break;

            FindMonster.MovetoTarget();
            yield return null;
        }

        // The monster's selected skill is set to Melee before Attack1 is played, so the scripted
        // swing uses that skill.
        FindMonster.nSelectSkillIndex = (int)SkillUID_Monster.Melee;
        FindMonster.AMTSetPlay(HashIDs.Attack1);

        // The two end-of-frame waits come before the animator's normalized time is read, so the
        // polling below starts after Attack1 has been requested for two frames.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        while (true)
        {
            // Time freezes once Attack1 is past 40% of its length, so the prompts below appear
            // mid-swing.
            if (FindMonster.GetAMTNormalizedTime() > 0.4f)
                break;

            yield return null;
        }

        GlobalController.Instance.TimeStop();

        switch ((FenneVo.E_Job)CharacterMovement.Gamer.nJob)
        {
            case FenneVo.E_Job.GUNSWORD:
                yield return InterfaceMgr.Instance.SetTalk("지금 누르면 퍼펙트 가드가 발동 돼요.", TalkBox.BoxType.Big, true);
                yield return InterfaceMgr.Instance.SetTalk("다시 말하자면 공격을 받기 직전 방어 버튼을 누르면 퍼펙트 가드가 발동 된다는 이야기지요.", TalkBox.BoxType.Big, true);
                yield return InterfaceMgr.Instance.SetTalk("퍼펙트 가드가 발동되면 적의 공격을 무시하고 공격할 수 있어요.", TalkBox.BoxType.Big, true);
                yield return InterfaceMgr.Instance.SetTalk("물론 방어력도 많이 올라간답니다.", TalkBox.BoxType.Big, true);
                break;
            case FenneVo.E_Job.ARCHER:
            case FenneVo.E_Job.THIEF:
                yield return InterfaceMgr.Instance.SetTalk("지금 누르면 퍼펙트 회피가 발동 돼요.", TalkBox.BoxType.Big, true);
                yield return InterfaceMgr.Instance.SetTalk("다시 말하자면 공격을 받기 직전 방어 버튼을 누르면 퍼펙트 회피가 발동 된다는 이야기지요.", TalkBox.BoxType.Big, true);
                yield return InterfaceMgr.Instance.SetTalk("퍼펙트 회피가 발동되면 높은 치명타율을 낼수 있어요.", TalkBox.BoxType.Big, true);
                yield return InterfaceMgr.Instance.SetTalk("물론 공격력도 많이 올라간답니다.", TalkBox.BoxType.Big, true);
                break;
            default:
                yield return InterfaceMgr.Instance.SetTalk("지금 누르면 퍼펙트 가드가 발동 돼요.", TalkBox.BoxType.Big, true);
                yield return InterfaceMgr.Instance.SetTalk("다시 말하자면 공격을 받기 직전 방어 버튼을 누르면 퍼펙트 가드가 발동 된다는 이야기지요.", TalkBox.BoxType.Big, true);
                yield return InterfaceMgr.Instance.SetTalk("퍼펙트 가드가 발동되면 적의 공격을 무시하고 공격할 수 있어요.", TalkBox.BoxType.Big, true);
                yield return InterfaceMgr.Instance.SetTalk("물론 방어력도 많이 올라간답니다.", TalkBox.BoxType.Big, true);
                break;
        }
        
        // Control is handed back, but every button except avoid is hidden and the joystick is
        // disabled, so the avoid button, marked by the guide prefab, is the only input left.
        CharacterMovement.Gamer.SetControlBan((int)FenneVo.E_ControlBan.None);

        InterfaceMgr.Instance.AttackBtn.SetActive(false);
        InterfaceMgr.Instance.JumpBtn.SetActive(false);
        InterfaceMgr.Instance.DownJumpBtn.SetActive(false);
        InterfaceMgr.Instance.SkillBtn[0].SetActive(false);
        InterfaceMgr.Instance.SkillBtn[1].SetActive(false);
        InterfaceMgr.Instance.SkillBtn[2].SetActive(false);
        InterfaceMgr.Instance.cJoystick.SetEnable(false);

        // This guide instance is reused for the second avoid prompt and for the attack prompt, and
        // it is destroyed only after the attack button is clicked.
        Transform guidLight = GameObject.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
        guidLight.position = InterfaceMgr.Instance.AvoidBtn.transform.position;


        switch ((FenneVo.E_Job)CharacterMovement.Gamer.nJob)
        {
            case FenneVo.E_Job.GUNSWORD:
                // This SetTalk is not yielded, so the small bottom box stays up while the loop
                // below polls the button.
                InterfaceMgr.Instance.SetTalk("방어 버튼을 누르세요. 퍼펙트 가드가 발동 돼요.", TalkBox.BoxType.SmallBottom, false);
                break;
            case FenneVo.E_Job.ARCHER:
            case FenneVo.E_Job.THIEF:
                InterfaceMgr.Instance.SetTalk("방어 버튼을 누르세요. 퍼펙트 회피가 발동 돼요.", TalkBox.BoxType.SmallBottom, false);
                break;
            default:
                InterfaceMgr.Instance.SetTalk("방어 버튼을 누르세요. 퍼펙트 가드가 발동 돼요.", TalkBox.BoxType.SmallBottom, false);
                break;
        }

        // The player's invincibility is raised by one rather than set, and the decrement after the
        // half-second wait below brings it back. SetCoolTime(false) is applied to the avoid button
        // before its highlight is polled.
        CharacterMovement.Gamer.cBuff.nInvincibility++;
        InterfaceMgr.Instance.AvoidBtn.SetCoolTime(false);
        while(!InterfaceMgr.Instance.AvoidBtn.IsHighLight())
        {
            yield return null;
        }

        GlobalController.Instance.TimeStart();
        // Slow motion is set at 0.4, and bAvoidBtn is set to true on every frame until 0.25 of
        // Time.deltaTime has added up. The avoid effect is turned on at the start of this window.
        GlobalController.Instance.SetTimeScale(0.4f, 0.0f);
        CharacterMovement.Gamer.SetAvoidEffect(true);
        float tempTime = 0.0f;
        while (tempTime < 0.25f)
        {
            CharacterMovement.Gamer.AMTSetValue(HashIDs.bAvoidBtn, true);
            yield return null;
            tempTime += Time.deltaTime;
        }
        GlobalController.Instance.TimeStart();
       

        // CreateSkill is started on this manager, not on the player, so StopAllCoroutines in
        // Tuto_StageEnd would stop it too.
        StartCoroutine(CharacterMovement.Gamer.CreateSkill(8));

        InterfaceMgr.Instance.AttackBtn.SetActive(true);
        InterfaceMgr.Instance.JumpBtn.SetActive(true);
        InterfaceMgr.Instance.DownJumpBtn.SetActive(true);
        InterfaceMgr.Instance.SkillBtn[0].SetActive(true);
        InterfaceMgr.Instance.SkillBtn[1].SetActive(true);
        InterfaceMgr.Instance.SkillBtn[2].SetActive(true);
        InterfaceMgr.Instance.cJoystick.SetEnable(true);

        guidLight.gameObject.SetActive(false);

        InterfaceMgr.Instance.SetTalkActive(false);

        // The player stays invincible for half a second after the buttons come back. This
        // decrement balances the increment made before the avoid prompt.
        yield return new WaitForSeconds(.5f);
        CharacterMovement.Gamer.cBuff.nInvincibility--;

        // The monster goes back to its own AI by restarting MotioinSwitching with argument 0.
        FindMonster.StartCoroutine("MotioinSwitching", 0);

        while (true)
        {
            // The threshold is 70% of MaxHp, so with MaxHp 1000 the monster becomes invincible
            // once Hp drops below 700. It stays invincible until the player is free, using the
            // same skill-index and damage-animation test as the first wait.
            if (FindMonster.Hp < FindMonster.MaxHp * 0.7f)
            {
                FindMonster.cBuff.nInvincibility = 1;
            }
              
            if (FindMonster.Hp < FindMonster.MaxHp * 0.7f && CharacterMovement.Gamer.GetSkillIndex() <= 6 && !CharacterMovement.Gamer.CurrentAnim.Equals(HashIDs.Damage_1) && !CharacterMovement.Gamer.CurrentAnim.Equals(HashIDs.Damage_2))
                break;

            yield return null;
        }

        // The defence buff and invincibility are both zeroed before the monster's AI is stopped
        // again for the second round.
        FindMonster.cBuff.fBufDefence = 0;
        FindMonster.cBuff.nInvincibility = 0;

        FindMonster.StopCoroutine("MotioinSwitching");
        FindMonster.StopCoroutine(FindMonster.Motion.ToString());
        FindMonster.Motion = FenneVo.E_Motion.ATTACK;

        // The player is held for 1.5 seconds while the monster stays on ATTACK, with its AI
        // stopped.
        CharacterMovement.Gamer.SetControlBan((int)FenneVo.E_ControlBan.Other);

        yield return new WaitForSeconds(1.5f);

        GlobalController.Instance.TimeStop();
        yield return InterfaceMgr.Instance.SetTalk("방어력이 높은 상대여서 공격이 잘 되지 않네요.", TalkBox.BoxType.Big, true);
        yield return InterfaceMgr.Instance.SetTalk("퍼펙트 카운터를 써보세요.", TalkBox.BoxType.Big, true);
        yield return InterfaceMgr.Instance.SetTalk("제가 도와 드릴께요.", TalkBox.BoxType.Big, true);
        yield return InterfaceMgr.Instance.SetTalk("한방이면 상대를 해치울 수 있을 것 같아요.", TalkBox.BoxType.Big, true);
        yield return InterfaceMgr.Instance.SetTalk("일단 적의 공격을 기다려 보세요.", TalkBox.BoxType.Big, true);

        GlobalController.Instance.TimeStart();

        // The second round skips the 3.4 approach and makes the monster face the player again
        // before walking it to under 1.5 units.
        FindMonster.SetBackMove(false);
        FindMonster.LookTarget();
        while (true)
        {
            if (Vector2.Distance(FindMonster.MyTransform.position, CharacterMovement.Gamer.MyTransform.position) < 1.5f)
                break;

            FindMonster.MovetoTarget();
            yield return null;
        }

        FindMonster.nSelectSkillIndex = (int)SkillUID_Monster.Melee;
        FindMonster.AMTSetPlay(HashIDs.Attack1);

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        while (true)
        {
            if (FindMonster.GetAMTNormalizedTime() > 0.4f)
                break;

            yield return null;
        }
        // Time freezes at the same 40% point as in the first round. The guide moves back to the
        // avoid button, and every other input is hidden again.
        GlobalController.Instance.TimeStop();

        CharacterMovement.Gamer.SetControlBan((int)FenneVo.E_ControlBan.None);

        guidLight.gameObject.SetActive(true);
        guidLight.position = InterfaceMgr.Instance.AvoidBtn.transform.position;
        InterfaceMgr.Instance.AttackBtn.SetActive(false);
        InterfaceMgr.Instance.JumpBtn.SetActive(false);
        InterfaceMgr.Instance.DownJumpBtn.SetActive(false);
        InterfaceMgr.Instance.SkillBtn[0].SetActive(false);
        InterfaceMgr.Instance.SkillBtn[1].SetActive(false);
        InterfaceMgr.Instance.SkillBtn[2].SetActive(false);
        InterfaceMgr.Instance.cJoystick.SetEnable(false);


        switch ((FenneVo.E_Job)CharacterMovement.Gamer.nJob)
        {
            case FenneVo.E_Job.GUNSWORD:
                InterfaceMgr.Instance.SetTalk("방어 버튼을 누르세요. 퍼펙트 가드가 발동 돼요.", TalkBox.BoxType.SmallBottom, false);
                break;
            case FenneVo.E_Job.ARCHER:
            case FenneVo.E_Job.THIEF:
                InterfaceMgr.Instance.SetTalk("방어 버튼을 누르세요. 퍼펙트 회피가 발동 돼요.", TalkBox.BoxType.SmallBottom, false);
                break;
            default:
                InterfaceMgr.Instance.SetTalk("방어 버튼을 누르세요. 퍼펙트 가드가 발동 돼요.", TalkBox.BoxType.SmallBottom, false);
                break;
        }
        // This second increment is balanced by the decrement after the counter attack, not by the
        // half-second wait used in the first round.
        CharacterMovement.Gamer.cBuff.nInvincibility++;
        InterfaceMgr.Instance.AvoidBtn.SetCoolTime(false);
        while (!InterfaceMgr.Instance.AvoidBtn.IsHighLight())
        {
            yield return null;
        }
        guidLight.gameObject.SetActive(false);
        GlobalController.Instance.TimeStart();
        GlobalController.Instance.SetTimeScale(0.4f, 0.0f);
        CharacterMovement.Gamer.SetAvoidEffect(true);
        tempTime = 0.0f;
        while (tempTime < 0.25f)
        {
            CharacterMovement.Gamer.AMTSetValue(HashIDs.bAvoidBtn, true);
            yield return null;
            tempTime += Time.deltaTime;
        }
        // Unlike the first round, the slow window ends with TimeStop. The following explanation
        // and the attack prompt happen with time frozen.
        GlobalController.Instance.TimeStop();

        
        yield return InterfaceMgr.Instance.SetTalk("여기서 조작하지 않으면 퍼펙트 가드가 발동 되는 것은 이미 아까 들어서 아실꺼라 생각해요.", TalkBox.BoxType.Big, true);
        yield return InterfaceMgr.Instance.SetTalk("퍼펙트 카운터는 여기서 공격 버튼만 눌러주면 된답니다", TalkBox.BoxType.Big, true);
        // Only the attack button is shown again. The loop waits for its click, and the avoid
        // button stays visible throughout.
        InterfaceMgr.Instance.AttackBtn.SetActive(true);
        guidLight.gameObject.SetActive(true);
        guidLight.position = InterfaceMgr.Instance.AttackBtn.transform.position;
        InterfaceMgr.Instance.SetTalk("공격 버튼을 누르세요. 퍼펙트 카운터가 발동 돼요.", TalkBox.BoxType.SmallBottom, false);
        while(!InterfaceMgr.Instance.AttackBtn.IsClick())
        {
            yield return null;
        }

        // The counter attack is started directly, by setting the player's skill index to
        // CounterAttack and playing its animation once the click is seen.
        GameObject.Destroy(guidLight.gameObject);
        GlobalController.Instance.TimeStart();
        CharacterMovement.Gamer.SetSkillIndex((int)SK.CounterAttack);
        CharacterMovement.Gamer.AMTSetPlay(HashIDs.CounterAttack);
        CharacterMovement.Gamer.cBuff.nInvincibility--;

        // AttackBtn is already active, so only the remaining inputs and the joystick are brought
        // back here.
        InterfaceMgr.Instance.AvoidBtn.SetActive(true);
        InterfaceMgr.Instance.JumpBtn.SetActive(true);
        InterfaceMgr.Instance.DownJumpBtn.SetActive(true);
        InterfaceMgr.Instance.SkillBtn[0].SetActive(true);
        InterfaceMgr.Instance.SkillBtn[1].SetActive(true);
        InterfaceMgr.Instance.SkillBtn[2].SetActive(true);
        InterfaceMgr.Instance.cJoystick.SetEnable(true);

        // The player gets two seconds of play before the wrap-up dialog freezes time again.
        yield return new WaitForSeconds(2.0f);
        GlobalController.Instance.TimeStop();
        CharacterMovement.Gamer.SetControlBan((int)FenneVo.E_ControlBan.Other);

        yield return InterfaceMgr.Instance.SetTalk("강력한 반격을 가할 수 있는 공격이에요.", TalkBox.BoxType.Big, true);
        yield return InterfaceMgr.Instance.SetTalk("아무리 많은 적이라도 한방에 오케이.", TalkBox.BoxType.Big, true);
        yield return InterfaceMgr.Instance.SetTalk("무적 공격을 많이 가지고 있는 보스에게는 더욱더 효과가 좋아요.", TalkBox.BoxType.Big, true);
        yield return InterfaceMgr.Instance.SetTalk("그럼 다시 달려 가요.", TalkBox.BoxType.Big, true);

        InterfaceMgr.Instance.SetTalkActive(false);

        CharacterMovement.Gamer.SetControlBan((int)FenneVo.E_ControlBan.None);
        GlobalController.Instance.TimeStart();

        // The monster may have been killed or deactivated by the counter attack, so its AI is
        // restarted only if the object still exists and is active.
        if (FindMonster != null && FindMonster.gameObject.activeSelf)
        {
            FindMonster.StartCoroutine("MotioinSwitching", 0);
        }
    }

    /// <summary>
    /// Runs Tuto_6 on this manager, so StopAllCoroutines in Tuto_StageEnd also stops it.
    /// </summary>
    void StartTuto_6()
    {
        StartCoroutine(Tuto_6());
    }

    /// <summary>
    /// Shows the auto toggle and places the guide on it, then waits with time frozen until isOn is
    /// true. If the toggle is already on, the wait ends at once.
    /// </summary>
    IEnumerator Tuto_6()
    {
        GlobalController.Instance.TimeStop();
		CharacterMovement.Gamer.SetControlBan((int)FenneVo.E_ControlBan.Other);
        yield return InterfaceMgr.Instance.SetTalk("조작이 너무 힘들다고 생각하실 것 같아요.", TalkBox.BoxType.Big, true);
        yield return InterfaceMgr.Instance.SetTalk("그렇다면 자동 전투를 가르쳐 드릴께요.", TalkBox.BoxType.Big, true);

        InterfaceMgr.Instance.AutoBtnToggle.gameObject.SetActive(true);

        Transform guidLight = GameObject.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
        guidLight.position = InterfaceMgr.Instance.AutoBtnToggle.transform.position;
        InterfaceMgr.Instance.SetTalk("자동 전투 버튼을 터치해 보세요.", TalkBox.BoxType.SmallBottom, false);
        while(!InterfaceMgr.Instance.AutoBtnToggle.isOn)
        {
            yield return null;
        }
        GameObject.Destroy(guidLight.gameObject);

        InterfaceMgr.Instance.SetTalkActive(false);
        CharacterMovement.Gamer.SetControlBan((int)FenneVo.E_ControlBan.None);
        GlobalController.Instance.TimeStart();
    }

    void StartTuto_6_1()
    {
        StartCoroutine(Tuto_6_1());
    }

    /// <summary>
    /// Plays two dialog lines with control banned and the joystick disabled, then restores both and
    /// restarts time. Nothing here waits for player input.
    /// </summary>
    IEnumerator Tuto_6_1()
    {
        GlobalController.Instance.TimeStop();

        CharacterMovement.Gamer.SetControlBan((int)FenneVo.E_ControlBan.Other);
        InterfaceMgr.Instance.cJoystick.SetEnable(false);

        yield return InterfaceMgr.Instance.SetTalk("자동 전투 중에 스킬 버튼이나 방어 버튼, 점프 버튼은 언제든지 사용할 수 있어요.", TalkBox.BoxType.Big, true);
        yield return InterfaceMgr.Instance.SetTalk("특히 방어 버튼을 정확한 타이밍에 사용하면 반격도 언제나 가능하니 참고 하세요.", TalkBox.BoxType.Big, true);
        
        CharacterMovement.Gamer.SetControlBan((int)FenneVo.E_ControlBan.None);
        InterfaceMgr.Instance.cJoystick.SetEnable(true);
        GlobalController.Instance.TimeStart();
    }

    void StartTuto_7()
    {
        StartCoroutine(Tuto_7());
    }
    /// <summary>
    /// Cancels the player's approach, hides every input including avoid, and gives the nearest
    /// monster in Block_3-1 an invincibility of 5 by assignment. It then waits 2 seconds, waits for
    /// the player to be Idle with skill index -1, and waits until the monster is within 4 units.
    /// </summary>
    IEnumerator Tuto_7()
    {
		CharacterMovement.Gamer.SetControlBan((int)FenneVo.E_ControlBan.Other);
		CharacterMovement.Gamer.ApproachCancle();
        InterfaceMgr.Instance.AttackBtn.SetActive(false);
        InterfaceMgr.Instance.AvoidBtn.SetActive(false);
        InterfaceMgr.Instance.JumpBtn.SetActive(false);
        InterfaceMgr.Instance.DownJumpBtn.SetActive(false);
        InterfaceMgr.Instance.SkillBtn[0].SetActive(false);
        InterfaceMgr.Instance.SkillBtn[1].SetActive(false);
        InterfaceMgr.Instance.SkillBtn[2].SetActive(false);
        InterfaceMgr.Instance.cJoystick.SetEnable(false);
		
		BlockController nowBlock = GameObject.Find("Block_3-1").GetComponent<BlockController>();
        MonsterMovement FindMonster = nowBlock.FindMonsterNearBy(CharacterMovement.Gamer.MyTransform.position, null);

        FindMonster.cBuff.nInvincibility = 5;
        

        yield return new WaitForSeconds(2);


        // Both conditions must hold at the same moment, the Idle animation and skill index -1, for
        // this wait to end.
        while (CharacterMovement.Gamer.CurrentAnim != HashIDs.Idle || CharacterMovement.Gamer.GetSkillIndex() != -1)
            yield return null;

        while (true)
        {
            if (Vector2.Distance(FindMonster.MyTransform.position, CharacterMovement.Gamer.MyTransform.position) < 4.0f)
                break;

            yield return null;
        }
        // Two more frames pass after the monster comes within range before its invincibility is
        // cleared.
        yield return null;
        yield return null;

		FindMonster.cBuff.nInvincibility = 0;
		
        CharacterMovement.Gamer.SetControlBan((int)FenneVo.E_ControlBan.None);
        // Anger is raised with AngerChange(1000, true, false) before the dialog that introduces
        // the full-gauge skill.
        CharacterMovement.Gamer.AngerChange(1000, true, false);

        GlobalController.Instance.TimeStop();
        yield return InterfaceMgr.Instance.SetTalk("필살기를 사용할 수 있을 만큼 분노가 가득 찼어요.", TalkBox.BoxType.Big, true);
        yield return InterfaceMgr.Instance.SetTalk("마침 보스 몬스터가 나타났네요.", TalkBox.BoxType.Big, true);
        yield return InterfaceMgr.Instance.SetTalk("필살기 버튼을 터치하면 가장 강력한 파이널 스트라이크 스킬을 사용해요.", TalkBox.BoxType.Big, true);
        yield return InterfaceMgr.Instance.SetTalk("필살기는 화면에 보이는 모든 몬스터를 공격할 수 있어요.", TalkBox.BoxType.Big, true);
        switch ((FenneVo.E_Job)CharacterMovement.Gamer.nJob)
        {
            case FenneVo.E_Job.GUNSWORD:
                yield return InterfaceMgr.Instance.SetTalk("팁을 드리자면 분노는 맞거나 공격하거나 퍼펙트 방어를 하면 채울 수 있어요.", TalkBox.BoxType.Big, true);
                break;
            case FenneVo.E_Job.ARCHER:
                yield return InterfaceMgr.Instance.SetTalk("팁을 드리자면 분노는 맞거나 공격하거나 퍼펙트 회피를 하면 채울 수 있어요.", TalkBox.BoxType.Big, true);
                break;
            case FenneVo.E_Job.THIEF:
                yield return InterfaceMgr.Instance.SetTalk("팁을 드리자면 분노는 맞거나 공격하거나 퍼펙트 회피를 하면 채울 수 있어요.", TalkBox.BoxType.Big, true);
                break;
            default:
                yield return InterfaceMgr.Instance.SetTalk("팁을 드리자면 분노는 맞거나 공격하거나 퍼펙트 방어를 하면 채울 수 있어요.", TalkBox.BoxType.Big, true);
                break;
        }
		yield return InterfaceMgr.Instance.SetTalk("쓸어버리세요!", TalkBox.BoxType.Big, true);

        InterfaceMgr.Instance.SetActiveFullGaugeBtn(true);

        Transform guidLight = GameObject.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
        guidLight.position = InterfaceMgr.Instance.FullGageBtn.transform.position;
        
        // The full-gauge button is passed to the talk box through EnableBtnVirtual while the
        // smallMiddle line is yielded.
        InterfaceMgr.Instance.talkBox.EnableBtnVirtual(InterfaceMgr.Instance.FullGageBtn.transform);

        yield return InterfaceMgr.Instance.SetTalk("필살기버튼을 터치하면 필살기인 파이널 스트라이크를 사용할 수 있어요.", TalkBox.BoxType.smallMiddle, false);
        // The press is simulated: button down while time is still frozen, time restarted, then
        // button up one frame later. The full-gauge skill is fired from code once the talk
        // finishes, not by a player touch.
        InterfaceMgr.Instance.FullGageBtn.OnButtonDown(null);
		GlobalController.Instance.TimeStart ();
		yield return null;
        InterfaceMgr.Instance.FullGageBtn.OnButtonUp(null);
        

        InterfaceMgr.Instance.AttackBtn.SetActive(true);
        InterfaceMgr.Instance.AvoidBtn.SetActive(true);
        InterfaceMgr.Instance.JumpBtn.SetActive(true);
        InterfaceMgr.Instance.DownJumpBtn.SetActive(true);
        InterfaceMgr.Instance.SkillBtn[0].SetActive(true);
        InterfaceMgr.Instance.SkillBtn[1].SetActive(true);
        InterfaceMgr.Instance.SkillBtn[2].SetActive(true);
        InterfaceMgr.Instance.cJoystick.SetEnable(true);
        // The full-gauge button is hidden again as soon as the simulated press is done.
        InterfaceMgr.Instance.SetActiveFullGaugeBtn(false);

        // Adds 1 to the SkipOpening count. Tuto_StageEnd later checks attainment of the same
        // achievement.
        AchievemenInfoManager.GetInstance().AddCount((int)FenneVo.E_Job.COMMON, (int)RSI.SkipOpening, 1, false);
        
        GameObject.Destroy(guidLight.gameObject);

        InterfaceMgr.Instance.SetTalkActive(false);

		// After one frame of cleanup, time is stopped and left stopped when this coroutine ends.
		yield return null;
        GlobalController.Instance.TimeStop();
    }

    void StartTuto_8()
    {
        StartCoroutine(Tuto_8());
    }
    /// <summary>
    /// Uses index 6 of BlockCtrl. After one second it stops each listed monster's AI coroutines and
    /// raises its invincibility by one, plays the dialog without freezing time, starts the shadow
    /// background, and ends the stage two seconds later.
    /// </summary>
    IEnumerator Tuto_8()
    {
		CharacterMovement.Gamer.SetControlBan((int)FenneVo.E_ControlBan.Other);

		BlockController nowBlock = GameController.Instance.BlockCtrl [6];
        yield return new WaitForSeconds(1.0f);
        int nCount = 0;
		// Count is read again on each pass, and an empty list skips the loop.
		while (nCount < nowBlock.MonsterList.Count) {
			nowBlock.MonsterList [nCount].StopCoroutine("MotioinSwitching");
			nowBlock.MonsterList [nCount].StopCoroutine (nowBlock.MonsterList [nCount].Motion.ToString ());
			nowBlock.MonsterList [nCount].cBuff.nInvincibility++;
			nCount++;
		}
		yield return InterfaceMgr.Instance.SetTalk ("이런 함정에 빠졌어요!", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk ("영웅들이 모이지 못하도록 적들이 미리 손을 쓴 것 같아요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk ("매복할 수 있는 장소는 이미 확인했었는데...", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk ("무조건 도망치세요. 살아서 만날 수 있다면 저희 군주님을 찾으러 오세요!!", TalkBox.BoxType.Big, true);
		// The shadow coroutine runs on this manager, so if it is still running two seconds later,
		// StopAllCoroutines in Tuto_StageEnd stops it as well.
		StartCoroutine(InterfaceMgr.Instance.ShadowBackGroundInGameCall(0.04f, 0.05f));
        yield return new WaitForSeconds(2.0f);
        Tuto_StageEnd();
    }

    /// <summary>
    /// The popup is closed first in every case. Ok sets the skip flag and ends the stage, while
    /// Cancel and any other result do nothing more, so a running step keeps going.
    /// </summary>
    void Tuto_StagePopSelect()
    {
        GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.StageTutorialSkip, null, delegate (SystemPopUp popup, E_SP eSP)
        {
            popup.Close();
            switch (eSP)
            {
                case E_SP.Ok:
                    GlobalController.Instance.IsStageTutortialSkip = true;
                    Tuto_StageEnd();
                    break;
                case E_SP.Cancel:
                    break;
            }
        });
    }

    /// <summary>
    /// Time is restarted first, then the auto toggle is cleared and InterfaceMgr is hidden.
    /// StopAllCoroutines cancels every coroutine on this manager, including a caller such as
    /// Tuto_8, before StageClear is started, so the new coroutine is not caught by it.
    /// </summary>
    void Tuto_StageEnd()
    {
        GlobalController.Instance.TimeStart();
        InterfaceMgr.Instance.AutoBtnToggle.isOn = false;
        InterfaceMgr.Instance.SetActive(false);
        StopAllCoroutines();
        StartCoroutine(GameController.Instance.StageClear());
        CharacterStorage.EndProgressTutorial(true);
		AchievemenInfoManager.GetInstance ().Check_AchievementAttainment ((int)FenneVo.E_Job.COMMON, (int)RSI.SkipOpening);
    }

    /// <summary>
    /// UIDs 11 to 35 set the GUIDE face with their own UID, except 20, 21 and 28. Those three, and
    /// any value outside the cases, set no face.
    /// </summary>
    public void Start_UI_Tutorial(int _nTutorialUID)
    {
        switch(_nTutorialUID)
        {
            case 11:
		        PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 12:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 13:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 14:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 15:
				PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 16:
				PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 17:
				PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 18:
				PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 19:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 20:
                break;
            case 21:
                
                break;


            case 22:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 23:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 24:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 25:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 26:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 27:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 28:
                break;

            case 29:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 30:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 33:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 31:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 34:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 32:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;

            case 35:
                PopupMgr.Instance.SetFace((int)HashIDs.GUIDE, _nTutorialUID);
                break;
        }
        // The name is built from the UID, so 12 looks up Lobby_12 among public or non-public
        // instance methods. A match must take no parameters and return an IEnumerator, or the
        // Invoke call or the cast throws. If nothing matches, no coroutine starts.
        var method = this.GetType().GetMethod("Lobby_" + _nTutorialUID, System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.InvokeMethod);
        if (method != null)
        {
            StartCoroutine((IEnumerator)method.Invoke(this, null));
        }
    }
}
