/*
 * Holds the player's account-wide state in static fields: the characters by slot, the selected
 * character, currency and item counts, ad points, VIP present bits and tutorial progress.
 * SetCharacterList turns server character views into CharacterInfo objects. The Add methods change
 * balances, report each change to the achievement manager and refresh the top player panel.
 * InitTutorial builds the fixed tutorial table, drops entries already marked in a server bitmask,
 * and indexes the rest both by UI screen and by uid. SetTutorialComplete later removes an entry
 * from both indexes so they stay in step.
 */
using UnityEngine;
using System.Collections.Generic;

using FenneVo;

using com.zalronix.p2;
using static com.zalronix.p2.OneMessage;


/// <summary>
/// A pair of longs compared field by field; the two-argument Equals is an overload and does not
/// replace object.Equals or GetHashCode.
/// </summary>
[System.Serializable]
public class SoaGUID {
	public long LIndex1;
	public long LIndex2;
	public SoaGUID(long LIndex1, long LIndex2) {
		this.LIndex1 = LIndex1;
		this.LIndex2 = LIndex2;
	}
	public bool Equals(long LIndex1, long LIndex2) {
		return this.LIndex1.Equals(LIndex1) && this.LIndex2.Equals(LIndex2);
	}
}
public static class CharacterStorage {
	public static Sprite[] Icon;
	
	/// <summary>
	/// Keyed by the slot number from each CharacterView, not by list position.
	/// </summary>
	public static Dictionary<int, CharacterInfo> MyCharacter = new Dictionary<int, CharacterInfo>();	
	public static Dictionary<int, CharacterInfo> OtherCharacter = new Dictionary<int, CharacterInfo>();

	public static CharacterInfo Current;
	/// <summary>
	/// Requires Current to be assigned; SetCharacterList resets Current to null, so reading this
	/// before a character is selected again throws.
	/// </summary>
	public static List<PostInfo> PostList {
		get {return Current.PostListData;}
	}
	
	public static CharacterVipInfo VipInfo = new CharacterVipInfo();

	public static int openSlotCnt;

	
	public static bool radeHost = false; // 현재 월드에 함께 던전에 입장한 적이 있는가?

	public static System.DateTime ADSpointBaseTime  {
		get;
		set;
	}
	/// <summary>
	/// Bit n records that the present for VIP level n was claimed; see CheckVipPresentFlagFunc and
	/// SetVipPresentFlagFunc.
	/// </summary>
	public static int nVipPresentFlag = 0;

	static long Gold = 0L;
	static long Soul = 0L;
	static long Gem = 0L;
	static int RevivalItem = 0;
	static int DestructionItem = 0;
	static int nADSCount = 0;
	static int nADSPoint = 0;
	
	public static long CharacGold {
		get {return Gold;}
	}
	public static long CharacSoul {
		get {return Soul;}
	}
	public static long CharacCache {
		get {return Gem;}
	}
	public static int CharacRevival {
		get {return RevivalItem;}
	}
	public static int CharacDestruction {
		get {return DestructionItem;}
	}

	public static int ADSCount {
		get {return nADSCount;}
		set {nADSCount = value;}
	}
	public static int ADSPoint {
		get {return nADSPoint;}
		set {nADSPoint = value;}
	}
	/// <summary>
	/// Every 5 ad points make one star, and StarPointExp is the remainder; for example, 13 points
	/// give StarPoint 2 and StarPointExp 3.
	/// </summary>
	public static int StarPoint {
		get {return nADSPoint / 5;}
	}
	public static int StarPointExp {
		get {return nADSPoint % 5;}
	}

	/// <summary>
	/// The Set methods overwrite a balance outright, with no achievement counting and no panel
	/// refresh, unlike the Add methods below.
	/// </summary>
	public static void SetGold(long value) {
		Gold = value;
	}
	
	public static void SetSoul(long value) {
		Soul = value;
	}
	
	public static void SetGem(long value) {
		Gem = value;
	}

	public static void SetRevival(int value) {
		RevivalItem = value;
	}

	public static void SetDestruction(int value) {
		DestructionItem = value;
	}

