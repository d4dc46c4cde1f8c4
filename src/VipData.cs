using System.Collections.Generic;
using System.Runtime.InteropServices;
using FenneVo;
using UnityEngine;

namespace FenneVo
{
    // 툴 -> 클라 변환 구조체: VIP 등급 한 줄 (Data/ClientVipData)
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct stClientVipData
    {
        [MarshalAs(UnmanagedType.I4)]
        public int nLevel;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string szName;
        /// <summary> 다음 등급까지 필요한 VIP 포인트 (최고 등급은 0) </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int nNeedVipPoint;
        [MarshalAs(UnmanagedType.I4)]
        public int nGiftBoxID;
        /// <summary> 하루 플레이 포인트 구매 / 플레이 횟수 리셋 / 레이드 포인트 구매 가능 횟수 </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int nPlayPointRechargeNumber;
        [MarshalAs(UnmanagedType.I4)]
        public int nPlayPointBuyNumber;
        [MarshalAs(UnmanagedType.I4)]
        public int nRaidPointBuyNumber;
        /// <summary> 가격 사다리: 이 줄의 nLevel 번째(0부터) 구매 가격, 마지막 줄 이후는 마지막 줄 가격 </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int nPlayPointBuyGem;
        [MarshalAs(UnmanagedType.I4)]
        public int nPlayCountResetGem;
        [MarshalAs(UnmanagedType.I4)]
        public int nRaidPointBuyGem;
        /// <summary> [일수, 하루 지급량] </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[] nGiftCash;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[] nGiftSoul;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[] nGiftRecovery;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[] nGiftPlayPoint;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[] nGiftFastClear;
        [MarshalAs(UnmanagedType.I4)]
        public int nGiftInvenExpand;
        /// <summary> 무료 구매 [일수, 하루 횟수] 쌍, 헤더의 상품 순서 </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public int[] nBuyFree;
        /// <summary> 던전 생산 증가 (골드, 소울, 카드 등급업 확률) </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] fDungeonOutputProbability;
    };
}

/// <summary>
/// The VIP table, one row per level from 0 up. The file Data/ClientVipData is an int count and that
/// many shop item UIDs (the VIP free products, in nBuyFree pair order), then stClientVipData rows
/// to the end.
/// </summary>
public static class VipData
{
    static stClientVipData[] Rows = new stClientVipData[0];
    static List<int> ListVipFreeItem = new List<int>();

    public static void ReadData()
    {
        TextAsset text = AssetManager.Load<TextAsset>("Data/ClientVipData");

        int nStartIdx = 0;
        int nCount = LanvatiaConverter.ByteToValue<int>(text.bytes, ref nStartIdx);
        ListVipFreeItem.Clear();
        if (nCount > 0)
        {
            ListVipFreeItem.AddRange(LanvatiaConverter.ByteToStruct<int>(text.bytes, ref nStartIdx, nCount));
        }

        Rows = LanvatiaConverter.ByteToStruct<stClientVipData>(text.bytes, ref nStartIdx);
    }

    public static bool GetData(int nLevel, out VIP_Info_Client Data)
    {
        Data = new VIP_Info_Client();
        if (nLevel < 0 || nLevel >= Rows.Length)
        {
            return false;
        }

        stClientVipData Row = Rows[nLevel];
        Data.GiftBoxID = Row.nGiftBoxID;
        Data.nPlayPointRechargeNumber = Row.nPlayPointRechargeNumber;
        Data.nPlayPointBuyNumber = Row.nPlayPointBuyNumber;
        Data.nRaidPointBuyNumber = Row.nRaidPointBuyNumber;
        Data.nGiftCash = Row.nGiftCash;
        Data.nGiftSoul = Row.nGiftSoul;
        Data.nGiftRecovery = Row.nGiftRecovery;
        Data.nGiftPlayPoint = Row.nGiftPlayPoint;
        Data.nGiftFastClear = Row.nGiftFastClear;
        Data.nGiftInvenExpand = Row.nGiftInvenExpand;
        Data.nBuyFree = Row.nBuyFree;
        Data.fDungeonOutputProbability = Row.fDungeonOutputProbability;
        return true;
    }

    public static int GetMaxLevel()
    {
        return Rows.Length - 1;
    }

    public static void GetData_ListVipFreeItem(out List<int> List)
    {
        List = ListVipFreeItem;
    }

    public static string GetVipName(int nLevel)
    {
        return (nLevel < 0 || nLevel >= Rows.Length) ? string.Empty : Rows[nLevel].szName;
    }

    /// <summary> VIP 포인트: 다음 등급까지 필요량, 최고 등급이나 없는 등급은 0 </summary>
    public static int GetNeedVipPoint(int nLevel)
    {
        return (nLevel < 0 || nLevel >= Rows.Length) ? 0 : Rows[nLevel].nNeedVipPoint;
    }

    public static int GetPlayCostBuyAble(int nLevel)
    {
        return (nLevel < 0 || nLevel >= Rows.Length) ? 0 : Rows[nLevel].nPlayPointRechargeNumber;
    }

    public static int GetPlayCountResetAble(int nLevel)
    {
        return (nLevel < 0 || nLevel >= Rows.Length) ? 0 : Rows[nLevel].nPlayPointBuyNumber;
    }

    public static bool GetPlayPointRaidPointBuyNumber(int nLevel, out int nNumber)
    {
        nNumber = (nLevel < 0 || nLevel >= Rows.Length) ? 0 : Rows[nLevel].nRaidPointBuyNumber;
        return nLevel >= 0 && nLevel < Rows.Length;
    }

    /// <summary> nUsed: purchases already made today. Counts past the last row pay the last row's price. </summary>
    public static int GetPlayPointBuyGem(int nUsed)
    {
        return Rows[Mathf.Clamp(nUsed, 0, Rows.Length - 1)].nPlayPointBuyGem;
    }

    public static int GetPlayCountResetGem(int nUsed)
    {
        return Rows[Mathf.Clamp(nUsed, 0, Rows.Length - 1)].nPlayCountResetGem;
    }

    public static int GetRadeCountResetGem(int nUsed)
    {
        return Rows[Mathf.Clamp(nUsed, 0, Rows.Length - 1)].nRaidPointBuyGem;
    }
}
