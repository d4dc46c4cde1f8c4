using UnityEngine;
using System.Collections;
using FenneVo;

public class AI_DraKan : AI_Original
{
    public Transform BaseLocation;
    public MonsterRegion CoreCover;
    public SpriteRenderer CoreCover_1;
    public SpriteRenderer CoreCover_2;
    public SpriteRenderer CoreCover_3;
    public MonsterRegion Feelers;
    public SpriteRenderer Feeler_1;
    public SpriteRenderer Feeler_2;

    private GameObject IdleEffect;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        // This boss never flips its facing.
        Movement.bNotFlip = true;

        // 몬스터 상황 초기화
        CoreCover.onDeath = CoverDestroy;
        Feelers.onDeath = FeelersDestroy;
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    protected override void Init()
    {
        // 초기값 설정
        base.Init();

        Movement.SelectAttackCall = SelectAttack;

        Movement.EffectMgr.StockEffect(61410);
        Movement.EffectMgr.StockEffect(61411);
        Movement.EffectMgr.StockEffect(61412);
    }

    /// <summary>
    /// Coverts the destroy.
    /// </summary>
    /// <param name="nRadeIndex">N rade index.</param>
    public void CoverDestroy(int nRadeIndex)
    {
        // The cover's sprites are cleared rather than its object deactivated.
        StartCoroutine(ExcuteHelmetDestroy());
    }

    /// <summary>
    /// Excutes the helmet destroy.
    /// </summary>
    /// <returns>The helmet destroy.</returns>
    private IEnumerator ExcuteHelmetDestroy()
    {
        yield return null;
        CoreCover_1.sprite = null;
        CoreCover_2.sprite = null;
        CoreCover_3.sprite = null;
    }

    /// <summary>
    /// Feelerses the destroy.
    /// </summary>
    /// <param name="nRadeIndex">N rade index.</param>
    public void FeelersDestroy(int nRadeIndex)
    {
        StartCoroutine(ExcuteFeelersDestroy());
    }

    /// <summary>
    /// Excutes the feelers destroy.
    /// </summary>
    /// <returns>The feelers destroy.</returns>
    private IEnumerator ExcuteFeelersDestroy()
    {
        yield return null;
        Feeler_1.sprite = null;
        Feeler_2.sprite = null;
    }

    /// <summary>
    /// 드라칸 최초 등장시 카메라 연출
    /// </summary>
    public void AppearEffect()
    {
        ScrollCamera.Instance.ChangeTarget(new ChangeTargetInfo(CameraPos, E_TargetType.BossAppear));
    }

    public void CameraEffect()
    {
        switch (Movement.nSelectSkillIndex)
        {
            case 0:
                ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomOutIn, AnimatorUpdateMode.Normal, 4.5f, 3f, 1f, 10));
                break;

