/*
 * Holds fixed-shape records for game data: skills, font setup, achievement display, item options,
 * advertising-shop, boss-combat, shop and reward-post exchanges. The structs marked Sequential
 * with Pack = 1 are laid out field by field in declaration order with no padding, so the
 * marshaller can copy them to and from raw byte blocks. Reordering, inserting or resizing a field
 * in those structs moves every later offset. The structs without layout attributes are plain
 * managed value holders.
 */
namespace FenneVo {
	using System;
	using System.Runtime.InteropServices;
	using System.Xml.Serialization;
	using UnityEngine;

    //-----------------------------------------------------------------
    // 스킬 데이터
    [System.Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct stExportSkillData
    {
        /// <summary>
        /// With Pack = 1 no gaps are inserted: nUID takes bytes 0–3, byKind byte 4, fCoolTime bytes
        /// 5–8, byApplyObject 9, byApplyObjectCount 10, bAngerIgnore 11 and fLaunchDistance starts
        /// at 12.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int nUID;				// Skill 테이블의 UID

        [MarshalAs(UnmanagedType.U1)]
        public byte byKind;				// 스킬 종류(M : 몬스터 - 4번째 스킬에 해당함 P : 파티- 1~3번째 스킬에 해당함) SKILLKIND

        [MarshalAs(UnmanagedType.R4)]
        public float fCoolTime;			// 스킬의 쿨타임

        [MarshalAs(UnmanagedType.U1)]
        public byte byApplyObject;		// 스킬 적용 수

        [MarshalAs(UnmanagedType.U1)]
        public byte byApplyObjectCount;		// 스킬이 적용되는 기준

        /// <summary>
        /// I1 marshals the bool as a single byte rather than the default four-byte form, which
        /// keeps the offsets traced at nUID correct.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool bAngerIgnore;		// 스킬 분노 무시

        [MarshalAs(UnmanagedType.R4)]
        public float fLaunchDistance;

        [MarshalAs(UnmanagedType.R4)]
        public float fLaunchSpeed;

        // 데미지
        [MarshalAs(UnmanagedType.R4)]
        public float fAttack;

        //////////////////////////////////////////////////////////////////////
        #region 버프
        ///////////////////////////////////////////////////////////////////
        [MarshalAs(UnmanagedType.R4)]
        public float fBuffTime;		// 최대 지속 시간

        /// <summary>
        /// The enum crosses the boundary as a four-byte unsigned value; each buff type is paired
        /// with the float that directly follows it.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public E_Buff_Type eBuffType1;
        [MarshalAs(UnmanagedType.R4)]
        public float BuffValue1;		// 버프 값

        [MarshalAs(UnmanagedType.U4)]
        public E_Buff_Type eBuffType2;
        [MarshalAs(UnmanagedType.R4)]
        public float BuffValue2;		// 버프 값

        [MarshalAs(UnmanagedType.U1)]
        public byte byDownValue;		// 연속 다운 값
        [MarshalAs(UnmanagedType.I4)]
        public int nLure;				// 몬스터 유인
        [MarshalAs(UnmanagedType.U1)]
        public byte byEndAutoSkill;		// 이벤트 있는 스킬은 이벤트스킬이 끝나면 자동 스킬을 종료시킴

        [MarshalAs(UnmanagedType.R4)]
        public float fScaleChage_x;
        [MarshalAs(UnmanagedType.R4)]
        public float fScaleChage_y;

        [MarshalAs(UnmanagedType.R4)]
        public float fMaxRange;

        [MarshalAs(UnmanagedType.R4)]
        public float fMinRange;
        #endregion
    }


    /// <summary>
    /// No StructLayout or Serializable attribute here, so this record keeps the default struct
    /// layout and is not the packed exchange form used by the skill record.
    /// </summary>
    public struct stFontSetup_OnlyClient
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte btkindAchievements;

        [MarshalAs(UnmanagedType.U1)]
        public byte btStyle;

        // 폰트 색상
        [MarshalAs(UnmanagedType.R4)]
        public float fcolor_r;
        [MarshalAs(UnmanagedType.R4)]
        public float fcolor_g;
        [MarshalAs(UnmanagedType.R4)]
        public float fcolor_b;
        [MarshalAs(UnmanagedType.R4)]
        public float fcolor_a;

        // 폰트 크기
        [MarshalAs(UnmanagedType.U1)]
        public int nSize;
    };
    /// <summary>
    /// Plain managed struct: the strings are references, and no marshalling attributes apply to any
    /// field.
    /// </summary>
    public struct stGetAchievementInfo
    {
        // 이미지 메시지에 출력하는 업적 정보
        public int nAchievementUID;		// 업적 아이디
        public int nStepInfo;
        public string strTitle;				// 제목
        public string strExplanation;			// 설명
        public int nMinCount;			// nProgressInfo가 0에서 시작하지 않았을때 필요함
        public int nMaxCount;			// 완료하면 nCompensationUID 항목에 출력됆
        public int nProgressKind;	
        public int nCompensationUID;
        public int nCompensationCount;
        public int nPostUID;
        public int nEventPostUID;
    }
    public struct stItemOption
    {
        /// <summary>
        /// Each option pairs an item-type value from the message protocol with its numeric amount.
        /// </summary>
        public com.zalronix.p2.OneMessage.ItemType eOptionType;
        public float fOptionValue;
    }
    public struct stPopup_AlarmAchievementInfo
    {
        public string strTitle;
    }

