/*
 * Shows up to six character slots in a horizontally sliding strip where the player picks, creates
 * or deletes a character or buys a slot, then sends the chosen character to the server and moves
 * on to the lobby. Awake caches each slot's image and label, routes four server reply types to
 * ReceiveCharacterSelect, and calls Init, which may auto-select the character saved in
 * PlayerPrefs. CharacterSetting builds the lobby models and Replace redraws the slots; ReSetting
 * runs them in that order. A successful select reply rebuilds the whole current character from the
 * message and opens the lobby or the tutorial, while a failed one sets bSelectFailed, which
 * SelectReplace polls while it waits. nSelectIndex, ViewPos and nSlideIndex are static, so
 * selection and scroll survive the window being rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using FenneVo;
using com.zalronix.p2;
using UnityEngine.EventSystems;

public class UI_CharacterSelect : UI_Root
{
    /// <summary>
    /// Number of slots visible at once; it is also the fewest slots Replace lets the strip show,
    /// and Slide and Drag use it to bound scrolling.
    /// </summary>
    const int nCharacterMaxCount = 3;
    
    public Sprite LockSprite;
    public Sprite OpenSprite;
    public Sprite SelectSprite;

    [HideInInspector] public Transform SelectAni;

    /// <summary>
    /// All three arrays are indexed by slot number 0..5. Awake fills Select and Name from
    /// SlideView's children in child order, so child i is slot i. HaveCharacter holds slot i's
    /// lobby model, or null.
    /// </summary>
    Image[] Select = new Image[ 6 ];
    Text[] Name = new Text[ 6 ];
    CharacterMovement[] HaveCharacter = new CharacterMovement[ 6 ];

    /// <summary>
    /// Lets SetActive ignore repeated calls with the same value.
    /// </summary>
    bool bActive;
    /// <summary>
    /// Set by a failed CHARACTER_SELECT_RESULT and polled by SelectReplace's wait loop.
    /// </summary>
    bool bSelectFailed;

    static Vector2 ViewPos = new Vector2( 0f, 0f );
	/// <summary>
	/// -1 means no slot is selected.
	/// </summary>
	static int nSelectIndex = -1;

    public RectTransform SlideView;
    /// <summary>
    /// Index of the leftmost visible slot. Each slot is 348 units wide, and f0_5Width2 is half of
    /// that (174), the swipe threshold.
    /// </summary>
    static int nSlideIndex = 0;
    const float f0_5Width2 = 348f * 0.5f;

    /// <summary>
    /// BeginDragPos and BeginTime measure the whole swipe in EndDrag; PrevDragPos gives the
    /// per-event delta in Drag.
    /// </summary>
    Vector2 BeginDragPos;
    Vector2 NowDragPos;
    Vector2 PrevDragPos;
    float BeginTime;

    /// <summary>
    /// Number of slots the strip can scroll across, set in Replace; Drag's clamp depends on it.
    /// </summary>
    int nViewSlotCount;
    public static int SelectIndex
    {
        get { return nSelectIndex; }
    }

    protected override void Awake()
    {
        base.Awake();

        SetActiveObj( true );

        SlideView.anchoredPosition = ViewPos;
        for( int i = 0; i < SlideView.childCount; ++i )
        {
            Transform t = SlideView.GetChild( i );

            Select[ i ] = t.GetComponent<Image>();
            Name[ i ] = t.GetComponentInChildren<Text>();
        }

        // Registration must come before Init, because Init can send a select request right away,
        // and its reply is handled by ReceiveCharacterSelect. OnDestroy clears all four by
        // registering null.
        NetworkScript.Instance.RegisterCallMethod( OneMessage.Type.CHARACTER_DELETE_RESULT, ReceiveCharacterSelect );
        NetworkScript.Instance.RegisterCallMethod( OneMessage.Type.CHARACTER_SELECT_RESULT, ReceiveCharacterSelect );
        NetworkScript.Instance.RegisterCallMethod( OneMessage.Type.CHARACTER_CREATE_RESULT, ReceiveCharacterSelect );
        NetworkScript.Instance.RegisterCallMethod( OneMessage.Type.CHARACTER_SLOT_OPEN_RESULT, ReceiveCharacterSelect );

        Init();
    }

    /// <summary>
    /// Acts only on a change. On activation it moves the main camera to a fixed lobby view,
    /// disposes popups and rebuilds models and slots.
    /// </summary>
    public override void SetActive( bool bActive )
    {
        if( this.bActive == bActive ) return;

        this.bActive = bActive;

        if( bActive )
        {
            Camera.main.transform.position = new Vector3( 0,9,-10 );
            cPopupMgr.Dispose();

            StartCoroutine( ReSetting() );
        }
    }

    /// <summary>
    /// Models must exist before Replace parents them into slots, and Gamer must be set before
    /// Replace attaches the selection effect. bSelect is true after a character list refresh, when
    /// the selected slot becomes current.
    /// </summary>
    IEnumerator ReSetting( bool bSelect = false )
    {
        yield return cPopupMgr.StartCoroutine( CharacterSetting() );

		if( bSelect && CharacterStorage.MyCharacter.ContainsKey( nSelectIndex ) )
		{			
			CharacterStorage.Current = CharacterStorage.MyCharacter[ nSelectIndex ];
			CharacterMovement.Gamer = HaveCharacter[ nSelectIndex ];
        }

        yield return cPopupMgr.StartCoroutine( Replace() );
    }

    /// <summary>
    /// With no current character, it joins the channel, resets the scroll and tries to auto-select
    /// the slot whose guid matches the saved "LastCharacter". If a character is already current, it
    /// goes straight to the lobby without sending a select request.
    /// </summary>
    void Init()
    {
        if( CharacterStorage.Current == null )
        {
            NetworkScript.Instance.ChannelJoin();

            ViewPos = new Vector2( 0f, 0f );

            {
                string sLastGuid = UnityEngine.PlayerPrefs.GetString( "LastCharacter" );
                // If the saved guid matches no character, nSelectIndex keeps its earlier static
                // value; the ContainsKey check below still guards it.
                if( string.IsNullOrEmpty( sLastGuid ) ) nSelectIndex = -1;
                else
                {
                    foreach( KeyValuePair<int, CharacterInfo> pair in CharacterStorage.MyCharacter )
                    {
                        if( sLastGuid.Equals( pair.Value.guid ) )
                        { 
                            nSelectIndex = pair.Key;
                            break;
                        }
                    }
                }

                nSlideIndex = 0;
                if( nSelectIndex >= 0 && CharacterStorage.MyCharacter.ContainsKey( nSelectIndex ) )
                {
                    // Input stays off while SelectReplace runs; that coroutine turns it back on
                    // when a select fails and in its shop and default branches.
                    cPopupMgr.EventEnable( false );
                    cPopupMgr.StartCoroutine( SelectReplace( true ) );
                }
                else
                {
                    GameObject go = GameObject.FindWithTag("LobbyLoading");
                    if(go != null)
                        go.SendMessage("SelfDestroy", SendMessageOptions.DontRequireReceiver);
                    cPopupMgr.SetActiveWindow( FenneVo.E_UI_Index.CHARACTERSELECT, true );
                }
            }
        }
		else
		{
			cPopupMgr.EventEnable( false );
			cPopupMgr.StartCoroutine( SelectReplace( false ) );
		}		
    }

    /// <summary>
    /// The first pass creates a model for each stored character that has none or reactivates the
    /// existing one. The second equips each model and starts its idle animation, one character per
    /// frame. Storage keys index HaveCharacter directly, so they must lie in 0..5.
    /// </summary>
    public IEnumerator CharacterSetting()
    {
        GlobalController.Instance.SetLoadingProgress( true, true );

        // Yields one frame so the loading indicator is shown before the models are built.
        yield return null;

        foreach( int nKey in CharacterStorage.MyCharacter.Keys )
        {
            if( HaveCharacter[ nKey ] == null )
                HaveCharacter[ nKey ] = GlobalController.Instance.CreateCharacter( CharacterStorage.MyCharacter[ nKey ] );
            else
                HaveCharacter[nKey].gameObject.SetActive(true);
        }

        foreach( int nKey in CharacterStorage.MyCharacter.Keys )
        {
            HaveCharacter[ nKey ].SetEquipItem();
            HaveCharacter[ nKey ].AMTSetPlay( HashIDs.LobbyStop );

            yield return null;
        }

        GlobalController.Instance.SetLoadingProgress( false, true );
    }

    /// <summary>
    /// The open slot count becomes the scroll width, plus one extra slot once at least three are
    /// open so a locked slot is reachable, clamped to 3..6. Examples: openSlotCnt 2 gives 3, 3
    /// gives 4, 5 gives 6, 6 gives 7 and then 6.
    /// </summary>
    public IEnumerator Replace( bool bSort = false )
    {
        yield return null;

        nViewSlotCount			= CharacterStorage.openSlotCnt;

        if( nViewSlotCount >= nCharacterMaxCount ) nViewSlotCount++;
        nViewSlotCount			= Mathf.Clamp( nViewSlotCount, nCharacterMaxCount, 6 );

        if( bSort ) SlideView.anchoredPosition = new Vector2( 0f, 0f );

        #region *** 캐릭터 정보들 셋팅 ***

        for( int i = 0; i < 6; ++i )
        {
            // Occupied and open empty slots show SelectSprite when selected and OpenSprite
            // otherwise. Empty slots at or beyond openSlotCnt are switched to LockSprite and
            // labelled "LOCK".
            if( nSelectIndex == i ) Select[ i ].sprite = SelectSprite;
            else Select[ i ].sprite = OpenSprite;

            if( CharacterStorage.MyCharacter.ContainsKey( i ) )
            {
                Name[ i ].text = string.Format( "Lv. {0} {1}", CharacterStorage.MyCharacter[ i ].level, CharacterStorage.MyCharacter[ i ].name );

                if( HaveCharacter[ i ] != null )
                {
                    // The model becomes a child of its slot image. The 130 scale fits it to UI
                    // units, and the negative x mirrors it horizontally.
                    HaveCharacter[ i ].MyTransform.parent = Select[ i ].transform;
                    HaveCharacter[ i ].MyTransform.localScale = new Vector3( -130f, 130f, 1f );
                    HaveCharacter[ i ].MyTransform.localPosition = new Vector2( 0f, -85f );
                    HaveCharacter[ i ].AMTSetPlay( HashIDs.LobbyStop );
                }
            }
            else
            {
                if( i >= CharacterStorage.openSlotCnt )
                {
                    Select[ i ].sprite = LockSprite;
                    Name[ i ].text = "LOCK";
                }
                else
                {
                    if( nSelectIndex == i ) Select[ i ].sprite = SelectSprite;
                    else Select[ i ].sprite = OpenSprite;

                    Name[ i ].text = string.Empty;
                }
            }

			// The selection effect is loaded once and reused, then reparented under the current
			// Gamer whenever the selected slot is open. CharacterDeleteRoutine drops the reference
			// so a new effect is made next time.
			if( nSelectIndex >= 0 && nSelectIndex < CharacterStorage.openSlotCnt && CharacterMovement.Gamer != null )
            {
                if( SelectAni == null ) SelectAni = Instantiate( AssetManager.Load<GameObject>( "PrefabSkill/UI/UI_effect_characterselect" ) ).transform;
                SelectAni.parent = CharacterMovement.Gamer.MyTransform;
                SelectAni.localPosition = new Vector2( 0f, 0f );
                SelectAni.localScale = new Vector3( 1f, 1f, 1f );

            }
        }

        #endregion
    }

	/// <summary>
	/// Makes the selected slot current and builds a fresh model for it at world scale 1.3 without
	/// reusing HaveCharacter's entry. It then attaches the selection effect and either sends a
	/// select request or opens the lobby directly. It reads MyCharacter[nSelectIndex], so that key
	/// must exist when it runs.
	/// </summary>
	public IEnumerator SelectReplace( bool sendSelect )
	{
		CharacterStorage.Current	= CharacterStorage.MyCharacter[ nSelectIndex ];
		HaveCharacter[ nSelectIndex ]	= GlobalController.Instance.CreateCharacter( CharacterStorage.Current );    
		HaveCharacter[ nSelectIndex ].MyTransform.localScale	= new Vector3( -1.3f, 1.3f, 1f );

		CharacterMovement.Gamer		= HaveCharacter[ nSelectIndex ];

		CharacterMovement.Gamer.SetEquipItem();
		CharacterMovement.Gamer.AMTSetPlay( HashIDs.LobbyStop );

		if( CharacterMovement.Gamer != null )
		{
			if( SelectAni == null ) SelectAni = Instantiate( AssetManager.Load<GameObject>( "PrefabSkill/UI/UI_effect_characterselect" ) ).transform;
			SelectAni.parent		= CharacterMovement.Gamer.MyTransform;
			SelectAni.localPosition			= new Vector2( 0f, 0f );
			SelectAni.localScale		= new Vector3( 1f, 1f, 1f );
		}

		// With sendSelect, the lobby opens from the select reply, which calls MoveLobby. Otherwise
		// it opens right away. Either way, the loop below waits for the lobby window, or returns
		// to the character select screen if the select reply fails.
		bSelectFailed = false;
		if( sendSelect )
            NetworkScript.Instance.SendCharacterSelect( nSelectIndex );
        else
            MoveLobby();

        while (!cPopupMgr.IsOpenWindow(FenneVo.E_UI_Index.LOBBY))
		{
			if( bSelectFailed )
			{
				GameObject loading = GameObject.FindWithTag("LobbyLoading");
				if( loading != null )
					loading.SendMessage("SelfDestroy", SendMessageOptions.DontRequireReceiver);
				cPopupMgr.SetActiveWindow( FenneVo.E_UI_Index.CHARACTERSELECT, true );
				cPopupMgr.EventEnable( true );
				yield break;
			}
			yield return null;
		}

		// Waits one more frame after the lobby window opens before redirecting from it.
		yield return null;

        // While the tutorial is in progress, both redirect flags are cleared, so the plain lobby
        // branch runs.
        if (CharacterStorage.IsProgressTutorial())
        {
            if (GlobalController.LobbyToPrevUI)
            {
                GlobalController.LobbyToPrevUI = false;
            }
            if (GlobalController.LobbyToShop)
            {
                GlobalController.LobbyToShop = false;
            }
        }

		// LobbyToPrevUI replays the lobby's button 0. LobbyToShop replaces the lobby with the shop
		// on its gem tab. Outside the tutorial, neither flag is cleared here.
		if( GlobalController.LobbyToPrevUI )
		{
			cPopupMgr.ui_Lobby.OnButtonUp (0);
		}
		//받아온후 온보딩 상에있는지 체크 후 여기서 팝업을 띄워준다.
		else if(GlobalController.LobbyToShop)
		{
			cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
			UI_Shop sp = (UI_Shop)cPopupMgr.SetActiveWindow(FenneVo.E_UI_Index.SHOP, true);
			sp.SetTab(UI_Shop.Tab.Gem);
            cPopupMgr.EventEnable(true);
        }
		else
        {
            GameObject mainOrLobbyLoading = GameObject.FindWithTag("LobbyLoading");
            if (mainOrLobbyLoading != null)
                mainOrLobbyLoading.SendMessage("SelfDestroy", SendMessageOptions.DontRequireReceiver);

            cPopupMgr.EventEnable(true);
        }
	}

    /// <summary>
    /// Stops the snap animation so it does not pull against the finger. Both calls name the
    /// coroutine by string, so this stop matches them.
    /// </summary>
    public void BeginDrag( BaseEventData Data )
    {
        StopCoroutine( "SortSlot" );

        BeginDragPos = ( ( PointerEventData ) Data ).position;
        PrevDragPos = BeginDragPos;
        BeginTime = Time.time;
    }

    /// <summary>
    /// Moves the strip by the horizontal pointer delta, clamped between 0 and -348 ×
    /// (nViewSlotCount - 3). Example: nViewSlotCount 5 allows -696..0, two slots of travel.
    /// </summary>
    public void Drag( BaseEventData Data )
    {
        NowDragPos = ( ( PointerEventData ) Data ).position;
        
        ViewPos.x += ( NowDragPos.x - PrevDragPos.x );
        ViewPos.x = Mathf.Clamp( ViewPos.x, -348 * ( nViewSlotCount - nCharacterMaxCount ), 0 );
        SlideView.anchoredPosition = ViewPos;

        PrevDragPos = NowDragPos;
    }

    /// <summary>
    /// A swipe shorter than 174 units but faster than 400 units per second turns one slot: a
    /// rightward swipe (positive velocity) goes back, a leftward one goes forward. Any other
    /// release snaps to the nearest slot.
    /// </summary>
    public void EndDrag( BaseEventData Data )
    {
        NowDragPos = ( ( PointerEventData ) Data ).position;

        float Distance = NowDragPos.x - BeginDragPos.x;
        float ElapsedTime = Time.time - BeginTime;
        float Velocity = Distance / ElapsedTime;

        if( Mathf.Abs( Distance ) < f0_5Width2 && Mathf.Abs( Velocity ) > 400f )
        {
            Slide( Velocity > 0 ? -1 : 1 );
        }
        else
        {
            // Rounds to the nearest slot. Example: x = -500 gives Pos 500, index 1, nTotal 522 ≥
            // 500, so the target is -348. Pos 600 gives index 1 and 522 < 600, so index 2 and
            // -696.
            int Pos = ( int )-SlideView.anchoredPosition.x;
            
            nSlideIndex = Pos / 348;
            
            int nTotal = nSlideIndex * 348 + 174;
            if( nTotal < Pos ) nSlideIndex++;

            ViewPos.x = -( nSlideIndex * 348 );
            StartCoroutine( "SortSlot" );
        }
    }

    /// <summary>
    /// Moves one slot unless that passes the left end or the right bound. Example: openSlotCnt 4
    /// with nSlideIndex 1 gives 1 + 3 = 4, not above 4, so it moves to 2. From 2, 5 &gt; 4 blocks
    /// it.
    /// </summary>
    void Slide( int nDir )
    {
        if( nDir < 0 && nSlideIndex <= 0 ) return;
        if( nDir > 0 )
        {
            if( nSlideIndex + nCharacterMaxCount > CharacterStorage.openSlotCnt || nSlideIndex + nCharacterMaxCount >= 6 ) return;
        }

        nSlideIndex += nDir;

        ViewPos.x = -( nSlideIndex * 348 );
        StartCoroutine( "SortSlot" );
    }

    /// <summary>
    /// Eases the strip toward ViewPos each frame at rate deltaTime × 8, then sets it exactly once
    /// within 10 units.
    /// </summary>
    IEnumerator SortSlot()
    {
        while( true )
        {
            SlideView.anchoredPosition = Vector2.Lerp( SlideView.anchoredPosition, ViewPos, Time.deltaTime * 8f );

            if( Mathf.Abs( SlideView.anchoredPosition.x - ViewPos.x ) < 10 )
            {
                SlideView.anchoredPosition = ViewPos;
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// The back key on this screen asks the game to quit.
    /// </summary>
    public override void OnBackPressed()
    {
        GlobalController.Instance.RequestQuit();
    }

    /// <summary>
    /// Button 0 opens creation only for an empty open slot, and a toast appears if none is
    /// selected. Button 1 confirms, then sends a delete. Buttons 2 and 3 page the strip. Button 4
    /// sends a select request for an occupied slot.
    /// </summary>
    public void OnButtonUp( int nBtn )
    {
        switch( nBtn )
        {
            case 0: // 캐릭터 생성.
                if( nSelectIndex == -1 )
                {
                    GlobalController.Instance.OpenPopUp( SystemPopUp.E_Type.Toast, "슬롯을 선택해 주세요.", null );
                    return;
                }
                else if( CharacterStorage.MyCharacter.ContainsKey( nSelectIndex ) ) return;
                else if( nSelectIndex >= CharacterStorage.openSlotCnt ) return;

                cPopupMgr.SetActiveWindow( FenneVo.E_UI_Index.CHARACTERSELECT, false );
                cPopupMgr.SetActiveWindow( FenneVo.E_UI_Index.CHARACTERCREATE, true );
                break;

            case 1: // 캐릭터 삭제.
                if( CharacterStorage.MyCharacter.ContainsKey( nSelectIndex ) )
                {
                    GlobalController.Instance.OpenPopUp( SystemPopUp.E_Type.DeleteCharacter, null, ( SystemPopUp popup, E_SP eSP ) =>
                    {
                        popup.Close();

                        if( eSP == E_SP.Ok )
                        {
                            // nSelectIndex is read when the popup is confirmed, not when it was
                            // opened.
                            NetworkScript.Instance.SendCharacterDelete( nSelectIndex );
                        }
                    } );
                }
                break;
            case 2:
                Slide( -1 );
                break;

            case 3:
                Slide( 1 );
                break;
            case 4:
                if( CharacterStorage.MyCharacter.ContainsKey( nSelectIndex ) )
                    NetworkScript.Instance.SendCharacterSelect( nSelectIndex );
                break;
        }
    }

    /// <summary>
    /// An occupied slot becomes current. An empty open slot opens character creation. A locked slot
    /// at index 3 or above shows a warning and returns without redrawing.
    /// </summary>
    public void OnSelectUp( int nBtn )
    {
        nSelectIndex = nBtn;

		if( CharacterStorage.MyCharacter.ContainsKey( nSelectIndex ) )
		{
			CharacterStorage.Current = CharacterStorage.MyCharacter[ nSelectIndex ];
			CharacterMovement.Gamer = HaveCharacter[ nSelectIndex ];
		}
		else
		{
			CharacterMovement.Gamer = null;
            if( nSelectIndex >= CharacterStorage.openSlotCnt )
            {
            	if( nSelectIndex >= 3 )
            	{
                    Pop_CommonWarning warningPopup = cPopupMgr.ShowPopup( E_UI_Index.COMMONWARNING, true ) as Pop_CommonWarning;
                    warningPopup.Replace(E_Warning_Type.CHARACTERCREATE_OVER);
                    return;
                }

            	// A locked slot below index 3 is redirected to the first locked slot before the
            	// buy popup opens. Example: openSlotCnt 1 and tapping slot 2 selects slot 1.
            	nSelectIndex = CharacterStorage.openSlotCnt;

				Pop_CharacterSlotBuy popup = cPopupMgr.ShowPopup( E_UI_Index.CHARACTERSLOTBUY, true ) as Pop_CharacterSlotBuy;

				popup.OnResult = ( int nReulst ) =>
				{
					popup.OnBackPressed();

					switch( nReulst )
					{
					case 0:
						// Only the gem balance is checked here. The price is deducted when
						// CHARACTER_SLOT_OPEN_RESULT succeeds.
						if( CharacterStorage.CharacCache < popup.nOpenMoney )
						{
                            Pop_CommonWarning warnPopup = cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true) as Pop_CommonWarning;
                            warnPopup.Replace(E_Warning_Type.CASH_LACK);
                            return;
						}

						NetworkScript.Instance.SendCharacterSlotOpen();
						cPopupMgr.StartCoroutine( Replace() );
						break;
					case 1: break;
					case 2: break;
					}
				};
            }
            else
            {
                cPopupMgr.SetActiveWindow( FenneVo.E_UI_Index.CHARACTERSELECT, false );
                cPopupMgr.SetActiveWindow( FenneVo.E_UI_Index.CHARACTERCREATE, true );
            }            
		}
        cPopupMgr.StartCoroutine( Replace() );
    }

    void ReceiveCharacterSelect( OneMessage message )
    {
        switch( message.type )
        {
            // After a successful create, the full character list is fetched again through
            // RequestCharacterList.
            case OneMessage.Type.CHARACTER_CREATE_RESULT:
                if( message.result.Equals( OneMessage.ResultCode.RESULT_SUCCESS ) )
                {
                    StartCoroutine( RequestCharacterList() );
                }
                break;

            // A non-success reply sets bSelectFailed, and SelectReplace then returns to the select
            // screen.
            case OneMessage.Type.CHARACTER_SELECT_RESULT:
                OneMessage.CharacterSelectResult selectMessage = message.characterSelectResult;

                if( message.result.Equals( OneMessage.ResultCode.RESULT_SUCCESS ) )
                {
                    // A reply for a slot other than the current selection is dropped without
                    // setting bSelectFailed.
                    if( selectMessage.character.slotNum != nSelectIndex ) return;

					// Saving the guid lets Init auto-select this character on the next entry.
					UnityEngine.PlayerPrefs.SetString( "LastCharacter", CharacterStorage.Current.guid );
					UnityEngine.PlayerPrefs.Save();

                    CharacterStorage.Current.SetRandomNumber( message.characterSelectResult.character.Id );
                    CharacterStorage.Current.exp = selectMessage.character.exp;

					CharacterStorage.Current.SetPlayPoint( selectMessage.playPoint );
					CharacterStorage.Current.SetSkillPoint( selectMessage.character.skillPoint );
					CharacterStorage.Current.SetFriendShip( selectMessage.character.friendshipPoint );
                    for( int i = 0; i < selectMessage.clearedStage.Count; ++i )
                    {
                        CharacterStorage.Current.SetChapterInStageLevel( i, selectMessage.clearedStage[ i ] );
                    }

                    CharacterStorage.Current.storageMax		= selectMessage.character.warehouseSize;
                    CharacterStorage.Current.CalculateBaseTime( selectMessage.pointLeftMs );

                    // Counter skills store only their first level; all other classes store three.
                    for( int i = 0; i < selectMessage.character.skill.Count; ++i )
                    {
                        E_Skill_Classify skillClass = CharacterStorage.Current.GetUIDToSkillClassify( selectMessage.character.skill[ i ].id );

                        switch( skillClass )
                        {
                            case E_Skill_Classify.COUNTER_BUFF:
                            case E_Skill_Classify.COUNTER_ATTACK:
                                CharacterStorage.Current.SetSkillLevel( skillClass, 0, ( byte ) selectMessage.character.skill[ i ].lv1 );
                                break;

                            default:
                                CharacterStorage.Current.SetSkillLevel( skillClass, 0, ( byte ) selectMessage.character.skill[ i ].lv1 );
                                CharacterStorage.Current.SetSkillLevel( skillClass, 1, ( byte ) selectMessage.character.skill[ i ].lv2 );
                                CharacterStorage.Current.SetSkillLevel( skillClass, 2, ( byte ) selectMessage.character.skill[ i ].lv3 );
                                break;
                        }
                    }

                    // The collections are emptied before refilling, so a repeated select does not
                    // duplicate entries.
                    CharacterStorage.Current.InvanItemData.Clear();
                    CharacterStorage.Current.InvanCostumeData.Clear();
                    CharacterStorage.Current.StorageItemData.Clear();
                    
                    CharacterStorage.Current.MonsterCardData.Clear();                    
                    CharacterStorage.Current.InvanRunData.Clear();
                    CharacterStorage.Current.DungeonData.Clear();
					CharacterStorage.Current.MonsterPieceData.Clear();

                    // MonsterPieceData is seeded with base data before the received pieces are
                    // added.
                    ItemData.GetMPBaseData( CharacterStorage.Current.MonsterPieceData );

                    for( int i = 0; i < selectMessage.character.rune.Count; ++i )
                    {
                        OneMessage.Item rune = new OneMessage.Item();
                        ItemData.ClassificationData( ref rune, selectMessage.character.rune[ i ] );
						CharacterStorage.Current.AddItem( rune );
                    }

                    for( int i = 0; i < selectMessage.character.item.Count; ++i )
                    {
                        CharacterStorage.Current.AddItem( selectMessage.character.item[ i ] );
                    }

					for( int i = 0; i < selectMessage.character.monsterCard.Count; ++i )
					{
						CharacterStorage.Current.AddCard( selectMessage.character.monsterCard[ i ] );
					}

					for( int i = 0; i < selectMessage.character.monsterCardPiece.Count; ++i )
					{
						CharacterStorage.Current.AddPiece( selectMessage.character.monsterCardPiece[ i ] );
					}

					// The static dungeon references are cleared before the list is rebuilt from
					// the reply, sorted by Index and then passed to AddEmptyDungeon.
					DungeonInfo.current = null;
					DungeonInfo.core = null;
					for( int i = 0; i < selectMessage.character.mine.Count; ++i )
					{
						CharacterStorage.Current.DungeonData.Add( new DungeonInfo( selectMessage.character.mine[ i ].id, ( DungeonState ) selectMessage.character.mine[ i ].state, selectMessage.character.mine[ i ].level, selectMessage.character.mine[ i ].endTime ) );
					}
					CharacterStorage.Current.DungeonData.Sort( ( DungeonInfo x, DungeonInfo y ) =>
					{
						return x.Index.CompareTo( y.Index );
					} );

					CharacterStorage.Current.AddEmptyDungeon();

					// These run only after cards, runes and dungeons are all filled in above.
					// CalculateFinalStat runs after all of them.
					CharacterStorage.Current.SortCardData();
					CharacterStorage.Current.SortRunData();
					CharacterStorage.Current.CardPlaceToDungeon();
					CharacterStorage.Current.ReadLockKeys();


					// 최종 스텟 계산.
					CharacterStorage.Current.CalculateFinalStat( CharacterMovement.Gamer );

                    // Every lobby model except the chosen Gamer is destroyed, leaving only that
                    // entry in HaveCharacter.
                    for( int i = 0; i < HaveCharacter.Length; ++i )
                    {
                        if( HaveCharacter[ i ] != CharacterMovement.Gamer && HaveCharacter[ i ] != null )
                        {
                            Destroy( HaveCharacter[ i ].gameObject );
                            HaveCharacter[ i ] = null;
                        }
                    }

					CharacterStorage.Current.MonsterCollection.Clear();

					// 도감 후드득
					int nEndKeyNum		= CardData.nEndCardKey - 10000;					
					// Each received entry is shifted byte by byte, lowest first, and for each byte
					// IsByteCheck is asked about positions 7 down to 0, adding one flag per check.
					// That gives 64 flags per entry.
					for( int i = 0; i < selectMessage.cardCollectionList.Count; ++i )
					{
						for( int j = 0; j < 8; ++j )
						{
							for( int k = 0; k < 8; ++k )
							{
								char data		= ( char ) ( selectMessage.cardCollectionList[ i ] >> ( j * 8 ) );
								if( GlobalController.IsByteCheck( 7 - k, ( ( char ) data ) ) )
									CharacterStorage.Current.MonsterCollection.Add( true );
                                else
                                    CharacterStorage.Current.MonsterCollection.Add(false);
							}
						}

					}
					// Pads with false from Count × 64 up to nEndKeyNum. Example: 3 entries give
					// 192 flags, then false flags up to nEndKeyNum.
					for( int i = selectMessage.cardCollectionList.Count * 64; i < nEndKeyNum; ++i )
					{
						CharacterStorage.Current.MonsterCollection.Add( false );						
					}
					CharacterStorage.Current.SetRadePoint( selectMessage.raidTicket );
					CharacterStorage.Current.SetPVBPlayPoint( selectMessage.pvbPlayPoint );
					CharacterStorage.Current.nSkillResetCount = (int)selectMessage.character.skillResetNum;
					CharacterStorage.Current.nStoragePlusCount = (int)selectMessage.character.warehouseSizeUpNum;
                    // Once loaded, it requests mail page 0 and clears chat. It then opens the
                    // lobby, or tutorial stage 10000 if tutorial step 10 is not complete; test
                    // mode always opens the lobby.
                    NetworkScript.Instance.SendMailList(0);
                    NetworkScript.ClearChating();
                    if (Define.TestMode > 0) MoveLobby();
                    else
                    {
                        //튜토리얼 몇까지 뛰어놨는지 체크
                        if (!CharacterStorage.IsTutorialComplete(10))
                            cPopupMgr.GotoInGame(10000, 0);
                        else
                            MoveLobby();
                    }
                }
                else bSelectFailed = true;
                break;

            // Removes the deleted slot's data and model, shows the select window and redraws.
            // nSelectIndex is left unchanged.
            case OneMessage.Type.CHARACTER_DELETE_RESULT:
                OneMessage.CharacterDeleteResult deleteMain = message.characterDeleteResult;
                if( message.result.Equals( OneMessage.ResultCode.RESULT_SUCCESS ) )
                {
                    CharacterDeleteRoutine( deleteMain.slotNum );
                    cPopupMgr.SetActiveWindow(FenneVo.E_UI_Index.CHARACTERSELECT, true);
                    StartCoroutine( Replace() );
                }
                break;

			// Increments the open slot count and deducts the price read from the slot-buy popup's
			// nOpenMoney before redrawing.
			case OneMessage.Type.CHARACTER_SLOT_OPEN_RESULT:
                if( message.result.Equals( OneMessage.ResultCode.RESULT_SUCCESS ) )
                {
                    CharacterStorage.openSlotCnt++;
					CharacterStorage.AddGem( -cPopupMgr.CharacterSlotBuyPopup.nOpenMoney );
					StartCoroutine( Replace() );
				}
				
				break;
		}
	}

    /// <summary>
    /// Shows the loading indicator for 0.2 seconds, then requests the list. The handler registered
    /// here unregisters itself after the first reply, success or not. On success it stores the
    /// list, makes the slot at nSelectIndex current through ReSetting(true) and switches from the
    /// create window back to select.
    /// </summary>
    IEnumerator RequestCharacterList()
    {
        GlobalController.Instance.SetLoadingProgress( true, true );

        yield return new WaitForSeconds( 0.2f );

        GlobalController.Instance.SetLoadingProgress( false, true );

        NetworkScript.Instance.SendCallCharacterList();
        NetworkScript.Instance.RegisterCallMethod( OneMessage.Type.CHARACTER_LIST_RESULT, ( OneMessage _message ) =>
        {
            if( _message.result.Equals( OneMessage.ResultCode.RESULT_SUCCESS ) )
            {
                CharacterStorage.SetCharacterList( _message.characterListResult.character, _message.characterListResult.cosnView );

                cPopupMgr.StartCoroutine( ReSetting( true ) );

                cPopupMgr.SetActiveWindow( FenneVo.E_UI_Index.CHARACTERCREATE, false );
                cPopupMgr.SetActiveWindow( FenneVo.E_UI_Index.CHARACTERSELECT, true );
            }

            NetworkScript.Instance.RegisterCallMethod( OneMessage.Type.CHARACTER_LIST_RESULT, null );
        } );
    }

    /// <summary>
    /// Opening the lobby window here is what ends SelectReplace's wait loop.
    /// </summary>
    void MoveLobby()
    {
        cPopupMgr.MonsterSummons();

        cPopupMgr.SetActiveWindow( FenneVo.E_UI_Index.CHARACTERSELECT, false );
        cPopupMgr.SetActiveWindow( FenneVo.E_UI_Index.LOBBY, true );
    }

    /// <summary>
    /// Only acts if the slot is stored. Dropping SelectAni makes Replace create a new effect.
    /// </summary>
    void CharacterDeleteRoutine( int nSlot )
    {
        if( CharacterStorage.MyCharacter.ContainsKey( nSlot ) )
        {
            CharacterStorage.MyCharacter.Remove( nSlot );
            SelectAni = null;

            Destroy( HaveCharacter[ nSlot ].gameObject );
            HaveCharacter[ nSlot ] = null;
        }
	}

    /// <summary>
    /// Releases sprite, label and model references, removes any loading object and unregisters the
    /// four reply handlers only while the network instance exists.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        LockSprite = null;
        OpenSprite = null;
        SelectSprite = null;

        SelectAni = null;

        for( int i = 0; i < Select.Length; ++i )
        {
            if( Select[ i ] != null )
                Select[ i ].sprite = null;

            if( Name[ i ] != null )
                Name[ i ].font = null;
        }

        Select = null;
        Name = null;
        HaveCharacter = null;
        SlideView = null;
		GameObject go = GameObject.FindWithTag("LobbyLoading");
		if(go != null)
			go.SendMessage("SelfDestroy", SendMessageOptions.DontRequireReceiver);


        if( NetworkScript.IsInstance )
        {
            NetworkScript.Instance.RegisterCallMethod( OneMessage.Type.CHARACTER_DELETE_RESULT, null );
            NetworkScript.Instance.RegisterCallMethod( OneMessage.Type.CHARACTER_SELECT_RESULT, null );
            NetworkScript.Instance.RegisterCallMethod( OneMessage.Type.CHARACTER_CREATE_RESULT, null );
            NetworkScript.Instance.RegisterCallMethod( OneMessage.Type.CHARACTER_SLOT_OPEN_RESULT, null );
        }
    }
}
