/*
 * Extends CharacterMovement with this character's evade, counter and final-attack behaviour.
 * AvoidBegin starts the avoid cooldown and opens a short counter window, tracked in eCounterState
 * by CheckAvoidTime. If OnTriggerEnter2D takes a hit while that window is ENABLE, it starts
 * ExcuteCounter, slows time and zooms the camera. CounterCalculate then faces the nearest monster,
 * and StayCounterAttack plays the counterattack and reports it over the network. ExcuteFinalAttack
 * stops global time and hides the UI, then hands off to a coroutine that runs on unscaled time;
 * CameraZoomRestore and CameraCullingOut put the camera, time and UI back.
 */
using UnityEngine;
using System.Collections;
using FenneVo;
using System.Collections.Generic;

public class Archer : CharacterMovement
{

    /// <summary>
    /// Length in seconds of the counter window after an avoid begins; CheckAvoidTime also subtracts
    /// it from AvoidDelay.
    /// </summary>
    private float CounterTime = 0.25f;
    /// <summary>
    /// Effect id of the cut-in; it is stocked in OriginalInit and fetched at the start of
    /// ExcuteFinalAttackRoutine.
    /// </summary>
    private int ID_Cutin = 173;

    public Archer()
    {
    }

	/// <summary>
	/// Stocks the effects this character uses up front and hooks a camera vibration to the triggers
	/// of skill slots 10 and 11.
	/// </summary>
	protected override void OriginalInit () 
    {
        EffectMgr.StockEffect(AvoidID);
        EffectMgr.StockEffect(ID_Cutin);
        EffectMgr.StockEffect(50010);
        EffectMgr.StockEffect(50011);
        haveSkill[10].RegisterTriggerCallBack(TriggerCallBack_Skill_2n3);
        haveSkill[11].RegisterTriggerCallBack(TriggerCallBack_Skill_2n3);
	}
    public override void LoadShareEffect()
    {
        base.LoadShareEffect();
        // Adds two ids derived from AvoidID to the shared set; for example, an AvoidID of 5 would
        // stock 6 and 100006.
        EffectMgr.StockEffect(AvoidID+1);
        EffectMgr.StockEffect(100000+AvoidID+1);
    }
    public void TriggerCallBack_Skill_2n3()
    {
        CameraEffect(CharacterMovement.E_CCE.Vibration);
    }
    /// <summary>
    /// Here the avoid cooldown starts when the avoid begins, so AvoidEnd only has to clear
    /// beginAvoid.
    /// </summary>
    public override void AvoidBegin()
    {
        base.AvoidBegin();
        beginAvoid = true;
        StartCoroutine(CheckAvoidTime());
        StartCoroutine(SetAvoidCoolTime(AvoidDelay));
        EffectMgr.GetStorageEffect(AvoidID, MyTransform);
    }
    protected override void AvoidEnd()
    {
        beginAvoid = false;
    }
    /// <summary>
    /// Cancels any attack, blocks a second avoid and opens the counter window for CounterTime
    /// seconds. The state falls back to DISABLE only if it is still ENABLE, so a counter that has
    /// already moved it to COUNTERATTACK is left alone. The last wait makes the routine last
    /// AvoidDelay in total; with AvoidDelay 1.0 it waits a further 0.75 s.
    /// </summary>
    IEnumerator CheckAvoidTime()
    {
        CancelAttack();
        bEnableAvoid = false;
        eCounterState = CounterState.ENABLE;
        yield return new WaitForSeconds(CounterTime);
        if (eCounterState.Equals(CounterState.ENABLE)) eCounterState = CounterState.DISABLE;
        yield return new WaitForSeconds(AvoidDelay - CounterTime);
    }

