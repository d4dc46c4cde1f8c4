using System.Runtime.InteropServices;
using System;

#if CLIENT
using UnityEngine;
#endif

namespace FenneVo
{
using global::System;
using global::System.Collections.Generic;
using global::ProtoBuf;
using global::ProtoBuf.Meta;

    public enum E_Warning_Type
    {
        NONE,
        SERVER_DISCONNECT,
        AREA_LACK,
        GOLD_LACK,
        CASH_LACK,
        SOUL_LACK,
        SKILL_LACK,
        COMBI_FOUL,
        MaxLevel,
        SKILL_LEVEL_0,
        SKILL_LEVEL_1,
        SKILL_LEVEL_2,
        SHOP_ITEM_FULL,
        SHOP_PLAYPOINT_FULL,
        SKILL_ERROR,
        PVE_STAGE_ZERO,
        SHOP_CASH_TEST,
        RADE_POINT_LACK,
        SHOP_RADE_POINT_FULL,
        POST_ALL_READ,
        BOSSCOMBATPOINT_LACK,
        BOSSCOMBATPOINT_FULL,
        TOBECONTINUE,
        PVPLEVEL,
        BOSSCOMBATLEVEL,
        RADELEVEL,
        FRIENDSHIPPOINT_LACK,
        APPLECABLE_BAY_ITEM,
        INVAN_SIZE_OVER,
        PLEASE_PLACE_CARD,
        POST_TIME_DELETE,
        MINE_LEVEL_WARNING,
        PLAYPOINT_LACK,
        THERE_IS_NO_SEARCH_RESULT,
        DUNGEON_CARD_ERROR,
        CHARACTER_NOT_SELECT,
        CHARACTERCLONE_NOT_SELECT,
        CHARACTERCREATE_OVER,
        CHARACTERCREATE_FAIL_UNTRUE_NAME,
        CHARACTERCREATE_FAIL_LONG_NAME,
    };

    [StructLayout(LayoutKind.Sequential)]
    [System.Serializable]
    public struct RankInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string szName;

        [MarshalAs(UnmanagedType.I4)]
        public int nJob;

        [MarshalAs(UnmanagedType.I4)]
        public int nLv;
        
        [MarshalAs(UnmanagedType.I4)]
        public int nScore;

        [MarshalAs(UnmanagedType.I8)]
        public long uid1;
        
