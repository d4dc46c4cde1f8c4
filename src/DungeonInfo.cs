/*
 * Holds one dungeon building's client-side state: a packed id, a level, a timer end time, a state
 * and the monster cards placed in it. It derives costs, times and display states from these
 * through MyDungeonCaculate. The id packs index, type and attribute as decimal digits, and the
 * Uid, Type and Attribute setters keep the packed and unpacked forms in step. An upgrade goes
 * through UpgradeRequest (or its tutorial variant), a MINE_BUILD_RESULT reply and Upgrading, then
 * UpgradeComplete once the timer runs out, which reading detailState triggers. Static fields share
 * the core dungeon and its build allowance across instances, and Upgrading, UpgradeComplete and
 * WorkComplete announce changes through Replace.
 */
using System;
using System.Collections.Generic;
using FenneVo;
using UnityEngine;
using com.zalronix.p2;

public class DungeonInfo
{
	//============================================================================
	public int Uid
	{
		get { return uid; }
		// Decodes the packed id by decimal digits, so 1234 gives index 12, type 3 and attribute 4.
		// Type and attribute each take a single digit, so they must stay below 10 to round-trip
		// through MakeID.
		set 
		{ 
			uid = value;
			index = uid / 100;
			type = (DungeonType)((uid / 10) % 10);
			attribute = (E_Attribute)(uid % 10); 
		}
	}
	public int Index
	{
		get { return index; }
	}
	public DungeonType Type 
	{
		get { return type; }
        // Changing the type or the attribute rebuilds uid from the cached index, which these
        // setters leave unchanged.
        set 
		{ 
			type = value;
			uid = MakeID(type, attribute);
		}
	} 
	public E_Attribute Attribute
	{
		get { return attribute; }
		set
		{
			attribute = value;
			uid = MakeID(type, attribute);
		}
	}
    public int Level
    {
        get { return level; }
        // For the core dungeon, setting the level also sets the shared static build allowance to
        // twice the level, so level 3 allows 6.
        set 
        {
            level = value;
            if (Type == DungeonType.Core) buildAbleCount = level * 2;
        }
    }

	/// <summary>
	/// Effective level is the base level plus one for every three placed cards whose attribute
	/// matches this dungeon's, using integer division. Level 2 with 7 matching cards gives 2 + 2 =
	/// 4.
	/// </summary>
	public int ApplyLevel
	{
		get
		{
			int temp = 0;
			
			for (int i = 0; i < CardList.Count; i++)
				if (CardList[i].eCardAttribute == attribute)
					temp++;

			return level + temp / 3;
		}
	}

	public int MaxUpAbleLevel
	{
		get
		{
            if (Type == DungeonType.Core)
                return 4;
			return 4;
		}
	}

    //============================================================================

    public int DecorationNumber
    {
        // Counts the steps of 2 (core) or 3 (other types) needed to reach the level, which is the
        // level divided by the step, rounded up. A non-core dungeon at level 5 goes 0→3→6 and
        // returns 2, and level 0 returns 0.
        get
        {
            int maxLevel;
            if (Type == DungeonType.Core)
                maxLevel = 2;
            else maxLevel = 3;

            int temp = 0, result = 0;
            while(level > temp)
            {
                temp += maxLevel;
                result++;
            }

            return result;
        }
    }

    public int UpAbleLevel
    {
        get
        {
            // Twice the core dungeon's level, kept within 1 and MaxUpAbleLevel. It reads the
            // static core, so a core dungeon must already have been constructed or upgraded.
            return Mathf.Clamp(core.Level * 2, 1, MaxUpAbleLevel);
        }
    }

    public static int BuildAbleCount
    {
        get
        {
            // Shared by all instances and written only by the core dungeon's Level setter.
            return buildAbleCount;
        }
    }
    public static int MaxBuildAbleCount
    {
        get
        {
            return 10;
        }
    }

    //============================================================================
    public int costLvUp(int nType = 0)
    {
		// nType 0 returns the gold cost, and any other value returns the soul cost.
		int nGold = 0, nSoul = 0;
        MyDungeonCaculate.DungeonUpgradeCost(Type, level, out nSoul, out nGold);

		if (nType == 0)
			return nGold;
		else
			return nSoul;
    }