    /// <summary>
    /// Resets the time scale to 1, undoing the 0.4 slow-down set when the counter hit landed.
    /// </summary>
    protected override void CounterCalculate()
    {
        AMTSetValue(HashIDs.bAvoidBtn, false);
        eCounterState = CounterState.COUNTERATTACK;
        GlobalController.Instance.SetTimeScale(1.0f, 0f);

        Vector2 Pos = new Vector2();
        // FindApproachMonster leaves Pos at zero when it finds nothing, and the check below then
        // keeps the current facing.
        FindApproachMonster(ref Pos);

        if (Pos != Vector2.zero) LookAtPos(Pos.x);
        StartCoroutine(StayCounterAttack());
    }
    /// <summary>
    /// The +1/-1 control-ban pair locks input only for the frame in which the counter animation
    /// starts.
    /// </summary>
    IEnumerator StayCounterAttack()
    {
        SetControlBan(1);
        PlayCounterAttack();
        yield return null;
        SetControlBan(-1);

        // Skill index 7 is sent with a direction flag of 1 when bInvert is set. PvP uses
        // SendAction, Rade uses SendPveAction with nIndex, and other modes send nothing.
        SetSkillIndex(7);
        if (eGameMode == GameMode.Pvp)
            NetworkScript.Instance.SendAction(bInvert ? 1 : 0, 7, 0);
        else if (eGameMode == GameMode.Rade)
            NetworkScript.Instance.SendPveAction(nIndex, bInvert ? 1 : 0, 7, 0);
        eCounterState = CounterState.DISABLE;
    }
    void PlayCounterAttack() { AMTSetPlay(HashIDs.CounterAttack); }


