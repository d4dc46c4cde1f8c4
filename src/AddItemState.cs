/*
 * Holds item stat bonuses in two forms that share the four base fields of AddItemState.
 * AddItemState_Fixed holds flat amounts, and AddItemState_Percent holds ratio-style amounts whose
 * setters cap each value from above. Both subclasses are marked serializable, and their stored
 * fields carry SerializeField, so Unity can fill them from saved data without going through any
 * setter, and those caps are not applied then. Callers read and write through the properties, use
 * the Percent indexer to pick an element attack or defence by a numeric code, and call Clean to
 * zero the values before reuse.
 */
using System;
using UnityEngine;

/// <summary>
/// Only holds the shared fields and exposes no members of its own, so each subclass declares its
/// own properties over them. The fields are protected so both subclasses can reach them directly.
/// </summary>
public class AddItemState
{
    [SerializeField]
    protected float fMoveSpeed;
    [SerializeField]
    protected float fJumpSpeed;
    [SerializeField]
    protected float fAttack = 0;
    [SerializeField]
    protected float fDefence = 0;
}

/// <summary>
/// Flat bonuses: the properties are plain pass-throughs with no range checks, so negative or very
/// large values are stored as given.
/// </summary>
[System.Serializable]
public class AddItemState_Fixed : AddItemState
{
    /// <summary>
    /// An integer, unlike the float stats, and exists only in this subclass; being public, Unity
    /// serializes it without SerializeField.
    /// </summary>
    public int nMaxHp;

    public float Attack
    {
        get
        {
            return fAttack;
        }
        set
        {
            fAttack = value;
        }
    }
    public float Defence
    {
        get
        {
            return fDefence;
        }
        set
        {
            fDefence = value;
        }
    }
    public float MoveSpeed
    {
        get
        {
            return fMoveSpeed;
        }
        set
        {
            fMoveSpeed = value;
        }
    }
    public float JumpSpeed
    {
        get
        {
            return fJumpSpeed;
        }
        set
        {
            fJumpSpeed = value;
        }
    }

    /// <summary>
    /// Zeroes all five stored values, including nMaxHp, so the object can be reused for a fresh
    /// total.
    /// </summary>
    public void Clean()
    {
        fMoveSpeed = 0;
        fJumpSpeed = 0;
        fAttack = 0;
        fDefence = 0;
        nMaxHp = 0;
    }

}

/// <summary>
/// Ratio bonuses: each setter that checks a range only caps from above, turning any value at or
/// over the cap into the cap, so negative values pass through unchanged. For example, setting
/// StrikeChance to 0.7 stores 0.5, while -0.3 stores -0.3.
/// </summary>
[System.Serializable]
public class AddItemState_Percent : AddItemState
{
    [SerializeField]
    private float fAttackSpeed = 0; // 공격속도
    [SerializeField]
    private float fStrikeChance = 0; // 크리티컬확률
    [SerializeField]
    private float fStrikeResistance = 0; // 크리티컬회피
    [SerializeField]
    private float fDamageDrop = 0; // 받는데미지감소
    [SerializeField]
    private float fHpRecoverPerSecondUp = 0; // 초마다 체력 회복량증가%
    [SerializeField]
    private float fHpAbsorbUp = 0; // 체력 회복량증가%
    [SerializeField]
    private float fBossDamageUp = 0; // 보스 딜증가
    [SerializeField]
    private float fBossStrikeChanceUp = 0; // 보스 크리티컬 증가
    [SerializeField]
    private float fBossDamageDrop = 0; // 보스 딜감소

    // 속성
    [SerializeField]
    private float fFireAttack = 0;
    [SerializeField]
    private float fWaterAttack = 0;
    [SerializeField]
    private float fWindAttack = 0;
    [SerializeField]
    private float fLightAttack = 0;
    [SerializeField]
    private float fPoisonAttack = 0;
    [SerializeField]
    private float fFireDefence = 0;
    [SerializeField]
    private float fWaterDefence = 0;
    [SerializeField]
    private float fWindDefence = 0;
    [SerializeField]
    private float fLightDefence = 0;
    [SerializeField]
    private float fPoisonDefence = 0;

    // CP 저항
    [SerializeField]
    private float fCP_BurnResistance = 0;
    [SerializeField]
    private float fCP_FreezResistance = 0;
    [SerializeField]
    private float fCP_SlowResistance = 0;
    [SerializeField]
    private float fCP_ElectricResistance = 0;
    [SerializeField]
    private float fCP_PoisonResistance = 0;
    [SerializeField]
    private float fCP_StunResistance = 0;
    [SerializeField]
    private float fCP_MaehogResistance = 0;

    // 경험치 획득증가
    public float fExpUp = 0;

