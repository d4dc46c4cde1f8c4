namespace FenneVo
{
	/// <summary>
	/// Skill UIDs that choose a hit effect (SoaObject.SetHitEffect), numbered as EffectManager numbers
	/// the first class: basic attacks 1 to 7, skill N at N * 10 + 1, and SKILL_1N_1 the level 1
	/// sub-skill of skill N in the 100xx run (skill 2 at 10013, as the second class has skill 1 at
	/// 10107). Names with no skill of their own take unused numbers.
	/// </summary>
	public static class E_Skill
	{
		public enum E_SYSTEM
		{
			E_CHAR_ATTACK1 = 1,
			E_CHAR_ATTACK2 = 2,
			E_CHAR_ATTACK3 = 3,
			E_CHAR_ATTACK4 = 4,
			E_CHAR_ATTACK5 = 5,
			E_CHAR_ATTACK6 = 6,
			E_CHAR_TRIKEATTACK = 7,		// 점프 공격 (Eff_cha1_jumpattack)
			E_CHAR_ATTACKJUMP = 8,
			E_CHAR_JUMPDOWN = 9,
			E_CHAR_ATTACKDASH = 10,
			E_CHAR_ATTACKSTANDING1 = 12,
			E_CHAR_ATTACKSTANDING2 = 13,
			E_CHAR_ATTACKSTANDING3 = 14,
			E_CHAR_SKILL_1 = 11,
			E_CHAR_SKILL_2 = 21,
			E_CHAR_SKILL_3 = 31,
			E_CHAR_SKILL_4 = 41,
			E_CHAR_SKILL_5 = 51,
			E_CHAR_SKILL_6 = 61,
			E_CHAR_SKILL_7 = 71,
			E_CHAR_SKILL_11_1 = 10007,
			E_CHAR_SKILL_12_1 = 10013,
			E_CHAR_SKILL_13_1 = 10022,
			E_CHAR_SKILL_16_1 = 10031,
			E_CHAR_SKILL_17_1 = 10034,
		}
	};

	/// <summary>
	/// SoaBuff.nControlStat: the CP_ buff type less 30006 (SoaObject), so Slow 1, Down (stun) 2,
	/// Sleep (charm) 3, Freeze 4, Daze 5.
	/// </summary>
	public enum E_ControlStat
	{
		None = 0,
		Slow = 1,
		Down = 2,
		Sleep = 3,
		Freeze = 4,
		Daze = 5
	};

	// EmotionTable.generalMotionTable 열: 후퇴, 대기, 공격 (합 100), 대기후 후퇴, 대기후 공격 (합 100)
	public enum E_MotionWeight
	{
		Retreat = 0,
		Standby = 1,
		StandbyAfter_Retreat = 3
	};

	/// <summary>
	/// Event kinds for GlobalController.IsEvent(kind, detail). The achievement groups are the kinds
	/// of AchievemenInfoManager.SetAchievementsUIDList (900 to 1200).
	/// </summary>
	public enum E_Event_Group
	{
		ACHIEVEMENT = 9,
		ACHIEVEMENT_2 = 10,
		ACHIEVEMENT_3 = 11,
		ACHIEVEMENT_4 = 12,
		PURCHASE = 13,
		GACHA = 14,
		SOUL_SHOP = 15
	};

	public enum E_PURCHASE_EVENT
	{
		GOLD_SALE = 0,
		GOLD_BONUS = 1,
		CRYSTAL_SALE = 2,
		CRYSTAL_BONUS = 3
	};

	// 그룹마다 0부터 (ACHIEVEMENT 0~6, _2 0~5, _3 0~4, _4 0)
	public enum E_ACHIEVEMENT_EVENT
	{
		DIE_1_TIMIES = 0,
		ACQUIRE_2_ITEMS = 1,
		TO_2_NPC = 2,
		TO_WORLD_MAP = 3,
		DESTROY_BARREL = 4,
		PROGRESS_AWHILE = 5,
		SET_2_LEVELPASS = 6,

		OVERCOME = 0,
		DESTROY_MORE_5_JELLY = 1,
		DESTROY_MORE_6_JELLY = 2,
		DESTROY_MORE_7_JELLY = 3,
		SURVICE_SECCOND = 4,
		TO_LAST_OF_PROLOGUE = 5,

		ADULT = 0,
		CHILD = 1,
		MADE_AFFINITY = 2,
		KILL_ATTACK_WAR = 3,
		DIE_ADVENTURE = 4,

		METSUBO = 0
	};

	/// <summary>
	/// The achievement reward x2 events: kind E_ACHIEVEMENTS with E_ONEDAY / E_WEEKLY, which
	/// Set_EventCompensation_2X applies to tabs 0 and 1.
	/// </summary>
	public static class E_Event_ID
	{
		public const int GOLD_X2 = (int)GlobalController.E_EVENT_KIND.E_ACHIEVEMENTS;
	};

	public static class E_Event_Sub_ID
	{
		public const int GOLD_X2_BUILD = (int)GlobalController.E_EVENT_ACHIEVEMENTS_KIND.E_ONEDAY;
		public const int GOLD_X2_CHASE = (int)GlobalController.E_EVENT_ACHIEVEMENTS_KIND.E_WEEKLY;
	};

	// UI_Image/ui_event_icon 스프라이트 순서
	public enum E_Achi_Event_Icon_Index
	{
		GOLD_X2 = 1
	};

	// UI_AchieveMent 탭
	public enum E_Achi_Kind_Index
	{
		BUILDING = 0,
		CHASE = 1
	};

	// stGetAchievementInfo.nProgressKind (AchievemenInfoManager: 0 받음, 1 수령가능, 2 진행중, 3 수령요청중)
	public enum E_AchievementProgress
	{
		COMPLETION_REWARD_RECEIVED = 0,
		PENDANCY = 1,
		REWARD_RECEIVED = 2,
		COMPLETION = 3
	};

	public static class E_Event_Type
	{
		public const int EQUIP = (int)GlobalController.E_EVENT_KIND.E_EXP;
	};

	public static class EventActiveID
	{
		public enum YEALIM_WEEKEND
		{
			Reinforce_EXP_X2 = (int)GlobalController.E_EVENT_EXP_KIND.E_EXP_EQUIPMENT_REINFORCE_EXP_INCREASE,
			AdvancementSoul_Half = (int)GlobalController.E_EVENT_EXP_KIND.E_EXP_EQUIPMENT_ADVANCEMENT_SOUL_DECREASE
		}
	};

	// Pop_VIP, Pop_VIP_Notice OnBaseButtonUp
	public enum E_BtnState
	{
		BACK = 0,
		LEFT = 1,
		RIGHT = 2,
		GEM = 3,
		ACCEPT = 4
	};

	// Pop_VIP.Go_LeftAndRight
	public enum E_MoveTuype
	{
		LEFT = 0,
		RIGHT = 1
	};

	// UI_WorldMap.OnUIBtnUp: the tutorials press 20 (raid), 21 (boss) and 22 (PvP)
	public enum E_WorldButton
	{
		RadeBtn = 20,
		PvBBtn = 21,
		PvPBtn = 22,
		backBtn = 23,
		helpBtn = 24
	};

	// UI_Friend 탭 (RadioGroup 0번이 친구 목록)
	public enum ERROREAR_FRIEND_RESULT
	{
		FRIEND = 0,
		FRIEND_SEARCH = 1
	};

	// 업적 종류 COMMUNITY (세부 0: ADD_FRIEND)
	public enum ACHIEVEMENT_REWARD_TYPE
	{
		REQUEST_FRIEND = 6
	};

	// 업적 COLLECTION(1)의 세부 종류: RUNE_CONSOLIDATION, RUNE_DESTRUCTION
	public enum eAchievementCondition
	{
		RUNEENFORCE = 12,
		RUNEENCHANT = 14
	};

	// SUB_MonsterBottom.SetIcon 레벨 -1: 레벨 표시 없음
	public enum E_SUBEvolvered
	{
		NONE = -1
	};

	// Skill_Movement.SetSkillData의 카드 인덱스 -1: 카드 아님
	public enum E_UseCount
	{
		NONE = -1
	};

	/// <summary>
	/// The VIP free products (VipData.GetData_ListVipFreeItem): shop item UIDs, tab (UI_Shop.Tab + 1)
	/// * 1000 + number.
	/// </summary>
	public enum CommenTypeBase
	{
		Type_Rune = 1001,
		Type_PremiumRune = 1002,
		Type_Card = 3001,
		Type_PremiumCard = 3002,
		Type_Armor = 5001,
		Type_Weapon = 5002,
		Type_PremiumWeapon = 5003,
		Type_PremiumArmor = 5004,
		Type_PremiumAccessories = 5005
	};

	// UI_Lobby.OnButtonUp
	public enum Ui_Lobby_Btn
	{
		MineBtn = 14
	};

	// CharacterMovement.SetControlBan adds the value to a counter: Other bans, None lifts it.
	public enum E_ControlBan
	{
		None = -1,
		Other = 1
	};

	// 이벤트 종류 E_STAGE (세부 2, 3: 하드/헬 오늘 플레이 횟수 증가)
	public enum E_EventType
	{
		HARD_SCHOOL_EASY_KILL = (int)GlobalController.E_EVENT_KIND.E_STAGE
	};

	// 카운터 회피 글자 이펙트 (SetAvoidEffect의 100000 + AvoidID + 1, 첫 번째 직업)
	public enum EffectPos
	{
		Ckeke = 100042
	};

	public static class CountType
	{
		// AddCount의 업적 종류: CONSUMPTION(4), COLLECTION(1)
		public enum SOA_ACHIEVEMENT_COUNT_SET
		{
			_GET_STAGE_POINT = 4,
			_GET_GET_MONSTER = 1,
			_GET_GET_ITEM = 1
		}
	};

	// 튜토리얼 번호 (TutorialMgr.Lobby_17 스킬강화)
	public enum tutorial_conditions
	{
		SKILL_LEVEL_UP = 17
	};
}
