/*
 * Runs one boss's attack choice, camera moves and effects on top of the MonsterMovement found by
 * the base class. The base Awake registers Init as the movement's init callback, so effects are
 * preloaded and SelectAttack is hooked only when the movement calls it. WakeAttack and
 * SelectAttack share bWakeAttack: WakeAttack sets it and restarts the motion switch in ATTACK,
 * then the next selection returns skill 0 and clears it. Breaking CoreCover hides its object one
 * frame later.
 */
using UnityEngine;
using System.Collections;
using FenneVo;

public class AI_RockHound : AI_Original
{
    public MonsterRegion CoreCover;
    
    /// <summary>
    /// 전투 시작 후 바로 나타날 공격 트리거.
    /// </summary>
    private bool bWakeAttack;

    public override void Awake()
    {
        base.Awake();

        // Plain assignment replaces any handler already set on the region's onDeath.
        CoreCover.onDeath = HelmetDestroy;
    }

    protected override void Init()
    {
        base.Init();

        Movement.SelectAttackCall = SelectAttack;

        // Preloads the eleven IDs 61396 to 61406 that the effect methods below request.
        Movement.EffectMgr.StockEffect(61396);
        Movement.EffectMgr.StockEffect(61397);
        Movement.EffectMgr.StockEffect(61398);
        Movement.EffectMgr.StockEffect(61399);
        Movement.EffectMgr.StockEffect(61400);
        Movement.EffectMgr.StockEffect(61401);
        Movement.EffectMgr.StockEffect(61402);
        Movement.EffectMgr.StockEffect(61403);
        Movement.EffectMgr.StockEffect(61404);
        Movement.EffectMgr.StockEffect(61405);
        Movement.EffectMgr.StockEffect(61406);
    }

    public void HelmetDestroy(int nRadeIndex)
    {
        StartCoroutine(ExcuteHelmetDestroy());
    }

    /// <summary>
    /// Excutes the helmet destroy.
    /// </summary>
    /// <returns>The helmet destroy.</returns>
    private IEnumerator ExcuteHelmetDestroy()
    {
        // Waiting one frame lets SetDeath, which calls onDeath first, finish its animation and
        // effects before the cover is deactivated.
        yield return null;
        CoreCover.gameObject.SetActive(false);
    }

    public void AppearEffect()
    {
        ScrollCamera.Instance.ChangeTarget(new ChangeTargetInfo(CameraPos, E_TargetType.BossAppear));
    }

    public void CameraEffect()
    {
        // Only skills 0, 2 and 3 move the camera; 1 and 4 do nothing.
        switch (Movement.nSelectSkillIndex)
        {
            case 0:
                ScrollCamera.Instance.RockHoundBounce();
                break;

            case 1:
                break;

            case 2:
                ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomOutIn, AnimatorUpdateMode.Normal, 4f, 3f, 2.5f, 10));
                break;

            case 3:
                ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomOutIn, AnimatorUpdateMode.Normal, 4f, 3f, 2.5f, 10));
                break;

            case 4:

                break;
        }
    }

    public void WakeAttack()
    {
        // wake 상태에서 지속적으로 공격하는 경우
        // 로딩 데이터 존재 하는 경우 1
        // 데이터가 없는 경우 일단 현재 호스트가 날아오는 상황
        // false
        if (GlobalController.LoadStage < 0 && !CharacterStorage.radeHost)
        {
            // No forced attack when LoadStage is negative and this client is not radeHost.
            return;
        }

        // 일보일보 !! 처음 등장시 초기값을 스킬v2 0에 고정시키고
        // 모션 전환
        bWakeAttack = true;
        // 몬스터 상황 초기화
        Movement.StopCoroutine("MotioinSwitching");
        // Stops the coroutine named after the current motion so it does not keep running once the
        // motion switches.
        Movement.StopCoroutine("" + Movement.Motion);
        Movement.Motion = E_Motion.ATTACK;
        Movement.StartCoroutine("MotioinSwitching", 0);
    }

    public override bool SelectAttack(bool ExcuteNow)
    {
        if (bWakeAttack || ExcuteNow)
        {
            // The wake flag is consumed here, so only the first selection after WakeAttack is
            // forced to skill 0.
            Movement.nSelectSkillIndex = 0;
            bWakeAttack = false;
            return true;
        }

        return base.SelectAttack(false);
    }

    public void DeathEffect()
    {
        // 이펙트 확인
        Movement.EffectMgr.GetStorageEffect(61396, Movement.MyTransform);
    }

    public void DustEffect(int nIndex)
    {
        // The index offsets from 61397: 0 gives 61397 and 9 gives 61406, the top of the preloaded
        // range.
        Movement.EffectMgr.GetStorageEffect(61397 + nIndex, Movement.MyTransform);
    }

    public void DownEffect()
    {
        // 이펙트 확인
        Movement.EffectMgr.GetStorageEffect(61405, Movement.MyTransform);
    }

    public void WakeEffect()
    {
        // 이펙트 확인
        Movement.EffectMgr.GetStorageEffect(61406, Movement.MyTransform);
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        CoreCover = null;
    }
}
