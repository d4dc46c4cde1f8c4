/*
 * Extends CharacterMovement with this character's evade, counter and final attack, plus an
 * afterimage trail. The avoid applies a buff for its duration and starts the cooldown when it
 * ends. A counter may dash toward the target before striking. After the final attack starts,
 * TrailRoutine copies the body sprites (spRender) into trailList each frame and replays them
 * through two SpriteRenderer arrays at different lags, with ShownHide scaling each group in and
 * out.
 */
using UnityEngine;
using System.Collections;
using System;
using FenneVo;
using System.Collections.Generic;
using LitJson;

public class Sword : CharacterMovement
{
    /// <summary>
    /// Length in seconds of the counter window opened by CheckAvoidTime.
    /// </summary>
    private float CounterTime = 0.25f;
    private int ID_Cutin = 73;
    /// <summary>
    /// Snapshot of one body sprite and its local position, taken in a single frame.
    /// </summary>
    public struct TrailInfo
    {
        public Sprite sprite;
        public Vector2 localPos;
        public TrailInfo(Sprite sprite, Vector2 localPos)
        {
            this.sprite = sprite;
            this.localPos = localPos;
        }
    }
    /// <summary>
    /// Queue of snapshots, spRender.Length entries per recorded frame. trail_0 reads it in blocks
    /// of trail_0.Length, and trail_1 consumes entries from the front.
    /// </summary>
    private List<TrailInfo> trailList = new List<TrailInfo>();
    /// <summary>
    /// TrailEnable and OnDestroy index trail_1 with trail_0's length, so trail_1 needs at least
    /// that many elements. A trail_0 block lines up with one frame's snapshot only when trail_0 and
    /// spRender have the same length.
    /// </summary>
    public SpriteRenderer[] trail_0;
    public SpriteRenderer[] trail_1;

    public Sword()
    {
    }

    /// <summary>
    /// Installs the FINAL_STRIKE skill, stocks effects, sets bApproach and hooks a camera vibration
    /// to the triggers of skill slots 9, 10 and 11.
    /// </summary>
    protected override void OriginalInit ()
    {
        SkillInstall(CharacInfo, E_Action_Index.FINAL_STRIKE, E_Skill_Classify.FINAL_STRIKE);
        EffectMgr.StockEffect(AvoidID);
        EffectMgr.StockEffect(ID_Cutin);
        EffectMgr.StockEffect(100073);
        EffectMgr.StockEffect(50005);
        EffectMgr.StockEffect(50004);
        EffectMgr.StockEffect(50003);
        EffectMgr.StockEffect(50002);
        bApproach = true;
        haveSkill[9].RegisterTriggerCallBack(TriggerCallBack_Skill_1_2_3);
        haveSkill[10].RegisterTriggerCallBack(TriggerCallBack_Skill_1_2_3);
        haveSkill[11].RegisterTriggerCallBack(TriggerCallBack_Skill_1_2_3);
	}
    public override void LoadShareEffect()
    {
        base.LoadShareEffect();
        // Adds two ids derived from AvoidID to the shared set, for example 6 and 100006 for an
        // AvoidID of 5.
        EffectMgr.StockEffect(AvoidID+1);
        EffectMgr.StockEffect(100000+AvoidID+1);
    }
    public void TriggerCallBack_Skill_1_2_3()
    {
        CameraEffect(CharacterMovement.E_CCE.Vibration);
    }
    /// <summary>
    /// The AvoidID buff lasts from here until AvoidEnd, which also starts the cooldown, so the
    /// cooldown counts from the end of the avoid.
    /// </summary>
    public override void AvoidBegin()
    {
        base.AvoidBegin();
        beginAvoid = true;
        StartCoroutine(CheckAvoidTime());
        AddBuff(AvoidID);
    }
    protected override void AvoidEnd()
    {
        beginAvoid = false;
        DelBuff(AvoidID);
        StartCoroutine(SetAvoidCoolTime(AvoidDelay));
    }
    IEnumerator CheckAvoidTime()
    {
        CancelAttack();
        bEnableAvoid = false;
        eCounterState = CounterState.ENABLE;
        yield return new WaitForSeconds(CounterTime);
        // Closes the window only if no counter has already changed the state.
        if (eCounterState.Equals(CounterState.ENABLE)) eCounterState = CounterState.DISABLE;
    }