	/// <summary>
	/// A positive amount is reported to one achievement counter, and a negative amount is reported
	/// as its absolute value to two counters. Zero reports nothing but still refreshes the panel.
	/// The refresh is skipped when no PopupMgr instance exists.
	/// </summary>
	public static void AddGold (long _Gold, bool ignoreAchiev = false) {
		if(!ignoreAchiev) {
			if(_Gold > 0)
				AchievemenInfoManager.GetInstance().AddCount(1, 15, (int)_Gold);
			else if(_Gold < 0)
			{
				AchievemenInfoManager.GetInstance().AddCount(4, 0, (int)System.Math.Abs(_Gold));
				AchievemenInfoManager.GetInstance().AddCount(11, 0, (int)System.Math.Abs(_Gold));
			}
		}

		Gold     += _Gold;
		if( PopupMgr.Instance )			PopupMgr.Instance.puTopPlayerInfo.Replace(true);
	}
	public static void AddSoul (long _Soul, bool ignoreAchiev = false) {
		if(!ignoreAchiev) {
			if(_Soul > 0)
				AchievemenInfoManager.GetInstance().AddCount(1, 16, (int)_Soul);
			else if(_Soul < 0)
			{
				AchievemenInfoManager.GetInstance().AddCount(4, 1, (int)System.Math.Abs(_Soul));
				AchievemenInfoManager.GetInstance().AddCount(11,1, (int)System.Math.Abs(_Soul));
			}
		}

		Soul     += _Soul;
		if( PopupMgr.Instance )			PopupMgr.Instance.puTopPlayerInfo.Replace(true);
	}
	/// <summary>
	/// Works like AddGold, but it has no flag to skip achievement counting.
	/// </summary>
	public static void AddGem (long _Gem) {
		if(_Gem > 0)
			AchievemenInfoManager.GetInstance().AddCount(1, 17, (int)_Gem);
		else if(_Gem < 0)
		{
			AchievemenInfoManager.GetInstance().AddCount(4, 2, (int)System.Math.Abs(_Gem));
			AchievemenInfoManager.GetInstance().AddCount(11, 2, (int)System.Math.Abs(_Gem));
		}

		Gem		 += _Gem;
		if( PopupMgr.Instance )			PopupMgr.Instance.puTopPlayerInfo.Replace(true);
	}

	/// <summary>
	/// Revival and destruction counts change silently, with no achievement calls and no panel
	/// refresh.
	/// </summary>
	public static void AddRevival (int _Revival) {
		RevivalItem += _Revival;
	}

	public static void AddDestruction (int _Destruction) {
		DestructionItem	 += _Destruction;
	}

	/// <summary>
	/// Returns true only when the bit for this level is not yet set and the VIP level reaches it;
	/// for level 3 the mask is 8, so a flag value of 8 or a VIPLevel of 2 gives false.
	/// </summary>
	public static bool CheckVipPresentFlagFunc( int _nLevel )
	{
		bool bResult = true;
		
		int nResult = 1;
		// C# takes an int shift count modulo 32, so levels of 32 and above reuse the low bits.
		nResult <<= _nLevel;

		if( ( nVipPresentFlag & nResult ) > 0 )
		{
			bResult = false;
		}

		if( VipInfo.VIPLevel < _nLevel )
		{
			bResult = false;
		}

		return bResult;
	}

	public static void SetVipPresentFlagFunc( int _nLevel )
	{
		int nresult = 1;
		nresult <<= _nLevel;

		nVipPresentFlag |= nresult;
	}

	/// <summary>
	/// _CosViw is read by the same index as CharacterList, so it needs at least as many entries.
	/// Current is cleared here because the old CharacterInfo objects are discarded.
	/// </summary>
	public static void SetCharacterList(List<CharacterView> CharacterList, List<CosView> _CosViw) {
		MyCharacter.Clear();	
		Current = null;
		
		for (int uid = 0; uid < CharacterList.Count; uid++) {
			stClientCharacterData characState;
			CharacterData.CalculateState(CharacterList[uid].job, CharacterList[uid].lv, out characState);
			CharacterInfo character = new CharacterInfo(CharacterList[uid].uid1, CharacterList[uid].uid2, CharacterList[uid].name, CharacterList[uid].lv, characState);

            //// 코스튬 보여주기 여부.
            int nFlag = System.Convert.ToInt32(_CosViw[uid].data);
            if (0 < (1 & nFlag))
                character.bShowCostume_Weapon = true;
            if (0 < (2 & nFlag))
                character.bShowCostume_Armor = true;
            if (0 < (4 & nFlag))
                character.bShowCostume_Decor = true;


			for (int i = 0; i < CharacterList[uid].item.Count; i ++) {
				character.AddItem(CharacterList[uid].item[i]);
			}
			// If two views share a slot number, the first one is kept and later ones are dropped.
			if (!MyCharacter.ContainsKey(CharacterList[uid].slotNum)) {
				MyCharacter.Add(CharacterList[uid].slotNum, character);
			}
		}
	}

