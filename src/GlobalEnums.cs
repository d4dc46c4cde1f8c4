// 업적 CLEAR(0)의 세부 종류 8: TUORIAL_10_FINALSTRIKE (AchievemenInfoManager.PrintLog)
public enum RSI
{
	SkipOpening = 8
};

// 애니메이터 nSkillIndex (E_Action_Index.COUNTER_ATTACK)
public enum SK
{
	CounterAttack = 7
};

// MonsterMovement.nSelectSkillIndex: 첫 번째 스킬 (Attack1)
public enum SkillUID_Monster
{
	Melee = 0
};

public static class ConstItemDB
{
	// CharacterInfo.WearItemData 칸 (E_Item_Kind - 1): 코스튬 무기, 코스튬 갑옷
	public enum E_ITEM_EQ
	{
		COSTUMT = 7,
		MONSTER_COSTUMT = 8
	}
};

namespace NET
{
	public static class NetMonster
	{
		/// <summary>
		/// stClientMonsterData.byRating. Ratings above BOSS (RAID, PVP) are not plain stage monsters.
		/// </summary>
		public enum Rating
		{
			NORMAL = 0,
			ELITE = 1,
			BOSS = 2,
			RAID = 3,
			PVP = 4
		}
	};
}

namespace soa
{
	// 공용 패시브 스킬 UID (CharacterData.StorageCommon.nPassiveUID)
	public enum E_Skill_Id
	{
		PASSIVE_BASE = 301
	};
}
