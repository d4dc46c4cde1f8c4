using UnityEngine;
using FenneVo;

public class Monster : SoaObject
{
    public stClientMonsterData Data;
    protected int nRadeIndex;

    public Monster()
    {
    }
    public void SetRadeIndex(int nRadeIndex)
    {
        this.nRadeIndex = nRadeIndex;
    }
    public int GetRadeIndex()
    {
        return nRadeIndex;
    }
    public float GetPower()
    {
        // Buff scales the base multiplicatively, e.g. fAttack 100 with fBufAttack 0.2 gives 120; a
        // zero buff leaves the base unchanged.
        return Data.fAttack + Data.fAttack * cBuff.fBufAttack;
    }
    public float GetDefence()
    {
        return Data.fDefence + Data.fDefence * cBuff.fBufDefence;
    }
    public float GetStrikeChance()
    {
        // Unlike power and defence, the critical buff is added flat, not scaled by the base
        // chance.
        return Data.fStrikeChance + cBuff.fBufCritical;
    }
    public float GetStrikeResistance()
    {
        return Data.fStrikeResistance + cBuff.fBufCriticalResistance;
    }
    /// <summary>
    /// Empty by default, so subclasses override it.
    /// </summary>
    public virtual void HitEvent(float SlowTimeOfHit)
    {
    }
}