    public float Attack
    {
        get
        {
            return fAttack;
        }
        set
        {
            // Uses >= rather than >, so an exact 1.0 is rewritten to the same value and only
            // larger inputs change; for example 1.3 stores 1.0.
            if (value >= 1.0f)
                value = 1.0f;
            fAttack = value;
        }
    }
    public float Defence
    {
        get
        {
            return fDefence;
        }
        set
        {
            if (value >= 1.0f)
                value = 1.0f;
            fDefence = value;
        }
    }
    public float MoveSpeed
    {
        get
        {
            return fMoveSpeed;
        }
        set
        {
            if (value >= 1.0f)
                value = 1.0f;
            fMoveSpeed = value;
        }
    }
    /// <summary>
    /// Unlike the other Percent setters, JumpSpeed stores any value, the same as the Fixed version.
    /// </summary>
    public float JumpSpeed
    {
        get
        {
            return fJumpSpeed;
        }
        set
        {
            fJumpSpeed = value;
        }
    }
    /// <summary>
    /// The only property capped at 2.0, so setting 2.5 stores 2.0.
    /// </summary>
    public float AttackSpeed
    {
        get
        {
            return fAttackSpeed;
        }
		set
		{
			if (value >= 2.0f)
				value = 2.0f;
			fAttackSpeed = value;
		}
    }
    /// <summary>
    /// The strike, damage-drop, boss and CP resistance setters share this 0.5 cap.
    /// </summary>
    public float StrikeChance
    {
        get
        {
            return fStrikeChance;
        }
        set
        {
            if (value >= 0.5f)
                value = 0.5f;
            fStrikeChance = value;
        }
    }
    public float StrikeResistance
    {
        get
        {
            return fStrikeResistance;
        }
        set
        {
            if (value >= 0.5f)
                value = 0.5f;
            fStrikeResistance = value;
        }
    }
    public float DamageDrop
    {
        get
        {
            return fDamageDrop;
        }
        set
        {
            if (value >= 0.5f)
                value = 0.5f;
            fDamageDrop = value;
        }
    }
    /// <summary>
    /// The smallest cap in the class; for example 0.15 stores 0.1.
    /// </summary>
    public float HpRecoverPerSecondUp
    {
        get
        {
            return fHpRecoverPerSecondUp;
        }
        set
        {
            if (value >= 0.1f)
                value = 0.1f;
            fHpRecoverPerSecondUp = value;
        }
    }
    /// <summary>
    /// Capped at 0.2; for example 0.35 stores 0.2.
    /// </summary>
    public float HpAbsorbUp
    {
        get
        {
            return fHpAbsorbUp;
        }
        set
        {
            if (value >= 0.2f)
                value = 0.2f;
            fHpAbsorbUp = value;
        }
    }
    public float BossDamageUp
    {
        get
        {
            return fBossDamageUp;
        }
        set
        {
            if (value >= 0.5f)
                value = 0.5f;
            fBossDamageUp = value;
        }
    }
    public float BossStrikeChanceUp
    {
        get
        {
            return fBossStrikeChanceUp;
        }
        set
        {
            if (value >= 0.5f)
                value = 0.5f;
            fBossStrikeChanceUp = value;
        }
    }
    public float BossDamageDrop
    {
        get
        {
            return fBossDamageDrop;
        }
        set
        {
            if (value >= 0.5f)
                value = 0.5f;
            fBossDamageDrop = value;
        }
    }


    /// <summary>
    /// All seven CP resistances use the same 0.5 cap, and Clean resets them through these setters.
    /// </summary>
    public float CP_BurnResistance
    {
        get
        {
            return fCP_BurnResistance;
        }
        set
        {
            if (value >= 0.5f)
                value = 0.5f;
            fCP_BurnResistance = value;
        }
    }
    public float CP_FreezResistance
    {
        get
        {
            return fCP_FreezResistance;
        }
        set
        {
            if (value >= 0.5f)
                value = 0.5f;
            fCP_FreezResistance = value;
        }
    }
    public float CP_SlowResistance
    {
        get
        {
            return fCP_SlowResistance;
        }
        set
        {
            if (value >= 0.5f)
                value = 0.5f;
            fCP_SlowResistance = value;
        }
    }
    public float CP_ElectricResistance
    {
        get
        {
            return fCP_ElectricResistance;
        }
        set
        {
            if (value >= 0.5f)
                value = 0.5f;
            fCP_ElectricResistance = value;
        }
    }
    public float CP_PoisonResistance
    {
        get
        {
            return fCP_PoisonResistance;
        }
        set
        {
            if (value >= 0.5f)
                value = 0.5f;
            fCP_PoisonResistance = value;
        }
    }
    public float CP_StunResistance
    {
        get
        {
            return fCP_StunResistance;
        }
        set
        {
            if (value >= 0.5f)
                value = 0.5f;
            fCP_StunResistance = value;
        }
    }
    public float CP_MaehogResistance
    {
        get
        {
            return fCP_MaehogResistance;
        }
        set
        {
            if (value >= 0.5f)
                value = 0.5f;
            fCP_MaehogResistance = value;
        }
    }


