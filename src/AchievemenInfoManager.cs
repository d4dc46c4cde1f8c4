/*
 * Keeps the client's view of achievement progress and reward claims in one component that outlives
 * scene changes. InitAchievementList reads the static step records once into
 * Dic_AllAchievementsData. RecvAchievementList then groups them by achievement UID (kind × 100 +
 * detail kind) into Dic_InProgressAchievementsList, taking counts and claimed-step bit masks from
 * the server list. Game code reports progress through AddCount and the Check_ methods, which
 * either hold an amount as pending or send it at once. The replies reach the callbacks registered
 * in Awake and update counts, steps, claim flags and the queued titles, which the
 * GetAllAchievementInfo methods turn into per-step rows for the UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchievemenInfoManager : MonoBehaviour
{
	//--------------------------------------------------------------------------
	const int nMagnification = 100;

	//--------------------------------------------------------------------------
	static AchievemenInfoManager instance = null;
	/// <summary>
	/// Host GameObject for the single instance, created by GetInstance.
	/// </summary>
	static GameObject container = null;

	/// <summary>
	/// Creates the instance the first time it is asked for, and again if the earlier one was
	/// destroyed. The comparison with false uses Unity's object-to-bool conversion, which is false
	/// for null and for destroyed objects alike. Awake runs inside AddComponent on the new active
	/// object, so the network callbacks are registered before the instance is returned.
	/// </summary>
	public static AchievemenInfoManager GetInstance()
	{
		if( false == instance )
		{
			container = new GameObject( );
			container.name = "AchievemenInfoManager";

			instance = container.AddComponent( typeof( AchievemenInfoManager ) ) as AchievemenInfoManager;

			// Keeps the host alive across scene loads, so progress state is not lost when the
			// scene that first asked for it unloads.
			DontDestroyOnLoad( container );
		}

		return instance;
	}
	
	//--------------------------------------------------------------------------
	bool bReadAchievemenInfoManagerData = false;

	public bool isAttendance;
	public int indexAttendace;

	/// <summary>
	/// Per-achievement state keyed by achievement UID. RecvAchievementList rebuilds it from
	/// scratch. The values are reference objects, so changes made through the indexer or a foreach
	/// value are kept.
	/// </summary>
	SortedDictionary< int , AchievementInfo_DetailsKind > Dic_InProgressAchievementsList = new SortedDictionary< int , AchievementInfo_DetailsKind >( );
	/// <summary>
	/// Static step records keyed by their own data UID. Each step record in the progress dictionary
	/// points back here through nInfoUID for its title, text and reward.
	/// </summary>
	SortedDictionary< int , FenneVo.stAchievementInfo_Client > Dic_AllAchievementsData = new SortedDictionary< int , FenneVo.stAchievementInfo_Client >( );

	/// <summary>
	/// Number of titles waiting in all three alarm lists.
	/// </summary>
	public int GetTotalCount_List_OutputAchievementsAlarmData( )
	{
		int nTotalCount = 0;
		for( int nLoop = 0 ; nLoop < List_OutputAchievementsAlarmData.Length ; ++nLoop )
		{
			nTotalCount += List_OutputAchievementsAlarmData[ nLoop ].Count;
		}

		return nTotalCount;
	}

	/// <summary>
	/// Same sum for the lists that alarm titles are moved into after a successful update reply.
	/// </summary>
	public int GetTotalCount_List_OutputAchievemenInfo( )
	{
		int nTotalCount = 0;
		for( int nLoop = 0 ; nLoop < List_OutputAchievemenInfo.Length ; ++nLoop )
		{
			nTotalCount += List_OutputAchievemenInfo[ nLoop ].Count;
		}

		return nTotalCount;
	}

	/// <summary>
	/// Titles of newly reached steps, filled by Recv_AddCount. Entries of display kind 0 or 2 go to
	/// the list with that index, and every other display kind goes to the last list. On a
	/// successful reply each list is appended to the list with the same index in
	/// List_OutputAchievemenInfo and then emptied.
	/// </summary>
	public List< string >[ ] List_OutputAchievementsAlarmData = new List< string >[ ]
{
		new List< string >( ) ,
		new List< string >( ) ,
		new List< string >( ) ,
};

	/// <summary>
	/// Collects titles moved over from the alarm lists, index by index. Reset_Achievements empties
	/// index 0 or 1.
	/// </summary>
	public List< string >[ ] List_OutputAchievemenInfo = new List< string >[ ]
{
		new List< string >( ) ,
		new List< string >( ) ,
		new List< string >( ) ,
};

	/// <summary>
	/// Sends both achievement reply types to one handler. OnDestroy registers null for both types,
	/// and DeleteInProgressAchievementsList does so for the update type only.
	/// </summary>
	public void Awake()
	{
		NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.ACHIEVE_UPDATE_RESULT , ReceiveAchievemenInfoManager );
		NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.ACHIEVE_COMPENSATION_RESULT , ReceiveAchievemenInfoManager );
	}

	/// <summary>
	/// Acts only when the result code is success. Any other result is dropped without touching
	/// local state, so a claim request flag set by RequestOfCompensation stays set after a failed
	/// claim.
	/// </summary>
	void ReceiveAchievemenInfoManager( com.zalronix.p2.OneMessage _message )
	{
		switch( _message.type )
		{
		case com.zalronix.p2.OneMessage.Type.ACHIEVE_UPDATE_RESULT:
			{
				if( _message.result.Equals( com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS ) )
				{
					// The reply carries the achievement UID, the amount the server applied and
					// whether it was received normally. All three go straight to Recv_AddCount.
					int nUID = _message.achieveUpdateResult.id;
					int nCount = _message.achieveUpdateResult.count;
					bool bSuccess = _message.achieveUpdateResult.isSuccess;

					Recv_AddCount( nUID , nCount , bSuccess );
				}
			}
			break;

		case com.zalronix.p2.OneMessage.Type.ACHIEVE_COMPENSATION_RESULT:
			{
				if( _message.result.Equals( com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS ) )
				{
					int nUID = _message.achieveCompensationResult.id;
					int nCompensationStep = _message.achieveCompensationResult.subId;
					// compensationResult becomes the entry's claimed-step bit mask in
					// Recv_AchieveCompensation.
					int nCompensationResult = _message.achieveCompensationResult.compensationResult;

					Recv_AchieveCompensation( nUID , nCompensationStep , nCompensationResult );

					// Once the claim is applied, an open window is redrawn so the claimed step
					// shows its new state. The event window reselects its current tab; otherwise
					// the achievement window re-taps the tab for the entry's display kind and
					// hides its background image. This runs after Recv_AchieveCompensation, so the
					// redraw already sees the cleared request flag and the new mask.
					if( true == Dic_InProgressAchievementsList.ContainsKey( nUID ) )
					{
						if( true == PopupMgr.Instance.IsOpenWindow( FenneVo.E_UI_Index.EVENT ) )
						{
							UI_Event m_UI_Event = PopupMgr.Instance.GetUI< UI_Event >( FenneVo.E_UI_Index.EVENT );
							m_UI_Event.OnSelectEventKindButton( m_UI_Event.GetSelectBtnKind( ) );
						}
						else if( true == PopupMgr.Instance.IsOpenWindow( FenneVo.E_UI_Index.ACHIEVEMENT ) )
						{
							PopupMgr.Instance.ui_AchieveMent.OnTapButtonUp( Dic_InProgressAchievementsList[ nUID ].nDisplayKind );
							PopupMgr.Instance.ui_AchieveMent.SetBackGroundImgDeActive( );
						}
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Drops the update-reply callback and empties the progress entries. The compensation callback
	/// stays registered, but later replies find no entry and change nothing, because the handler
	/// and its UI refresh both check for the key first.
	/// </summary>
	public void DeleteInProgressAchievementsList( )
	{
		if( true == NetworkScript.IsInstance )
		{
			NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.ACHIEVE_UPDATE_RESULT , null );
		}

		Dic_InProgressAchievementsList.Clear( );
	}

	/// <summary>
	/// Teardown clears both dictionaries and unregisters both reply types, so no network reply
	/// reaches this component afterwards. It then destroys the host GameObject.
	/// </summary>
	void OnDestroy( )
	{
		Dic_AllAchievementsData.Clear( );

		if( 0 < Dic_InProgressAchievementsList.Count )
		{
			Dic_InProgressAchievementsList.Clear( );
		}

		if( true == NetworkScript.IsInstance )
		{
			NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.ACHIEVE_UPDATE_RESULT , null );
			NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.ACHIEVE_COMPENSATION_RESULT , null );
		}

		Destroy( this.gameObject );
	}
	//--------------------------------------------------------------------------
	public bool[ ] bDisplayKindNewAchievementsImage = new bool[ 5 ]
{
		false ,
		false ,
		false ,
		false ,
		false
};

	/// <summary>
	/// Recomputes one flag for each display kind from 0 to 4. A flag is set when any step row from
	/// GetAllAchievementInfo has progress kind 1, meaning the step is reached but neither claimed
	/// nor requested. The method returns true if any flag is set. Clearing the flags first makes a
	/// kind with no claimable step lose its mark. Display kinds above 4 are not examined.
	/// </summary>
	public bool IsCompletionNewAchievements( )
	{
		for( int nLoop = 0 ; nLoop < 5 ; ++nLoop )
		{
			bDisplayKindNewAchievementsImage[ nLoop ] = false;
		}

		for( int nKind = 0 ; nKind < 5 ; ++nKind )
		{
			FenneVo.stGetAchievementInfo[ ] m_GetAllAchievementInfo = GetAllAchievementInfo( nKind );
			for( int nLoop = 0 ; nLoop < m_GetAllAchievementInfo.Length ; ++nLoop )
			{
				if( 1 == m_GetAllAchievementInfo[ nLoop ].nProgressKind )
				{
					bDisplayKindNewAchievementsImage[ nKind ] = true;
					break;
				}
			}
		}

		for( int nLoop = 0 ; nLoop < 5 ; ++nLoop )
		{
			if( true == bDisplayKindNewAchievementsImage[ nLoop ] )
			{
				return true;
			}
		}

		return false;
	}

	//--------------------------------------------------------------------------

	public void AddCount( int _nKind , int _nDetailsKind , int nAddCount )
	{
		// Holds nAddCount as a pending amount on the entry; Check_AchievementAttainment or
		// AllCheck_AchievementAttainment sends it later. Kinds above 8 count only while
		// GlobalController reports their event active. A call with three arguments binds here, not
		// to the overload with the optional flag, because overload resolution prefers the
		// candidate that needs no default argument.
		if( ( 8 < _nKind ) && ( false == GlobalController.Instance.IsEvent( _nKind , _nDetailsKind ) ) )
		{
			return;
		}
		// For example kind 5 and detail kind 3 give UID 503. An unknown UID falls through and the
		// amount is dropped.
		int nUID = ( _nKind * nMagnification ) + _nDetailsKind;

		if( true == Dic_InProgressAchievementsList.ContainsKey( nUID ) )
		{
			// A completed entry takes no more progress.
			if( true == Dic_InProgressAchievementsList[ nUID ].bCompleted )
			{
				return;
			}

			// A current step equal to the step count means every threshold has been reached, so
			// further counting has no effect.
			if( Dic_InProgressAchievementsList[ nUID ].nCurrrntAchievementStep == Dic_InProgressAchievementsList[ nUID ].Dic_Step.Count )
			{
				return;
			}

			Dic_InProgressAchievementsList[ nUID ].nAddFinshedCount += nAddCount;
		}
	}

	/// <summary>
	/// Same gate and skip rules as the three-argument overload, plus the option to send at once.
	/// This overload is reached only when the flag is passed explicitly.
	/// </summary>
	public void AddCount( int _nKind , int _nDetailsKind , int nAddCount , bool _bSend = false )
	{
		if( ( 8 < _nKind ) && ( false == GlobalController.Instance.IsEvent( _nKind , _nDetailsKind ) ) )
		{
			return;
		}
		int nUID = ( _nKind * nMagnification ) + _nDetailsKind;

		if( true == Dic_InProgressAchievementsList.ContainsKey( nUID ) )
		{
			if( true == Dic_InProgressAchievementsList[ nUID ].bCompleted )
			{
				return;
			}

			if( Dic_InProgressAchievementsList[ nUID ].nCurrrntAchievementStep == Dic_InProgressAchievementsList[ nUID ].Dic_Step.Count )
			{
				return;
			}

			// With _bSend the amount goes straight to the server, with the pending amount, and the
			// local count is changed only when the reply arrives. Otherwise the amount is held as pending.
			if( true == _bSend )
			{
				// The pending amount is not cleared here. Recv_AddCount zeroes it when the reply
				// for this UID arrives, so a second send before then includes it again.
				NetworkScript.Instance.SendAchieveUpdate( nUID , nAddCount + Dic_InProgressAchievementsList[ nUID ].nAddFinshedCount );
			}
			else
			{
				Dic_InProgressAchievementsList[ nUID ].nAddFinshedCount += nAddCount;
			}
		}
	}

	/// <summary>
	/// Returns the counted progress, or -1 when the UID is unknown or the entry is completed.
	/// Pending amounts not yet sent are not included.
	/// </summary>
	public int GetCurrentCount( int _nKind , int _nDetailsKind )
	{
		int nUID = ( _nKind * nMagnification ) + _nDetailsKind;

		if( true == Dic_InProgressAchievementsList.ContainsKey( nUID ) )
		{
			if( true == Dic_InProgressAchievementsList[ nUID ].bCompleted )
			{
				return -1;
			}
			return Dic_InProgressAchievementsList[ nUID ].nCurrrntFinishedCount;
		}

		return -1;
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------

	public void Check_LevelUp( int nLevel )
	{
		// The level achievement at UID 200 keeps the highest level as its count, so only the rise
		// is sent. With a stored count of 12, nLevel 15 sends 3, and any level of 12 or below
		// sends nothing.
		int nUID = ( 2 * nMagnification ) + 0;

		if( true == Dic_InProgressAchievementsList.ContainsKey( nUID ) )
		{
			if( true == Dic_InProgressAchievementsList[ nUID ].bCompleted )
			{
				return;
			}

			if( Dic_InProgressAchievementsList[ nUID ].nCurrrntAchievementStep == Dic_InProgressAchievementsList[ nUID ].Dic_Step.Count )
			{
				return;
			}

			if( nLevel > Dic_InProgressAchievementsList[ nUID ].nCurrrntFinishedCount )
			{
				NetworkScript.Instance.SendAchieveUpdate( nUID , nLevel - Dic_InProgressAchievementsList[ nUID ].nCurrrntFinishedCount );
			}
		}
	}

	public void Check_Costume( )
	{
		// Counts only when both the monster costume slot and the general costume slot hold an
		// item, that is, a UID above 0.
		if( 0 < CharacterStorage.Current.WearItemData[ ( int )ConstItemDB.E_ITEM_EQ.MONSTER_COSTUMT ].nUID &&
			0 < CharacterStorage.Current.WearItemData[ ( int )ConstItemDB.E_ITEM_EQ.COSTUMT ].nUID )
		{
			int nAdd = CharacterStorage.Current.WearItemData[ ( int )ConstItemDB.E_ITEM_EQ.MONSTER_COSTUMT ].byJob + CharacterStorage.Current.WearItemData[ ( int )ConstItemDB.E_ITEM_EQ.COSTUMT ].byJob;
			int nUID = 0;
			// When the two items' byJob values add up to 0, UID 119 is counted; any other sum
			// counts UID 120. Each call sends 1.
			if( 0 == nAdd )
			{
				nUID = ( 1 * nMagnification ) + 19;
			}
			else
			{
				nUID = ( 1 * nMagnification ) + 20;
			}

			if( true == Dic_InProgressAchievementsList.ContainsKey( nUID ) )
			{
				if( true == Dic_InProgressAchievementsList[ nUID ].bCompleted )
				{
					return;
				}

				if( Dic_InProgressAchievementsList[ nUID ].nCurrrntAchievementStep == Dic_InProgressAchievementsList[ nUID ].Dic_Step.Count )
				{
					return;
				}

				NetworkScript.Instance.SendAchieveUpdate( nUID , 1 );
			}
		}
	}

	public void Check_MonsterCardLevel( int nRank )
	{
		// Only rank 4 counts, toward UID 110, with one sent per call.
		if( 4 == nRank )
		{
			int nUID = ( 1 * nMagnification ) + 10;

			if( true == Dic_InProgressAchievementsList.ContainsKey( nUID ) )
			{
				if( true == Dic_InProgressAchievementsList[ nUID ].bCompleted )
				{
					return;
				}

				if( Dic_InProgressAchievementsList[ nUID ].nCurrrntAchievementStep == Dic_InProgressAchievementsList[ nUID ].Dic_Step.Count )
				{
					return;
				}

				NetworkScript.Instance.SendAchieveUpdate( nUID , 1 );
			}
		}
	}

	public void Check_PvPRanking( int nRanking )
	{
		//pvp 랭킹 달성
		int nUID = ( 3 * nMagnification ) + 6;

		// The ranking achievement at UID 306 stores a ranking as its count, and the count only
		// moves down. The gap is sent as a positive amount, and Recv_AddCount subtracts it for
		// this UID. A stored 50 with nRanking 20 sends 30, and the reply brings the count to 20.
		if( true == Dic_InProgressAchievementsList.ContainsKey( nUID ) )
		{
			if( true == Dic_InProgressAchievementsList[ nUID ].bCompleted )
			{
				return;
			}

			if( Dic_InProgressAchievementsList[ nUID ].nCurrrntAchievementStep == Dic_InProgressAchievementsList[ nUID ].Dic_Step.Count )
			{
				return;
			}

			if( nRanking < Dic_InProgressAchievementsList[ nUID ].nCurrrntFinishedCount )
			{
				NetworkScript.Instance.SendAchieveUpdate( nUID , Dic_InProgressAchievementsList[ nUID ].nCurrrntFinishedCount - nRanking );
			}
		}
	}

	public void Check_RaidClear( int nSelectChapter , FenneVo.E_LevelOfDifficulty eDifficulty )
	{
		// Difficulty picks the raid achievement under kind 0: NORMAL gives 4, HARD gives 5 and
		// HELL gives 6. Any other value leaves the offset at 0, which lands on UID 0.
		int nModulationUID = 0;
		switch( eDifficulty )
		{
		case FenneVo.E_LevelOfDifficulty.NORMAL:
			nModulationUID = 4;
			break;
		case FenneVo.E_LevelOfDifficulty.HARD:
			nModulationUID = 5;
			break;
		case FenneVo.E_LevelOfDifficulty.HELL:
			nModulationUID = 6;
			break;
		}
		int nUID = ( 0 * nMagnification ) + 0 + nModulationUID;

		if( true == Dic_InProgressAchievementsList.ContainsKey( nUID ) )
		{
			if( true == Dic_InProgressAchievementsList[ nUID ].bCompleted )
			{
				return;
			}

			if( Dic_InProgressAchievementsList[ nUID ].nCurrrntAchievementStep == Dic_InProgressAchievementsList[ nUID ].Dic_Step.Count )
			{
				return;
			}

			// nSelectChapter is taken as zero-based, so index 2 stands for three chapters. If that
			// exceeds the stored count, exactly 1 is sent whatever the gap. A stored 2 with index
			// 2 gives 3 > 2 and sends 1.
			if( ( nSelectChapter + 1 ) > Dic_InProgressAchievementsList[ nUID ].nCurrrntFinishedCount )
			{
				NetworkScript.Instance.SendAchieveUpdate( nUID , 1 );
			}
		}
	}

	/// <summary>
	/// Derives three tiers from the per-chapter values. A chapter counts toward tier one when its
	/// value reaches that chapter's stage count, toward tier two at twice the count and toward tier
	/// three at three times. With stage counts 10 and 10 and values 25 and 12, the tiers are 2, 1
	/// and 0. Each tier total is compared with the stored count of UID 0, 1 or 2, and only a rise
	/// is sent.
	/// </summary>
	public void Check_StageClear( int[ ] _nArrayStageClearData )
	{
		int nFirstCounter = 0;
		int nSecondCounter = 0;
		int nthirdCounter = 0;

		for( int nLoop = 0 ; nLoop < _nArrayStageClearData.Length ; ++nLoop )
		{
			int nAddCounter = 0;
			nAddCounter = _nArrayStageClearData[ nLoop ] >= ChapterData.GetStageCount( nLoop ) ? 1 : 0;
			nFirstCounter += nAddCounter;
			nAddCounter = _nArrayStageClearData[ nLoop ] >= ChapterData.GetStageCount( nLoop ) * 2 ? 1 : 0;
			nSecondCounter += nAddCounter;
			nAddCounter = _nArrayStageClearData[ nLoop ] >= ChapterData.GetStageCount( nLoop ) * 3 ? 1 : 0;
			nthirdCounter += nAddCounter;
		}

		// An entry that is completed or maxed is skipped; the higher tiers are still checked.
		int nUID = ( 0 * nMagnification ) + 0;
		if( ( true == Dic_InProgressAchievementsList.ContainsKey( nUID ) ) &&
			( false == Dic_InProgressAchievementsList[ nUID ].bCompleted ) &&
			( Dic_InProgressAchievementsList[ nUID ].nCurrrntAchievementStep != Dic_InProgressAchievementsList[ nUID ].Dic_Step.Count ) )
		{
			int nAdd = ( nFirstCounter - Dic_InProgressAchievementsList[ nUID ].nCurrrntFinishedCount );
			if( 0 < nAdd )
			{
				NetworkScript.Instance.SendAchieveUpdate( nUID , nAdd );
			}
		}

		nUID = ( 0 * nMagnification ) + 1;
		if( ( true == Dic_InProgressAchievementsList.ContainsKey( nUID ) ) &&
			( false == Dic_InProgressAchievementsList[ nUID ].bCompleted ) &&
			( Dic_InProgressAchievementsList[ nUID ].nCurrrntAchievementStep != Dic_InProgressAchievementsList[ nUID ].Dic_Step.Count ) )
		{
			int nAdd = ( nSecondCounter - Dic_InProgressAchievementsList[ nUID ].nCurrrntFinishedCount );
			if( 0 < nAdd )
			{
				NetworkScript.Instance.SendAchieveUpdate( nUID , nAdd );
			}
		}

		// The last tier uses early returns instead of one combined condition. Since it is the
		// final block, the skip works the same way.
		nUID = ( 0 * nMagnification ) + 2;
		if( true == Dic_InProgressAchievementsList.ContainsKey( nUID ) )
		{
			if( true == Dic_InProgressAchievementsList[ nUID ].bCompleted )
			{
				return;
			}

			if( Dic_InProgressAchievementsList[ nUID ].nCurrrntAchievementStep == Dic_InProgressAchievementsList[ nUID ].Dic_Step.Count )
			{
				return;
			}

			int nAdd = ( nthirdCounter - Dic_InProgressAchievementsList[ nUID ].nCurrrntFinishedCount );
			if( 0 < nAdd )
			{
				NetworkScript.Instance.SendAchieveUpdate( nUID , nAdd );
			}
		}
	}

	/// <summary>
	/// Checks the S-rated set for one chapter at UID 100 + chapter − 1, so chapter 1 maps to 100.
	/// Any rating other than S, or an entry that is unknown, completed or past its last step,
	/// returns at once. Otherwise 1 is sent when S-rated items of five distinct kinds from that
	/// chapter are found.
	/// </summary>
	public void Check_Equip( byte _btChaptersIndex , int _nKind , FenneVo.E_Rating eRating )
	{
		if( FenneVo.E_Rating.S != eRating )
		{
			return;
		}

		int nUID = ( 1 * nMagnification ) + _btChaptersIndex - 1;

		if( true == Dic_InProgressAchievementsList.ContainsKey( nUID ) )
		{
			if( true == Dic_InProgressAchievementsList[ nUID ].bCompleted )
			{
				return;
			}
			if( Dic_InProgressAchievementsList[ nUID ].nCurrrntAchievementStep == Dic_InProgressAchievementsList[ nUID ].Dic_Step.Count )
			{
				return;
			}
		}
		else
		{
			return;
		}

		// Keyed by item kind, so duplicates collapse and the final count is of distinct kinds. The
		// item that triggered the call is counted first, then the inventory, the five worn slots
		// and storage are scanned.
		Dictionary< int , byte > Dic_SKind_Chapter = new Dictionary< int , byte >( );
		Dic_SKind_Chapter[ _nKind ] = _btChaptersIndex;

		for( int nLoop = 0 ; nLoop < CharacterStorage.Current.InvanItemData.Count ; ++nLoop )
		{
			if( ( CharacterStorage.Current.InvanItemData[ nLoop ].eRating == FenneVo.E_Rating.S ) &&
				( _btChaptersIndex == CharacterStorage.Current.InvanItemData[ nLoop ].byChapter ) )
			{
				Dic_SKind_Chapter[ ( byte )CharacterStorage.Current.InvanItemData[ nLoop ].eKind ] = CharacterStorage.Current.InvanItemData[ nLoop ].byChapter;
			}
		}

		for( int nLoop = 0 ; nLoop < 5 ; ++nLoop )
		{
			if( ( FenneVo.E_Rating.S == CharacterStorage.Current.WearItemData[ nLoop ].eRating ) &&
				( _btChaptersIndex == CharacterStorage.Current.WearItemData[ nLoop ].byChapter ) )
			{
				Dic_SKind_Chapter[ ( byte )CharacterStorage.Current.WearItemData[ nLoop ].eKind ] = CharacterStorage.Current.WearItemData[ nLoop ].byChapter;
			}
		}

		for( int nLoop = 0 ; nLoop < CharacterStorage.Current.StorageItemData.Count ; ++nLoop )
		{
			if( ( CharacterStorage.Current.StorageItemData[ nLoop ].eRating == FenneVo.E_Rating.S ) &&
				( _btChaptersIndex == CharacterStorage.Current.StorageItemData[ nLoop ].byChapter ) )
			{
				Dic_SKind_Chapter[ ( byte )CharacterStorage.Current.StorageItemData[ nLoop ].eKind ] = CharacterStorage.Current.StorageItemData[ nLoop ].byChapter;
			}
		}

		if( 5 == Dic_SKind_Chapter.Count )
		{
			NetworkScript.Instance.SendAchieveUpdate( nUID , 1 );
		}
	}

	/// <summary>
	/// Handles the skill achievements under kind 2 and the all-skills achievement at UID 204, which
	/// is sent only when every part is done. btFinishCheck keeps one flag per part: indexes 0 to 2
	/// for the three active groups, 3 for passive and 4 for the defense skills. Each level array is
	/// read at indexes 0 to 2, so callers must pass at least three levels per array.
	/// </summary>
	public void Check_SkillLevelUP( byte[ ] _btActive_1 , byte[ ] _btActive_2 , byte[ ] _btActive_3 , byte[ ] _btPassive , byte _btCountBuff , byte _btCountAttack )
	{
		int nUID = ( 2 * nMagnification ) + 4;
		if( true == Dic_InProgressAchievementsList.ContainsKey( nUID ) )
		{
			if( true == Dic_InProgressAchievementsList[ nUID ].bCompleted )
			{
				return;
			}

			if( Dic_InProgressAchievementsList[ nUID ].nCurrrntAchievementStep == Dic_InProgressAchievementsList[ nUID ].Dic_Step.Count )
			{
				return;
			}

			// All five flags start at 0. A part is set to 1 when it is done now or was done
			// earlier.
			byte[ ] btFinishCheck = new byte[ 5 ];
			btFinishCheck[ 0 ] = 0;
			btFinishCheck[ 1 ] = 0;
			btFinishCheck[ 2 ] = 0;
			btFinishCheck[ 3 ] = 0;
			btFinishCheck[ 4 ] = 0;

			int nCount = 0;
			// UID 201 counts how many active groups have all three slots at max level. A completed
			// 201 marks all three groups. A 201 that has reached its last step but is not marked
			// completed takes neither branch and sets no active flag, so UID 204 is not sent on
			// that call.
			int nUIDCount = ( 2 * nMagnification ) + 1;
			if( true == Dic_InProgressAchievementsList.ContainsKey( nUIDCount ) )
			{
				if( true == Dic_InProgressAchievementsList[ nUIDCount ].bCompleted )
				{
					nCount = 3;

					btFinishCheck[ 0 ] = 1;
					btFinishCheck[ 1 ] = 1;
					btFinishCheck[ 2 ] = 1;
				}
				else if( Dic_InProgressAchievementsList[ nUIDCount ].nCurrrntAchievementStep != Dic_InProgressAchievementsList[ nUIDCount ].Dic_Step.Count )
				{
					// The group count is compared with the entry's current step index, not its
					// counted total, and the difference is sent. For example, step 1 with two
					// groups at max sends 1.
					int nCurrentCount = Dic_InProgressAchievementsList[ nUIDCount ].nCurrrntAchievementStep;

					if( ( CharacterInfo.GetMaxSkillLevel( FenneVo.E_Skill_Classify.ACTIVE_1 ) == _btActive_1[ 0 ] ) &&
						( CharacterInfo.GetMaxSkillLevel( FenneVo.E_Skill_Classify.ACTIVE_1 ) == _btActive_1[ 1 ] ) &&
						( CharacterInfo.GetMaxSkillLevel( FenneVo.E_Skill_Classify.ACTIVE_1 ) == _btActive_1[ 2 ] ) )
					{
						btFinishCheck[ 0 ] = 1;
						++nCount;
					}

					if( ( CharacterInfo.GetMaxSkillLevel( FenneVo.E_Skill_Classify.ACTIVE_2 ) == _btActive_2[ 0 ] ) &&
						( CharacterInfo.GetMaxSkillLevel( FenneVo.E_Skill_Classify.ACTIVE_2 ) == _btActive_2[ 1 ] ) &&
						( CharacterInfo.GetMaxSkillLevel( FenneVo.E_Skill_Classify.ACTIVE_2 ) == _btActive_2[ 2 ] ) )
					{
						btFinishCheck[ 1 ] = 1;
						++nCount;
					}

					if( ( CharacterInfo.GetMaxSkillLevel( FenneVo.E_Skill_Classify.ACTIVE_3 ) == _btActive_3[ 0 ] ) &&
						( CharacterInfo.GetMaxSkillLevel( FenneVo.E_Skill_Classify.ACTIVE_3 ) == _btActive_3[ 1 ] ) &&
						( CharacterInfo.GetMaxSkillLevel( FenneVo.E_Skill_Classify.ACTIVE_3 ) == _btActive_3[ 2 ] ) )
					{
						btFinishCheck[ 2 ] = 1;
						++nCount;
					}

					// 진행중인 수치보다 많은 수치 체크시에만 갱신해준다
					if( nCurrentCount < nCount )
					{
						NetworkScript.Instance.SendAchieveUpdate( nUIDCount , nCount - nCurrentCount );
					}
				}
			}

			// UID 202 needs all three passive slots at max. It is then sent once and its flag set,
			// and a completed 202 sets the flag without sending. If 202 is absent its flag stays
			// 0, which keeps UID 204 from being sent.
			int nUIDPassive = ( 2 * nMagnification ) + 2;
			if( true == Dic_InProgressAchievementsList.ContainsKey( nUIDPassive ) )
			{
				if( false == Dic_InProgressAchievementsList[ nUIDPassive ].bCompleted )
				{
					if( ( Dic_InProgressAchievementsList[ nUIDPassive ].nCurrrntAchievementStep != Dic_InProgressAchievementsList[ nUIDPassive ].Dic_Step.Count ) &&
						( CharacterInfo.GetMaxSkillLevel( FenneVo.E_Skill_Classify.PASSIVE ) == _btPassive[ 0 ] ) &&
						( CharacterInfo.GetMaxSkillLevel( FenneVo.E_Skill_Classify.PASSIVE ) == _btPassive[ 1 ] ) &&
						( CharacterInfo.GetMaxSkillLevel( FenneVo.E_Skill_Classify.PASSIVE ) == _btPassive[ 2 ] ) )
					{
						btFinishCheck[ 3 ] = 1;
						NetworkScript.Instance.SendAchieveUpdate( nUIDPassive , 1 );
					}
				}
				else
				{
					btFinishCheck[ 3 ] = 1;
				}
			}

			// UID 203 needs both the counter-buff skill and the counter-attack skill at max.
			// Unlike 202, an absent 203 counts as done.
			int nUIDDefense = ( 2 * nMagnification ) + 3;
			if( true == Dic_InProgressAchievementsList.ContainsKey( nUIDDefense ) )
			{
				if( false == Dic_InProgressAchievementsList[ nUIDDefense ].bCompleted )
				{
					if( ( Dic_InProgressAchievementsList[ nUIDDefense ].nCurrrntAchievementStep != Dic_InProgressAchievementsList[ nUIDDefense ].Dic_Step.Count ) &&
						( CharacterInfo.GetMaxSkillLevel( FenneVo.E_Skill_Classify.COUNTER_BUFF ) == _btCountBuff ) &&
						( CharacterInfo.GetMaxSkillLevel( FenneVo.E_Skill_Classify.COUNTER_ATTACK ) == _btCountAttack ) )
					{
						btFinishCheck[ 4 ] = 1;
						NetworkScript.Instance.SendAchieveUpdate( nUIDDefense , 1 );
					}
				}
				else
				{
					btFinishCheck[ 4 ] = 1;
				}
			}
			else
			{
				btFinishCheck[ 4 ] = 1;
			}

			// The all-skills update is sent in the same pass as the part updates, without waiting
			// for their replies.
			if( ( 1 == btFinishCheck[ 0 ] ) &&
				( 1 == btFinishCheck[ 1 ] ) &&
				( 1 == btFinishCheck[ 2 ] ) &&
				( 1 == btFinishCheck[ 3 ] ) &&
				( 1 == btFinishCheck[ 4 ] ) )
			{
				NetworkScript.Instance.SendAchieveUpdate( nUID , 1 );
			}
		}
	}

    //--------------------------------------------------------------------------

	public void AllCheck_AchievementAttainment()
	{
		// Sends every entry's positive pending amount. Completed or maxed entries are not filtered
		// out here. Each amount stays pending until its reply zeroes it, so calling this again
		// before the replies arrive sends the same amounts again.
		foreach( KeyValuePair<int , AchievementInfo_DetailsKind > m_KeyValue in Dic_InProgressAchievementsList )
		{
			if( 0 < m_KeyValue.Value.nAddFinshedCount )
			{
				int _nKind = m_KeyValue.Key / nMagnification;
				int _nDetailsKind = m_KeyValue.Key % nMagnification;
				NetworkScript.Instance.SendAchieveUpdate( m_KeyValue.Key , m_KeyValue.Value.nAddFinshedCount );
			}
		}
	}

	/// <summary>
	/// Sends one entry's pending amount, using the same event gate and skip rules as AddCount.
	/// Nothing is sent when the pending amount is 0 or less.
	/// </summary>
	public void Check_AchievementAttainment( int _nKind , int _nDetailsKind )
	{
		if( ( 8 < _nKind ) && ( false == GlobalController.Instance.IsEvent( _nKind , _nDetailsKind ) ) )
		{
			return;
		}
		int nUID = ( _nKind * nMagnification ) + _nDetailsKind;
		int nCount = 0;

		if( true == Dic_InProgressAchievementsList.ContainsKey( nUID ) )
		{
			if( true == Dic_InProgressAchievementsList[ nUID ].bCompleted )
			{
				return;
			}

			if( Dic_InProgressAchievementsList[ nUID ].nCurrrntAchievementStep == Dic_InProgressAchievementsList[ nUID ].Dic_Step.Count )
			{
				return;
			}

			AchievementInfo_DetailsKind m_AchievementInfo_DetailsKind = Dic_InProgressAchievementsList[ nUID ];
			nCount = m_AchievementInfo_DetailsKind.nAddFinshedCount;
			if( 0 < nCount )
			{
				NetworkScript.Instance.SendAchieveUpdate( nUID , nCount );
			}
		}
	}

	/// <summary>
	/// Asks the server to pay one step's reward. The request flag set here blocks repeat requests
	/// for the entry until a successful reply clears it. Meanwhile it makes reached, unclaimed step
	/// rows show progress kind 3. Unknown or completed entries send nothing.
	/// </summary>
	public void RequestOfCompensation( int _nUID , int _nStep )
	{
		if( true == Dic_InProgressAchievementsList.ContainsKey( _nUID ) )
		{
			if( true == Dic_InProgressAchievementsList[ _nUID ].bCompleted )
			{
				return;
			}

			if( true == Dic_InProgressAchievementsList[ _nUID ].bRequestOfCompensation )
			{
				return;
			}

			int _nKind = _nUID / nMagnification;
			int _NDetailsKind = _nUID % nMagnification;

			Dic_InProgressAchievementsList[ _nUID ].bRequestOfCompensation = true;

			NetworkScript.Instance.SendAchieveCompensation( _nUID , _nStep );
		}
	}

	//--------------------------------------------------------------------------
	public void Recv_AddCount( int _nUID , int _nRecvAddCount , bool _bSuccess )
	{
		//_bSuccess == isReceiveSuccess
		//true  == 정상 수령
		//false == 수량초과로 인한 수령실패
		if( true == Dic_InProgressAchievementsList.ContainsKey( _nUID ) )
		{
			// Applies an update reply. A completed entry ignores the reply entirely. Otherwise the
			// pending amount is cleared, and the count then changes: UID 306 subtracts the amount,
			// the three reset UIDs may reset, and every other UID adds it. On success the current
			// step moves forward and the titles of passed steps are queued. On failure the count
			// still changes but the step and the queues stay as they were.
			if( true == Dic_InProgressAchievementsList[ _nUID ].bCompleted )
			{
				return;
			}

			int _nKind = _nUID / nMagnification;
			int _nDetailsKind = _nUID % nMagnification;

			AchievementInfo_DetailsKind m_AchievementInfo_DetailsKind = Dic_InProgressAchievementsList[ _nUID ];

			// The reply covers what was sent, so the pending amount is zeroed. Any amount held
			// after that send and before this reply is cleared too.
			m_AchievementInfo_DetailsKind.nAddFinshedCount = 0;
			if( ( 3 == _nKind ) && ( 6 == _nDetailsKind ) )
			{
				// For the ranking UID the amount is a drop in the stored ranking, so it is
				// subtracted.
				m_AchievementInfo_DetailsKind.nCurrrntFinishedCount -= _nRecvAddCount;

				if( true == _bSuccess )
				{
					int nAchievementStep = -1;
					// Searches from the current step. The first threshold above the count becomes
					// the current step. A threshold equal to the count moves one step past it,
					// unless it is the last step. Running off the end leaves -1. With thresholds
					// 5, 10 and 20, step 0 and count 11 give step 2.
					for( int nLoop = m_AchievementInfo_DetailsKind.nCurrrntAchievementStep ; nLoop < m_AchievementInfo_DetailsKind.Dic_Step.Count ; ++nLoop )
					{
						if( m_AchievementInfo_DetailsKind.nCurrrntFinishedCount < m_AchievementInfo_DetailsKind.Dic_Step[ nLoop ].nFinishedCount )
						{
							nAchievementStep = nLoop;
							break;
						}
						else if( m_AchievementInfo_DetailsKind.nCurrrntFinishedCount == m_AchievementInfo_DetailsKind.Dic_Step[ nLoop ].nFinishedCount )
						{
							if( nLoop != ( m_AchievementInfo_DetailsKind.Dic_Step.Count - 1 ) )
							{
								nAchievementStep = nLoop + 1;
							}
							break;
						}
					}

					//종료인거 체크」
					if( -1 == nAchievementStep )
					{
						// -1 means every remaining threshold is met. The titles of all steps from
						// the current one onward are queued, the step becomes the step count, and
						// the count is clamped to the last threshold, so 25 over thresholds 5, 10
						// and 20 becomes 20.
						for( int nLoop = m_AchievementInfo_DetailsKind.nCurrrntAchievementStep ; nLoop < m_AchievementInfo_DetailsKind.Dic_Step.Count ; ++nLoop )
						{
							int nInfoUID = m_AchievementInfo_DetailsKind.Dic_Step[ nLoop ].nInfoUID;
							if( ( 0 == m_AchievementInfo_DetailsKind.nDisplayKind ) || ( 2 == m_AchievementInfo_DetailsKind.nDisplayKind ) )
							{
								List_OutputAchievementsAlarmData[ m_AchievementInfo_DetailsKind.nDisplayKind ].Add(
									Dic_AllAchievementsData[ nInfoUID ].strTitle );
							}
							else
							{
								List_OutputAchievementsAlarmData[ List_OutputAchievementsAlarmData.Length - 1 ].Add(
									Dic_AllAchievementsData[ nInfoUID ].strTitle );
							}
						}
						m_AchievementInfo_DetailsKind.nCurrrntAchievementStep = m_AchievementInfo_DetailsKind.Dic_Step.Count;
						m_AchievementInfo_DetailsKind.nCurrrntFinishedCount =
							m_AchievementInfo_DetailsKind.Dic_Step[ m_AchievementInfo_DetailsKind.Dic_Step.Count - 1 ].nFinishedCount;
					}
					//아닌 경우엔 현재 스탭까지의 결과를 날림!!!
					else
					{
						// Queues titles from the old step up to, but not including, the new one.
						// Moving from step 0 to step 2 queues the titles of steps 0 and 1; if the
						// step does not change, nothing is queued.
						if( m_AchievementInfo_DetailsKind.nCurrrntAchievementStep != nAchievementStep )
						{
							for( int nLoop = m_AchievementInfo_DetailsKind.nCurrrntAchievementStep ; nLoop < nAchievementStep ; ++nLoop )
							{
								int nInfoUID = m_AchievementInfo_DetailsKind.Dic_Step[ nLoop ].nInfoUID;

								if( ( 0 == m_AchievementInfo_DetailsKind.nDisplayKind ) || ( 2 == m_AchievementInfo_DetailsKind.nDisplayKind ) )
								{
									List_OutputAchievementsAlarmData[ m_AchievementInfo_DetailsKind.nDisplayKind ].Add(
										Dic_AllAchievementsData[ nInfoUID ].strTitle );
								}
								else
								{
									List_OutputAchievementsAlarmData[ List_OutputAchievementsAlarmData.Length - 1 ].Add(
										Dic_AllAchievementsData[ nInfoUID ].strTitle );
								}
							}
						}

						m_AchievementInfo_DetailsKind.nCurrrntAchievementStep = nAchievementStep;
					}
				}
			}
			else
			{
				// These three UIDs (503, 707 and 1008) accept a negative amount as a reset signal.
				// Their count is set back to the threshold of the step before the current one, or
				// to 0 when there is only one step or none is reached yet. For example, with thresholds 5 and 10 and
				// current step 1, the count returns to 5.
				if( ( ( 3 == _nDetailsKind ) && ( 5 == _nKind ) ) ||
					( ( 7 == _nDetailsKind ) && ( 7 == _nKind ) ) ||
					( ( 8 == _nDetailsKind ) && ( 10 == _nKind ) ) )
				{
					if( 0 > _nRecvAddCount )
					{
						_nRecvAddCount = 0;
						//resetting
						if( ( 1 == m_AchievementInfo_DetailsKind.Dic_Step.Count ) || ( 0 == m_AchievementInfo_DetailsKind.nCurrrntAchievementStep ) )
						{
							m_AchievementInfo_DetailsKind.nCurrrntFinishedCount = 0;
						}
						else
						{
							m_AchievementInfo_DetailsKind.nCurrrntFinishedCount = m_AchievementInfo_DetailsKind.Dic_Step[ m_AchievementInfo_DetailsKind.nCurrrntAchievementStep - 1 ].nFinishedCount;
						}
					}
					else
					{
						m_AchievementInfo_DetailsKind.nCurrrntFinishedCount += _nRecvAddCount;
					}
				}
				else
				{
					m_AchievementInfo_DetailsKind.nCurrrntFinishedCount += _nRecvAddCount;
				}

				if( true == _bSuccess )
				{
					int nAchievementStep = -1;
					// Same step search and title queuing as in the ranking branch. It starts from
					// the current step, so titles of steps already passed are never queued twice.
					for( int nLoop = m_AchievementInfo_DetailsKind.nCurrrntAchievementStep ; nLoop < m_AchievementInfo_DetailsKind.Dic_Step.Count ; ++nLoop )
					{
						if( m_AchievementInfo_DetailsKind.nCurrrntFinishedCount < m_AchievementInfo_DetailsKind.Dic_Step[ nLoop ].nFinishedCount )
						{
							nAchievementStep = nLoop;
							break;
						}
						else if( m_AchievementInfo_DetailsKind.nCurrrntFinishedCount == m_AchievementInfo_DetailsKind.Dic_Step[ nLoop ].nFinishedCount )
						{
							if( nLoop != ( m_AchievementInfo_DetailsKind.Dic_Step.Count - 1 ) )
							{
								nAchievementStep = nLoop + 1;
							}
							break;
						}
					}

					//종료인거 체크」
					if( -1 == nAchievementStep )
					{
						for( int nLoop = m_AchievementInfo_DetailsKind.nCurrrntAchievementStep ; nLoop < m_AchievementInfo_DetailsKind.Dic_Step.Count ; ++nLoop )
						{
							int nInfoUID = m_AchievementInfo_DetailsKind.Dic_Step[ nLoop ].nInfoUID;
							if( ( 0 == m_AchievementInfo_DetailsKind.nDisplayKind ) || ( 2 == m_AchievementInfo_DetailsKind.nDisplayKind ) )
							{
								List_OutputAchievementsAlarmData[ m_AchievementInfo_DetailsKind.nDisplayKind ].Add(
									Dic_AllAchievementsData[ nInfoUID ].strTitle );
							}
							else
							{
								List_OutputAchievementsAlarmData[ List_OutputAchievementsAlarmData.Length - 1 ].Add(
									Dic_AllAchievementsData[ nInfoUID ].strTitle );
							}
						}
						m_AchievementInfo_DetailsKind.nCurrrntAchievementStep = m_AchievementInfo_DetailsKind.Dic_Step.Count;
						m_AchievementInfo_DetailsKind.nCurrrntFinishedCount =
							m_AchievementInfo_DetailsKind.Dic_Step[ m_AchievementInfo_DetailsKind.Dic_Step.Count - 1 ].nFinishedCount;
					}
					//아닌 경우엔 현재 스탭까지의 결과를 날림!!!
					else
					{
						if( m_AchievementInfo_DetailsKind.nCurrrntAchievementStep != nAchievementStep )
						{
							for( int nLoop = m_AchievementInfo_DetailsKind.nCurrrntAchievementStep ; nLoop < nAchievementStep ; ++nLoop )
							{
								int nInfoUID = m_AchievementInfo_DetailsKind.Dic_Step[ nLoop ].nInfoUID;
								if( ( 0 == m_AchievementInfo_DetailsKind.nDisplayKind ) || ( 2 == m_AchievementInfo_DetailsKind.nDisplayKind ) )
								{
									List_OutputAchievementsAlarmData[ m_AchievementInfo_DetailsKind.nDisplayKind ].Add(
										Dic_AllAchievementsData[ nInfoUID ].strTitle );
								}
								else
								{
									List_OutputAchievementsAlarmData[ List_OutputAchievementsAlarmData.Length - 1 ].Add(
										Dic_AllAchievementsData[ nInfoUID ].strTitle );
								}
							}
						}

						m_AchievementInfo_DetailsKind.nCurrrntAchievementStep = nAchievementStep;
					}
				}
			}

			// On success the queued titles move to List_OutputAchievemenInfo list by list and each
			// alarm list is emptied. ToArray takes its copy before Clear runs. The lobby then
			// re-checks its new-item marker, and that call is skipped when there is no popup
			// manager.
			if( true == _bSuccess )
			{
				if( 0 < GetTotalCount_List_OutputAchievementsAlarmData( ) )
				{
					for( int nLoop = 0 ; nLoop < List_OutputAchievemenInfo.Length ; ++nLoop )
					{
						List_OutputAchievemenInfo[ nLoop ].AddRange( List_OutputAchievementsAlarmData[ nLoop ].ToArray( ) );
						List_OutputAchievementsAlarmData[ nLoop ].Clear( );
					}
				}

				if( null != PopupMgr.Instance )
				{
					PopupMgr.Instance.GetUI< UI_Lobby >( FenneVo.E_UI_Index.LOBBY ).CheckAlarmnNew( );
				}
			}
		}
	}

	/// <summary>
	/// Applies a claim reply. It clears the request flag so the entry can claim again and adopts
	/// the server's claimed-step bit mask. Once every step's bit is set, the entry is marked
	/// completed, and from then on updates and claims for it are ignored. With three steps, a mask
	/// of 7 completes the entry and a mask of 5 does not.
	/// </summary>
	void Recv_AchieveCompensation( int _nUID , int _nCompensationStep , int _nCompensationResult )
	{
		if( true == Dic_InProgressAchievementsList.ContainsKey( _nUID ) )
		{
			if( true == Dic_InProgressAchievementsList[ _nUID ].bCompleted )
			{
				return;
			}

			int _nKind = _nUID / nMagnification;
			int _NDetailsKind = _nUID % nMagnification;

			Dic_InProgressAchievementsList[ _nUID ].bRequestOfCompensation = false;
			Dic_InProgressAchievementsList[ _nUID ].nReceivingCompensationStep = _nCompensationResult;

			if( true == IsFinshed( Dic_InProgressAchievementsList[ _nUID ].Dic_Step.Count , Dic_InProgressAchievementsList[ _nUID ].nReceivingCompensationStep ) )
			{
				Dic_InProgressAchievementsList[ _nUID ].bCompleted = true;
			}
		}
	}

	//--------------------------------------------------------------------------
	public IEnumerator InitAchievementList( )
	{
		// Coroutine that parses the data file once and then yields one frame whether or not it
		// parsed. The file holds an int record count followed by that many records, read in order
		// as nOffset advances. RecvAchievementList builds its entries from these records, so this
		// must finish first.
		if( false == bReadAchievemenInfoManagerData )
		{
			TextAsset txt = AssetManager.Load< Object >( "Data/AchievementData_Client" ) as TextAsset;

			int nOffset = 0;
			byte[ ] bytes = txt.bytes;

			int nMaxUIDCount = FenneVo.LanvatiaConverter.ByteToValue< int >( bytes , ref nOffset );
			int nUIDCount = 0;

			while( nUIDCount < nMaxUIDCount )
			{
				FenneVo.stAchievementInfo_Client _stAchievementInfo_Client = FenneVo.LanvatiaConverter.ByteToValue< FenneVo.stAchievementInfo_Client >( bytes , ref nOffset );

				int nInfoUID = _stAchievementInfo_Client.nUID;
				// The record keeps its full UID as the dictionary key, while the stored copy's
				// nUID is divided by 100.
				_stAchievementInfo_Client.nUID /= nMagnification;
				// The reward icon and count are resolved from nPostUID now;
				// Set_EventCompensation_2X can later swap them to the event post.
				_stAchievementInfo_Client.nCompensationIconUID = RewardPostData.GetIconID( _stAchievementInfo_Client.nPostUID );
				_stAchievementInfo_Client.nCompensationCount = RewardPostData.GetCount( _stAchievementInfo_Client.nPostUID );
				Dic_AllAchievementsData.Add( nInfoUID , _stAchievementInfo_Client );

				++nUIDCount;
			}

			bReadAchievemenInfoManagerData = true;
		}

		yield return null;
	}

	/// <summary>
	/// Switches the shown reward of every data record whose own display kind matches. When bFlag is
	/// true it uses the event post UID, otherwise the normal post UID, and only when that UID is
	/// non-zero. nDisplayKind here is the data file's value, before RecvAchievementList shifts it
	/// by 2 for most kinds.
	/// </summary>
	public void Set_EventCompensation_2X( int nDisplayKind , bool bFlag )
	{
		// A copy is walked: writing an entry back changes the dictionary's version, which ends its enumerator.
		foreach( KeyValuePair<int , FenneVo.stAchievementInfo_Client > m_KeyValue in new List< KeyValuePair<int , FenneVo.stAchievementInfo_Client > >( Dic_AllAchievementsData ) )
		{
			if( m_KeyValue.Value.nDisplayKind == nDisplayKind )
			{
				FenneVo.stAchievementInfo_Client m_stAchievementInfo_Client = new FenneVo.stAchievementInfo_Client( );
				m_stAchievementInfo_Client = m_KeyValue.Value;
				if( true == bFlag )
				{
					if( 0 != m_KeyValue.Value.nEvent_PostUID )
					{
						m_stAchievementInfo_Client.nCompensationIconUID = RewardPostData.GetIconID( m_KeyValue.Value.nEvent_PostUID );
						m_stAchievementInfo_Client.nCompensationCount = RewardPostData.GetCount( m_KeyValue.Value.nEvent_PostUID );
					}
				}
				else
				{
					if( 0 != m_KeyValue.Value.nPostUID )
					{
						m_stAchievementInfo_Client.nCompensationIconUID = RewardPostData.GetIconID( m_KeyValue.Value.nPostUID );
						m_stAchievementInfo_Client.nCompensationCount = RewardPostData.GetCount( m_KeyValue.Value.nPostUID );
					}
				}

				Dic_AllAchievementsData[ m_KeyValue.Key ] = m_stAchievementInfo_Client;
			}
		}
	}

	/// <summary>
	/// Rebuilds every progress entry from the data records and the server list. Records are visited
	/// in ascending key order. The first record of an achievement creates its entry, and later
	/// records add step records by nStep. An achievement missing from the server list is marked
	/// completed with count -1. One that is present takes the server's count and claimed-step mask.
	/// Finally each entry's current step is derived from its count.
	/// </summary>
	public void RecvAchievementList( com.zalronix.p2.OneMessage.Achieve[ ] _ArrayAchievementInfo )
	{
		List< int > TotalCount_DetailKind = new List< int >( );
		for( int nLoop = 0 ; nLoop < nMagnification ; ++nLoop )
		{
			TotalCount_DetailKind.Add( 0 );
		}

		Dic_InProgressAchievementsList.Clear( );

		foreach( KeyValuePair<int , FenneVo.stAchievementInfo_Client > m_KeyValue in Dic_AllAchievementsData )
		{
			int _nUID = m_KeyValue.Key / nMagnification;
			int _nKind = _nUID / nMagnification;
			// A later record of the same achievement only adds a step record; a repeated nStep
			// keeps the first record.
			if( true == Dic_InProgressAchievementsList.ContainsKey( _nUID ) )
			{
				AchievementInfo_DetailsKind m_AchievementInfo_DetailsKind = Dic_InProgressAchievementsList[ _nUID ];
				if( false == m_AchievementInfo_DetailsKind.Dic_Step.ContainsKey( m_KeyValue.Value.nStep ) )
				{
					AchievementRecord m_AchievementRecord = new AchievementRecord( );
					m_AchievementRecord.nFinishedCount = m_KeyValue.Value.nFinishedCount;
					m_AchievementRecord.nInfoUID = m_KeyValue.Key;
					m_AchievementInfo_DetailsKind.Dic_Step[ m_KeyValue.Value.nStep ] = m_AchievementRecord;
				}
			}
			else
			{
				AchievementInfo_DetailsKind m_AchievementInfo_DetailsKind = new AchievementInfo_DetailsKind( );
				m_AchievementInfo_DetailsKind.nCurrrntAchievementStep = 0;
				m_AchievementInfo_DetailsKind.nCurrrntFinishedCount = 0;
				m_AchievementInfo_DetailsKind.nAddFinshedCount = 0;

				//순차배열시 효율이 떨어지므로 임시변수에 초기화
				int nSendData = -1;
				// Linear search through the server list for this achievement's UID; the first
				// match wins.
				for( int nLoop = 0 ; nLoop < _ArrayAchievementInfo.Length ; ++nLoop )
				{
					if( _ArrayAchievementInfo[ nLoop ].id == _nUID )
					{
						nSendData = nLoop;
						break;
					}
				}

				// A missing achievement is treated as completed. Updates and claims for it are
				// then ignored, and all its rows show as done.
				if( -1 != nSendData )
				{
					m_AchievementInfo_DetailsKind.bCompleted = false;
					m_AchievementInfo_DetailsKind.nCurrrntFinishedCount = _ArrayAchievementInfo[ nSendData ].count;
					m_AchievementInfo_DetailsKind.nReceivingCompensationStep = _ArrayAchievementInfo[ nSendData ].compensationCount;
				}
				else
				{
					m_AchievementInfo_DetailsKind.bCompleted = true;
					m_AchievementInfo_DetailsKind.nCurrrntFinishedCount = -1;
				}

				// Kind 7 maps to display kind 0 and kind 8 to display kind 1. Every other kind
				// uses the record's display kind plus 2, so 0 to 21 become 2 to 23. A record
				// display kind outside 0 to 21 leaves the entry's display kind unset here.
				if( 7 == _nKind )
				{
					m_AchievementInfo_DetailsKind.nDisplayKind = 0;
				}
				else if( 8 == _nKind )
				{
					m_AchievementInfo_DetailsKind.nDisplayKind = 1;
				}
				else
				{
					TotalCount_DetailKind[ m_KeyValue.Value.nDisplayKind ] += 1;

					switch( m_KeyValue.Value.nDisplayKind )
					{
					case( 0 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 2;
							break;
						}
					case( 1 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 3;
							break;
						}
					case( 2 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 4;
							break;
						}
					case( 3 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 5;
							break;
						}
					case( 4 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 6;
							break;
						}
					case( 5 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 7;
							break;
						}
					case( 6 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 8;
							break;
						}
					case( 7 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 9;
							break;
						}
					case( 8 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 10;
							break;
						}
					case( 9 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 11;
							break;
						}
					case( 10 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 12;
							break;
						}
					case( 11 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 13;
							break;
						}
					case( 12 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 14;
							break;
						}
					case( 13 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 15;
							break;
						}
					case( 14 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 16;
							break;
						}
					case( 15 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 17;
							break;
						}
					case( 16 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 18;
							break;
						}
					case( 17 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 19;
							break;
						}
					case( 18 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 20;
							break;
						}
					case( 19 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 21;
							break;
						}
					case( 20 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 22;
							break;
						}
					case( 21 ):
						{
							m_AchievementInfo_DetailsKind.nDisplayKind = 23;
							break;
						}
					}
				}

				// Step loops elsewhere read Dic_Step[0] through Dic_Step[Count − 1]. The data
				// file's step numbers for one achievement must therefore run from 0 without gaps.
				AchievementRecord m_AchievementRecord = new AchievementRecord( );
				m_AchievementRecord.nFinishedCount = m_KeyValue.Value.nFinishedCount;
				m_AchievementRecord.nInfoUID = m_KeyValue.Key;
				m_AchievementInfo_DetailsKind.Dic_Step.Add( m_KeyValue.Value.nStep , m_AchievementRecord );

				Dic_InProgressAchievementsList.Add( _nUID , m_AchievementInfo_DetailsKind );
			}
		}

		// Derives each entry's current step from its count, starting at step 0, with the same
		// rules as the reply handler. With thresholds 10, 30 and 50, a count of 25 gives step 1
		// and a count of 30 gives step 2. A completed entry's count of -1 gives step 0 when the
		// first threshold is 0 or more.
		foreach( KeyValuePair<int , AchievementInfo_DetailsKind > m_KeyValue in Dic_InProgressAchievementsList )
		{
			int nAchievementStep = -1;
			for( int nLoop = 0 ; nLoop < m_KeyValue.Value.Dic_Step.Count ; ++nLoop )
			{
				if( m_KeyValue.Value.nCurrrntFinishedCount < m_KeyValue.Value.Dic_Step[ nLoop ].nFinishedCount )
				{
					nAchievementStep = nLoop;
					break;
				}
				else if( m_KeyValue.Value.nCurrrntFinishedCount == m_KeyValue.Value.Dic_Step[ nLoop ].nFinishedCount )
				{
					if( nLoop != ( m_KeyValue.Value.Dic_Step.Count - 1 ) )
					{
						nAchievementStep = nLoop + 1;
					}
					break;
				}
			}

			//종료인거 체크
			if( -1 == nAchievementStep )
			{
				// The count is at or beyond the last threshold. The step becomes the step count
				// and the count is clamped, so 60 over thresholds 10, 30 and 50 becomes 50.
				m_KeyValue.Value.nCurrrntAchievementStep = m_KeyValue.Value.Dic_Step.Count;
				m_KeyValue.Value.nCurrrntFinishedCount = m_KeyValue.Value.Dic_Step[ m_KeyValue.Value.Dic_Step.Count - 1 ].nFinishedCount;
			}
			//아닌 경우엔 현재 스탭까지의 결과를 날림!!!
			else
			{
				m_KeyValue.Value.nCurrrntAchievementStep = nAchievementStep;
			}
		}
	}

	/// <summary>
	/// Builds one row per step for the entry whose UID equals nKey; an unknown key gives an empty
	/// array. IsCompletionNewEvent uses it for event UIDs.
	/// </summary>
	public FenneVo.stGetAchievementInfo[ ] GetAllAchievementInfo_Key( int nKey )
	{
		List< FenneVo.stGetAchievementInfo > List_ongoingachievementInfo = new List< FenneVo.stGetAchievementInfo >( );
		List< FenneVo.stGetAchievementInfo > List_IngCollectReceive = new List< FenneVo.stGetAchievementInfo >( );
		List< FenneVo.stGetAchievementInfo > List_IngCollectReceived = new List< FenneVo.stGetAchievementInfo >( );

		foreach( KeyValuePair<int , AchievementInfo_DetailsKind > m_KeyValue in Dic_InProgressAchievementsList )
		{
			if( nKey == m_KeyValue.Key )
			{
				// A completed entry, or one with every step's bit claimed, gives all rows progress
				// kind 0, with both counts at the step threshold.
				if( ( true == m_KeyValue.Value.bCompleted ) || ( true == IsFinshed( m_KeyValue.Value.Dic_Step.Count , m_KeyValue.Value.nReceivingCompensationStep ) ) )
				{
					for( int nLoop = 0 ; nLoop < m_KeyValue.Value.Dic_Step.Count ; ++nLoop )
					{
						FenneVo.stGetAchievementInfo stGetAchievementInfoData = new FenneVo.stGetAchievementInfo( );
						int nDataUID = m_KeyValue.Value.Dic_Step[ nLoop ].nInfoUID;

						stGetAchievementInfoData.nAchievementUID = m_KeyValue.Key;
						stGetAchievementInfoData.nStepInfo = nLoop;

						stGetAchievementInfoData.strTitle = Dic_AllAchievementsData[ nDataUID ].strTitle;
						stGetAchievementInfoData.strExplanation = Dic_AllAchievementsData[ nDataUID ].strExplanation;
						stGetAchievementInfoData.nMaxCount = Dic_AllAchievementsData[ nDataUID ].nFinishedCount;
						stGetAchievementInfoData.nMinCount = Dic_AllAchievementsData[ nDataUID ].nFinishedCount;

						stGetAchievementInfoData.nProgressKind = 0;

						stGetAchievementInfoData.nCompensationUID = Dic_AllAchievementsData[ nDataUID ].nCompensationIconUID;
						stGetAchievementInfoData.nCompensationCount = Dic_AllAchievementsData[ nDataUID ].nCompensationCount;

						stGetAchievementInfoData.nPostUID = Dic_AllAchievementsData[ nDataUID ].nPostUID;

						stGetAchievementInfoData.nEventPostUID = Dic_AllAchievementsData[ nDataUID ].nEvent_PostUID;

						List_ongoingachievementInfo.Add( stGetAchievementInfoData );
					}
				}
				else
				{
					for( int nLoop = 0 ; nLoop < m_KeyValue.Value.Dic_Step.Count ; ++nLoop )
					{
						FenneVo.stGetAchievementInfo stGetAchievementInfoData = new FenneVo.stGetAchievementInfo( );
						int nDataUID = m_KeyValue.Value.Dic_Step[ nLoop ].nInfoUID;

						// A step at or past the current step is not reached yet. It gets progress
						// kind 2 and shows the current count against its threshold. With
						// thresholds 5, 10 and 20, count 7 and step 1, step 1 shows 7/10 and step
						// 2 shows 7/20.
						if( nLoop >= m_KeyValue.Value.nCurrrntAchievementStep )
						{
							stGetAchievementInfoData.nAchievementUID = m_KeyValue.Key;
							stGetAchievementInfoData.nStepInfo = nLoop;

							stGetAchievementInfoData.strTitle = Dic_AllAchievementsData[ nDataUID ].strTitle;
							stGetAchievementInfoData.strExplanation = Dic_AllAchievementsData[ nDataUID ].strExplanation;
							stGetAchievementInfoData.nMaxCount = m_KeyValue.Value.Dic_Step[ nLoop ].nFinishedCount;
							stGetAchievementInfoData.nMinCount = m_KeyValue.Value.nCurrrntFinishedCount;

							stGetAchievementInfoData.nProgressKind = 2;

							stGetAchievementInfoData.nCompensationUID = Dic_AllAchievementsData[ nDataUID ].nCompensationIconUID;
							stGetAchievementInfoData.nCompensationCount = Dic_AllAchievementsData[ nDataUID ].nCompensationCount;

							stGetAchievementInfoData.nPostUID = Dic_AllAchievementsData[ nDataUID ].nPostUID;

							stGetAchievementInfoData.nEventPostUID = Dic_AllAchievementsData[ nDataUID ].nEvent_PostUID;
							List_IngCollectReceived.Add( stGetAchievementInfoData );
						}
						else if( true == GetCompletionSearch( nLoop , m_KeyValue.Value.nReceivingCompensationStep ) )
						{
							stGetAchievementInfoData.nAchievementUID = m_KeyValue.Key;
							stGetAchievementInfoData.nStepInfo = nLoop;

							stGetAchievementInfoData.strTitle = Dic_AllAchievementsData[ nDataUID ].strTitle;
							stGetAchievementInfoData.strExplanation = Dic_AllAchievementsData[ nDataUID ].strExplanation;
							stGetAchievementInfoData.nMaxCount = Dic_AllAchievementsData[ nDataUID ].nFinishedCount;
							stGetAchievementInfoData.nMinCount = Dic_AllAchievementsData[ nDataUID ].nFinishedCount;

							stGetAchievementInfoData.nProgressKind = 0;

							stGetAchievementInfoData.nCompensationUID = Dic_AllAchievementsData[ nDataUID ].nCompensationIconUID;
							stGetAchievementInfoData.nCompensationCount = Dic_AllAchievementsData[ nDataUID ].nCompensationCount;

							stGetAchievementInfoData.nPostUID = Dic_AllAchievementsData[ nDataUID ].nPostUID;

							stGetAchievementInfoData.nEventPostUID = Dic_AllAchievementsData[ nDataUID ].nEvent_PostUID;

							List_ongoingachievementInfo.Add( stGetAchievementInfoData );
						}
						else
						{
							stGetAchievementInfoData.nAchievementUID = m_KeyValue.Key;
							stGetAchievementInfoData.nStepInfo = nLoop;

							stGetAchievementInfoData.strTitle = Dic_AllAchievementsData[ nDataUID ].strTitle;
							stGetAchievementInfoData.strExplanation = Dic_AllAchievementsData[ nDataUID ].strExplanation;
							stGetAchievementInfoData.nMaxCount = m_KeyValue.Value.Dic_Step[ nLoop ].nFinishedCount;
							stGetAchievementInfoData.nMinCount = m_KeyValue.Value.Dic_Step[ nLoop ].nFinishedCount;

							// An earlier step without its bit is reached but unclaimed. It gets
							// kind 3 while a claim request is pending, otherwise kind 1, the value
							// the new-mark checks look for.
							if( true == m_KeyValue.Value.bRequestOfCompensation )
							{
								stGetAchievementInfoData.nProgressKind = 3;
							}
							else
							{
								stGetAchievementInfoData.nProgressKind = 1;
							}

							stGetAchievementInfoData.nCompensationUID = Dic_AllAchievementsData[ nDataUID ].nCompensationIconUID;
							stGetAchievementInfoData.nCompensationCount = Dic_AllAchievementsData[ nDataUID ].nCompensationCount;

							stGetAchievementInfoData.nPostUID = Dic_AllAchievementsData[ nDataUID ].nPostUID;

							stGetAchievementInfoData.nEventPostUID = Dic_AllAchievementsData[ nDataUID ].nEvent_PostUID;
							List_IngCollectReceive.Add( stGetAchievementInfoData );
						}
					}
				}
			}
		}

		//순서대로 수령, 완수, 진행
		List<FenneVo.stGetAchievementInfo > returnList = new List< FenneVo.stGetAchievementInfo >( );

		// Rows come back grouped: reached steps that are claimable or pending claim first, then
		// steps not yet reached, then claimed or finished ones. Within each group, entries keep
		// ascending key order.
		for( int nLoop = 0 ; nLoop < List_IngCollectReceive.Count ; ++nLoop )
		{
			returnList.Add( List_IngCollectReceive[ nLoop ] );
		}

		for( int nLoop = 0 ; nLoop < List_IngCollectReceived.Count ; ++nLoop )
		{
			returnList.Add( List_IngCollectReceived[ nLoop ] );
		}

		for( int nLoop = 0 ; nLoop < List_ongoingachievementInfo.Count ; ++nLoop )
		{
			returnList.Add( List_ongoingachievementInfo[ nLoop ] );
		}

		return returnList.ToArray( );
	}

	/// <summary>
	/// Same row rules and ordering as GetAllAchievementInfo_Key, applied to every entry whose
	/// display kind equals nDisplayKind. IsCompletionNewAchievements reads it for display kinds 0
	/// to 4.
	/// </summary>
	public FenneVo.stGetAchievementInfo[ ] GetAllAchievementInfo( int nDisplayKind )
	{
		List< FenneVo.stGetAchievementInfo > List_ongoingachievementInfo = new List< FenneVo.stGetAchievementInfo >( );
		List< FenneVo.stGetAchievementInfo > List_IngCollectReceive = new List< FenneVo.stGetAchievementInfo >( );
		List< FenneVo.stGetAchievementInfo > List_IngCollectReceived = new List< FenneVo.stGetAchievementInfo >( );

		foreach( KeyValuePair<int , AchievementInfo_DetailsKind > m_KeyValue in Dic_InProgressAchievementsList )
		{
			if( m_KeyValue.Value.nDisplayKind == nDisplayKind )
			{
				if( ( true == m_KeyValue.Value.bCompleted ) || ( true == IsFinshed( m_KeyValue.Value.Dic_Step.Count , m_KeyValue.Value.nReceivingCompensationStep ) ) )
				{
					for( int nLoop = 0 ; nLoop < m_KeyValue.Value.Dic_Step.Count ; ++nLoop )
					{
						FenneVo.stGetAchievementInfo stGetAchievementInfoData = new FenneVo.stGetAchievementInfo( );
						int nDataUID = m_KeyValue.Value.Dic_Step[ nLoop ].nInfoUID;

						stGetAchievementInfoData.nAchievementUID = m_KeyValue.Key;
						stGetAchievementInfoData.nStepInfo = nLoop;

						stGetAchievementInfoData.strTitle = Dic_AllAchievementsData[ nDataUID ].strTitle;
						stGetAchievementInfoData.strExplanation = Dic_AllAchievementsData[ nDataUID ].strExplanation;
						stGetAchievementInfoData.nMaxCount = Dic_AllAchievementsData[ nDataUID ].nFinishedCount;
						stGetAchievementInfoData.nMinCount = Dic_AllAchievementsData[ nDataUID ].nFinishedCount;

						stGetAchievementInfoData.nProgressKind = 0;

						stGetAchievementInfoData.nCompensationUID = Dic_AllAchievementsData[ nDataUID ].nCompensationIconUID;
						stGetAchievementInfoData.nCompensationCount = Dic_AllAchievementsData[ nDataUID ].nCompensationCount;

						stGetAchievementInfoData.nPostUID = Dic_AllAchievementsData[ nDataUID ].nPostUID;

						stGetAchievementInfoData.nEventPostUID = Dic_AllAchievementsData[ nDataUID ].nEvent_PostUID;

						List_ongoingachievementInfo.Add( stGetAchievementInfoData );
					}
				}
				else
				{
					for( int nLoop = 0 ; nLoop < m_KeyValue.Value.Dic_Step.Count ; ++nLoop )
					{
						FenneVo.stGetAchievementInfo stGetAchievementInfoData = new FenneVo.stGetAchievementInfo( );
						int nDataUID = m_KeyValue.Value.Dic_Step[ nLoop ].nInfoUID;

						if( nLoop >= m_KeyValue.Value.nCurrrntAchievementStep )
						{
							stGetAchievementInfoData.nAchievementUID = m_KeyValue.Key;
							stGetAchievementInfoData.nStepInfo = nLoop;

							stGetAchievementInfoData.strTitle = Dic_AllAchievementsData[ nDataUID ].strTitle;
							stGetAchievementInfoData.strExplanation = Dic_AllAchievementsData[ nDataUID ].strExplanation;
							stGetAchievementInfoData.nMaxCount = m_KeyValue.Value.Dic_Step[ nLoop ].nFinishedCount;
							stGetAchievementInfoData.nMinCount = m_KeyValue.Value.nCurrrntFinishedCount;

							stGetAchievementInfoData.nProgressKind = 2;

							stGetAchievementInfoData.nCompensationUID = Dic_AllAchievementsData[ nDataUID ].nCompensationIconUID;
							stGetAchievementInfoData.nCompensationCount = Dic_AllAchievementsData[ nDataUID ].nCompensationCount;

							stGetAchievementInfoData.nPostUID = Dic_AllAchievementsData[ nDataUID ].nPostUID;

							stGetAchievementInfoData.nEventPostUID = Dic_AllAchievementsData[ nDataUID ].nEvent_PostUID;
							List_IngCollectReceived.Add( stGetAchievementInfoData );
						}
						else if( true == GetCompletionSearch( nLoop , m_KeyValue.Value.nReceivingCompensationStep ) )
						{
							stGetAchievementInfoData.nAchievementUID = m_KeyValue.Key;
							stGetAchievementInfoData.nStepInfo = nLoop;

							stGetAchievementInfoData.strTitle = Dic_AllAchievementsData[ nDataUID ].strTitle;
							stGetAchievementInfoData.strExplanation = Dic_AllAchievementsData[ nDataUID ].strExplanation;
							stGetAchievementInfoData.nMaxCount = Dic_AllAchievementsData[ nDataUID ].nFinishedCount;
							stGetAchievementInfoData.nMinCount = Dic_AllAchievementsData[ nDataUID ].nFinishedCount;

							stGetAchievementInfoData.nProgressKind = 0;

							stGetAchievementInfoData.nCompensationUID = Dic_AllAchievementsData[ nDataUID ].nCompensationIconUID;
							stGetAchievementInfoData.nCompensationCount = Dic_AllAchievementsData[ nDataUID ].nCompensationCount;

							stGetAchievementInfoData.nPostUID = Dic_AllAchievementsData[ nDataUID ].nPostUID;

							stGetAchievementInfoData.nEventPostUID = Dic_AllAchievementsData[ nDataUID ].nEvent_PostUID;

							List_ongoingachievementInfo.Add( stGetAchievementInfoData );
						}
						else
						{
							stGetAchievementInfoData.nAchievementUID = m_KeyValue.Key;
							stGetAchievementInfoData.nStepInfo = nLoop;

							stGetAchievementInfoData.strTitle = Dic_AllAchievementsData[ nDataUID ].strTitle;
							stGetAchievementInfoData.strExplanation = Dic_AllAchievementsData[ nDataUID ].strExplanation;
							stGetAchievementInfoData.nMaxCount = m_KeyValue.Value.Dic_Step[ nLoop ].nFinishedCount;
							stGetAchievementInfoData.nMinCount = m_KeyValue.Value.Dic_Step[ nLoop ].nFinishedCount;

							if( true == m_KeyValue.Value.bRequestOfCompensation )
							{
								stGetAchievementInfoData.nProgressKind = 3;
							}
							else
							{
								stGetAchievementInfoData.nProgressKind = 1;
							}

							stGetAchievementInfoData.nCompensationUID = Dic_AllAchievementsData[ nDataUID ].nCompensationIconUID;
							stGetAchievementInfoData.nCompensationCount = Dic_AllAchievementsData[ nDataUID ].nCompensationCount;

							stGetAchievementInfoData.nPostUID = Dic_AllAchievementsData[ nDataUID ].nPostUID;

							stGetAchievementInfoData.nEventPostUID = Dic_AllAchievementsData[ nDataUID ].nEvent_PostUID;
							List_IngCollectReceive.Add( stGetAchievementInfoData );
						}
					}
				}
			}
		}

		//순서대로 수령, 완수, 진행
		List< FenneVo.stGetAchievementInfo > returnList = new List< FenneVo.stGetAchievementInfo >( );

		for( int nLoop = 0 ; nLoop < List_IngCollectReceive.Count ; ++nLoop )
		{
			returnList.Add( List_IngCollectReceive[ nLoop ] );
		}

		for( int nLoop = 0 ; nLoop < List_IngCollectReceived.Count ; ++nLoop )
		{
			returnList.Add( List_IngCollectReceived[ nLoop ] );
		}

		for( int nLoop = 0 ; nLoop < List_ongoingachievementInfo.Count ; ++nLoop )
		{
			returnList.Add( List_ongoingachievementInfo[ nLoop ] );
		}
		return returnList.ToArray( );
	}

	/// <summary>
	/// Splits the argument one level deeper than an achievement UID. Dividing by 100 gives the
	/// entry key, and the remainder is compared with the entry's current step. For example, 30602
	/// looks up entry 306 and is true once its current step is above 2. A completed or maxed entry
	/// is true for any remainder, and an unknown entry is false.
	/// </summary>
	public bool IsCompletionAchievement( int _nAchievementUID , int _nStep )
	{
		int _nKind = _nAchievementUID / nMagnification;
		int _nDetailsKind = _nAchievementUID % nMagnification;

		if( true == Dic_InProgressAchievementsList.ContainsKey( _nKind ) )
		{
			if( true == Dic_InProgressAchievementsList[ _nKind ].bCompleted )
			{
				return true;
			}

			if( Dic_InProgressAchievementsList[ _nKind ].nCurrrntAchievementStep == Dic_InProgressAchievementsList[ _nKind ].Dic_Step.Count )
			{
				return true;
			}

			if( Dic_InProgressAchievementsList[ _nKind ].nCurrrntAchievementStep > _nDetailsKind )
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Tests bit nStep of a claimed-step mask. In mask 5, binary 101, step 2 is set and step 1 is
	/// not. C# uses only the low five bits of an int shift count, so steps 32 and above wrap to
	/// lower bits.
	/// </summary>
	public bool GetCompletionSearch( int nStep , int nBitInfo )
	{
		if( ( ( nBitInfo >> nStep ) & 1 ) == 1 )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// True when bits 0 to nMaxCount − 1 of the mask are all set. With three steps, 7 is true and 3
	/// is false, and zero steps gives true.
	/// </summary>
	public bool IsFinshed( int nMaxCount , int nCompensationReceivedInfo )
	{
		bool[ ] bArrayCompensationReceived = new bool[ nMaxCount ];
		for( int nLoop = 0 ; nLoop < nMaxCount ; ++nLoop )
		{
			bArrayCompensationReceived[ nLoop ] = GetCompletionSearch( nLoop , nCompensationReceivedInfo );
		}
		for( int nLoop = 0 ; nLoop < nMaxCount ; ++nLoop )
		{
			if( false == bArrayCompensationReceived[ nLoop ] )
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Writes a debug line that names the kind and detail kind in words, tagged by _nForwarding: 0
	/// send add, 1 receive add, 2 send reward request, 3 receive reward. Unlisted kinds or details
	/// log empty names, and any other _nForwarding value logs nothing.
	/// </summary>
	public void PrintLog( int _nKind , int _nDetailsKind , int nCount , int _nForwarding )
	{
		string strKind = string.Empty;
		string strDetailKind = string.Empty;
		switch( _nKind )
		{
		case( 0 ):
			{
				strKind += "CLEAR";
				switch( _nDetailsKind )
				{
				case( 0 ):
					{
						strDetailKind += "CHAPER_NORMAL";
						break;
					}
				case( 1 ):
					{
						strDetailKind += "CHAPER_HARD";
						break;
					}
				case( 2 ):
					{
						strDetailKind += "CHAPER_HELL";
						break;
					}
				case( 3 ):
					{
						strDetailKind += "PVP_WIN";
						break;
					}
				case( 4 ):
					{
						strDetailKind += "RAID_NORMAL";
						break;
					}
				case( 5 ):
					{
						strDetailKind += "RAID_HARD";
						break;
					}
				case( 6 ):
					{
						strDetailKind += "RAID_HELL";
						break;
					}
				case( 7 ):
					{
						strDetailKind += "INFINNITY_DUNGEON";
						break;
					}
				case( 8 ):
					{
						strDetailKind += "TUORIAL_10_FINALSTRIKE";
						break;
					}
				case( 9 ):
					{
						strDetailKind += "TUORIAL_14_EQUIP";
						break;
					}
				case( 10 ):
					{
						strDetailKind += "TUORIAL_19_MONSTERCARD";
						break;
					}
				case( 11 ):
					{
						strDetailKind += "TUORIAL_33_BUILDING_DUNGEON";
						break;
					}
				case( 12 ):
					{
						strDetailKind += "TUORIAL_35_DUNGEON_CORE_UPGRADE";
						break;
					}
				}
				break;
			}
		case( 1 ):
			{
				strKind += "COLLECTION";
				switch( _nDetailsKind )
				{
				case( 0 ):
					{
						strDetailKind += "EQUIPMENT_COLLECTION_1_S";
						break;
					}
				case( 1 ):
					{
						strDetailKind += "EQUIPMENT_COLLECTION_2_S";
						break;
					}
				case( 2 ):
					{
						strDetailKind += "EQUIPMENT_COLLECTION_3_S";
						break;
					}
				case( 3 ):
					{
						strDetailKind += "EQUIPMENT_COLLECTION_4_S";
						break;
					}
				case( 4 ):
					{
						strDetailKind += "EQUIPMENT_COLLECTION_5_S";
						break;
					}
				case( 5 ):
					{
						strDetailKind += "EQUIPMENT_COLLECTION_6_S";
						break;
					}
				case( 6 ):
					{
						strDetailKind += "EQUIPMENT_COLLECTION_7_S";
						break;
					}
				case( 7 ):
					{
						strDetailKind += "EQUIPMENT_COLLECTION_8_S";
						break;
					}
				case( 8 ):
					{
						strDetailKind += "EQUIPMENT_COLLECTION_9_S";
						break;
					}
				case( 9 ):
					{
						strDetailKind += "EQUIPMENT_COLLECTION_10_S";
						break;
					}
				case( 10 ):
					{
						strDetailKind += "MONSTER_CARD_LEVEL";
						break;
					}
				case( 11 ):
					{
						strDetailKind += "MONSTER_CARD_COLLECTION";
						break;
					}
				case( 12 ):
					{
						strDetailKind += "RUNE_CONSOLIDATION";
						break;
					}
				case( 13 ):
					{
						strDetailKind += "RUNE_COLLECTION";
						break;
					}
				case( 14 ):
					{
						strDetailKind += "RUNE_DESTRUCTION";
						break;
					}
				case( 15 ):
					{
						strDetailKind += "GOLD";
						break;
					}
				case( 16 ):
					{
						strDetailKind += "SOUL";
						break;
					}
				case( 17 ):
					{
						strDetailKind += "JEWEL";
						break;
					}
				case( 18 ):
					{
						strDetailKind += "COSTUME_MONSTER";
						break;
					}
				case( 19 ):
					{
						strDetailKind += "COSTUME_PUBLIC";
						break;
					}
				case( 20 ):
					{
						strDetailKind += "COSTUME_JAB_ONLY";
						break;
					}
				}
				break;
			}
		case( 2 ):
			{
				strKind += "CHARACTERABILITIES";
				switch( _nDetailsKind )
				{
				case( 1 ):
					{
						strDetailKind += "SKILL_UP_ACTIVE";
						break;
					}
				case( 2 ):
					{
						strDetailKind += "SKILL_UP_PASSIVE";
						break;
					}
				case( 3 ):
					{
						strDetailKind += "SKILL_UP_DEFENSE_ACTION";
						break;
					}
				case( 4 ):
					{
						strDetailKind += "SKILL_UP_ALLSKILL";
						break;
					}
				case( 5 ):
					{
						strDetailKind += "EQUIPMENT_CONSOLIDATION";
						break;
					}
				case( 6 ):
					{
						strDetailKind += "EQUIPMENT_UPGRADES";
						break;
					}
				case( 7 ):
					{
						strDetailKind += "MONSTER_CONSOLIDATION";
						break;
					}
				case( 8 ):
					{
						strDetailKind += "MONSTER_UPGRADES";
						break;
					}
				}
				break;
			}
		case( 3 ):
			{
				strKind += "PLAY_STYLE";
				switch( _nDetailsKind )
				{
				case( 0 ):
					{
						strDetailKind += "COUNTER_STRIKE";
						break;
					}
				case( 1 ):
					{
						strDetailKind += "COUNTER_BUFF";
						break;
					}
				case( 2 ):
					{
						strDetailKind += "ATTRIBUTE_ATTACK_WEAKNESS";
						break;
					}
				case( 3 ):
					{
						strDetailKind += "ATTRIBUTE_ATTACK_RESISTANCE";
						break;
					}
				case( 4 ):
					{
						strDetailKind += "RESURRECTION";
						break;
					}
				case( 5 ):
					{
						strDetailKind += "CONSECUTIVE_WINS";
						break;
					}
				case( 6 ):
					{
						strDetailKind += "RANK";
						break;
					}
				}
				break;
			}
		case( 4 ):
			{
				strKind += "CONSUMPTION";
				switch( _nDetailsKind )
				{
				case( 0 ):
					{
						strDetailKind += "GOLD";
						break;
					}
				case( 1 ):
					{
						strDetailKind += "SOUL";
						break;
					}
				case( 2 ):
					{
						strDetailKind += "JEWEL";
						break;
					}
				case( 3 ):
					{
						strDetailKind += "PLAYCOST";
						break;
					}
				}
				break;
			}
		case( 5 ):
			{
				strKind += "PLAY_COUNT";
				switch( _nDetailsKind )
				{
				case( 0 ):
					{
						strDetailKind += "STAGE";
						break;
					}
				case( 1 ):
					{
						strDetailKind += "PVP";
						break;
					}
				case( 2 ):
					{
						strDetailKind += "RAID";
						break;
					}
				}
				break;
			}
		case( 6 ):
			{
				strKind += "COMMUNITY";
				switch( _nDetailsKind )
				{
				case( 0 ):
					{
						strDetailKind += "ADD_FRIEND";
						break;
					}
				case( 1 ):
					{
						strDetailKind += "LOANS_MONSTER_CARD";
						break;
					}
				}
				break;
			}
		case( 7 ):
			{
				strKind += "ONE_DAY";
				switch( _nDetailsKind )
				{
				case( 0 ):
					{
						strDetailKind += "CHARACTER_ABILITIES_EQUIPMENT_CONSOLIDATION";
						break;
					}
				case( 1 ):
					{
						strDetailKind += "CHARACTER_ABILITIES_EQUIPMENT_UPGRADES";
						break;
					}
				case( 2 ):
					{
						strDetailKind += "CHARACTER_ABILITIES_MONSTER_CONSOLIDATION";
						break;
					}
				case( 3 ):
					{
						strDetailKind += "PLAYSTYLE_COUNTER_STRIKE";
						break;
					}
				case( 4 ):
					{
						strDetailKind += "PLAYSTYLE_COUNTER_BUFF";
						break;
					}
				case( 5 ):
					{
						strDetailKind += "PLAYSTYLE_ATTRIBUTE_ATTACK_WEAKNESS";
						break;
					}
				case( 6 ):
					{
						strDetailKind += "PLAYSTYLE_ATTRIBUTE_ATTACK_RESISTANCE";
						break;
					}
				case( 7 ):
					{
						strDetailKind += "PLAYSTYLE_CONSECUTIVE_WINS";
						break;
					}
				case( 8 ):
					{
						strDetailKind += "PLAYCOUNT_STAGE";
						break;
					}
				case( 9 ):
					{
						strDetailKind += "PLAYCOUNT_PVP";
						break;
					}
				case( 10 ):
					{
						strDetailKind += "PLAYCOUNT_RAID";
						break;
					}
				case( 11 ):
					{
						strDetailKind += "COMMUNITY_LOANS_MONSTER_CARD";
						break;
					}
				}
				break;
			}
		case( 8 ):
			{
				strKind += "WEEKLY";
				switch( _nDetailsKind )
				{
				case( 0 ):
					{
						strDetailKind += "COLLECTION_RUNE_DESTRUCTION";
						break;
					}
				case( 1 ):
					{
						strDetailKind += "CHARACTER_ABILITIES_EQUIPMENT_CONSOLIDATION";
						break;
					}
				case( 2 ):
					{
						strDetailKind += "CHARACTER_ABILITIES_EQUIPMENT_UPGRADES";
						break;
					}
				case( 3 ):
					{
						strDetailKind += "CHARACTER_ABILITIES_MONSTER_CONSOLIDATION";
						break;
					}
				case( 4 ):
					{
						strDetailKind += "CHARACTER_ABILITIES_MONSTER_UPGRADES";
						break;
					}
				case( 5 ):
					{
						strDetailKind += "PLAYSTYLE_COUNTER_STRIKE";
						break;
					}
				case( 6 ):
					{
						strDetailKind += "PLAYSTYLE_COUNTER_BUFF";
						break;
					}
				case( 7 ):
					{
						strDetailKind += "PLAYSTYLE_ATTRIBUTE_ATTACK_WEAKNESS";
						break;
					}
				case( 8 ):
					{
						strDetailKind += "PLAYSTYLE_ATTRIBUTE_ATTACK_RESISTANCE";
						break;
					}
				case( 9 ):
					{
						strDetailKind += "PLAYSTYLE_RESURRECTION";
						break;
					}
				case( 10 ):
					{
						strDetailKind += "PLAYSTYLE_CONSECUTIVE_WINS";
						break;
					}
				case( 11 ):
					{
						strDetailKind += "PLAYCOUNT_RAID";
						break;
					}
				case( 12 ):
					{
						strDetailKind += "COMMUNITY_LOANS_MONSTER_CARD";
						break;
					}
				}
				break;
			}
		}

		switch( _nForwarding )
		{
		case( 0 ):
			{
				Debug.Log( " [ SEND_ADD ] " + strKind + "/" + strDetailKind + " [ " + nCount.ToString( ) + " ] " );
				break;
			}
		case( 1 ):
			{
				Debug.Log( " [ RECV_ADD ] " + strKind + "/" + strDetailKind + " [ " + nCount.ToString( ) + " ] " );
				break;
			}
		case( 2 ):
			{
				Debug.Log( " [ SEND_GETTING_REWARD ] " + strKind + "/" + strDetailKind + " [ " + nCount.ToString( ) + " ] " );
				break;
			}
		case( 3 ):
			{
				Debug.Log( " [ RECV_GETTING_REWARD ] " + strKind + "/" + strDetailKind + " [ " + nCount.ToString( ) + " ] " );
				break;
			}
		}
	}

	/// <summary>
	/// Returns one entry to a fresh state, with an empty claimed mask as Reset_Achievements gives.
	/// </summary>
	public void InitAchievementInfo( int _nUID )
	{
		// Unlike Reset_Achievements, it leaves the alarm and title lists untouched and works on a
		// single UID; an unknown UID does nothing.
		if( true == Dic_InProgressAchievementsList.ContainsKey( _nUID ) )
		{
			Dic_InProgressAchievementsList[ _nUID ].bCompleted = false;
			Dic_InProgressAchievementsList[ _nUID ].bRequestOfCompensation = false;
			Dic_InProgressAchievementsList[ _nUID ].nCurrrntAchievementStep = 0;
			Dic_InProgressAchievementsList[ _nUID ].nCurrrntFinishedCount = 0;
			Dic_InProgressAchievementsList[ _nUID ].nAddFinshedCount = 0;
			Dic_InProgressAchievementsList[ _nUID ].nReceivingCompensationStep = 0;
		}
	}

	void Updete( )
	{
		if( null == PopupMgr.Instance )
		{
			return;
		}

		if( 0 == GetTotalCount_List_OutputAchievementsAlarmData( ) )
		{
			return;
		}
	}

	/// <summary>
	/// Returns every entry of a display kind to step 0 with count 0, no pending amount, no request
	/// and an empty claimed mask. Only local state changes and nothing is sent. The title lists are
	/// cleared only for display kinds 0 and 1, so other kinds keep their queued titles.
	/// </summary>
	public void Reset_Achievements( int nDisplayKind )
	{
		foreach( KeyValuePair< int , AchievementInfo_DetailsKind > m_KeyValue in Dic_InProgressAchievementsList )
		{
			if( nDisplayKind == m_KeyValue.Value.nDisplayKind )
			{
				m_KeyValue.Value.bCompleted = false;
				m_KeyValue.Value.bRequestOfCompensation = false;
				m_KeyValue.Value.nCurrrntAchievementStep = 0;
				m_KeyValue.Value.nCurrrntFinishedCount = 0;
				m_KeyValue.Value.nAddFinshedCount = 0;
				m_KeyValue.Value.nReceivingCompensationStep = 0;
			}
		}

		if( 0 == nDisplayKind || 1 == nDisplayKind )//daily, weekly
		{
			List_OutputAchievementsAlarmData[ nDisplayKind ].Clear( );
			List_OutputAchievemenInfo[ nDisplayKind ].Clear( );
		}
	}
    /// <summary>
    /// Positions in list_AchievementsUIDList whose event is active, filled by SetActiveEventList.
    /// The same positions index bDisplayKindNewEventImage.
    /// </summary>
    public List<int> list_ActiveEventList = new List<int>();
    /// <summary>
    /// Fixed event achievement UIDs. A UID's position in this list is its slot in
    /// bDisplayKindNewEventImage.
    /// </summary>
    public List<int> list_AchievementsUIDList = new List<int>();

    /// <summary>
    /// Appends the 19 event UIDs without clearing, so it must run only once. A second call adds
    /// them again and creates positions beyond the 19 flag slots.
    /// </summary>
    public void SetAchievementsUIDList()
    {
        list_AchievementsUIDList.Add(904);
        list_AchievementsUIDList.Add(905);
        list_AchievementsUIDList.Add(906);
        
        list_AchievementsUIDList.Add(900);
        list_AchievementsUIDList.Add(1000);
        list_AchievementsUIDList.Add(1002);
        list_AchievementsUIDList.Add(1001);

        list_AchievementsUIDList.Add(901);
        list_AchievementsUIDList.Add(902);
        list_AchievementsUIDList.Add(903);

        list_AchievementsUIDList.Add(1003);
        list_AchievementsUIDList.Add(1005);
        list_AchievementsUIDList.Add(1004);

        list_AchievementsUIDList.Add(1100);
        list_AchievementsUIDList.Add(1101);
        list_AchievementsUIDList.Add(1102);
        list_AchievementsUIDList.Add(1103);
        list_AchievementsUIDList.Add(1104);

        list_AchievementsUIDList.Add(1200);
    }
    /// <summary>
    /// Rebuilds the active-position list from scratch, asking GlobalController whether each UID's
    /// event is on.
    /// </summary>
    public void SetActiveEventList()
    {
        list_ActiveEventList.Clear();
        for (int i = 0; i < list_AchievementsUIDList.Count; ++i)
        {
            if (GlobalController.Instance.IsEvent(list_AchievementsUIDList[i]) == true)
            {
                list_ActiveEventList.Add(i);
            }
        }
    }

    /// <summary>
    /// One flag per position in list_AchievementsUIDList, set when that event has a claimable step.
    /// </summary>
    public bool[] bDisplayKindNewEventImage = new bool[19]
{
		false ,
		false ,
		false ,
		false ,
		false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
};

    /// <summary>
    /// Refreshes the active list, clears all 19 flags, then sets the flag of each active event
    /// whose rows include progress kind 1. It returns true if any flag is set. A position of 19 or
    /// above would fall outside the flag array.
    /// </summary>
    public bool IsCompletionNewEvent()
    {
        SetActiveEventList();
        for (int nLoop = 0; nLoop < 19; ++nLoop)
        {
            bDisplayKindNewEventImage[nLoop] = false;
        }
        for (int nKindLoop = 0; nKindLoop < list_ActiveEventList.Count; ++nKindLoop)
        {
            //nKindLoop에 해당하는 미션을 가지고있고 그것이 수령가능할때 Image띄우게한다.
            int nKind = list_AchievementsUIDList[list_ActiveEventList[nKindLoop]];
            FenneVo.stGetAchievementInfo[] m_GetAllAchievementInfo = GetInstance().GetAllAchievementInfo_Key(nKind);
            for (int nLoop = 0; nLoop < m_GetAllAchievementInfo.Length; ++nLoop)
            {
                if (1 == m_GetAllAchievementInfo[nLoop].nProgressKind)
                {
                    bDisplayKindNewEventImage[list_ActiveEventList[nKindLoop]] = true;
                    break;
                }
            }
        }

        for (int nLoop = 0; nLoop < 19; ++nLoop)
        {
            if (true == bDisplayKindNewEventImage[nLoop])
            {
                return true;
            }
        }

        return false;
    }
}
