/*
 * Only values are declared here, with no behaviour: indices for UI screens, skill and action
 * slots, item kinds and ratings, buffs and status effects, layers and small choice types. The
 * numbers are what other code sees. Several enums give one value two names, some restart or skip
 * their numbering, and related enums number the same things differently, so a cast from one enum
 * to another does not keep its meaning.
 */
namespace FenneVo
{
	// 각 씬의 종류를 나타내는 타입 
	public enum E_UI_Index
	{
		/// <summary>
		/// Numbering runs 0-38, then jumps to 100-118, so casting an int from 39 to 99 gives an
		/// unnamed value.
		/// </summary>
		None = 0,
		CHARACTERSLOTBUY = 1,
		CHARACTERINFO = 2,
		EQUIPITEMINFO = 3,
		INVANITEMINFO = 4,
		EQUIPITEMINFO_SELL = 5,
		POPITEMUPGRADE = 6,
		POPITEMLEVELUP = 7,
		POST = 8,
		CHATING = 9,
		MONSTERSELECT = 10,
		MONSTERSELECT_COM = 11,
		MONSTERRUNEEQUIP = 12,
		TOPPLAYERINFO = 13,
		COMMONSELECT = 14,
		QUESTIONCASH = 15,
		COMMONWARNING = 16,
		POPSTAGEMAP = 17,
		SOULSHOP = 18,
		ACHIEVEMENTALARM = 19,
		ATTENDANCECHECK = 20,
		BOSSCOMBATSTAGEMAP = 21,
		OPTION = 22,
		COUPONINPUT = 23,
		SECESSION = 24,
		DUNGEONCARDVIEW = 25,
		DUNGEONCREATE = 26,
		DUNGEONCORELVUP = 27,
		DUNGEONCARDPLACE = 28,
		POPITEMMASSSELL = 29,
		STAGE_NAVIGATION = 30,
		VIP_POST = 31,
		OBTAINITEM = 32,
		HELP = 33,
		VIP_NOTICE = 34,
		TERMS_AND_CONDITIONS = 35,			
		RANKERINFOMATION = 36,
		POPEVENT = 37,
		OPENCARD = 38,

		CHARACTERCREATE = 100,
		CHARACTERSELECT = 101,
		LOBBY = 102,
		EQUIPMENT = 103,
		STORAGE = 104,
		SKILL = 105,
		CARD = 106,
		SHOP = 107,
		PVPLOBBY = 108,
		RADELOBBY = 109,
		MONSTERBOOK = 110,
		ACHIEVEMENT = 111,
		PVBLOBBY = 112,
		WORLDMAP = 113,
		STAGEMAP = 114,
		FRIEND = 115,
		EVENT = 116,
		DUNGEONVIEWER = 117,
        ADS = 118
	};

	/// <summary>
	/// BURN to POISON keep E_Attribute's order, so each value minus 32000 is the E_Attribute
	/// number, e.g. SHOCK 32004 gives 4.
	/// </summary>
	public enum E_AHE_Num
	{
		BURN = 32001,
		WATER = 32002,
		WIND = 32003,
		SHOCK = 32004,
		POISON = 32005
	};

	/// <summary>
	/// Values are not ascending (FREEZ and DOBAL follow 31105) and differ from E_Buff_Type's CP_
	/// members, so no cast maps one onto the other.
	/// </summary>
	public enum E_CP_EffectNum
	{
		POISON = 30101,
		BURN = 30201,
		SHOCK = 30301,
		BLEED = 30401,
		NOCKBACK = 31101,
		STUN = 31102,
		SLOW = 31103,
		AIRBON = 31104,
		MAEHOG = 31105,
		FREEZ = 30501,
		DOBAL = 30502
	};

	/// <summary>
	/// The order differs from E_Action_Index, where ATTACK_1 is 0 and COUNTER_ATTACK is 7 rather
	/// than 4, so a value cannot be cast across unchanged.
	/// </summary>
	public enum E_Skill_Classify
	{
		ACTIVE_1 = 0,
		ACTIVE_2 = 1,
		ACTIVE_3 = 2,
		COUNTER_BUFF = 3,
		COUNTER_ATTACK = 4,
		PASSIVE = 5,

		ATTACK_1 = 6,
		ATTACK_2 = 7,
		ATTACK_3 = 8,
		ATTACK_4 = 9,
		ATTACK_5 = 10,
		ATTACK_6 = 11,
		JUMP_ATTACK = 12,
		FINAL_STRIKE = 13,
		AVOID = 14,
		NONE = 15,

		// 첫 기본 공격, 마지막 레벨이 있는 스킬 (CharacterInfo.GetMaxSkillLevel)
		ATTACK_FIRST = ATTACK_1,
		/// <summary>
		/// CLASS_LEGEND and PASSIVE are the same value, 5, so a comparison cannot tell them apart.
		/// </summary>
		CLASS_LEGEND = PASSIVE
	};

	public enum E_Skill_Kind
	{
		ATTACK = 0,
		BUFF,
		DEBUFF
	};