	//튜토리얼
	public static Dictionary<int, Ui_TutorialStartCheckInfo_Detail> Dic_AllTutorial = new Dictionary<int, Ui_TutorialStartCheckInfo_Detail>();
	/// <summary>
	/// Maps each screen to the tutorials still pending there; Dic_AllTutorial holds the same
	/// entries keyed by uid.
	/// </summary>
	public static Dictionary<E_UI_Index, List<Ui_TutorialStartCheckInfo_Detail>> Dic_Tutorial = new Dictionary<E_UI_Index,List<Ui_TutorialStartCheckInfo_Detail>>();
	static int progressTutorial = 0;
	static int progressTutorial_local = 0;

	public static bool TutorialEnd {
		get{ return Dic_AllTutorial.Count == 0; }
	}

	/// <summary>
	/// Bit uid-1 of lArrayTutorialInfo marks a tutorial already seen. Prerequisites refer to uids,
	/// not lists, so an entry can depend on another screen's tutorial; tutorial 29 in the lobby,
	/// for example, waits for 24 on the world map.
	/// </summary>
	public static void InitTutorial (long lArrayTutorialInfo) {
		Dic_AllTutorial.Clear();
		List<Ui_TutorialStartCheckInfo_Detail> LobbyTutorial = new List<Ui_TutorialStartCheckInfo_Detail>();					//로비				10 ~
		List<Ui_TutorialStartCheckInfo_Detail> EquipmentTutorial = new List<Ui_TutorialStartCheckInfo_Detail>();			//캐릭터창		14 ~ 26
		List<Ui_TutorialStartCheckInfo_Detail> SkillTutorial = new List<Ui_TutorialStartCheckInfo_Detail>();				//스킬창			17 ~
		List<Ui_TutorialStartCheckInfo_Detail> AchievementTutorial = new List<Ui_TutorialStartCheckInfo_Detail>();			//업적창			
		List<Ui_TutorialStartCheckInfo_Detail> FriendTutorial = new List<Ui_TutorialStartCheckInfo_Detail>();				//친구창			
		List<Ui_TutorialStartCheckInfo_Detail> ShopTutorial = new List<Ui_TutorialStartCheckInfo_Detail>();				//상점				
		List<Ui_TutorialStartCheckInfo_Detail> StorageTutorial = new List<Ui_TutorialStartCheckInfo_Detail>();			//보관함
		List<Ui_TutorialStartCheckInfo_Detail> CardTutorial = new List<Ui_TutorialStartCheckInfo_Detail>();				//전서구			19, 27
		List<Ui_TutorialStartCheckInfo_Detail> PostTutorial = new List<Ui_TutorialStartCheckInfo_Detail>();				//우편
		List<Ui_TutorialStartCheckInfo_Detail> SoulshopTutorial = new List<Ui_TutorialStartCheckInfo_Detail>();			//해외창			
		List<Ui_TutorialStartCheckInfo_Detail> DungeonviewerTutorial = new List<Ui_TutorialStartCheckInfo_Detail>();		//보스			33 ~ 34
		List<Ui_TutorialStartCheckInfo_Detail> WorldmapTutorial = new List<Ui_TutorialStartCheckInfo_Detail>();			//월드			15 ~ 25

		// A prerequisite of -1 means none, and its paired bool is never read.
		EquipmentTutorial.Add(CreateUi_TutorialStartCheckInfo(14, 0  , E_LevelKind.Same , new int[] { -1 }, new bool[1] ));
		EquipmentTutorial.Add(CreateUi_TutorialStartCheckInfo(16, 0  , E_LevelKind.Same , new int[] { 14 }, new bool[]{true} ));
		EquipmentTutorial.Add(CreateUi_TutorialStartCheckInfo(26, 0  , E_LevelKind.Same , new int[] { 16 }, new bool[]{true} ));
		SkillTutorial      .Add(CreateUi_TutorialStartCheckInfo(17, 2  , E_LevelKind.Upper , new int[] { -1 }, new bool[1] ));
		LobbyTutorial.Add(CreateUi_TutorialStartCheckInfo(10, 1000	, E_LevelKind.Same , new int[] { -1 }, new bool[1] ));
		LobbyTutorial.Add(CreateUi_TutorialStartCheckInfo(11, 0	, E_LevelKind.Same , new int[] { 10 }, new bool[] { true } ));
		LobbyTutorial.Add(CreateUi_TutorialStartCheckInfo(12, 0	, E_LevelKind.Same , new int[] { 11 }, new bool[] { true } ));
		LobbyTutorial.Add(CreateUi_TutorialStartCheckInfo(13, 0	, E_LevelKind.Same , new int[] { 12 }, new bool[] { true } ));
		LobbyTutorial.Add(CreateUi_TutorialStartCheckInfo(29, 0	, E_LevelKind.Same , new int[] { 24 }, new bool[] { true } ));
		LobbyTutorial.Add(CreateUi_TutorialStartCheckInfo(30, 15	, E_LevelKind.Upper , new int[] { -1 }, new bool[1] ));
		LobbyTutorial.Add(CreateUi_TutorialStartCheckInfo(31, 0	, E_LevelKind.Same , new int[] { 30 , 33}, new bool[] { true ,true} ));
		WorldmapTutorial.Add(CreateUi_TutorialStartCheckInfo(15, 0	, E_LevelKind.Same , new int[] { -1 }, new bool[1] ));
		WorldmapTutorial.Add(CreateUi_TutorialStartCheckInfo(22, 5	, E_LevelKind.Upper , new int[] { 24 }, new bool[] { true} ));
		WorldmapTutorial.Add(CreateUi_TutorialStartCheckInfo(23, 0	, E_LevelKind.Same , new int[] { 25 }, new bool[] { true } ));
		WorldmapTutorial.Add(CreateUi_TutorialStartCheckInfo(24, 3	, E_LevelKind.Upper , new int[] { 15 }, new bool[] { true } ));
		WorldmapTutorial.Add(CreateUi_TutorialStartCheckInfo(25, 0	, E_LevelKind.Same , new int[] { 15 }, new bool[] { true } ));
		CardTutorial.Add(CreateUi_TutorialStartCheckInfo(19, 0	, E_LevelKind.Same , new int[] { -1 }, new bool[1] )); 
		CardTutorial.Add(CreateUi_TutorialStartCheckInfo(27, 0	, E_LevelKind.Same , new int[] { -1 }, new bool[1] )); 
		DungeonviewerTutorial.Add(CreateUi_TutorialStartCheckInfo(33, 0	, E_LevelKind.Same , new int[] { 30 }, new bool[] { true } )); 
		DungeonviewerTutorial.Add(CreateUi_TutorialStartCheckInfo(34, 0	, E_LevelKind.Same , new int[] { 30 , 33}, new bool[] { true , true} )); 

		// Empty lists are still registered, so a lookup for any of these twelve screens finds a
		// list.
		Dic_Tutorial[E_UI_Index.LOBBY		] = LobbyTutorial;
		Dic_Tutorial[E_UI_Index.EQUIPMENT	] = EquipmentTutorial;
		Dic_Tutorial[E_UI_Index.ACHIEVEMENT	] = AchievementTutorial;
		Dic_Tutorial[E_UI_Index.FRIEND		] = FriendTutorial;
		Dic_Tutorial[E_UI_Index.SHOP		] = ShopTutorial;
		Dic_Tutorial[E_UI_Index.STORAGE		] = StorageTutorial;
		Dic_Tutorial[E_UI_Index.CARD		] = CardTutorial;
		Dic_Tutorial[E_UI_Index.POST		] = PostTutorial;
		Dic_Tutorial[E_UI_Index.SOULSHOP	] = SoulshopTutorial;
		Dic_Tutorial[E_UI_Index.DUNGEONVIEWER] = DungeonviewerTutorial;
		Dic_Tutorial[E_UI_Index.WORLDMAP	] = WorldmapTutorial;
		Dic_Tutorial[E_UI_Index.SKILL		] = SkillTutorial;

		//안봤으면 추가해줍니다.
		foreach (KeyValuePair<E_UI_Index, List<Ui_TutorialStartCheckInfo_Detail>> item in Dic_Tutorial) {
			E_UI_Index key = item.Key;
			List<Ui_TutorialStartCheckInfo_Detail> value = item.Value;
			for (int i = 0; i < value.Count; i ++) {
				Ui_TutorialStartCheckInfo_Detail data = value[i];
				// Shift binds tighter than &, so this tests bit uid-1; for tutorial 14 that is bit
				// 13, which is the value 8192.
				if((lArrayTutorialInfo >> (data.uid-1) & 1) > 0) {
					// Only the list is changed, not the dictionary being enumerated. Stepping i
					// back revisits the index that the removal shifted the next entry into.
					Dic_Tutorial[key].Remove(data);
					i --;
				}
				else {
					// Recording the screen lets SetTutorialComplete find the owning list from the
					// uid alone.
					data.currentKind = key;
					Dic_AllTutorial.Add(data.uid, data);
				}						
			}
		}
		TutorialMgr GetTutorialMgr = TutorialMgr.Instance;
	}