    /// <summary>
    /// Element attacks are capped at 1.0, so 1.2 stores 1.0. These five back indexer codes 1 to 5.
    /// </summary>
    public float FireAttack
    {
        get
        {
            return fFireAttack;
        }
        set
        {
            if (value >= 1.0f)
                value = 1.0f;
            fFireAttack = value;
        }
    }
    public float WaterAttack
    {
        get
        {
            return fWaterAttack;
        }
        set
        {
            if (value >= 1.0f)
                value = 1.0f;
            fWaterAttack = value;
        }
    }
    public float WindAttack
    {
        get
        {
            return fWindAttack;
        }
        set
        {
            if (value >= 1.0f)
                value = 1.0f;
            fWindAttack = value;
        }
    }
    public float LightAttack
    {
        get
        {
            return fLightAttack;
        }
        set
        {
            if (value >= 1.0f)
                value = 1.0f;
            fLightAttack = value;
        }
    }
    public float PoisonAttack
    {
        get
        {
            return fPoisonAttack;
        }
        set
        {
            if (value >= 1.0f)
                value = 1.0f;
            fPoisonAttack = value;
        }
    }

    /// <summary>
    /// Element defences mirror the attack block with the same 1.0 cap, and each one's indexer code
    /// is its attack code plus 10.
    /// </summary>
    public float FireDefence
    {
        get
        {
            return fFireDefence;
        }
        set
        {
            if (value >= 1.0f)
                value = 1.0f;
            fFireDefence = value;
        }
    }
    public float WaterDefence
    {
        get
        {
            return fWaterDefence;
        }
        set
        {
            if (value >= 1.0f)
                value = 1.0f;
            fWaterDefence = value;
        }
    }
    public float WindDefence
    {
        get
        {
            return fWindDefence;
        }
        set
        {
            if (value >= 1.0f)
                value = 1.0f;
            fWindDefence = value;
        }
    }
    public float LightDefence
    {
        get
        {
            return fLightDefence;
        }
        set
        {
            if (value >= 1.0f)
                value = 1.0f;
            fLightDefence = value;
        }
    }
    public float PoisonDefence
    {
        get
        {
            return fPoisonDefence;
        }
        set
        {
            if (value >= 1.0f)
                value = 1.0f;
            fPoisonDefence = value;
        }
    }

    /// <summary>
    /// Read-only lookup by element code: 1 to 5 return the Fire, Water, Wind, Light and Poison
    /// attacks in that order, and 11 to 15 return the matching defences. Any other code, such as 0,
    /// 6 or 10, falls through the switch and returns 0 rather than throwing, so a wrong code reads
    /// as no bonus. For example, this[13] returns WindDefence.
    /// </summary>
    public float this[int index]
    {
        get
        {
            switch(index)
            {
                case 1:
                    return FireAttack;
                case 2:
                    return WaterAttack;
                case 3:
                    return WindAttack;
                case 4:
                    return LightAttack;
                case 5:
                    return PoisonAttack;
                case 11:
                    return FireDefence;
                case 12:
                    return WaterDefence;
                case 13:
                    return WindDefence;
                case 14:
                    return LightDefence;
                case 15:
                    return PoisonDefence;
            }
            return 0;
        }
    }

    /// <summary>
    /// Zeroes every stored value. The first four are written to the fields directly and the rest go
    /// through their setters, which changes nothing because 0 is below every cap, so each field
    /// ends at exactly 0.
    /// </summary>
    public void Clean()
    {
        fMoveSpeed = 0;
        fJumpSpeed = 0;
        fAttack = 0;
        fDefence = 0;
        AttackSpeed = 0;
        StrikeChance = 0;
        StrikeResistance = 0;
        DamageDrop = 0;
        HpRecoverPerSecondUp = 0;
        HpAbsorbUp = 0;
        BossDamageUp = 0;
        BossStrikeChanceUp = 0;
        BossDamageDrop = 0;

        FireAttack = 0;
        WaterAttack = 0;
        WindAttack = 0;
        LightAttack = 0;
        PoisonAttack = 0;
        FireDefence = 0;
        WaterDefence = 0;
        WindDefence = 0;
        LightDefence = 0;
        PoisonDefence = 0;

        CP_BurnResistance = 0;
        CP_FreezResistance = 0;
        CP_SlowResistance = 0;
        CP_ElectricResistance = 0;
        CP_PoisonResistance = 0;
        CP_StunResistance = 0;
        CP_MaehogResistance = 0;

        // fExpUp has no property, so it is reset directly.
        fExpUp = 0;
    }
}
