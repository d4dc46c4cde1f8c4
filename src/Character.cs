using UnityEngine;

/// <summary>
/// Base of CharacterMovement (Archer, Sword, Thief): the player-character state that SoaObject
/// does not hold. CharacterInfo.CalculateFinalStat fills the two item-state blocks, and
/// CharacterMovement.CalculateSpeed turns them into the speeds below.
/// </summary>
public class Character : SoaObject
{
    /// <summary> 궁(한방 필살기) 시작 Effect: EffectManager id 72, "Eff_skill4_start", shared by every job </summary>
    protected const int ID_FinalAttackStart = 72;

    [Header("※능력치※")]
    /// <summary> 고정 능력치 (기본 + 장비) </summary>
    public AddItemState_Fixed FixedState = new AddItemState_Fixed();
    /// <summary> 퍼센트 능력치 (패시브, 룬, 옵션) </summary>
    public AddItemState_Percent PercentState = new AddItemState_Percent();

    /// <summary> 공격 애니메이션 속도 (CalculateSpeed, 0..2) </summary>
    [HideInInspector]
    public float fAttackSpeed = 1.0f;
    /// <summary> 이동 속도 (CalculateSpeed) </summary>
    [HideInInspector]
    public float fMoveSpeed = 0.0f;
    /// <summary> 스킬 연출 중 애니메이션 속도 (궁 연출 중에만 1이 아님) </summary>
    [HideInInspector]
    public float fSkillSpeed = 1.0f;

    /// <summary> 분노 게이지, 0..nMaxAnger(1000) </summary>
    [HideInInspector]
    public int nAnger = 0;
    /// <summary> 사망 여부 </summary>
    [HideInInspector]
    public bool bDeath = false;
    /// <summary> 이번 스테이지의 부활 횟수 </summary>
    [HideInInspector]
    public int RevivalCnt = 0;
    /// <summary> 궁 연출 중에는 Idle 에서 스킬 인덱스를 바꾸지 않는다 </summary>
    [HideInInspector]
    public bool SkillIndexChangeBan = false;
}