    public int needTimeWork
    {
        get
        {
            return MyDungeonCaculate.DungeonWorkTime(Type, level, CardList.Count);
        }
    }
    public int costWorkEnd
    {
        get
        {
            return MyDungeonCaculate.DungeonNowComplate(Type, level, RemainTime);
        }
    }
    public TimeSpan needTimeLvUp
    {
        get
        {
            return TimeSpan.FromSeconds(MyDungeonCaculate.DungeonUpgradeTime(Type, level)); 
        }
    }
    public int costNowBuild
    {
        get
        {
            return MyDungeonCaculate.DungeonNowCreate(Type, level, RemainTime);
        }
    }
    public TimeSpan RemainTime
    {
        get
        {
            // endMs is an absolute millisecond timestamp on the GlobalController clock. A past end
            // time is clamped, so RemainTime never goes negative.
            long remain = endMs - GlobalController.CurrentTimeMillis();
            if (remain < 0) remain = 0;
            return TimeSpan.FromMilliseconds(remain);
        }
    }
    public DungeonState detailState
    {
        get
        {
            // Core dungeons report their stored state unchanged.
            if (Type == DungeonType.Core)
                return state;

			// Reading this property can change the dungeon: an upgrade whose timer has run out is
			// completed here, which raises Level and may start work.
			if (state == DungeonState.Upgrade)
			{
				// The argument is evaluated before UpgradeComplete increments Level. The new work
				// period therefore uses the work time of the level being left and the current card
				// count.
				if (RemainTime.TotalSeconds <= 0)
					UpgradeComplete(GlobalController.CurrentTimeMillis() + (long)TimeSpan.FromSeconds(needTimeWork).TotalMilliseconds);

				else
					return state;

				// After completion, None means no cards were placed and shows as EndUpgrade.
				// Otherwise work has started, and it reports EndWork only if that work time was
				// already zero.
				if (state == DungeonState.None)
					return DungeonState.EndUpgrade;

				else if (RemainTime.TotalSeconds <= 0)
					return DungeonState.EndWork;

				else return state;
			}
			else if (state == DungeonState.Work)
			{
				if (RemainTime.TotalSeconds <= 0)
					return DungeonState.EndWork;

				else return state;
			}
			else if (state == DungeonState.None)
			{
				// An idle dungeon whose end time has passed (or is zero) shows EndWork if it holds
				// cards and EndUpgrade otherwise. With time remaining it falls through and returns
				// None.
				if (RemainTime.TotalSeconds <= 0)
				{
					if (CardList.Count > 0)
						return DungeonState.EndWork;

					else return DungeonState.EndUpgrade;
				}
			}

            return state;
        }
    }
    //============================================================================

    public int MakeID(DungeonType type, E_Attribute attribute)
    {
        // Packs the id from the cached index plus the given type and attribute, the inverse of the
        // Uid setter: index 12, type 3 and attribute 4 give 1234.
        return index * 100 + (int)type * 10 + (byte)attribute;
    }
    public int MakeID()
    {
        // Same packing from the current fields, used as the id sent with build requests.
        return index * 100 + (int)type * 10 + (byte)attribute;
    }

    public void AddRemainTime()
    {
        // Extends the current end time by one work period for the present level and card count,
        // rather than counting from now.
        endMs += (long)TimeSpan.FromSeconds(MyDungeonCaculate.DungeonWorkTime(type, level, CardList.Count)).TotalMilliseconds;
    }

    public void SetEndTime(long endMs)
    {
        this.endMs = endMs;
    }

    public void GetLvUpCost(out int soul, out int gold)
    {
        MyDungeonCaculate.DungeonUpgradeCost(Type, level, out soul, out gold);
    }



    public void WorkComplete(long endTime)
    {
        // Restarts work with the given end time and reports the change through Replace.
        SetEndTime(endTime);
        state = DungeonState.Work;
        ExtensionMethods.Call(Replace, this);
    }