	public static bool IsEndAllTutorial () {
		return Dic_AllTutorial.Count == 0;
	}
	public static bool IsTutorialComplete (int uid) {
		return !Dic_AllTutorial.ContainsKey(uid);
	}
	/// <summary>
	/// An unknown or already completed uid still clears the non-local progress. Once no tutorials
	/// remain, the tutorial manager is destroyed.
	/// </summary>
	public static void SetTutorialComplete (int uid) {
		Ui_TutorialStartCheckInfo_Detail outData;
		if(Dic_AllTutorial.TryGetValue(uid, out outData)) {
			Dic_AllTutorial.Remove(uid);
			Dic_Tutorial[outData.currentKind].Remove(outData);
		}
		EndProgressTutorial(false);

		if(IsEndAllTutorial() && TutorialMgr.Instance != null)
			TutorialMgr.Instance.Destroy();
	}

	public static Ui_TutorialStartCheckInfo_Detail CreateUi_TutorialStartCheckInfo(int uid, int nNeedLevel, E_LevelKind nNeedLevelKind, int[] nNeedTutorial_UID, bool[] bNeedTutorial_Flag ) {
		Ui_TutorialStartCheckInfo_Detail retData = new Ui_TutorialStartCheckInfo_Detail();
		retData.uid = uid;
		retData.nNeedLevel = nNeedLevel;
		retData.eNeedKind = nNeedLevelKind;
		// bNeedTutorial_Flag must be at least as long as nNeedTutorial_UID, because it is indexed
		// in step with it.
		for (int i = 0; i < nNeedTutorial_UID.Length; i++) {
			if(-1 < nNeedTutorial_UID[i]) {
				retData.NeedTutorials.Add(new TutorialCondition(){uid = nNeedTutorial_UID[i] , completion = bNeedTutorial_Flag[i]});
			}
		}
		return retData;
	}

