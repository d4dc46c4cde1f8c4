using System.Collections.Generic;
using UnityEngine;
using FenneVo;

/// <summary>
/// The account's VIP state (CharacterStorage.VipInfo). The server sends the level and the timed
/// benefits with each attendance result; VIP points gained in the shop are counted here and raise
/// the level by VipData's nNeedVipPoint.
/// </summary>
public class CharacterVipInfo
{
    private int nVIPLevel = 0;
    /// <summary> 게이지가 마지막으로 그려진 등급 (UI_Shop 연출용) </summary>
    public int prevLevel = 0;
    /// <summary> 현재 등급에서 모은 VIP 포인트 </summary>
    private int nVipExp = 0;

    /// <summary> 금일 남은 플레이 포인트 구매 / 플레이 횟수 리셋 / 레이드 포인트 구매 횟수 </summary>
    public int PlayPointChargeRemain = 0;
    public int PlayCountResetRemain = 0;
    public int RadePointBuyCount = 0;

    /// <summary> 기간 혜택이 진행 중인 등급과 지난 일수 (attendanceResult.vip3, vip1) </summary>
    private int nPresentLevel = 0;
    private int nPresentDay = 0;
    /// <summary> 비트 i: 무료 구매 상품 i 를 오늘 아직 쓰지 않음 (attendanceResult.vip2) </summary>
    private int nItemFreeBuy = 0;

    /// <summary>
    /// Set from each attendance result, which starts the day: the day's purchase and reset counts are
    /// refilled from the level's row.
    /// </summary>
    public int VIPLevel
    {
        get { return nVIPLevel; }
        set
        {
            nVIPLevel = value;
            PlayPointChargeRemain = VipData.GetPlayCostBuyAble(value);
            PlayCountResetRemain = VipData.GetPlayCountResetAble(value);
            VipData.GetPlayPointRaidPointBuyNumber(value, out RadePointBuyCount);
        }
    }

    public int RemainNextVIPPoint
    {
        get { return System.Math.Max(VipData.GetNeedVipPoint(nVIPLevel) - nVipExp, 0); }
    }

    /// <summary>
    /// Adds VIP points and levels up while they reach the next level's need. A level-up adds the
    /// new level's extra daily counts to today's remaining ones. Returns the gauge fraction within
    /// the current level (1 at the top level).
    /// </summary>
    public float SetVipExp(int nGain)
    {
        nVipExp += nGain;
        while (nVIPLevel < VipData.GetMaxLevel() && nVipExp >= VipData.GetNeedVipPoint(nVIPLevel))
        {
            nVipExp -= VipData.GetNeedVipPoint(nVIPLevel);
            int nRaidBefore, nRaidAfter;
            VipData.GetPlayPointRaidPointBuyNumber(nVIPLevel, out nRaidBefore);
            VipData.GetPlayPointRaidPointBuyNumber(nVIPLevel + 1, out nRaidAfter);
            PlayPointChargeRemain += VipData.GetPlayCostBuyAble(nVIPLevel + 1) - VipData.GetPlayCostBuyAble(nVIPLevel);
            PlayCountResetRemain += VipData.GetPlayCountResetAble(nVIPLevel + 1) - VipData.GetPlayCountResetAble(nVIPLevel);
            RadePointBuyCount += nRaidAfter - nRaidBefore;
            ++nVIPLevel;
        }

        int nNeed = VipData.GetNeedVipPoint(nVIPLevel);
        if (nVIPLevel >= VipData.GetMaxLevel() || nNeed <= 0)
        {
            return 1.0f;
        }
        return Mathf.Clamp((float)nVipExp / nNeed, 0.0f, 1.0f);
    }

    /// <summary> 게이지 연출이 끝난 등급을 기억한다 </summary>
    public void SetVIPLevelUpSettingFunc()
    {
        prevLevel = nVIPLevel;
    }

    /// <summary> 알림에 보여줄 기간 혜택이나 무료 구매가 하나라도 있는가 </summary>
    public bool HaveVipBonus()
    {
        int nDay = 0, nValue = 0;
        for (int i = 0; GetDayByDayPresent(i, ref nDay, ref nValue); ++i)
        {
            if (0 < nDay)
                return true;
        }
        for (int i = 0; GetItemFreeBuy(i, ref nDay, ref nValue); ++i)
        {
            if (0 < nDay)
                return true;
        }
        return false;
    }

    public void SetDayByDayPresent(int _nDay, int _nLevel)
    {
        nPresentDay = _nDay;
        nPresentLevel = _nLevel;
    }

    /// <summary>
    /// _nKind 0..4: gems, soul, revival tickets, play points, clear tickets. nDay is the days left
    /// of the running level's gift, nValue the daily amount.
    /// </summary>
    public bool GetDayByDayPresent(int _nKind, ref int nDay, ref int nValue)
    {
        VIP_Info_Client Info;
        if (0 >= nPresentLevel || !VipData.GetData(nPresentLevel, out Info))
            return false;

        int[][] Gift = { Info.nGiftCash, Info.nGiftSoul, Info.nGiftRecovery, Info.nGiftPlayPoint, Info.nGiftFastClear };
        if (_nKind < 0 || _nKind >= Gift.Length)
            return false;

        nDay = System.Math.Max(Gift[_nKind][0] - nPresentDay, 0);
        nValue = Gift[_nKind][1];
        return true;
    }

    public void SetItemFreeBuy(int _nFlag)
    {
        nItemFreeBuy = _nFlag;
    }

    /// <summary>
    /// _nIndex: the free product's place in VipData.GetData_ListVipFreeItem. nDay is the days left,
    /// nValue the daily count.
    /// </summary>
    public bool GetItemFreeBuy(int _nIndex, ref int nDay, ref int nValue)
    {
        VIP_Info_Client Info;
        if (0 >= nPresentLevel || !VipData.GetData(nPresentLevel, out Info))
            return false;
        if (_nIndex < 0 || (_nIndex << 1) + 1 >= Info.nBuyFree.Length)
            return false;

        nDay = System.Math.Max(Info.nBuyFree[(_nIndex << 1) + 0] - nPresentDay, 0);
        nValue = Info.nBuyFree[(_nIndex << 1) + 1];
        return true;
    }

    /// <summary> True when this shop product can be bought free today; _nCount is the free count. </summary>
    public bool GetCheckShopFreeItemFunc(int _nShopItemUID, ref int _nCount)
    {
        List<int> ListFree;
        VipData.GetData_ListVipFreeItem(out ListFree);
        int nIndex = ListFree.IndexOf(_nShopItemUID);
        int nDay = 0, nValue = 0;
        if (nIndex < 0 || (nItemFreeBuy & (1 << nIndex)) == 0 || !GetItemFreeBuy(nIndex, ref nDay, ref nValue) || 0 >= nDay)
        {
            _nCount = 0;
            return false;
        }
        _nCount = 1;
        return true;
    }

    /// <summary> 무료 구매를 썼다: 오늘은 더 이상 무료가 아니다 </summary>
    public void SetCheckShopFreeItemFunc(int _nShopItemUID)
    {
        List<int> ListFree;
        VipData.GetData_ListVipFreeItem(out ListFree);
        int nIndex = ListFree.IndexOf(_nShopItemUID);
        if (nIndex >= 0)
            nItemFreeBuy &= ~(1 << nIndex);
    }
}
