using System;
using System.Collections.Generic;
using UnityEngine;
using com.zalronix.p2;

namespace FenneVo
{
    /// <summary>
    /// Block layout of a stage scene, read with BinaryFormatter from "Data/pddata/pd{scene}"; name
    /// matches the block's GameObject.
    /// </summary>
    [Serializable]
    public class PDBlockData
    {
        [Serializable]
        public class MonsterInfo
        {
            public stClientMonsterData data;
            public float x;
            public float y;
            public float s;
        }

        [Serializable]
        public class WallInfo
        {
            public float x;
            public float y;
        }

        public string name;
        public List<MonsterInfo> monsterData = new List<MonsterInfo>();
        public WallInfo[] wall;
    }

    /// <summary>
    /// One mail. Title and content come from the reward post table by mailID; reward is the item
    /// id shown as its icon; leftTime is the milliseconds it had left when it arrived.
    /// </summary>
    public class PostInfo
    {
        public static bool newMailReceive;

        public long loPostGuid;
        public string Title;
        public string Content;
        public int IconID;
        long lEndTime;

        public TimeSpan remainTime
        {
            get { return TimeSpan.FromMilliseconds(lEndTime - GlobalController.CurrentTimeMillis()); }
        }

        public PostInfo(long uid, int mailID, int reward, long leftTime)
        {
            loPostGuid = uid;
            Title = RewardPostData.GetTitle(mailID);
            Content = RewardPostData.GetContent(mailID);
            IconID = reward;
            lEndTime = GlobalController.CurrentTimeMillis() + leftTime;
        }
    }

    // VIP 등급 한 줄 (VipData.GetData)
    public class VIP_Info_Client
    {
        public int GiftBoxID;
        public int nPlayPointRechargeNumber;
        public int nPlayPointBuyNumber;
        public int nRaidPointBuyNumber;
        public int nGiftInvenExpand;
        // [일수, 하루 지급량]
        public int[] nGiftCash;
        public int[] nGiftSoul;
        public int[] nGiftRecovery;
        public int[] nGiftPlayPoint;
        public int[] nGiftFastClear;
        // 무료 구매 [일수, 하루 횟수] 쌍
        public int[] nBuyFree;
        // 던전 생산 증가 (골드, 소울, 카드)
        public float[] fDungeonOutputProbability;
    }

    public class AreaInfo
    {
        public int index;
        public List<ChapterInfo> ChapterList = new List<ChapterInfo>();
    }

    public class ChapterInfo
    {
        public int index;
        public List<StageInfo> stageList = new List<StageInfo>();
    }

    /// <summary>
    /// A soul shop slot, kept in PlayerPrefs with BinaryFormatter. bSuccess is true while it can
    /// still be bought.
    /// </summary>
    [Serializable]
    public class SoulShopItemInfo
    {
        public int nCost;
        public bool bSuccess;
        public OneMessage.CommenContent Content;

        public SoulShopItemInfo(int price, bool isEnable, OneMessage.CommenContent item)
        {
            nCost = price;
            bSuccess = isEnable;
            Content = item;
        }
    }

    // 다른 플레이어 위치 보간: gapX를 프레임마다 나눠 이동, count는 지난 프레임 수
    public class InterpolationInfo
    {
        public Transform transform;
        public float gapX;
        public int count;

        public InterpolationInfo(Transform transform, float gapX)
        {
            this.transform = transform;
            this.gapX = gapX;
        }
    }

    // 진행중인 이벤트 (키: nKind * 100 + nDetailsKind)
    public class ActivationEventInfo
    {
        public int nKind;
        public int nDetailsKind;
        public long lEndTime;
    }
}