    /// <summary>
    /// Does nothing if the character is dead. Otherwise it hides the UI, resets colour and alpha,
    /// locks skill index 12 and bans control, then starts the routine by name before stopping
    /// global time. The routine measures its waits in unscaled time.
    /// </summary>
    public override void ExcuteFinalAttack()
    {
        if (bDeath) return;
        cInterfaceMgr.SetActive(false);
        CP_DeleteAll();
        ColorChange(CP_ColorType.Normal, 0f);
        SetAlphaBody(1f);
        SetSkillIndex(12);
        SkillIndexChangeBan = true;
        EffectMgr.GetStorageEffect(ID_FinalAttackStart, MyTransform);
        SetControlBan(1);
        StartCoroutine("ExcuteFinalAttackRoutine");
        GlobalController.Instance.TimeStop();
    }
    IEnumerator ExcuteFinalAttackRoutine()
    {
        EffectMgr.GetStorageEffect(ID_Cutin, MyTransform).SendMessage("SetPosition", new Vector2(0f, -100f), SendMessageOptions.DontRequireReceiver);
        // The start time is taken before the asset load, so the loop below keeps the cut-in up for
        // at least 0.8 unscaled seconds. A load that already took longer skips the loop.
        float loadTime = Time.unscaledTime;
        BundleMgrInfo Info = AssetManager.CreateBundle(EffectManager.GetEffectPath(171));
        Info.Use();
        AssetBundleRequest request = Info.assetBundle.LoadAssetAsync("Eff_cha2_skill4_effect", typeof(GameObject));        
        yield return request;
        while (Time.unscaledTime - loadTime < 0.8f)
        {
            yield return new WaitForEndOfFrame();
        }
        if (bDeath)
            yield break;

        // Installs the final attack with the loaded asset; the bundle is released only after that
        // install finishes.
        yield return StartCoroutine(FinalAttackInstall(request.asset));
        Info.UnUse();
        SetControlBan(-1);
        // Resets skill speed and slow factor before playing Skill[3].
        fSkillSpeed = 1.0f;
        efSlow = 1.0f;
        CalculateSpeed();
        AMTSetPlay(HashIDs.Skill[3]);

        yield return new WaitForEndOfFrame();

        // The skill index lock is lifted one frame after the animation starts.
        SkillIndexChangeBan = false;
        // Drains the gauge by 1000 and tells any FullGauge listener that it is no longer full.
        AngerChange(-1000, true, false);
        if (FuncFullGauge != null) FuncFullGauge("FullGauge", false);
        ScrollCamera.Instance.Culling(true);
        ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomIn, AnimatorUpdateMode.UnscaledTime, 1.8f, 4.5f, 0.0f, 30, new ChangeTargetInfo(MyTransform, E_TargetType.OtherPlayerFA)));
        CancelAttack();
        // Switches the animator to unscaled time, so the attack animation plays while global time
        // is stopped.
        AMTSetUpdateMode(AnimatorUpdateMode.UnscaledTime);
    }
    void CameraZoomRestore()
    {
        ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomRestore, AnimatorUpdateMode.UnscaledTime, 0f, 4.5f, 0.0f, 30, null));
    }
    /// <summary>
    /// Reverses the final-attack state: it turns culling off, waits one frame, restarts global
    /// time, returns the animator to normal time and shows the UI again.
    /// </summary>
    IEnumerator CameraCullingOut()
    {
        ScrollCamera.Instance.Culling(false);
        yield return new WaitForEndOfFrame();
        GlobalController.Instance.TimeStart();
        AMTSetUpdateMode(AnimatorUpdateMode.Normal);
        fSkillSpeed = 1.0f;
        CalculateSpeed();
        cInterfaceMgr.SetActive(true);
    }
    void OnTriggerEnter2D(Collider2D Col)
    {
        E_Layer_Index layer = (E_Layer_Index)Col.gameObject.layer;
        if (TriggerIgnore(layer)) return;
        switch (layer)
        {
            case E_Layer_Index.Playerattack:
            case E_Layer_Index.OtherPlayerAttack:
            case E_Layer_Index.MonsterAttack:
                // For the three attack layers, an invincible character, or a hit that the
                // attacker's TriggerEnter2D marks through isHitCheck, ends handling before any
                // damage.
                HitCall.Call();
                {
                    if (CheckInvincibility()) return;
                    TriggerInfo trigInfo = new TriggerInfo(MyTransform, true);
                    Col.SendMessage("TriggerEnter2D", trigInfo, SendMessageOptions.DontRequireReceiver);
                    if (trigInfo.isHitCheck) return;
                }
                {
                    Skill_Movement Target = Col.transform.root.GetComponent<Skill_Movement>();

                    // A hit counts as evaded while beginAvoid is set or the Avoid_1 animation is
                    // playing.
                    if (beginAvoid || CurrentAnim == HashIDs.Avoid_1)
                    {
                        // Inside the counter window the hit triggers a counter instead of damage.
                        // Attacks whose penetrate mode is MOVE_AFTER_TARGETFOLLOW are forced
                        // inactive.
                        if (eCounterState.Equals(CounterState.ENABLE))
                        {
                            StartCoroutine(ExcuteCounter(CounterTime));
                            GlobalController.Instance.SetTimeScale(0.4f, 1.0f);
                            ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomInOut, AnimatorUpdateMode.Normal, 1.8f, 3f, 0.0f, 0, null));
                            SetAvoidEffect(true);
                            if(Target.ePenetratAfter == Skill_Root.E_PenetrateFinish.MOVE_AFTER_TARGETFOLLOW)
                            {
                                Target.MustDeActive();
                            }
                            return;
                        }
                        else
                        {
                            // Outside the window the hit is still dodged unless Avoid_1 is at
                            // least 90% done. At 0.5 it is dodged, at 0.95 damage applies, and if
                            // beginAvoid is set without Avoid_1 playing, delayT stays 0 and the
                            // hit is always dodged.
                            float delayT = 0f;
                            if (CurrentAnim == HashIDs.Avoid_1)
                                delayT = GetAMTNormalizedTime();

                            if (delayT < 0.9f)
                            {
                                if(Target.ePenetratAfter == Skill_Root.E_PenetrateFinish.MOVE_AFTER_TARGETFOLLOW)
                                {
                                    Target.MustDeActive();
                                }
                                return;
                            }
                        }
                    }
                    stDamage Damage = new stDamage();

                    // Monster attacks use CalculateDamage and player attacks use
                    // PvPCalculateDamage. The result sets the hit effect, the damage taken and the
                    // flip direction.
                    if (layer == E_Layer_Index.MonsterAttack) Target.CalculateDamage(this, ref Damage);
                    else if (layer == E_Layer_Index.OtherPlayerAttack || layer == E_Layer_Index.Playerattack) Target.PvPCalculateDamage(this, ref Damage);


                    SetHitEffect(Damage.data.nUID, Col.transform.position, Damage.Critical);
                    CalculateDamage(ref Damage, false);

                    MustFlip(Damage.fDir);
                }
                break;
            case E_Layer_Index.FallingRock:
                Falling();
                break;
        }
    }
    public override bool CheckInvincibility()
    {
        return base.CheckInvincibility();
    }

    /// <summary>
    /// Plays Damage_1 only when the character is alive and not invincible, the avoid button
    /// parameter is false and a hit motion is allowed.
    /// </summary>
    public override void CheckAfterHit()
    {
        if (CheckInvincibility() || bDeath) return;
        if (AMTGetBool(HashIDs.bAvoidBtn)) return;
        if (IsPossibleHitMotion() == false) return;
        AMTSetPlay(HashIDs.Damage_1);
        CancelAttack();
    }
}
