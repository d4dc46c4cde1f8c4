/*
 * Runs the top bar of the UI: currency and play-point readouts, a play-point refill countdown, and
 * a scrolling ticker line that cycles through server notices, queued system messages and random
 * help tips. SetActive chooses which buttons and readouts are shown from the windows open in the
 * popup manager, then starts the ticker. OnChatReplace picks the next ticker text and starts
 * SlideText, which scrolls it and calls OnChatReplace again when done, so the ticker loops while
 * the bar is shown. Replace refreshes the readouts, either at once or through IncrementCash
 * counting animations, and starts TimeCalculate while play points are below maximum. The static
 * NetworkScript.OnChatReplace event is subscribed in Awake and released in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using com.zalronix.p2;

public class TopPlayerInfo : UI_Root
{
	/// <summary>
	/// Each notice adds this to notiViewValue and each system or help message subtracts one, so
	/// after a notice two other messages show before the next notice.
	/// </summary>
	private const int notiViewInterval = 2;

	public Text szPlayPointTime;
	public Text szPlayPoint;
	public Text szGold;
	public Text szCash;
	public Text szFriendShip;
	public Text szSoul;

	public Text chatText;
	private RectTransform chatRect;

	//text의 부모
	public GameObject textCollection;
	//버튼의 부모
	public GameObject btnCollection;
	public GameObject chatingBtn;
	public GameObject optionBtn;

	private enum E_PointType
	{
		Gold = 0,
		Cash,
		FriendShip,
		Soul,
	}

	/// <summary>
	/// True while TimeCalculate runs, so Replace does not start a second countdown.
	/// </summary>
	private bool timerExecute = false;

    private static string[] helpTalks =
    {
        "룬을 장착하면 몬스터 카드의 성능을 업그레이드 할 수 있습니다.",
        "스테이지 클리어가 힘들땐 스킬을 강화해 보세요.",
        "스테이지 클리어가 힘들땐 아이템을 강화해 보세요.",
        "스테이지 클리어가 힘들땐 몬스터카드을 강화해 보세요.",
        "PvP는 용사님과 비슷한 조건을 가진 유저와 컨트롤 대결을 해볼 수 있는 곳입니다.",
        "몬스터 카드 조각은 소울 또는 각 스테이지의 하드, 헬 모드에서 획득 할 수 있습니다.",
        "몬스터 카드 조각을 많이 모으셨다면 몬스터카드 제작을 통해 몬스터 카드를 제작해 보세요.",
        "레이드 모드는 3명의 유저가 강력해진 보스 몬스터를 처치하는 모드 입니다.",
        "보스대전 모드는 속성별 보스 몬스터를 처치하여 다양한 보상을 받는 모드 입니다.",
        "챕터별 노멀 모드를 클리어 하여야 하드 모드를 플레이 하실 수 있습니다.",
        "챕터별 하드 모드를 클리어 하여야 헬 모드를 플레이 하실 수 있습니다.",
        "마이던전에서 코어의 레벨이 높을수록 더 많은 던전을 건설 할 수 있습니다.",
        "마이던전에서 던전과 속성이 같은 몬스터를 배치하면 던전 생산시간을 단축할 수 있습니다.",
        "마이던전에서 코어와 각 던전의 건설 및 레벨업에는 몬스터 카드 조각이 필요합니다.",
        "퍼펙트 가드를 잘 활용한다면, 캐릭터 고유 특성에 맞는 버프 또는 공격으로 스테이지 클리어에 도움이 됩니다.",
        "위험한 상황에서 필살기에 불이 켜져있다면, 필살기를 사용하여 위기를 모면해 보세요.",
        "스테이지 클리어를 실패해도 진행한 상황만큼 경험치를 보상 받을 수 있어요.",
        "챕터의 보스를 처치해야만 챕터보스 레이드가 오픈됩니다.",
        "VIP 혜택은 상점 ⇒ VIP 혜택 에서 확인 할 수 있습니다.",
        "몬스터 도감에서는 다양한 몬스터 카드 스킬을 확인 할 수 있습니다.",
    };

	/// <summary>
	/// Index of the last help tip shown, used to avoid drawing the same tip twice in a row.
	/// </summary>
	private int viewHelpIndex = 0; 
	private int notiViewValue = 0;
	/// <summary>
	/// True while SlideText is scrolling; OnChatReplace returns early meanwhile, so network events
	/// cannot restart the scroll mid-way.
	/// </summary>
	private bool isSlied = false;

	protected override void Awake()
	{
		base.Awake();
		chatRect = chatText.rectTransform;
		// Paired with the removal in OnDestroy; the event is static, so without that removal it
		// would keep calling this component after it is destroyed.
		NetworkScript.OnChatReplace += OnChatReplace;
	}

	public void OnEnable()
	{
		// Skipped before any character is loaded, because Replace reads CharacterStorage.Current.
		if(CharacterStorage.Current == null)
		{
			return;
		}
		Replace(false);
	}

	public override void SetActive(bool bActive)
	{
		SetActiveObj(bActive);

		if( bActive )
		{
			MyTransform.position = new Vector2( 1.95f, -5.86f );

			// The chat button shows only over the lobby and dungeon viewer. The option button also
			// shows over the world and stage maps, and the readout and button groups show over a
			// wider set of windows.
			if (cPopupMgr.IsOpenWindow( FenneVo.E_UI_Index.LOBBY ) || cPopupMgr.IsOpenWindow( FenneVo.E_UI_Index.DUNGEONVIEWER ))
			{
				chatingBtn.SetActive(true);
			}
			else
			{
				chatingBtn.SetActive(false);
			}
			
			if (cPopupMgr.IsOpenWindow(FenneVo.E_UI_Index.LOBBY) || cPopupMgr.IsOpenWindow(FenneVo.E_UI_Index.DUNGEONVIEWER) 
			 || cPopupMgr.IsOpenWindow( FenneVo.E_UI_Index.WORLDMAP ) || cPopupMgr.IsOpenWindow(FenneVo.E_UI_Index.STAGEMAP))
			{
				optionBtn.SetActive(true);
			}
			else
			{
				optionBtn.SetActive(false);
			}



			if(cPopupMgr.IsOpenWindow(FenneVo.E_UI_Index.LOBBY) || cPopupMgr.IsOpenWindow(FenneVo.E_UI_Index.DUNGEONVIEWER)
			|| cPopupMgr.IsOpenWindow( FenneVo.E_UI_Index.WORLDMAP ) || cPopupMgr.IsOpenWindow(FenneVo.E_UI_Index.SHOP) || cPopupMgr.IsOpenWindow(FenneVo.E_UI_Index.PVPLOBBY)
			|| cPopupMgr.IsOpenWindow(FenneVo.E_UI_Index.ADS))
			{
				textCollection.SetActive(true);
				btnCollection.SetActive(true);
			}
			else
			{
				textCollection.SetActive(false);
				btnCollection.SetActive(false);
			}


			// Starts the ticker; if a scroll is already running, OnChatReplace returns without
			// doing anything.
			OnChatReplace();
		}
		else
		{
			// Deactivating the GameObject stops its coroutines, so the flags set by SlideText and
			// TimeCalculate are cleared here; otherwise the ticker and countdown could not restart
			// on the next show.
			MyTransform.position = basePosition;
			isSlied = false;
			timerExecute = false;
		}
	}

	public override void OnBackPressed()
	{

	}

	private void OnChatReplace()
	{
		if(isSlied || !gameObject.activeSelf)
		{
			return ;
		}

		// Trace with notiViewValue 0 and one notice queued: the notice is shown and the value
		// becomes 2. The next two calls fall to the system or help branch, each bringing it down
		// by one, and at 0 the notice is eligible again.
		if( NetworkScript.ListNotice.Count > 0 && notiViewValue <= 0 )
		{
			NetworkScript.NoticeChat notice = NetworkScript.ListNotice[0];
			chatText.text = notice.text;

			notice.repeat --;

			notiViewValue += notiViewInterval;

			// A notice with repeats left is moved to the end of the list, so other notices rotate
			// in before it is shown again.
			if( notice.repeat > 0 )
			{
				NetworkScript.ListNotice.Remove( notice );
				NetworkScript.ListNotice.Add( notice );
			}
			else
			{
				NetworkScript.ListNotice.Remove( notice );
			}
		}
		else
		{
			if( NetworkScript.QueueSystem.Count > 0 )
			{
				com.zalronix.p2.OneMessage.SystemChat 
					system = NetworkScript.QueueSystem.Dequeue();
				string szText;
				string szName = string.Format( "<color=#FFAF0A>{0}</color>", system.name );
                // Type ranges pick the format key. Below 10000 and from 30000 up, the key is
                // display_ plus the type, with the coloured name as the only argument. From 10000
                // to 29999 the key also gets a suffix and the item or card name is a second
                // argument; for example, type 15000 with a weapon gives display_15000_w.
                if (system.type < 10000)
                {
                    string format = LanguageData.LoadString("display_" + system.type);
                    szText = string.Format(format, szName);
                }
                else if (system.type < 30000)
                {
					string szFormat;
                    string szMaterial;

                    if (!ItemData.IsMonsterCard(system.itemID))
                    {
						FenneVo.stClientItemData itemData;
						ItemData.GetData( system.itemID, out itemData );
						
						FenneVo.E_Item_Kind eCat = itemData.eKind;
						if( eCat == FenneVo.E_Item_Kind.WEAPON )
							szFormat = LanguageData.LoadString("display_" + system.type + "_w");
				        else if( eCat == FenneVo.E_Item_Kind.HELMET || eCat == FenneVo.E_Item_Kind.ARMOR
					        || eCat == FenneVo.E_Item_Kind.GLOVES || eCat == FenneVo.E_Item_Kind.SHOES )
							szFormat = LanguageData.LoadString("display_" + system.type + "_e");
        				else 
							szFormat = LanguageData.LoadString("display_" + system.type + "_a");
						
						// Below 20000 the item name gets one colour and from 20000 to 29999
						// another; the monster card branch below uses the same split.
						if (system.type < 20000)
                        	szMaterial = string.Format("<color=#BA6C36>{0}</color>", itemData.szName);
						else
							szMaterial = string.Format("<color=#AB3FA4>{0}</color>", itemData.szName);
                    }
                    else
                    {
						szFormat = LanguageData.LoadString("display_" + system.type + "_c");
						
						if (system.type < 20000)
                        	szMaterial = string.Format("<color=#BA6C36>{0}</color>", CardData.GetName(system.itemID));

						else
							szMaterial = string.Format("<color=#AB3FA4>{0}</color>", CardData.GetName(system.itemID));
                    }

                    szText = string.Format(szFormat, szName, szMaterial);
                }
                else
                {
                    string format = LanguageData.LoadString("display_" + system.type);
                    szText = string.Format(format, szName);
                }

				chatText.text = szText;
				notiViewValue --;
			}
			else
			{
				// A repeat of the previous tip is redrawn only once, so the same tip can still
				// appear twice in a row.
				int helpIndex = Random.Range(0,helpTalks.Length);
				if( viewHelpIndex == helpIndex)
				{
					helpIndex = Random.Range(0, helpTalks.Length);
				}
				chatText.text = helpTalks[helpIndex];
				viewHelpIndex = helpIndex;
				notiViewValue --;
			}			
		}

		// Keeps the counter between 0 and notiViewInterval, so a long run of non-notice messages
		// cannot push it below zero.
		notiViewValue = Mathf.Clamp(notiViewValue, 0, notiViewInterval);
		StartCoroutine(SlideText());
	}

	IEnumerator SlideText()
	{
		isSlied = true;
		// Text starts at x = 632 and moves left 80 units per second until its right edge passes x
		// = 0; a 400-wide text travels 1032 units, about 13 seconds.
		float slideX = 632f;
		chatRect.anchoredPosition = new Vector2( slideX, 0);
		yield return null;
		float targetSlideX = - chatText.preferredWidth;
		while(true)
		{
			slideX -= Time.deltaTime * 80;
			chatRect.anchoredPosition = new Vector2( slideX, 0);
			if(slideX < targetSlideX)
			{
				break;
			}
			else
			{
				yield return null;
			}
		}
		isSlied = false;
		// Chains to the next message, so the ticker keeps running until the bar is deactivated and
		// the coroutine stops.
		OnChatReplace();
	}

	/// <summary>
	/// Values 1 and 2 close the first UI window and open the shop on the gold or gem tab, 10 opens
	/// the chat popup and 11 the option popup; 0 and any other value do nothing.
	/// </summary>
	public	void	OnButtonUp( int nBtn )
	{
		switch( nBtn )
		{
			//충전
			case 0:		
			break;

			// 드림	
			case 1:		
			cPopupMgr.SetActiveWindow( cPopupMgr.FirstUIIndex, false );
			UI_Shop goldShop = ( UI_Shop ) cPopupMgr.SetActiveWindow( FenneVo.E_UI_Index.SHOP, true );
			goldShop.SetTab( UI_Shop.Tab.Gold );
			break;
			
			// 잼
			case 2:		
			cPopupMgr.SetActiveWindow( cPopupMgr.FirstUIIndex, false );
			UI_Shop gemShop = ( UI_Shop ) cPopupMgr.SetActiveWindow(FenneVo.E_UI_Index.SHOP, true );
			gemShop.SetTab( UI_Shop.Tab.Gem );
			break;

			//채팅창
			case 10 :
			cPopupMgr.ShowPopup(FenneVo.E_UI_Index.CHATING, true);
			break;
			//설정창
			case 11 :
			cPopupMgr.ShowPopup(FenneVo.E_UI_Index.OPTION, true);
			break;
		}
	}

	public	void	Replace( bool Direct = false )
	{
		if (!gameObject.activeSelf) 
		{
			return;
		}

		if( Direct )
		{
			// StopCoroutine with a name stops every IncrementCash started by name, so counting
			// from an earlier refresh never runs alongside the new one.
			StopCoroutine("IncrementCash");
			
			if(CharacterStorage.Current != null)
			{
				szPlayPoint.text = string.Format("{0}/ {1}", CharacterStorage.Current.playPoint,CharacterStorage.Current.MaxPlayPoint);
			}
			else
			{
				szPlayPoint.text = string.Empty;
			}
			
			StartCoroutine("IncrementCash", E_PointType.Gold);
			StartCoroutine("IncrementCash", E_PointType.Cash);
			StartCoroutine("IncrementCash", E_PointType.FriendShip);
			StartCoroutine("IncrementCash", E_PointType.Soul);
		}
		else
		{
			// Without animation, every value is written straight from CharacterStorage.
			if(CharacterStorage.Current != null)
			{
				szPlayPoint.text = string.Format("{0}/ {1}", CharacterStorage.Current.playPoint, CharacterStorage.Current.MaxPlayPoint);
				szFriendShip.text = CharacterStorage.Current.friendShipPoint.ToString();
			}
			else
			{
				szPlayPoint.text = string.Empty;
				szFriendShip.text = string.Empty;
			}
			szGold.text = CharacterStorage.CharacGold.ToString();
			szCash.text = CharacterStorage.CharacCache.ToString();
			szSoul.text = CharacterStorage.CharacSoul.ToString();
		}

		// The countdown runs only while play points are below maximum; at maximum the time text is
		// cleared instead.
		if(CharacterStorage.Current.playPoint < CharacterStorage.Current.MaxPlayPoint)
		{
			if(!timerExecute)
			{
				StartCoroutine( TimeCalculate() );
			}
		}
		else
		{
			SetTextPlayPointTime(0L);
		}
	}

	private IEnumerator IncrementCash( E_PointType Type )
	{
		Text DestText;
		long NowValue;

		switch( Type )
		{
		case E_PointType.Gold:			{
				DestText = szGold;
				NowValue = CharacterStorage.CharacGold;
				break;
			}
		case E_PointType.Cash:
			{
				DestText = szCash;
				NowValue = CharacterStorage.CharacCache;
				break;
			}
		case E_PointType.FriendShip:
			{
				if(CharacterStorage.Current == null)
				{
					yield break;
				}
				DestText = szFriendShip;
				NowValue = CharacterStorage.Current.friendShipPoint;
			}
			break;
		case E_PointType.Soul:
			{
				DestText = szSoul;
				NowValue = CharacterStorage.CharacSoul;
				break;
			}
		default: 
			{
				DestText = szFriendShip;
				NowValue = 0;
			}
			break;
		}

		long PrevValue = 0;

		// The animation starts from the number currently displayed; an empty text counts as 0.
		if( !string.IsNullOrEmpty( DestText.text ) )
		{
			PrevValue = long.Parse( DestText.text );
		}

		// 이전에 나왔던 값이랑 현재 값이 같지 않을때만 작동
		if( PrevValue == NowValue )
		{
			yield break;
		}

		long lGap = NowValue - PrevValue;
		long IAD = 0;
		int nCount = 0;

		// 차이가 40을 넘을경우 or -40을 넘을경우
		if( lGap > 40 || lGap < -40 )
		{
			nCount = 40;
			IAD = lGap / nCount;
		}

		else
		{
			nCount = Mathf.Abs( (int)lGap );
			IAD = lGap < 0 ? -1 : 1;
		} 
		
		while( true )
		{
			PrevValue += IAD;
			DestText.text = PrevValue.ToString(); 
			
			nCount --;
			if( nCount <= 0 ) { break; }

			yield return new WaitForEndOfFrame();
		}

		// Writes the exact target, covering the remainder lost in the integer division above.
		DestText.text = NowValue.ToString();
	}

	private IEnumerator TimeCalculate()
	{
		long loTimeValue = 0;
		timerExecute = true;
		while(true)
		{
			// When CalculatePlayPoint returns true, the countdown ends and the time text is
			// cleared; otherwise loTimeValue is shown and checked again a second later.
			if(CharacterStorage.Current.CalculatePlayPoint(ref loTimeValue))
			{
				SetTextPlayPointTime(0L);
				timerExecute = false;
				yield break;
			}

			SetTextPlayPointTime(loTimeValue);
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// 플레이포인트를 텍스트에 전달
	/// </summary>
	private void SetTextPlayPointTime(long loTimeValue)
	{
		if( loTimeValue > 0L )
		{
			// loTimeValue is treated as ticks, and only its minute and second parts are shown;
			// 1,500,000,000 ticks is 150 seconds and shows as 2:30.
			System.DateTime dtDateTime = new System.DateTime( loTimeValue );
			szPlayPointTime.text = string.Format("{0}:{1}", dtDateTime.Minute, dtDateTime.Second.ToString("D2"));
		}
		else
		{
			szPlayPointTime.text = null;
		}

		// The play-point count is rewritten on every countdown tick, so the count shown stays in
		// step with the countdown.
		szPlayPoint.text = string.Format("{0}/ {1}", CharacterStorage.Current.playPoint, CharacterStorage.Current.MaxPlayPoint);
	}
	

	public override void OnDestroy()
	{
		base.OnDestroy();
		if (szPlayPointTime != null)	{	szPlayPointTime.font = null; szPlayPointTime = null; }
		if (szPlayPoint != null)	{	szPlayPoint.font = null; szPlayPoint = null; }
		if (szGold != null)	{	szGold.font = null; szGold = null; }
		if (szCash != null)	{	szCash.font = null; szCash = null; }
		if (szFriendShip != null)	{	szFriendShip.font = null; szFriendShip = null; }
		if (szSoul != null)	{	szSoul.font = null; szSoul = null; }
		textCollection = null;
		btnCollection = null;
		chatingBtn = null;
		optionBtn = null;
		NetworkScript.OnChatReplace -= OnChatReplace;
	}
}