            case 1:
                ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomOutIn, AnimatorUpdateMode.Normal, 4f, 3f, 2.5f, 10));
                break;

            case 2:
                break;

            case 3:
                ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomOutIn, AnimatorUpdateMode.Normal, 4.5f, 3f, 1f, 10));
                break;

            case 4:
                ScrollCamera.Instance.Shake(new stShakeInfo(true, AnimatorUpdateMode.Normal, 30f, 0.4f, 0.2f, 8));
                break;
        }
    }

    public void DeathEffect()
    {
        Movement.EffectMgr.GetStorageEffect(61412, Movement.MyTransform);
    }

    public void DownEffect()
    {
        Movement.EffectMgr.GetStorageEffect(61411, Movement.MyTransform);

        // 현재 사용중인 스킬 전부 미사용 체크
        Movement.CancelNowActiveSkill(true);
    }

    public void WakeEffect()
    {
    }

    public void StopEffect()
    {
        // The handle is kept so Update can hide the effect when the boss leaves Idle.
        IdleEffect = Movement.EffectMgr.GetStorageEffect(61410, Movement.MyTransform);
    }

    public void Update()
    {
        // 용 죽을 시의 President Effect
        if (IdleEffect != null)
        {
            // When the effect has deactivated itself, the handle is dropped and the rest of that
            // frame's Update is skipped, including the LOOKAROUND override.
            if (IdleEffect.activeSelf == false)
            {
                IdleEffect = null;
                return;
            }
        }

        if (Movement.CurrentAnim != HashIDs.Idle)
        {
            // Leaving Idle hides the idle effect and releases it.
            if (IdleEffect != null)
            {
                if (IdleEffect.activeSelf == true)
                {
                    IdleEffect.SetActive(false);
                }
                IdleEffect = null;
            }

            // 한대 어그로 끔
            if (Movement.CurrentAnim == HashIDs.Attack4)
            {
                // nIgnoreDown is 1 during Attack4 and Attack1. Other non-Idle animations keep the
                // previous value, and only Idle resets it to 0.
                Movement.cBuff.nIgnoreDown = 1;
            }
            else if (Movement.CurrentAnim == HashIDs.Attack1)
            {
                Movement.cBuff.nIgnoreDown = 1;
            }
        }
        else
        {
            Movement.cBuff.nIgnoreDown = 0;
        }

        // 몹의 현재 상황을 강제 변경
        // LookAround의 경우 몹이 바라보는 모션인것같은데
        // 해당 몹의 모션 필수 행동 체크가 Attack 1,2,4만 있으니 강제 변경시켜줌
        if (Movement.Motion == E_Motion.LOOKAROUND)
        {
            // 파괴행위를 하고난 이후 체크라딕이지 아마
            Movement.Motion = E_Motion.ATTACK;
        }
    }

    /// <summary>
    /// Selects the attack.
    /// </summary>
    /// <param name="ExcuteNow">If set to <c>true</c> excute now.</param>
    public override bool SelectAttack(bool ExcuteNow)
    {
        if (ExcuteNow == true)
        {
            Movement.nSelectSkillIndex = 3;
            return ExcuteNow;
        }
        // 바라보는 방향 여부에 따라 스킬 적용방식 달라짐
        // 타겟의 위치 방향 반대쪽의 적을 바라보게끔 선정하는 것 같은데
        int nDir = Movement.GetTargetDir();

        // A mismatch means the target is on the side the boss is not facing. Then skills 3 and 0
        // each have a 50 percent chance, and the attack runs at once.
        if (((nDir < 0) ? 0 : 1) != ((Movement.GetInvert()) ? 1 : 0))
        {
            Movement.nSelectSkillIndex = 3;
            int Rand = Random.Range(0, 100);
            if (Rand < 50)
            {
                Movement.nSelectSkillIndex = 3;
            }
            else
            {
                Movement.nSelectSkillIndex = 0;
            }
            return true;
        }
        // 타겟과의 거리 / 플레이어의 위치와 용 몹의 위치가 일정 거리 이상 가까우면
        if (Movement.GetTargetDistance() < 0f)
        {
            // At negative distance, rolls 0 to 9 give skill 3, rolls 10 to 54 give skill 0, and
            // rolls 55 to 99 give skill 2.
            int nRand = Random.Range(0, 100);

            // 3의 재생 확률
            // 순차적으로 0.55 재생
            if (nRand < 10)
            {
                Movement.nSelectSkillIndex = 3;
            }
            else if (nRand < 55)
            {
                Movement.nSelectSkillIndex = 0;
            }
            else
            {
                Movement.nSelectSkillIndex = 2;
            }

            return true;
        }

        // 그 이외에는 MonSuper의 SelectAttack 함수로 이동
        ExcuteNow = base.SelectAttack(false);


        return ExcuteNow;
    }

    /// <summary>
    /// Attacks the4 sub routine.
    /// </summary>
    public void Attack4SubRoutine()
    {
        // 스킬 카피캣
        for (int i = 0; i < Movement.ActiveSkill.Count; ++i)
        {
            // Only the first active skill with UID 1403 is copied to BaseLocation.
            if (Movement.ActiveSkill[i].StSkillData.nUID == 1403)
            {
                Movement.ActiveSkill[i].TranformCopycat(BaseLocation);
                break;
            }
        }
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();

        BaseLocation    = null;

        CoreCover       = null;

        CoreCover_1     = null;
        CoreCover_2     = null;
        CoreCover_3     = null;

        Feelers         = null;

        Feeler_1        = null;
        Feeler_2        = null;
    }
}