	public enum E_AMT_Layer
	{
		BODY = 0,
		
		WEAPON_A_10 = 1,

		GLOVES_B_9 = 2,
		ARMOR_B_8 = 3,
		WEAPON_B_7 = 4,

		HELMET_C_6 = 5,
		GLOVES_C_5 = 6,
		ARMOR_C_4 = 7,
		SHOES_C_3 = 8,

		GLOVES_D_2 = 9,
		ARMOR_D_1 = 10,
		WEAPON_D_N1 = 11,
		HELMET_D_N2 = 12,
	};

	/// <summary>
	/// ATTACK_1 to DOWN count 0-16 (SKILL_1 is 9). JUMP restarts at 21 and the next four take
	/// 22-25, which leaves 17-20, 26-29 and 31-34 unnamed.
	/// </summary>
	public enum E_Action_Index
	{
		ATTACK_1 = 0,
		ATTACK_2,
		ATTACK_3,
		ATTACK_4,
		ATTACK_5,
		ATTACK_6,
		JUMP_ATTACK,
		COUNTER_ATTACK,
		COUNTER_BUFF,
		SKILL_1,
		SKILL_2,
		SKILL_3,
		FINAL_STRIKE,
		AVOID,
		CARD_1,
		CARD_2,
		DOWN,
		JUMP = 21,
		DOUBLE_JUMP,
		DOWN_JUMP,
		COUNTER_EXCUTE,
		FINAL_EXCUTE,
		ANGER_MAX = 30,
		FALLING = 35,

		ATTACK_FIRST = ATTACK_1,
		/// <summary>
		/// No skill running: below 6 lets a dodge through and is not above 6 (CharacterMovement).
		/// </summary>
		NONE = -1
	}

	/// <summary>
	/// The three buffs are separate bits, e.g. AUTO_SKILL | HP_UP = 5. CANCEL (-1) has every bit
	/// set, so a bitwise test against it matches all three.
	/// </summary>
	public enum E_BuyBuff
	{
		CANCEL = -1,
		NONE = 0,
		AUTO_SKILL = 1,
		ATTACK_UP = 2,
		HP_UP = 4
	}

	public enum E_CashQuestion_Type
	{
		NONE = 0,
		SKILL_RESET,
		STORAGE_PLUS,
		SHOP_BUY,
		SHOP_BUY_CASH,
		SHOP_BUY_FRIENDSHIP,
		CASH,
		STAR
	};

	public enum E_Choice_Type
	{
		NONE = 0,
		RUNE_EQUIP,
        LOGIN_WARNING,
        LOGIN_SURVEY,
		TOTORIAL_SKIP
	};

	public enum E_IngameCommon_Type
	{
		NONE = 0,
		REVIVAL,
		DISCONNECT
	};

	/// <summary>
	/// COMMON (0) is the achievement kind shared by every class; the classes start at 1.
	/// </summary>
	public enum E_Job
	{
		COMMON = 0,
		GUNSWORD = 1,
		ARCHER = 2,
		THIEF = 3
	};

	/// <summary>
	/// The Star and colour names are aliases, so White, RedCircle, Star1 and D are all 0 and cannot
	/// be told apart once stored. None (5) lies just past S.
	/// </summary>
	public enum E_Rating : byte
	{
		D = 0,
		C,
		B,
		A,
		S,

		Star1 = E_Rating.D,
		Star2 = E_Rating.C,
		Star3 = E_Rating.B,
		Star4 = E_Rating.A,
		Star5 = E_Rating.S,

		White = E_Rating.D,
		Yellow = E_Rating.C,
		RedCircle = E_Rating.D,
		None = 5
	};

	/// <summary>
	/// There is one bit per rating, and all five together make 31. For an E_Rating r the bit is 1
	/// &lt;&lt; (int)r, e.g. B is 2 there and 1 &lt;&lt; 2 = 4 here.
	/// </summary>
	public enum E_SellItemRating : int
	{
		NONE = 0,
		D = 1,
		C = 2,
		B = 4,
		A = 8,
		S = 16
	}

	public enum E_Quality : byte
	{
		Nomal = 0,
		Great,
		Greatest
	};

	public enum E_Item_Part
	{
		INVAN,
		STORAGE,
		EQUIP
	};

	public enum E_Motion
	{
		RETREAT,
		STANDBY,
		ATTACK,
		STAND_LATER_RETREAT,
		STAND_LATER_ATTACK,
		COMBATREADINESS,
		LOOKAROUND,
		DEATH
	};

	public enum E_Emotion
	{
		PEACE_1 = 0,
		FREE_2 = 1,
		EXCITEMENT_3 = 2,
		ANGER_4 = 3,
		RUNAWAY_5 = 4,
		GUARD_6 = 5,
		FEAR_7 = 6,
		FAILURE_8 = 7
	};

	public enum E_EmotionBuf : int
	{
		NONE = 0,
		ATTACK = 1,
		ATTACKSPEED = 2,
		DEFENCE = 3,
		STRIKECHANCE = 4,
		STRIKERESISTANCE = 5,
		MOVESPEED = 6,
		HP = 7,
		HPRECOVER = 8
	};