    public void UpgradeRequest_Tutorial(Action Call)
    {
        // Sends a build request with no card list, then installs a one-shot handler for the
        // result.
        NetworkScript.Instance.SendMineBuild(MakeID(), null, false);
        NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MINE_BUILD_RESULT, delegate(OneMessage message)
        {
            if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
            {
                Upgrading(message.mineBuildResult.id, message.mineBuildResult.etime);
                Call();
            }
            // The handler unregisters itself after any reply, so a failed reply leaves the dungeon
            // unchanged and does not invoke Call.
            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MINE_BUILD_RESULT, null);
        });
    }


    public void UpgradeRequest(Action Call, List<DungeonUpgradeCardInfo> _UseCardInfo = null)
    {
        int costSoul, costGold;
        GetLvUpCost(out costSoul, out costGold);

        // Soul is checked before gold, so only one warning popup appears even when both are short,
        // and no request is sent in either case.
        if (CharacterStorage.CharacSoul < costSoul)
        {
            var popWarning = (Pop_CommonWarning)PopupMgr.Instance.ShowPopup(E_UI_Index.COMMONWARNING, true);
            popWarning.Replace(E_Warning_Type.SOUL_LACK);
        }
        else if (CharacterStorage.CharacGold < costGold)
        {
            var popWarning = (Pop_CommonWarning)PopupMgr.Instance.ShowPopup(E_UI_Index.COMMONWARNING, true);
            popWarning.Replace(E_Warning_Type.GOLD_LACK);
        }
        else
        {
            // Builds one UUID per entry of _UseCardInfo, using 0/0 for entries without CardInfo.
            // The list sent therefore keeps the same length and order as the selection.
            List<OneMessage.UUID> uuidList = new List<OneMessage.UUID>();
            for (int i = 0; i < _UseCardInfo.Count; i++)
            {
                if (_UseCardInfo[i].CardInfo != null)
                {
                    var pUID = new OneMessage.UUID();
                    pUID.uid1 = _UseCardInfo[i].CardInfo.LIndex1;
                    pUID.uid2 = _UseCardInfo[i].CardInfo.LIndex2;
                    uuidList.Add(pUID);
                }
                else
                {
                    var pUID = new OneMessage.UUID();
                    pUID.uid1 = 0;
                    pUID.uid2 = 0;
                    uuidList.Add(pUID);
                }
            }

            NetworkScript.Instance.SendMineBuild(MakeID(), uuidList, false);
            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MINE_BUILD_RESULT, delegate(OneMessage message)
            {
                // Local currency and cards change only after the server confirms; a failure only
                // removes the handler.
                if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
                {
                    Upgrading(message.mineBuildResult.id, message.mineBuildResult.etime);
                    CharacterStorage.AddSoul(-costSoul, false);
                    CharacterStorage.AddGold(-costGold, false);

                    // Entries with a card remove it from the owned card data. Entries without
                    // CardInfo instead reduce their MPInfo bundle count by nBundle.
                    for (int loop_i = 0; loop_i < _UseCardInfo.Count; loop_i++)
                    {
                        if (_UseCardInfo[loop_i].CardInfo != null)
                        {
                            CharacterStorage.Current.MonsterCardData.Remove(_UseCardInfo[loop_i].CardInfo);
                        }
                        else
                        {
                            _UseCardInfo[loop_i].MPInfo.bundle -= _UseCardInfo[loop_i].nBundle;
                        }
                    }
                    // Resorts the owned cards after the removals, then empties the caller's
                    // selection list.
                    CharacterStorage.Current.SortCardData();
                    _UseCardInfo.Clear();

                    Call();
                }

                NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MINE_BUILD_RESULT, null);
            });
        }
    }
    
    public void Upgrading(int uid, long endTime)
    {
        // Assigning Uid rather than the field re-decodes index, type and attribute from the
        // server's id.
        Uid = uid;
        state = DungeonState.Upgrade;
        SetEndTime(endTime);
        if (Type == DungeonType.Core)
            core = this;
        
        // Destroys the existing MyDungeon object and clears the reference before listeners are
        // notified.
        if (myDungeon != null)
        {
            UnityEngine.Object.Destroy(myDungeon.gameObject);
            myDungeon = null;
        }

        ExtensionMethods.Call(Replace, this);
    }

    public void UpgradeComplete(long endTime)
    {
        // Goes through the Level setter, so a core dungeon also updates the build allowance. With
        // cards placed, the dungeon goes straight into work until endTime; otherwise it becomes
        // idle with endMs set to 0.
        Level++;
        if (CardList.Count > 0)
        {
            state = DungeonState.Work;
            SetEndTime(endTime);
        }
        else
        {
            state = DungeonState.None;
            SetEndTime(0);
        }

		// Appends one empty slot only while the last entry in DungeonData is not an empty slot.
		if (CharacterStorage.Current.DungeonData[CharacterStorage.Current.DungeonData.Count - 1].type != DungeonType.None)
		{
			// Adds the empty slot and refreshes the dungeon viewer popup.
			CharacterStorage.Current.AddEmptyDungeon();
			var popDungeon = PopupMgr.Instance.GetUI<UI_DungeonViewer>(E_UI_Index.DUNGEONVIEWER);
			popDungeon.Replace();
		}
        ExtensionMethods.Call(Replace, this);
    }

    public void AddMonster(int position, IngameCardData cardData)
    {
        // Frees the occupant of the target position first: its position is reset to 0, its
        // MonsterAI object is destroyed and it is removed. The break stops after the first match,
        // since removal shifts the list.
        for (int i = 0; i < CardList.Count; i++)
        {
            if (CardList[i].byPosition == position)
            {
                CardList[i].byPosition = 0;
                if (CardList[i].MonsterAI != null)
                    UnityEngine.Object.Destroy(CardList[i].MonsterAI.gameObject);
                CardList.RemoveAt(i);
                break;
            }
        }

        cardData.byPosition = position;
        CardList.Add(cardData);

        summonEffect = true;
    }

    public void GetReward(out int rewardId, out int rewardValue)
    {
        int temp = 0;

        for (int i = 0; i < CardList.Count; i++)
            if (CardList[i].eCardAttribute == attribute)
                temp++;

        // The reward amount depends on ApplyLevel, so matching cards raise it. The reward id is a
        // fixed value per dungeon type, and 0 for any other type.
        rewardValue = MyDungeonCaculate.DungeonRewardCost(type, ApplyLevel);

        switch (Type)
        {
            case DungeonType.GoldMine:
                rewardId = 59997;
                break;
            case DungeonType.SoulGen:
                rewardId = 59998;
                break;
            case DungeonType.CardFactory:
                rewardId = 51011;
                break;
            default:
                rewardId = 0;
                break;
        }
    }

    //============================================================================

    int uid;
    int index;
    DungeonType type;
    E_Attribute attribute;

    public DungeonState state;

    // 내구레벨이 늘 때마다 1씩 증감하는 값
    int level;

    /// <summary>
    /// Absolute end time of the current upgrade or work period in milliseconds; it is 0 when an
    /// upgrade finishes with no cards placed.
    /// </summary>
    long endMs;

    public MyDungeon myDungeon;

    /// <summary>
    /// Invoked with this instance by Upgrading, UpgradeComplete and WorkComplete.
    /// </summary>
    public Action<DungeonInfo> Replace;

    public List<IngameCardData> CardList = new List<IngameCardData>();

    public static DungeonInfo current;
    /// <summary>
    /// Static reference to the core dungeon, set by the constructor and by Upgrading when the type
    /// is Core; the most recent assignment wins.
    /// </summary>
    public static DungeonInfo core;

    static int buildAbleCount;

    public bool animating;

    public bool summonEffect;

    public DungeonInfo(int uid, DungeonState nState = DungeonState.None, int level = 0, long endMs = 0)
	{
		// Uid is set before Level so the Level setter sees the decoded type and can update the
		// core build allowance.
		Uid = uid;
		state = nState;
		Level = level;
		this.endMs = endMs;

		if (Type == DungeonType.Core)
			core = this;
	}

    public static void DisplayLog(long msTime)
    {
        // Adds the milliseconds to a default DateTime and logs only the hour, minute and second of
        // the result.
        DateTime date = new DateTime();
        date = date.AddMilliseconds((double)msTime);
        date = DateTime.SpecifyKind(date, DateTimeKind.Utc);
        Debug.Log(string.Format("{0}시 {1}분 {2}초", date.Hour, date.Minute, date.Second));
    }
}
