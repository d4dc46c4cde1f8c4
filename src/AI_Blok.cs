using UnityEngine;
using FenneVo;

/// <summary>
/// AI_ 옛날의 Blok 몹을 판단 // ARM_PUNCH 가 이름인가?
/// </summary>
public class AI_Blok : AI_Original
{
    /// <summary>
    /// The attack1sub I.
    /// BVT 참조 // sub 스킬 UID 값으로 각각 판단
    /// </summary>
    const int attack1SubID = 1464;
    /// <summary>
    /// The attack4sub I.
    /// </summary>
    const int attack4SubID = 1468;

    /// <summary>
    /// Copies the boss scale every frame, so the icon flips along with the boss.
    /// </summary>
    public Transform arrowIcon;

    private stClientSkillData attack1Sub;
    private stClientSkillData attack4Sub;

    /// <summary>
    /// The brother.
    /// 동료(?) - 이 상황에서는 같이 나오는 암컷 몹이 판단
    /// </summary>
    private MonsterMovement brother;

    public override void Awake()
    {
        base.Awake();

        // Subscribed in Awake so the partner kill is wired before any death can happen.
        Movement.DeathCall += DeathCall;
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    protected override void Init()
    {
        // 초기값 설정
        base.Init();

        Movement.SelectAttackCall = SelectAttack;

        SkillData.GetData(attack1SubID, out attack1Sub);
        SkillData.GetData(attack4SubID, out attack4Sub);

        EffectManager.Instance.StockEffect(attack1SubID);
        EffectManager.Instance.StockEffect(attack4SubID);
        // Pooled ahead of time for DownEffect.
        EffectManager.Instance.StockEffect(61470);
    }

    public void Start()
    {
        // Assumes exactly one AI_Blon in the scene, and looks it up only once.
        brother = FindObjectOfType<AI_Blon>().GetComponent<MonsterMovement>();
    }

    public void AppearEffect()
    {
        ScrollCamera.Instance.ChangeTarget(new ChangeTargetInfo(CameraPos, E_TargetType.BossAppear));
    }

    public void CameraEffect()
    {
        switch (Movement.nSelectSkillIndex)
        {
            // Skill 4 intentionally has no zoom.
            case 0:
                ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomOutIn, AnimatorUpdateMode.Normal, 4f, 3f, 2.5f, 10));
                break;

            case 1:
                ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomOutIn, AnimatorUpdateMode.Normal, 4f, 3f, 1.5f, 10));
                break;

            case 2:
                ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomOutIn, AnimatorUpdateMode.Normal, 4f, 3f, 2.5f, 10));
                break;

            case 3:
                ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomOutIn, AnimatorUpdateMode.Normal, 4f, 3f, 5f, 10));
                break;

            case 4:

                break;
        }
    }

    public void CameraShake()
    {
        // 화면이 흔들림 일정 시간동안
        ScrollCamera.Instance.Shake(new stShakeInfo(true, AnimatorUpdateMode.Normal, 30f, 0.7f, 0.3f, 8));
    }

    public void Update()
    {
        arrowIcon.localScale = Movement.MyTransform.localScale;

        // 한대 어그로 끔
        if (Movement.CurrentAnim != HashIDs.Idle)
        {
            // While skill 2 is running against a wall, the down value drops by 10000 every frame.
            if (Movement.nSelectSkillIndex == 2)
            {
                if (Movement.bTouchWall == true)
                {
                    Movement.DownValueChange(-10000);
                }
            }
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
    /// Deaths the call.
    /// 한쪽 머리 죽으면 그냥 다른 쪽도 바로 하나뿌셔버리는 작업
    /// </summary>
    /// <param name="monster">Monster.</param>
    public void DeathCall(MonsterMovement monster, bool boss)
    {
        // The IsDeath check keeps an already dead partner from being killed again.
        if (brother.IsDeath() == false)
        {
            // The font shows the partner's remaining HP before that HP is zeroed.
            brother.SetDamageFont(brother.Hp, true, false);
            brother.HPChange(-brother.Hp, true);
            // 저쪽 머리 죽임
            brother.SetDeath();
        }
    }

    /// <summary>
    /// Selects the attack.
    /// 나와 있는 상황을 판단?
    /// </summary>
    /// <param name="ExcuteNow">If set to <c>true</c> excute now.</param>
    public override bool SelectAttack(bool ExcuteNow)
    {
        // 즉시 실행 - Monster 개인 판단 랜덤
        if (ExcuteNow == true)
        {
            // A forced attack always picks skill 3 and runs at once.
            Movement.nSelectSkillIndex = 3;
            return true;
        }
        // 타겟과의 거리
        if (Movement.GetTargetDistance() < 0f)
        {
            // At negative distance, 30 percent of rolls pick skill 3 without immediate execution.
            // The other 70 percent pick skill 0 and execute.
            int nRand = Random.Range(0, 100);

            // 무조건 In3
            if (nRand < 30)
            {
                Movement.nSelectSkillIndex = 3;
                return false;
            }
            else
            {
                Movement.nSelectSkillIndex = 0;
                return true;
            }

        }
        else
        {
            // Super로 전달해 판단시키고
            Movement.SelectAttack(false);

            // 보스 깔때 
            if (Movement.nSelectSkillIndex == 0)
            {
                int nRand = Random.Range(0, 100);

                // The thresholds truncate to 33 and 66. Rolls 0 to 32 give skill 1, rolls 33 to 65
                // give skill 2, and rolls 66 to 99 give skill 3.
                if (nRand < (int)(100 / 3f))
                {
                    Movement.nSelectSkillIndex = 1;
                }
                else if (nRand < (int)((100 / 3f) * 2f))
                {
                    // 두번째 스킬
                    Movement.nSelectSkillIndex = 2;
                }
                else
                {
                    // 세번 째 스킬 사용
                    Movement.nSelectSkillIndex = 3;
                }
            }
        }
        // This path always returns false, even when the base selection ran.
        return false;
    }

    /// <summary>
    /// Attacks the1 sub.
    /// </summary>
    public void Attack1_Sub()
    {
        // 스킬 생성
        Movement.CreateSkill(attack1SubID, attack1Sub);
    }

    /// <summary>
    /// Attacks the4 sub.
    /// </summary>
    public void Attack4_Sub()
    {
        // 스킬 생성 두번째 UID 확인
        Movement.CreateSkill(attack4SubID, attack4Sub);
    }

    public void DeathEffect()
    {
    }

    /// <summary>
    /// Downs the effect.
    /// </summary>
    public void DownEffect()
    {
        // 이펙트 확인
        Movement.EffectMgr.GetStorageEffect(61470, Movement.MyTransform);
    }

    public void WakeEffect()
    {
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        brother = null;
    }
}