    /// <summary>
    /// Runs the base counter logic first, then decides between dashing and striking in place. With
    /// NearDis 2, a target 3.5 away is approached first, while one 1.5 away is struck in place. A
    /// zero Pos means no target, and the character strikes in place without turning.
    /// </summary>
    protected override void CounterCalculate()
    {
        base.CounterCalculate();

        AMTSetValue(HashIDs.bAvoidBtn, false);
        eCounterState = CounterState.COUNTERATTACK;
        GlobalController.Instance.SetTimeScale(1.0f, 0f);

        Vector2 Pos = new Vector2();
        FindApproachMonster(ref Pos);
        float NearDis = 0;
        float FarDis = 0;
        GetCountAttackRange(ref NearDis, ref FarDis);
        if (Pos != Vector2.zero && Vector2.Distance(Pos, transform.position) > NearDis)
        {
            StartCoroutine(ApproachAfterCounterAttack(Pos));
        }
        else
        {
            if (Pos != Vector2.zero) LookAtPos(Pos.x);
            StartCoroutine(StayCounterAttack());
        }

    }
    /// <summary>
    /// Control stays banned for the whole approach and is released one frame after the counter
    /// animation starts. The network report and state reset match StayCounterAttack.
    /// </summary>
    IEnumerator ApproachAfterCounterAttack(Vector2 Pos)
    {
        SetControlBan(1);
        yield return StartCoroutine(Approach(Pos));
        PlayCounterAttack();
        yield return null;
        SetControlBan(-1);

        SetSkillIndex(7);
        if (eGameMode == GameMode.Pvp)
            NetworkScript.Instance.SendAction(bInvert ? 1 : 0, 7, 0);
        else if (eGameMode == GameMode.Rade)
            NetworkScript.Instance.SendPveAction(nIndex, bInvert ? 1 : 0, 7, 0);
        eCounterState = CounterState.DISABLE;
    }
    IEnumerator StayCounterAttack()
    {
        SetControlBan(1);
        PlayCounterAttack();
        yield return null;
        SetControlBan(-1);

        SetSkillIndex(7);
        if (eGameMode == GameMode.Pvp)
            NetworkScript.Instance.SendAction(bInvert ? 1 : 0, 7, 0);
        else if (eGameMode == GameMode.Rade)
            NetworkScript.Instance.SendPveAction(nIndex, bInvert ? 1 : 0, 7, 0);
        eCounterState = CounterState.DISABLE;
    }
    void PlayCounterAttack() { AMTSetPlay(HashIDs.CounterAttack); }


    /// <summary>
    /// Does nothing if the character is dead. Otherwise it hides the UI, locks skill index 12, bans
    /// control and starts the routine by name before stopping global time.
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
        // Adds unscaledDeltaTime after each end of frame and checks it before adding, so the
        // cut-in holds for just over 1.2 unscaled seconds whatever the time scale.
        float Delay = 0.0f;
        while(true)
        {
            if (Delay > 1.2f) break;
            yield return new WaitForEndOfFrame();
            Delay += Time.unscaledDeltaTime;
        }
        if (bDeath)
            yield break;

        // No asset is preloaded here, so null is passed to the install.
        yield return StartCoroutine(FinalAttackInstall(null));
        SetControlBan(-1);
        // Skill speed is raised to 1.2 for the attack; CameraCullingOut sets it back to 1.0.
        fSkillSpeed = 1.2f;
        efSlow = 1.0f;
        CalculateSpeed();
        AMTSetPlay(HashIDs.Skill[3]);

        yield return new WaitForEndOfFrame();