    // 서버와 광고상품 정보전달용
    [System.Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct stServerAdvertisingShop
    {
        [MarshalAs(UnmanagedType.I4)]
        public int nUID;
        [MarshalAs(UnmanagedType.I4)]
        public int nCost;

        /// <summary>
        /// The length of this array is not fixed by the attribute and comes from whatever array the
        /// caller assigns.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray)]
        public AdvertisingShop[] post;
    }


    // 서버 보스 전투
    [System.Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct stServerBossCombat
    {
        [MarshalAs(UnmanagedType.I4)]
        public int stageNumber;			// StageTable ID
        [MarshalAs(UnmanagedType.I4)]
        public int PVBPointReward; 		// 보상
        [MarshalAs(UnmanagedType.I4)]
        public int goldReward; 			// 보상
        /// <summary>
        /// SizeConst = 2 embeds two ints inline: stageNumber at 0, PVBPointReward at 4, goldReward
        /// at 8, itemReward at 12–19, then rewardPostID at 20 with default int marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[] itemReward;  // 보상
        public int rewardPostID;
    }


    [System.Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct stServerExportShopInfo
    {
        [MarshalAs(UnmanagedType.I4)]
        public int nShopItemUID;

        /// <summary>
        /// ByValTStr embeds a fixed 91-character buffer in the record; the terminator uses one
        /// slot, so at most 90 characters of the product id survive marshalling. The two following
        /// ids use the same size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 91)]
        public string szProductID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 91)]
        public string szProductID_Tstore;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 91)]
        public string szProductID_CultureLand;

        [MarshalAs(UnmanagedType.I4)]
        public int nSellCondition;

        [MarshalAs(UnmanagedType.I4)]
        public int nSellMoney;

        // 상점에서 구매후 받는 아이템
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] gainValue; // 1칸 : 보상 아이템 종류*/

        [MarshalAs(UnmanagedType.I1)]
        public bool bRandomFlag;

        /// <summary>
        /// Six floats (24 bytes) are embedded inline, and bRandomFlag sits directly before them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public float[] nPercent; // 1칸 : 보상 아이템 인덱스, 2, 3, 4칸 : 보상 아이템 인덱스(가중치 있을경우만), 5칸 : 최대보유 개수*/

        [MarshalAs(UnmanagedType.I1)]
        public bool bSubRandomFlag;

        /// <summary>
        /// Five floats follow bSubRandomFlag, forming the second weighted table of the record.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public float[] nSubPercent; // 1칸 : 보상 아이템 인덱스, 2, 3, 4, 5칸 : 확률 float값 */
    }


    [System.Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct stServerRewardPost
    {
        [MarshalAs(UnmanagedType.I4)]
        public int nUID;

        /// <summary>
        /// This array has no SizeConst, so its element count is not fixed by this declaration.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray)]
        public ServerPost[] post;
    }
}
