/*
 * Holds plain buff data. SoaBuff is a set of buff totals that Clear resets, and Buff_Node is one
 * timed buff with up to two type and value pairs plus a rating. Both are serializable and have
 * only public fields, so any code can read or change them.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SoaBuff
{
    public bool bAutoSkill;
    public float fBufAttack;
    public float fBufAttackSpeed;
    public float fBufDefence;
    public float fBufMoveSpeed;
    public float fBufCritical;
    public float fBufCriticalResistance;
    public float fBufHP;
    public float fBufRecovery;

    public float fBuffDamageDrop;
    public int nSuperArmor;
    public int nInvincibility;
    public int nDamageStat;
    public int nControlStat;
    public int nIgnoreDown;
    public FenneVo.E_Attribute eAttribute;
    /// <summary>
    /// Resets every field: numbers to 0, bAutoSkill to false, and eAttribute to NON.
    /// </summary>
    public void Clear()
    {
        bAutoSkill = false;
        fBufAttack = 0;
        fBufAttackSpeed = 0;
        fBufDefence = 0;
        fBufMoveSpeed = 0;
        fBufCritical = 0;
        fBufCriticalResistance = 0;
        fBufHP = 0;
        fBufRecovery = 0;
        fBuffDamageDrop = 0;
        nSuperArmor = 0;
        nInvincibility = 0;
        nDamageStat = 0;
        nControlStat = 0;
        nIgnoreDown = 0;
        eAttribute = FenneVo.E_Attribute.NON;
    }
};

[System.Serializable]
public class Buff_Node
{
    public int nUID;
    public float BeginTime;
    public float BuffTime;
    public FenneVo.E_Buff_Type eBuffType1;
    public float BuffValue1;
    public FenneVo.E_Buff_Type eBuffType2;
    public float BuffValue2;
    public int nStatRating;
	/// <summary>
	/// Copies each argument into the field of the same name, with no checks.
	/// </summary>
	public Buff_Node(int _nUID, float _BeginTime, float _BuffTime, FenneVo.E_Buff_Type _eBuffType1, float _BuffValue1, FenneVo.E_Buff_Type _eBuffType2, float _BuffValue2, int _nStatRating)
    {
        nUID = _nUID;
        BeginTime = _BeginTime;
        BuffTime = _BuffTime;
        eBuffType1 = _eBuffType1;
        BuffValue1 = _BuffValue1;
        eBuffType2 = _eBuffType2;
        BuffValue2 = _BuffValue2;
        nStatRating = _nStatRating;
    }

    /// <summary>
    /// Only eBuffType1 decides the color; eBuffType2 is never read here. The five CP types listed
    /// map to their own colors, and any other type gives Normal.
    /// </summary>
    public FenneVo.CP_ColorType ColorType
    {
        get
        {
            switch (eBuffType1)
            {
                case FenneVo.E_Buff_Type.CP_POISON: return FenneVo.CP_ColorType.Poison;
                case FenneVo.E_Buff_Type.CP_BURN: return FenneVo.CP_ColorType.Burn;
                case FenneVo.E_Buff_Type.CP_SHOCK: return FenneVo.CP_ColorType.Shock;
                case FenneVo.E_Buff_Type.CP_BLEED: return FenneVo.CP_ColorType.Bleed;
                case FenneVo.E_Buff_Type.CP_FREEZ: return FenneVo.CP_ColorType.Freez;
                default: return FenneVo.CP_ColorType.Normal;
            }
        }
    }
};