        SkillIndexChangeBan = false;
        AngerChange(-1000, true, false);
        if (FuncFullGauge != null) FuncFullGauge("FullGauge", false);
        ScrollCamera.Instance.Culling(true);
        ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomIn, AnimatorUpdateMode.UnscaledTime, 1.8f, 3f, 0.0f, 30, new ChangeTargetInfo(MyTransform, E_TargetType.OtherPlayerFA)));
        CancelAttack();
        AMTSetUpdateMode(AnimatorUpdateMode.UnscaledTime);
        // Trail recording starts only after the zoom and the animator switch to unscaled time.
        StartCoroutine(TrailRoutine());
    }
    /// <summary>
    /// Runs every frame on unscaled time. trail_0 replays the snapshot recorded about 0.17 s
    /// earlier and trail_1 the one about 0.53 s earlier. Recording stops after 2.8 s, trail_1 then
    /// drains the queue, and the loop exits only when trail_1 finds it empty.
    /// </summary>
    IEnumerator TrailRoutine()
    {
        trailList.Clear();
        float recodTime = 0f;
        int trailIndex = 0;
        bool show_0 = false;
        bool show_1 = false;
        TrailEnable(true);
        while(true)
        {
            recodTime += Time.unscaledDeltaTime;
			
			// trailIndex counts whole blocks ahead of the queue's front.
			int standIndex = trailIndex * trail_0.Length;
			
			// Shows a block only when all of it has been recorded, and hides trail_0 once it
			// catches up with the end of the queue.
			if(recodTime >= 0.17f && trailList.Count >= standIndex + trail_0.Length)
			{
                if (!show_0)
                {
                    show_0 = !show_0;
                    StartCoroutine(ShownHide(trail_0[0].transform, show_0));
                }
				for(int i=0; i<trail_0.Length; i++)
				{
                    trail_0[i].sprite = trailList[standIndex + i].sprite;
                    // Element 0 keeps its own position because ShownHide animates its transform.
                    if (i != 0)
                    {
                        trail_0[i].transform.localPosition = trailList[standIndex+i].localPos;
                    }
                }
                trailIndex++;
			}
            else if(show_0)
            {
                show_0 = !show_0;
                StartCoroutine(ShownHide(trail_0[0].transform, show_0));
            }
			
			if(recodTime >= 0.53f && trailList.Count > 0)
			{
                if (!show_1)
                {
                    show_1 = !show_1;
                    StartCoroutine(ShownHide(trail_1[0].transform, show_1));
                }
                // This reads and removes up to trail_1.Length entries from the front of the list,
                // and stops early when fewer remain.
                for (int i = 0; i < trail_1.Length && trailList.Count > 0; i++)
				{
                    trail_1[i].sprite = trailList[0].sprite;
                    if (i != 0)
                    {
                        trail_1[i].transform.localPosition = trailList[0].localPos;
                    }
                    trailList.RemoveAt(0);
				}
				// Removing a block from the front moves the trail_0 read point back by one, so
				// trail_0 keeps its lag as long as both arrays have the same length.
				trailIndex--;
			}
            else if(show_1)
            {
                show_1 = !show_1;
                // The only exit from the loop: the final hide passes end so both trail arrays are
                // disabled.
                StartCoroutine(ShownHide(trail_1[0].transform, show_1, true));
                break;
            }
			
			// Recording stops after 2.8 s so the queue can drain; the unbraced if covers the whole
			// for loop.
			if(recodTime <= 2.8f)
			for(int i=0; i<spRender.Length; i++)
			{
				trailList.Add( new TrailInfo(spRender[i].sprite, spRender[i].transform.localPosition) );
			}
			
			yield return new WaitForEndOfFrame();
		}
		trailList.Clear();
    }
    /// <summary>
    /// Clears the sprites along with toggling the renderers, so stale frames never show when the
    /// trail is re-enabled.
    /// </summary>
    void TrailEnable(bool enabled)
    {
		for(int i=0; i<trail_0.Length; i++)
		{
            trail_0[i].enabled = enabled;
            trail_1[i].enabled = enabled;
            trail_0[i].sprite = null;
            trail_1[i].sprite = null;
		}
	}
    /// <summary>
    /// Waits one frame, then scales x by 5/s and y by -15/s for a show, or the reverse for a hide,
    /// until x leaves 0 to 1, and finally snaps to an exact end scale. A show goes from (0,3) to
    /// (1,1) in about 0.2 unscaled seconds.
    /// </summary>
    IEnumerator ShownHide(Transform trailTransform, bool show, bool end = false)
    {
        yield return null;
        Vector2 Speed = new Vector2(5, -15);
        if(show)
        {
            trailTransform.localScale = new Vector2(0f, 3.0f);
        }
        else
        {
            Speed = -Speed;
        }
        while (true)
        {
            trailTransform.localScale = (Vector2)trailTransform.localScale + Speed * Time.unscaledDeltaTime;
            if(trailTransform.localScale.x > 1f || trailTransform.localScale.x < 0f)
            {
                break;
            }
            yield return null;
        }
        if (show)
        {
            trailTransform.localScale = new Vector2(1, 1f);
        }
        else
        {
            trailTransform.localScale = new Vector2(0f, 3.0f);
        }
        if (end)
        {
            TrailEnable(false);
        }
    }
    void CameraZoomRestore()
    {
        ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomRestore, AnimatorUpdateMode.UnscaledTime, 2.6f, 3f, 0.0f, 30, null));
    }
    /// <summary>
    /// Reverses the final-attack state like the base flow and adds a camera shake one frame after
    /// the UI returns.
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
        yield return new WaitForEndOfFrame();
        ScrollCamera.Instance.Shake(new stShakeInfo(false, AnimatorUpdateMode.UnscaledTime, 200f, 4f, 10f, 10, 0));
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
                HitCall.Call();
                {
                    if (CheckInvincibility()) return;
                    TriggerInfo trigInfo = new TriggerInfo(MyTransform, true);
                    Col.SendMessage("TriggerEnter2D", trigInfo, SendMessageOptions.DontRequireReceiver);
                    if (trigInfo.isHitCheck) return;
                }
                {
                    Skill_Movement Target = Col.transform.root.GetComponent<Skill_Movement>();

                    // Every hit taken while beginAvoid is set plays Avoid_2 and the avoid effect.
                    // Only a hit inside the counter window skips damage. Any other hit during the
                    // avoid is damaged, with beginIsAvoid passed through to CalculateDamage.
                    bool beginIsAvoid = false;
                    if (beginAvoid)
                    {
                        bool isCounter = false;
                        if (eCounterState.Equals(CounterState.ENABLE))
                        {
                            StartCoroutine(ExcuteCounter(CounterTime));
                            GlobalController.Instance.SetTimeScale(0.4f, 1.0f);
                            ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomInOut, AnimatorUpdateMode.Normal, 1.8f, 3f, 0.0f, 0, null));
                            isCounter = true;
                        }
                        SetAvoidEffect(isCounter);
                        AMTSetPlay(HashIDs.Avoid_2);
                        beginIsAvoid = true;
                        if(isCounter)
                        {
                            if(Target.ePenetratAfter == Skill_Root.E_PenetrateFinish.MOVE_AFTER_TARGETFOLLOW)
                            {
                                Target.MustDeActive();
                            }
                            return;
                        }
                    }

                    stDamage Damage = new stDamage();

                    if (layer == E_Layer_Index.MonsterAttack) Target.CalculateDamage(this, ref Damage);
                    else if (layer == E_Layer_Index.OtherPlayerAttack || layer == E_Layer_Index.Playerattack) Target.PvPCalculateDamage(this, ref Damage);

                    SetHitEffect(Damage.data.nUID, Col.transform.position, Damage.Critical);
                    CalculateDamage(ref Damage, beginIsAvoid);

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

    /// <summary>
    /// After the base teardown, drops the snapshot queue and the trail sprites, checking each
    /// renderer for null before use.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        trailList.Clear();
        trailList = null;
        for (int i = 0; i < trail_0.Length; i++)
        {
            if (trail_0[i] != null) trail_0[i].sprite = null;
            if (trail_1[i] != null) trail_1[i].sprite = null;
        }
        trail_0 = null;
        trail_1 = null;
    }
}