	// 튜토리얼 의 현재 진행상황 설정
	// ▶ 해당 uid의 튜토리얼을 실행중인지 체크 가능
	// ▶ 무료 재방문 횟수를 사용할 수 있는 상황인지 체크 가능 ( FreePlayPoint() )
	public static bool FreePlayPoint () { 
		// Reads only the non-local progress field, so clearing the local field alone leaves this
		// result unchanged.
		return ( progressTutorial == 15 || progressTutorial == 17 || progressTutorial == 25); 
	}
	/// <summary>
	/// Both fields start equal; each is then cleared separately by EndProgressTutorial.
	/// </summary>
	public static void SetProgressTutorial (int uid) {
		progressTutorial = uid;
		progressTutorial_local = uid;
	}
	/// <summary>
	/// True while either field still holds the uid, so one field can end before the other.
	/// </summary>
	public static bool Is_UiTutorialInOperation(int uid) {
		return (progressTutorial_local == uid || progressTutorial == uid);
	}
	public static bool IsProgressTutorial() {
		return (progressTutorial_local != 0 || progressTutorial != 0);
	}
	/// <summary>
	/// Returns only the local field, which can be 0 while IsProgressTutorial is still true.
	/// </summary>
	public static int GetProgressTutorial() {
		return progressTutorial_local;
	}
	/// <summary>
	/// The default clears the local field; SetTutorialComplete passes false to clear the other
	/// field.
	/// </summary>
	public static void EndProgressTutorial(bool local = true) {
		if(local) progressTutorial_local = 0;
		else progressTutorial = 0;
	}
}