	public enum E_Attribute : byte
	{
		NON = 0,
		BURN = 1,
		WATER = 2,
		WIND = 3,
		SHOCK = 4,
		POISON = 5
	};

	/// <summary>
	/// Numbering starts at 1, so a default value (0) has no name.
	/// </summary>
	public enum E_Item_Kind : byte
	{
		WEAPON = 1,
		HELMET = 2,
		ARMOR = 3,
		GLOVES = 4,
		SHOES = 5,
		NECKLACE = 6,
		RING = 7,
		COSTUME_WEAPON = 8,
		COSTUME_ARMOR = 9,
		COSTUME_DECOR = 10,
		RUNE = 11,
		POINT_FRENDSHIP = 12,
		GOLD = 13,
		SOUL = 14,
		GEM = 15,
		MONSTERPIECE = 16,
		TICKET_REVIVAL = 17,
		TICKET_CLEAR = 18,
		POINT_PLAY = 19,

		// 등급이 있는 장비의 범위 (WEAPON ~ RING)
		Equip_Avatar = WEAPON,
		/// <summary>
		/// The span 1-7 holds seven kinds, and DEVICE shares RING's value 7.
		/// </summary>
		Equip_Necklace = RING,
		DEVICE = RING
	};

	public enum E_KindDiv
	{
		Equipment,
		Accessory,
		Card,
		Run,
		Other
	}

	public enum E_Layer_Index
	{
		Water = 4,
        UI = 5,
        Ground = 8,
        MGround = 9,
        FallingRock = 10,
        AllyPlayerAttack = 14,
        Player = 15,
		PlayerBody = 16,
		Playerattack = 17,
		PlayerHit = 18,
        OtherPlayerAttack = 19,
        Monster = 20,
		MonsterBody = 21,
		MonsterAttack = 22,
		MonsterHit = 23,
        OtherPlayerBody = 24,
        MonsterWall = 25,
        CharacterWall = 26,
        PLAYER_PARTY_BLOCK = 27
	};


	public enum E_LevelOfDifficulty
	{
		NORMAL = 0,
		HARD = 1,
		HELL = 2
	};

	public enum E_MB
	{
		Ok,
		Cancel,
		Ads = 100
	};

	public enum E_Monster_Rating
	{
		GENERAL = 0,
		MIDDLE_BOSS = 1,
		STAGE_BOSS = 2,
		CHAPTER_BOSS = 3
	};

	public enum E_Buff_Type
	{
		NONE = 0,
		Attack_Up = 1,
		Defence_Up,
		AttackSpeed_Up,
		MoveSpeed_Up,
		Damage_Drop,
		RecoverHP_Up,
		MaxHP_Up,
		Superarmor,
		Invincibility,
		Critical_Up,
		HPRecover,
		AngerCharge,
		ResetCoolTime,
		/// <summary>
		/// Numbering restarts here, so each debuff shares a value with the buff in the same
		/// position, from ATTACK_DOWN = Attack_Up = 1 to Silencee = ResetCoolTime = 13. The number
		/// alone does not say which one is meant.
		/// </summary>
		ATTACK_DOWN = 1,
		DEFENCE_DOWN,
		AttackSpeed_UDOWN,
		MoveSpeed_DOWN,
		Damage_Drop_Ignore,
		RecoverHP_DOWN,
		MaxHP_DOWN,
		Superarmor_Cancle,
		Invincibility_Cancle,
		Critical_DOWN,
		HPDrop,
		AngerDrop,
		Silencee,

		/// <summary>
		/// These count 30001-30011 in this order (CP_STUN is 30008), unlike E_CP_EffectNum.
		/// </summary>
		CP_POISON = 30001,
		CP_BURN,
		CP_SHOCK,
		CP_BLEED,
		CP_NOCKBACK,
		CP_AIRBON,
		CP_SLOW,
		CP_STUN,
		CP_MAEHOG,
		CP_FREEZ,
		CP_DOBAL
	};

	public enum E_PlayAni_Type
	{
		CRITICAL_ANI = 0,
		ATTRIBUTE_WEAKNESS_ANI,
		ATTRIBUTE_RESIST_ANI
	};

	public enum CP_ColorType
	{
		Normal,
		Poison,
		Burn,
		Shock,
		Bleed,
		Freez,
		Slow
	};

	/// <summary>
	/// Weapon is 0 here but 1 in E_Item_Kind, and Ring precedes Necklace, so the two enums do not
	/// convert by cast.
	/// </summary>
	public enum E_PostKind
	{
		Weapon = 0,  
		Helmet,  
		Armor,  
		Gloves, 
		Shoes,  
		Ring,  
		Necklace,  
		Card,
		Run,  
		Gold,  
		Soul,  
		Jam,  
		PlayPoint,  
		RadePoint,   
		FriendPoint, 
		RevivalTicket,
		DestructionTicket,
		MonsterPiece
	}
}