        [MarshalAs(UnmanagedType.I8)]
        public long uid2;
    };

    public enum StageType : int
    {
        Rade = -1,
        PVP = 0,
        General = 1,
        Tutorial = 10000,
        PVB = 10001,
        Achievement = 10002,
    }

    public enum MonsterAction : int
	{
		Attack1,
		Attack2,
		Attack3,
		Attack4,
		Attack5,
        BackMove_On,
        BackMove_Off,
		Down,
        Teleport,
        Teleport_X,
	};

    [StructLayout(LayoutKind.Sequential)]
    [ProtoContract]
    public struct stAchievementInfo_Client
    {
        [ProtoMember(1)]
        [MarshalAs(UnmanagedType.I4)]
        public int nUID;

        [ProtoMember(2)]
        [MarshalAs(UnmanagedType.I4)]
        public int nImageUID;

        [ProtoMember(3)]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string strTitle;

        [ProtoMember(4)]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string strExplanation;

        [ProtoMember(5)]
        [MarshalAs(UnmanagedType.I4)]
        public int nOneDayAchievement;

        [ProtoMember(6)]
        [MarshalAs(UnmanagedType.I4)]
        public int nDisplayKind;

        [ProtoMember(7)]
        [MarshalAs(UnmanagedType.I4)]
        public int nKind;

        [ProtoMember(8)]
        [MarshalAs(UnmanagedType.I4)]
        public int nDetailsKind;

        [ProtoMember(9)]
        [MarshalAs(UnmanagedType.I4)]
        public int nStep;

        [ProtoMember(10)]
        [MarshalAs(UnmanagedType.I4)]
        public int nFinishedCount;

        [ProtoMember(11)]
        [MarshalAs(UnmanagedType.I4)]
        public int nCompensationIconUID;

        [ProtoMember(12)]
        [MarshalAs(UnmanagedType.I4)]
        public int nCompensationCount;

        [ProtoMember(13)]
        [MarshalAs(UnmanagedType.I4)]
        public int nPostUID;

        [ProtoMember(14)]
        [MarshalAs(UnmanagedType.I4)]
        public int nEvent_PostUID;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [ProtoContract]
    public struct stAchievementInfo_Server
    {
        [ProtoMember(1)]
        [MarshalAs(UnmanagedType.I4)]
        public int nUID;

        [ProtoMember(2)]
        [MarshalAs(UnmanagedType.I4)]
        public int nOneDayAchievement;

        [ProtoMember(3)]
        [MarshalAs(UnmanagedType.I4)]
        public int nStep;

        [ProtoMember(4)]
        [MarshalAs(UnmanagedType.I4)]
        public int nFinishedCount;

        [ProtoMember(5)]
        [MarshalAs(UnmanagedType.I4)]
        public int nPostUID;

        [ProtoMember(6)]
        [MarshalAs(UnmanagedType.I4)]
        public int nEvent_PostUID;
    };

    [StructLayout(LayoutKind.Sequential)]
    [System.Serializable]
    [ProtoContract]
    public struct stClientAdvertisingShop
    {
        [ProtoMember(1)]
        [MarshalAs(UnmanagedType.I4)]
        public int nUID;

        [ProtoMember(2)]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
        public string szAdvertisingShopName;

        [ProtoMember(3)]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 120)]
        public string content;

        [ProtoMember(4)]
        [MarshalAs(UnmanagedType.I4)]
        public int nIcon;

        [ProtoMember(5)]
        [MarshalAs(UnmanagedType.I4)]
        public int nCost;

        [ProtoMember(6)]
        // .NET cannot marshal an array of size 0, so the record keeps one unused slot.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public AdvertisingShop[] post;
    };
    
    [StructLayout(LayoutKind.Sequential)]
    [System.Serializable]
    [ProtoContract]
    public struct stClientBossCombat
    {
        [ProtoMember(1)]
        [MarshalAs(UnmanagedType.I4)]
        public int stageNumber;
        [ProtoMember(2)]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string name;
        [ProtoMember(3)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[] level;
        [ProtoMember(4)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public E_Attribute[] eAttribute;
        [ProtoMember(5)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[] iconUID;
        [ProtoMember(6)]
        [MarshalAs(UnmanagedType.I4)]
        public int PVBPointReward;
        [ProtoMember(7)]
        [MarshalAs(UnmanagedType.I4)]
        public int goldReward;
        [ProtoMember(8)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[] itemReward;

        public int rewardPostID;
    };

    // 클라이언트로 보내는 구조체
    [StructLayout(LayoutKind.Sequential)]
    [System.Serializable]
    [ProtoContract]
    public struct stClientCharacterCommonData
	{
        [ProtoMember(1)]
		[MarshalAs(UnmanagedType.I4)]
		public int nPassiveUID;

        [ProtoMember(2)]
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
		public int[] nPassiveSubUID;
	};
    
    // 클라이언트로 보내는 구조체
    [StructLayout(LayoutKind.Sequential)]
    [System.Serializable]
    [ProtoContract]
    public struct stClientCharacterData
	{
        [ProtoMember(1)]
		[MarshalAs(UnmanagedType.I4)]
		public int nUID;

        [ProtoMember(2)]
        [MarshalAs(UnmanagedType.R4)]
        public float fMoveSpeed;

        [ProtoMember(3)]
        [MarshalAs(UnmanagedType.R4)]
        public float fJumpSpeed;

        [ProtoMember(4)]
        [MarshalAs(UnmanagedType.R4)]
        public float fAttack;

        [ProtoMember(5)]
        [MarshalAs(UnmanagedType.R4)]
        public float fAttackSpeed;

        [ProtoMember(6)]
        [MarshalAs(UnmanagedType.R4)]
        public float fDefence;

        [ProtoMember(7)]
        [MarshalAs(UnmanagedType.R4)]
        public float fStrikeChance;

        [ProtoMember(8)]
        [MarshalAs(UnmanagedType.R4)]
        public float fStrikeResistance;

        [ProtoMember(9)]
        [MarshalAs(UnmanagedType.I4)]
        public int nMaxHp;

        [ProtoMember(10)]
        [MarshalAs(UnmanagedType.R4)]
        public float fHpRecoverPerSecondUp;

        [ProtoMember(11)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public int[] nBasicAttackUID;

        [ProtoMember(12)]
        [MarshalAs(UnmanagedType.I4)]
        public int nFirstProcureID;

        [ProtoMember(13)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public int[] nFirstSubUID;

        [ProtoMember(14)]
        [MarshalAs(UnmanagedType.I4)]
        public int nSecondProcureID;

        [ProtoMember(15)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public int[] nSecondSubUID;

        [ProtoMember(16)]
        [MarshalAs(UnmanagedType.I4)]
        public int nThirdProcureID;

        [ProtoMember(17)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public int[] nThirdSubUID;
        
        [ProtoMember(18)]
        [MarshalAs(UnmanagedType.I4)]
        public int nAvoidID;

        [ProtoMember(19)]
        [MarshalAs(UnmanagedType.I4)]
        public int nCountBuffID;

        [ProtoMember(20)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] nCountBuffSubUID;

        [ProtoMember(21)]
        [MarshalAs(UnmanagedType.I4)]
        public int nCountAttackID;

        [ProtoMember(22)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] nCountAttackSubUID;

        [ProtoMember(23)]
        [MarshalAs(UnmanagedType.I4)]
        public int nSpecialID;
   };

    [StructLayout(LayoutKind.Sequential)]
    [System.Serializable]
    [ProtoContract]
    public struct stClientItemData
    {
        [ProtoMember(1)]
        [MarshalAs(UnmanagedType.I4)]
        public int nUID;

        [ProtoMember(2)]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string szName;

        [ProtoMember(3)]
		[MarshalAs(UnmanagedType.U1)]
		public byte byJob;

        [ProtoMember(4)]
		[MarshalAs(UnmanagedType.U1)]
		public byte byChapter;

        [ProtoMember(5)]
		[MarshalAs(UnmanagedType.U1)]
		public E_Item_Kind eKind;
	};
    
    // 클라이언트로 보내는 구조체
    [StructLayout(LayoutKind.Sequential)]
    [System.Serializable]
    [ProtoContract]
    public struct stClientMonsterData
	{
        [ProtoMember(1)]
		[MarshalAs(UnmanagedType.I4)]
		public int nUID;

        [ProtoMember(2)]
		[MarshalAs(UnmanagedType.U1)]
		public byte byLevel;

        [ProtoMember(3)]
		[MarshalAs(UnmanagedType.U1)]
		public byte byRating;

        [ProtoMember(4)]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string szName;

        [ProtoMember(5)]
        [MarshalAs(UnmanagedType.R4)]
        public float fMoveSpeed;

        [ProtoMember(6)]
        [MarshalAs(UnmanagedType.R4)]
        public float fJumpSpeed;

        [ProtoMember(7)]
        [MarshalAs(UnmanagedType.U1)]
		public E_Attribute eAttribute;
        
        [ProtoMember(8)]
	    public float fAttack;
        [ProtoMember(9)]
	    public float fAttackSpeed;
        [ProtoMember(10)]
	    [MarshalAs(UnmanagedType.R4)]
		public float fStrikeChance;
        [ProtoMember(11)]
        [MarshalAs(UnmanagedType.R4)]
		public float fStrikeResistance;
        [ProtoMember(12)]
        [MarshalAs(UnmanagedType.R4)]
		public float fMaxHP;
        [ProtoMember(13)]
        [MarshalAs(UnmanagedType.R4)]
		public float fHpRecoverPerSecondUp;
        [ProtoMember(14)]
        [MarshalAs(UnmanagedType.R4)]
		public float fHpAbsorbUp;

        [ProtoMember(15)]
        [MarshalAs(UnmanagedType.R4)]
        public float fDefence;

        [ProtoMember(16)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] nProcureID;

        [ProtoMember(17)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] nProbability;

        [ProtoMember(18)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public E_Emotion[] EmotionLine;

        [ProtoMember(19)]
        [MarshalAs(UnmanagedType.I4)]
        public int nDownGage;
    };

    // 클라이언트로 보내는 구조체
    [StructLayout(LayoutKind.Sequential)]
    [System.Serializable]
    [ProtoContract]
    public struct stClientRewardPost
    {
        [ProtoMember(1)]
        [MarshalAs(UnmanagedType.I4)]
        public int nUID;

        [ProtoMember(2)]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
        public string szPostName;

        [ProtoMember(3)]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 120)]
        public string content;

        [ProtoMember(4)]
        // .NET cannot marshal an array of size 0, so the record keeps one unused slot.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public ClientPost[] post;
    };

    [StructLayout(LayoutKind.Sequential)]
    [System.Serializable]
    [ProtoContract]
    public struct stClientSkillDescriptData
    {
        [ProtoMember(1)]
        [MarshalAs(UnmanagedType.I4)]
        public int nUID;

        [ProtoMember(2)]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 151)]
        public string szDescript;
    };

    public struct stDamage
    {
        public stClientSkillData data;
        public int downValue;
        public float fDamage;
        public bool Critical;
        public float fDir;
        public bool selfDamageFont;
        public int attackerIndex;
    }

    // 클라이언트, 서버 공용 구조체
    [StructLayout(LayoutKind.Sequential)]
    [System.Serializable]
    [ProtoContract]
    public struct stDungeonsConstructionConsumptionInfo
    {
        [ProtoMember(1)]
        [MarshalAs(UnmanagedType.I4)]
        public int nDungeonKind;

        [ProtoMember(2)]
        [MarshalAs(UnmanagedType.I4)]
        public int nDungeonDetailsKind;

        [ProtoMember(3)]
        [MarshalAs(UnmanagedType.I4)]
        public int nDungeonLevel;

        [ProtoMember(4)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] nNeedMonsterRating;

        [ProtoMember(5)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] nNeedMonsterUID;
    };

    // 툴 -> 클라 변환 구조체
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    [ProtoContract]
    public struct stExportBoxStat
    {
        [ProtoMember(1)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public int[] nPersent;
        [ProtoMember(2)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public int[] nGoldPersent;
        [ProtoMember(3)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public int[] nGoldValue;
        [ProtoMember(4)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] nWeaponPersent;
        [ProtoMember(5)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] nDefensivePersent;
        [ProtoMember(6)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] nDefensiveSubPersent;
        [ProtoMember(7)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] nCardPersent;
        [ProtoMember(8)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public int[] nCardSubPersent;
        [ProtoMember(9)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] nRunePersent;
        [ProtoMember(10)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public int[] nSoulPersent;
        [ProtoMember(11)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public int[] nSoulValue;
    };

    // 툴 -> 클라 변환 구조체
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    [ProtoContract]
    public struct stExportCardData
    {
        [ProtoMember(1)]
        [MarshalAs(UnmanagedType.I4)]
        public int nUID;
        [ProtoMember(2)]
        [MarshalAs(UnmanagedType.U1)]
        public byte byChapter;
        [ProtoMember(3)]
        [MarshalAs(UnmanagedType.I4)]
        public int nAttack;
        [ProtoMember(4)]
        [MarshalAs(UnmanagedType.I4)]
        public int nCardSkillUID;
        [ProtoMember(5)]
        [MarshalAs(UnmanagedType.U1)]
        public E_Attribute eCardAttribute;
        [ProtoMember(6)]
        [MarshalAs(UnmanagedType.U1)]
        public byte byHiddenRating;
    };

    // 툴 -> 클라 변환 구조체
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    [ProtoContract]
    public struct stExportCharacterData
    {
        [ProtoMember(1)]
        [MarshalAs(UnmanagedType.I4)]
        public int nUID;

        [ProtoMember(2)]
        [MarshalAs(UnmanagedType.R4)]
        public float fAttack;

        [ProtoMember(3)]
        [MarshalAs(UnmanagedType.R4)]
        public float fAttackSpeed;

        [ProtoMember(4)]
        [MarshalAs(UnmanagedType.R4)]
        public float fDefence;

        [ProtoMember(5)]
        [MarshalAs(UnmanagedType.R4)]
        public float fStrikeChance;

        [ProtoMember(6)]
        [MarshalAs(UnmanagedType.R4)]
        public float fStrikeResistance;

        [ProtoMember(7)]
        [MarshalAs(UnmanagedType.I4)]
        public int nMaxHp;

        [ProtoMember(8)]
        [MarshalAs(UnmanagedType.R4)]
        public float fHpRecoverPerSecondUp;

        [ProtoMember(9)]
        [MarshalAs(UnmanagedType.I4)]
        public int nFirstProcureID;

        [ProtoMember(10)]
        [MarshalAs(UnmanagedType.I4)]
        public int nSecondProcureID;

        [ProtoMember(11)]
        [MarshalAs(UnmanagedType.I4)]
        public int nThirdProcureID;

        [ProtoMember(12)]
        [MarshalAs(UnmanagedType.I4)]
        public int nCountBuffID;
        [ProtoMember(13)]
        [MarshalAs(UnmanagedType.I4)]
        public int nCountAttackID;

        [ProtoMember(14)]
        [MarshalAs(UnmanagedType.I4)]
        public int nPassiveUID;

        [ProtoMember(15)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public int[] nPassiveSubUID;

        [ProtoMember(16)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] nBasiceWearItem;
    }

    // 툴 -> 클라 변환 구조체
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    [ProtoContract]
    public struct stExportItemData
    {
        [ProtoMember(1)]
        [MarshalAs(UnmanagedType.I4)]
        public int nUID;

        [ProtoMember(2)]
        [MarshalAs(UnmanagedType.U1)]
        public byte byJob;

        [ProtoMember(3)]
        [MarshalAs(UnmanagedType.U1)]
        public byte byChapter;

        [ProtoMember(4)]
        [MarshalAs(UnmanagedType.U1)]
        public E_Item_Kind eKind;

        [ProtoMember(5)]
        [MarshalAs(UnmanagedType.U1)]
        public byte byHiddenRating;

        [ProtoMember(6)]
        [MarshalAs(UnmanagedType.R4)]
        public float MaxValue;
        [ProtoMember(7)]
        [MarshalAs(UnmanagedType.R4)]
        public float MinValue;
    };

    // 툴 -> 클라  몬스터 정보 변환 구조체
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    [ProtoContract]
    public struct stExportMonsterData
    {
        [ProtoMember(1)]
        [MarshalAs(UnmanagedType.I4)]
        public int nUID;

        [ProtoMember(2)]
        [MarshalAs(UnmanagedType.U1)]
        public byte byRating;

        [ProtoMember(3)]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string szName;

        [ProtoMember(4)]
        [MarshalAs(UnmanagedType.U1)]
        public byte byLevel;

        [ProtoMember(5)]
        [MarshalAs(UnmanagedType.R4)]
        public float fMoveSpeed;

        [ProtoMember(6)]
        [MarshalAs(UnmanagedType.R4)]
        public float fJumpSpeed;

        [ProtoMember(7)]
        [MarshalAs(UnmanagedType.U1)]
        public E_Attribute eAttribute;
 
        [ProtoMember(8)]
	    public float fAttack;
        [ProtoMember(9)]
	    public float fAttackSpeed;

        [ProtoMember(10)]
        [MarshalAs(UnmanagedType.R4)]
        public float fStrikeChance;
        [ProtoMember(11)]
        [MarshalAs(UnmanagedType.R4)]
        public float fStrikeResistance;

        [ProtoMember(12)]
        [MarshalAs(UnmanagedType.R4)]
        public float fMaxHP;
        [ProtoMember(13)]
        [MarshalAs(UnmanagedType.R4)]
        public float fHpRecoverPerSecondUp;
        [ProtoMember(14)]
        [MarshalAs(UnmanagedType.R4)]
        public float fHpAbsorbUp;
        [ProtoMember(15)]
        [MarshalAs(UnmanagedType.R4)]
        public float fDefence;

        [ProtoMember(16)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] nProcureID;

        [ProtoMember(17)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] bAttributeSkill;

        [ProtoMember(18)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] nProbability;

        [ProtoMember(19)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public E_Emotion[] EmotionLine;

        [ProtoMember(20)]
        [MarshalAs(UnmanagedType.I4)]
        public int nDownGage;

        [ProtoMember(21)]
        [MarshalAs(UnmanagedType.I4)]
        public int nGiveExp;
        [ProtoMember(22)]
        [MarshalAs(UnmanagedType.I4)]
        public int nGiveMoney;
        [ProtoMember(23)]
        [MarshalAs(UnmanagedType.I4)]
        public int nDropItem_1;
        [ProtoMember(24)]
        [MarshalAs(UnmanagedType.R4)]
        public float fDropPro_1;
        [ProtoMember(25)]
        [MarshalAs(UnmanagedType.I4)]
        public int nDropItem_2;
        [ProtoMember(26)]
        [MarshalAs(UnmanagedType.R4)]
        public float fDropPro_2;
        [ProtoMember(27)]
        [MarshalAs(UnmanagedType.I4)]
        public int nDropItem_3;
        [ProtoMember(28)]
        [MarshalAs(UnmanagedType.R4)]
        public float fDropPro_3;
        [ProtoMember(29)]
        [MarshalAs(UnmanagedType.I4)]
        public int nDropItem_4;
        [ProtoMember(30)]
        [MarshalAs(UnmanagedType.R4)]
        public float fDropPro_4;
        [ProtoMember(31)]
        [MarshalAs(UnmanagedType.I4)]
        public int nDropItem_5;
        [ProtoMember(32)]
        [MarshalAs(UnmanagedType.R4)]
        public float fDropPro_5;
    };
}
