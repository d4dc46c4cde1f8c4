/*
 * Shows the end-of-battle result screen for story (General), raid (Rade) and boss (PVB) stages,
 * and applies the rewards the server reports. Awake caches the card controls, picks a layout from
 * GlobalController.LoadStageType, and then takes one of two paths. For General and PVB it starts a
 * coroutine that sends a clear or give-up request once the connector is up; for Rade it opens at
 * once from GlobalController's TempContent and TempGold. Replies come back through
 * ReceiveClearWindow, which updates CharacterStorage, fills the icons and gauge values, and calls
 * OpenWindow to drive the animator. Card taps go through OnCardSelectUp, which disables the
 * raycaster until the next reply. CardOrder maps each displayed card slot to an index in
 * DrawContent.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using com.zalronix.p2;
using UnityEngine.UI;
using System.Collections.Generic;
using Type = com.zalronix.p2.OneMessage.Type;
using CommenContent = com.zalronix.p2.OneMessage.CommenContent;
using ResultCode = com.zalronix.p2.OneMessage.ResultCode;
using StageSelectResult = com.zalronix.p2.OneMessage.StageSelectResult;
using StageType = FenneVo.StageType;
using E_BuyBuff = FenneVo.E_BuyBuff;
using E_Rating = FenneVo.E_Rating;
using E_LevelOfDifficulty = FenneVo.E_LevelOfDifficulty;

public class ClearWindow : IconMgr {
	/// <summary>
	/// Index 0 shows whole minutes and index 1 the remaining seconds, as written by
	/// SetTextClearTime.
	/// </summary>
	public Text[] TextClearTime = new Text[2];

	/// <summary>
	/// ObtainIcon and ObtainAni are parallel: entry i of ObtainAni is moved under ObtainIcon[i].
	/// Server reward lists are written here by position, so a reply must carry no more entries than
	/// this array holds.
	/// </summary>
	public SoaItemIcon[] ObtainIcon = new SoaItemIcon[4];
	public Transform[] ObtainAni = new Transform[4];
	public Image BackGround;
	public Image[] backGroundPiece;

	/// <summary>
	/// Index 0 is the success stamp and index 1 the failure stamp, chosen in SetStampImg.
	/// </summary>
	public Sprite[] SuccessnFaile = new Sprite[2];
	/// <summary>
	/// Index 0 is used for opened cards that were not picked and index 1 for the picked card, in
	/// AllCardOpen.
	/// </summary>
	public Sprite[] SpriteOpenCard = new Sprite[2];
	/// <summary>
	/// Index 0 is used for General and Rade layouts and index 1 for PVB, in Awake.
	/// </summary>
	public Sprite[] SpriteFontPoint = new Sprite[2];
	public Image imgFontPoint;

	public Transform CardCollection;
	/// <summary>
	/// Filled in Awake with one entry per child of CardCollection, so the same index addresses the
	/// image, the button and the inner icon of one card.
	/// </summary>
	Image[] Img_Card; Button[] Btn_Card; SoaItemIcon[] InCardIcon;
	public Button BtnOnMore;
	public Text OnMoreMoneyText;

	public GameObject BtnCollectNomal;
	public GameObject BtnCollectRade;

	public GaugeBar ExpGaugeBar;
	public Text TextLevel;
	public Text TextGold;
	public GameObject ClearFailAni;
	public Transform SelectAni;
	public Transform LevelUpAni;
	public Transform LevelUpGagueAni;
	public Text Txt_Second;
	public Text Txt_MapName;
	Animator animator;
	Image Stamp;
	Button BtnNextStage;
	Button BtnBossSelect;
	Button BtnGotoStageSelect;

	/// <summary>
	/// Stored by SetExpGaugeBar after a reply and applied later by GaugeSetting, so the gauge
	/// animates only when GaugeSetting runs.
	/// </summary>
	float GaugePercent;
	int GaugeOverRun;
	/// <summary>
	/// Card slot last picked; for Rade it starts as CharacterStorage.Current.nIndex, which
	/// AllCardOpen then treats as the highlighted slot.
	/// </summary>
	int nSelectCard;
	CommenContent[] DrawContent;

	/// <summary>
	/// Entry i is the DrawContent index shown in card slot i; General uses three entries and Rade
	/// four.
	/// </summary>
	List<int> CardOrder;

	/// <summary>
	/// Disabled when a draw request or scene change starts and re-enabled at the top of every
	/// reply, so repeated taps cannot send overlapping requests.
	/// </summary>
	GraphicRaycaster Raycaster;

	// Use this for initialization
	void Awake () {
		// Every child of CardCollection must have an Image, a Button and a first child with a
		// SoaItemIcon, or the caching loop below fails.
		animator = GetComponent<Animator>();
		Raycaster = GetComponent<GraphicRaycaster> ();
		InCardIcon = new SoaItemIcon[CardCollection.childCount];
		Img_Card = new Image[CardCollection.childCount];
		Btn_Card = new Button[CardCollection.childCount];
		for( int i = 0; i < CardCollection.childCount; i++) {
			Transform childTf = CardCollection.GetChild(i);

			Img_Card[i] = childTf.GetComponent<Image>();
			Btn_Card[i] = childTf.GetComponent<Button>();

			InCardIcon[i] = childTf.GetChild(0).GetComponent<SoaItemIcon>();
			InCardIcon[i].ShowIcon(false);
		}

		// GameObject.Find only finds active objects, so these paths must exist and be active when
		// Awake runs.
		BtnNextStage = GameObject.Find("ClearCanvas/BattleResultBackGround/BtnBackGroundNomal/BtnNextStage").GetComponent<Button>();
		BtnBossSelect = GameObject.Find("ClearCanvas/BattleResultBackGround/BtnBackGroundRade/BtnBossSelect").GetComponent<Button>();
		BtnGotoStageSelect = GameObject.Find("ClearCanvas/BattleResultBackGround/BtnBackGroundNomal/BtnGotoStageSelect").GetComponent<Button>();
		Stamp = GameObject.Find("ImgStamp").GetComponent<Image>();

		// The gauge calls back when its smooth fill ends and each time it overruns a full bar;
		// both handlers are defined below.
		ExpGaugeBar.OnEndSmoothChage = OnEndExpGaugeBarChage;
		ExpGaugeBar.OnOverRun = OnOverRunExpGaugeBar;
		
		for(int i = 0; i < ObtainIcon.Length; i++) {
			ObtainIcon[i].ShowIcon(false);
		}

		// The loaded sprite sheet must yield at least two sprites for the two background pieces.
		BackGround.sprite = GlobalController.Instance.GetSpriteFromScreenShot ();
		Sprite[] _spObj = AssetManager.LoadAll<Sprite>("UI_Image/ui_baseGround");
		backGroundPiece [0].sprite = _spObj[0];
		backGroundPiece [1].sprite = _spObj[1];

		// Message Callback
		NetworkScript.Instance.RegisterCallMethod(Type.STAGE_START_RESULT, ReceiveClearWindow);
		// All six reply types go to one handler; it has no case for STAGE_START_RESULT, so that
		// reply only re-enables the raycaster.
		NetworkScript.Instance.RegisterCallMethod(Type.DRAWING_BOX_RESULT, ReceiveClearWindow);
		NetworkScript.Instance.RegisterCallMethod(Type.STAGE_CLEAR_RESULT, ReceiveClearWindow);
		NetworkScript.Instance.RegisterCallMethod(Type.STAGE_GIVEUP_RESULT, ReceiveClearWindow);
		NetworkScript.Instance.RegisterCallMethod(Type.PVE_DRAWBOX_RESULT, ReceiveClearWindow);
		NetworkScript.Instance.RegisterCallMethod (Type.PVB_CLEAR_RESULT, ReceiveClearWindow);

		// 클리어시간 셋팅
		SetTextClearTime ( (int) GlobalController.InGamePlayTime);

		// Stage types other than these three take no branch, leaving the buttons and CardOrder as
		// they are.
		switch (GlobalController.LoadStageType) {
		// 스토리 스테이지 클리어
		case FenneVo.StageType.General :
			imgFontPoint.sprite = SpriteFontPoint[0];
			imgFontPoint.SetNativeSize ();
			BtnCollectNomal.SetActive(true);
			BtnCollectRade.SetActive(false);

			// The window opens only after the server answers the request this coroutine sends.
			StartCoroutine (SendClearnGiveUp ());

			CardOrder = new List<int>{ 0, 1, 2 };

		break;
		// 레이드 스테이지 클리어
		case FenneVo.StageType.Rade :
			imgFontPoint.sprite = SpriteFontPoint[0];
			imgFontPoint.SetNativeSize ();
			BtnCollectNomal.SetActive(false);
			BtnCollectRade.SetActive(true);

			// Four empty slots, filled later from TempContent by PVE_DRAWBOX_RESULT for picked
			// cards and by AllCardOpen for the rest.
			DrawContent = new CommenContent[4];

			// Whether any raid content was carried over decides the success stamp and animation
			// passed to OpenWindow.
			bool IsContentList = (GlobalController.Instance.TempContent.Count > 0) ? true : false;
		 
			AchievemenInfoManager.GetInstance().AddCount(5, 2, 1);
			AchievemenInfoManager.GetInstance().AddCount(7, 10, 1);
			AchievemenInfoManager.GetInstance().AddCount(8, 11, 1);
			AchievemenInfoManager.GetInstance().AddCount(10, 2, 1);		

			CardOrder = new List<int> { 0, 1, 2, 3 };

			SetTextGold ( GlobalController.Instance.TempGold );
			OpenWindow(IsContentList);
			nSelectCard = CharacterStorage.Current.nIndex;
		
		break;

		case FenneVo.StageType.PVB:
			imgFontPoint.sprite = SpriteFontPoint[1];
			imgFontPoint.SetNativeSize ();
			// In PVB, TextLevel shows the boss score instead of a level, and the hidden gauge
			// makes GaugeSetting do nothing.
			TextLevel.alignment = TextAnchor.MiddleRight;
			BtnCollectNomal.SetActive(false);
			BtnCollectRade.SetActive(true);
			ExpGaugeBar.gameObject.SetActive(false);

			AchievemenInfoManager.GetInstance ().AddCount (10, 1, 1);

			StartCoroutine (SendClearnGiveUp ());
			break;
		}

		// Fifty is the cost shown for the extra draw, matching the 50 gems deducted in the
		// DRAWING_BOX_RESULT reply; for example, a CharacCache of 49 leaves the button disabled.
		OnMoreMoneyText.text = 50.ToString();

		if(CharacterStorage.CharacCache < 50) {
			BtnOnMore.interactable = false;
		}
		else {
			BtnOnMore.interactable = true;
		}

		// Any bought buff is cleared once the result screen opens.
		GlobalController.BuyBuff = E_BuyBuff.NONE;
	}

	/// <summary>
	/// Polls once per frame until the connector reports a connection, then sends exactly one
	/// request, or opens the PVB failure window directly.
	/// </summary>
	IEnumerator SendClearnGiveUp() {
		while (!NetworkScript.Instance.gameConnector.IsConnect ()) {
			yield return new WaitForEndOfFrame ();
		}

		// 성공이면
		if (GlobalController.BSuccessFlag) {
			if (GlobalController.LoadStageType == StageType.PVB) {

				// The time sent is 180 minus the play time, truncated toward zero; for example,
				// 95.7 seconds played sends 84.
				int nPvBTime = (int)(180.0f - GlobalController.InGamePlayTime);
				NetworkScript.Instance.SendPVBClear (nPvBTime);
			} else {
				// 일반 스테이지 클리어
				NetworkScript.Instance.SendStageClear (false, -1, -1);
			}
		}
		// 실패면 
		else {
            // A failed PVB run sends nothing and opens the failure window locally; other failed
            // stages report their clear ratio.
            if(GlobalController.LoadStageType == StageType.PVB) {
                OpenWindow (false);
            }
            else {
                NetworkScript.Instance.SendStageGiveup (GlobalController.ClearRatio);
            }
		}
	}

	/// <summary>
	/// Only toggles the icon inside the card, leaving the card's button and color untouched.
	/// </summary>
	void CardOpen(int nIndex){
		InCardIcon[nIndex].ShowIcon(true);
	}
	void CardClose(int nIndex) {
		InCardIcon[nIndex].ShowIcon(false);
	}

	/// <summary>
	/// Moves the effect under the icon and centers it there, so it plays on top of that reward.
	/// </summary>
	void ObtainItemOpen(int nIndex) {
		ObtainIcon[nIndex].ShowIcon(true);
		ObtainAni[nIndex].gameObject.SetActive(true);
		ObtainAni[nIndex].SetParent(ObtainIcon[nIndex].transform);
		ObtainAni[nIndex].localPosition = new Vector2(0,0);
	}
	void ObtainItemClose(int nIndex) {
		ObtainIcon[nIndex].ShowIcon(false);
	}

	/// <summary>
	/// Enables the animator, sets the stamp and the ActNumber value the animator reads, and sets
	/// which navigation buttons can be pressed. BtnGotoStageSelect is disabled first and re-enabled
	/// only in the General case.
	/// </summary>
	public void OpenWindow(bool Success) {
		animator.enabled = true;
		SetStampImg(Success);
		BtnGotoStageSelect.interactable = false;

		switch(GlobalController.LoadStageType) {
			// 스토리 스테이지
			case StageType.General:
				Txt_MapName.text = ChapterData.GetStageName (GlobalController.LoadStage);
				if (Success) {
					animator.SetInteger ("ActNumber", 1);

					int stageCnt = ChapterData.GetStageCount (GlobalController.SelectChapterIndex);

					// The next-stage button is disabled on the chapter's last stage; for example,
					// with 10 stages and stage number 10 selected, there is no next stage.
					if(stageCnt == GlobalController.SelectChapterInStageNumber) {
						BtnNextStage.interactable = false;
					}
				} else {
					animator.SetInteger ("ActNumber", 5);
					BtnNextStage.interactable = false;
				}

				BtnGotoStageSelect.interactable = true;
			break;
			// 레이드 스테이지
			case StageType.Rade:
				// Raid stages are looked up with LoadStage negated.
				Txt_MapName.text = ChapterData.GetRadeBossName (-GlobalController.LoadStage);
				animator.SetBool ("Multi", true);

				if (Success) {
					animator.SetInteger ("ActNumber", 1);
				} else {
					animator.SetInteger ("ActNumber", 5);
				}
			break;
			// 보스전투
			case StageType.PVB:
				// Boss stages are numbered from 10001; for example, LoadStage 10003 gives index 2,
				// and the same offset indexes BossCombatList in the PVB reply.
				Txt_MapName.text = BossCombatData.GetStageName( GlobalController.LoadStage - 10001 );
				animator.SetInteger("ActNumber", 5);

				// Boss selection stays disabled until tutorial 29 is complete.
				if(CharacterStorage.IsTutorialComplete(29) == false) {
					BtnBossSelect.interactable = false;
				}

			break;
		}
	}

	/// <summary>
	/// Shows 5 down to 0, six values one second apart, then sets ActNumber to 2.
	/// </summary>
	IEnumerator Count_5_Second() {		
		int nSecond = 5;

		while(nSecond >= 0) {
			Txt_Second.text = nSecond.ToString();
			yield return new WaitForSeconds(1.0f);
			nSecond--;
		}

		animator.SetInteger("ActNumber", 2);
	}

	/// <summary>
	/// Reveals every card and disables all card buttons. Every slot except nSelectCard is dimmed
	/// and given the unselected sprite. Empty DrawContent slots are then filled in order from the
	/// front of TempContent, so TempContent must hold at least as many entries as there are empty
	/// slots.
	/// </summary>
	void AllCardOpen() {
		for(int i = 0; i < InCardIcon.Length; i ++) {
			InCardIcon[i].ShowIcon(true);
			Btn_Card[i].interactable = false;
			if(nSelectCard != i) {
				Img_Card[i].color = new Color(0.58f , 0.58f ,0.58f ,1.0f);
				Btn_Card[i].SetSpriteState ( SpriteOpenCard[0] , SpriteOpenCard[0] , SpriteOpenCard[0] );
			} else {
				Img_Card[i].color = new Color(1.0f , 1.0f ,1.0f ,1.0f);
				Btn_Card[i].SetSpriteState ( SpriteOpenCard[1] , SpriteOpenCard[1] , SpriteOpenCard[1] );
			}
		}
		for(int i = 0; i <  DrawContent.Length ; i++) {
			if(DrawContent[i] == null) {
				DrawContent[i] = GlobalController.Instance.TempContent[0];
				GlobalController.Instance.TempContent.RemoveAt(0);
			}
		}
		DrawIcon ();
	}

	/// <summary>
	/// Dims every unpicked card and branches on the animator state. For General, ActNumber 1 sends
	/// the first draw (false) and any other value sends the extra draw (true), whose reply deducts
	/// 50 gems. For Rade, the slot index goes to the server. For PVB, nothing is sent.
	/// </summary>
	public void OnCardSelectUp(int nBtn) {
		nSelectCard = nBtn;

		for(int i = 0; i < Img_Card.Length ; i++) {
			if(nSelectCard != i) {
				Img_Card[i].color = new Color(0.58f , 0.58f ,0.58f ,1.0f);
			} 
		}

		int nActnum = animator.GetInteger ("ActNumber");

		switch(GlobalController.LoadStageType) {
			case StageType.General:

				if(nActnum == 1) {
					NetworkScript.Instance.SendDrawingBox(false);
					Raycaster.enabled = false;
				} else {
					NetworkScript.Instance.SendDrawingBox(true);
					Raycaster.enabled = false;
				}

				break;

			case StageType.Rade:

				NetworkScript.Instance.SendPveDrawBox(nSelectCard);
				Raycaster.enabled = false;

				break;

			case StageType.PVB:
				break;
		}
	}


	/// <summary>
	/// Randomizes which DrawContent entry sits behind each card before the icons are filled.
	/// </summary>
	public void SetDrawItem() {
		Shuffle();
		DrawIcon();
	}

	/// <summary>
	/// Runs Count + 1 rounds; each round takes the value at one random position, removes it by
	/// value and reinserts it at another random position. Removal by value works because the
	/// entries are distinct. For example, {0,1,2} with RandCard2 = 2 and RandCard = 0 becomes {0,1}
	/// and then {2,0,1}.
	/// </summary>
	void Shuffle() {
		int lim = CardOrder.Count  ;
		
		for ( int i = 0 ; i <= lim; i++)
		{
			int RandCard = Random.Range(0,lim);
			int RandCard2 = Random.Range(0,lim);
			int szCard = CardOrder[RandCard2] ;
			CardOrder.Remove(szCard);
			CardOrder.Insert(RandCard, szCard);
		}
	}

	/// <summary>
	/// Slot i gets DrawContent[CardOrder[i]], so InCardIcon needs at least as many entries as
	/// CardOrder, and DrawContent needs an entry for every value in it.
	/// </summary>
	void DrawIcon() {
		for(int i = 0 ; i < CardOrder.Count; i++) {
			int nCardOrder = CardOrder[i];
			InCardIcon[i].SetContent(DrawContent[nCardOrder] ,this, false);
		}
	}

	void SetStampImg(bool bSuccess) {
		if(bSuccess) {
			Stamp.sprite = SuccessnFaile[0];
		} else {
			Stamp.sprite = SuccessnFaile[1];
		}
	}

	/// <summary>
	/// Codes come from the buttons: 0 clears the pick and highlight, and 1 sets ActNumber 5. Code
	/// 10 replays the stage for General and returns to the lobby otherwise. Code 11 opens the next
	/// stage, and codes 12 and 13 return to the lobby.
	/// </summary>
	public void OnButtonUp(int nBtn) {
		
		switch(nBtn) {

			case 0:
				animator.SetInteger("ActNumber", 2);
				animator.SetInteger("SelectCardNumber", -1);
				SelectAni.gameObject.SetActive(false);
				for(int i = 0; i< Img_Card.Length; i++) {
					Img_Card[i].color = new Color(1,1,1,1);
				}
			break;

			case 1:
				animator.SetInteger("ActNumber",5);
			break;

			case 10:
				if( GlobalController.LoadStageType == StageType.General) {
					Pop_StageMap spop = GlobalController.Instance.CreateStageMapPopup();
					spop.SetIconMgr( this );
					spop.Replace(GlobalController.LoadStage);
				} else if( GlobalController.LoadStageType == StageType.Rade || GlobalController.LoadStageType == StageType.PVB) {
					// The raycaster is disabled before the scene load so no further taps are
					// handled while it loads.
					Raycaster.enabled = false;
					GlobalController.LobbyToPrevUI = true;
					AssetManager.LoadLevel("LobbyLoading");
				}
			break;

			// 현재 챕터 현재 스토리 스테이지에서 다음 스테이지로 이동
			case 11:
				int stageCnt = ChapterData.GetStageCount (GlobalController.SelectChapterIndex);
				// The same last-stage guard used in OpenWindow, checked again because the button
				// can still be pressed.
				if(stageCnt > GlobalController.SelectChapterInStageNumber) {
					Pop_StageMap spop = GlobalController.Instance.CreateStageMapPopup();
					spop.SetIconMgr( this );
					spop.Replace(GlobalController.LoadStage+1);
				}
			break;

			// 스테이지 선택으로 이동
			case 12:
				GlobalController.LobbyToPrevUI = true;
				AssetManager.LoadLevel("LobbyLoading");
			break;

			// 보스 선택으로 이동
			case 13:
				GlobalController.LobbyToPrevUI = true;
				AssetManager.LoadLevel("LobbyLoading");
			break;
		}
	}

	/// <summary>
	/// Only records the values; the gauge does not move until GaugeSetting runs.
	/// </summary>
	public void SetExpGaugeBar(float GaugePercent , int GaugeOverRun) {
		this.GaugePercent = GaugePercent;
		this.GaugeOverRun = GaugeOverRun;
	}
	/// <summary>
	/// Animates from the current fill to GaugePercent, passing the number of full-bar overruns, and
	/// skips hidden gauges such as the PVB one.
	/// </summary>
	void GaugeSetting() {
		if(ExpGaugeBar.gameObject.activeSelf) {
			ExpGaugeBar.SetGauge(GaugePercent , true , GaugeOverRun);
		}
	}

	/// <summary>
	/// The level is read after the experience was added, so the text jumps to the new level only
	/// when the fill animation ends.
	/// </summary>
	void OnEndExpGaugeBarChage() {
		SetTextLevel(CharacterStorage.Current.level);
	}
	void OnOverRunExpGaugeBar() {
		LevelUpGagueAni.gameObject.SetActive(true);
		LevelUpAni.gameObject.SetActive(true);
	}

	/// <summary>
	/// For example, 125 seconds shows "2" and "5"; the seconds are not zero-padded.
	/// </summary>
	public void SetTextClearTime(int ClearTime) {
		TextClearTime[0].text = (ClearTime / 60).ToString();
		TextClearTime[1].text = (ClearTime % 60).ToString();
	}

	public void SetTextLevel(int nLevel) {
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("Lv.{0}",nLevel);
		TextLevel.text = sb.ToString();
	}
    

	public void SetTextPVBPoint(int point) {
		TextLevel.text = point.ToString();
	}
	public void SetTextGold(long Gold) {
		TextGold.text = Gold.ToString();
	}

	public void ReceiveClearWindow(OneMessage message) {
		// 스테이지 연타를 통한 오브젝트 중첩 생성 방지
		Raycaster.enabled = true;

		// 스테이지 클리어 수신
		Type packtype = message.type;

		switch(packtype) {
			#region STAGE_CLEAR_RESULT
			case Type.STAGE_CLEAR_RESULT:
				if(message.result.Equals(ResultCode.RESULT_SUCCESS)) {
					var stageClearResult = message.stageClearResult;
					
					// The chapter progress is saved before the rewards are applied.
					CharacterStorage.Current.SetChapterInStageLevel(GlobalController.SelectChapterIndex, GlobalController.NowChapterInLevel);
					
					AchievemenInfoManager.GetInstance().AddCount(5, 0, 1);
					AchievemenInfoManager.GetInstance().AddCount(7, 8, 1);

					switch(GlobalController.LODValue) {
						case 1:
							AchievemenInfoManager.GetInstance().AddCount(9, 4, 1);
						break;

						case 2:
							AchievemenInfoManager.GetInstance().AddCount(9, 5, 1);
						break;

						case 4:
							AchievemenInfoManager.GetInstance().AddCount(9, 6, 1);
						break;
					}

					// Rade and General share the experience path: the old level and percent are
					// captured before AddEXP so the gauge starts from the old fill. The levels
					// gained become the overrun count; for example, level 7 rising to 9 gives two
					// overruns and two skill points.
					switch (GlobalController.LoadStageType) {
					case FenneVo.StageType.Rade :
					case FenneVo.StageType.General : 
						int nPrevLv = CharacterStorage.Current.level;
						float fPrevPercent = CharacterStorage.Current.GetExpPercent();

						SetTextLevel(nPrevLv);
						ExpGaugeBar.SetGauge(fPrevPercent , false);

						CharacterStorage.Current.AddEXP(stageClearResult.exp);

						fPrevPercent = CharacterStorage.Current.GetExpPercent();
						int nSuccessWave = CharacterStorage.Current.level - nPrevLv;
					
						SetExpGaugeBar(fPrevPercent , nSuccessWave);
					
						if(nSuccessWave > 0) {
							CharacterData.CalculateState(CharacterStorage.Current.CharacData.nUID , CharacterStorage.Current.level, out CharacterStorage.Current.CharacData);
							CharacterStorage.Current.AddSkillPoint(nSuccessWave);
						
							AchievemenInfoManager.GetInstance().Check_LevelUp(CharacterStorage.Current.level);

                            // On level-up, missing play points are refilled up to 100; for
                            // example, max 150 and current 20 adds 100, while max 60 and current
                            // 40 adds 20.
                            if (CharacterStorage.Current.MaxPlayPoint > CharacterStorage.Current.playPoint) {
                                int nPoint = CharacterStorage.Current.MaxPlayPoint - CharacterStorage.Current.playPoint;
                                if (nPoint >= 100) {
                                    nPoint = 100;
                                }
                                CharacterStorage.Current.AddPlayPoint(nPoint);
                            }
						}

						break;
					}

					CharacterStorage.AddGold(stageClearResult.gold);
					// The label shows the gold gained by this clear, not the stored total.
					SetTextGold(stageClearResult.gold);

					int nIndex = 0;
					// Each base reward is stored and shown in the obtain slot at the same
					// position.
					foreach(CommenContent content in stageClearResult.baseContent) {
						CharacterStorage.Current.AddContent ( content );
						ObtainIcon [nIndex].SetContent(content ,this) ;
						nIndex ++;
					}

					
					if(GlobalController.LoadStageType == StageType.General) {
						// The stage's play count goes up only when FreePlayPoint returns false.
						if( !CharacterStorage.FreePlayPoint() ) {
							StageSelectResult sdata = CharacterStorage.Current.GetStageLimit(GlobalController.LoadStage);
							sdata.playNumber++;
						}
						AchievemenInfoManager.GetInstance().Check_StageClear( CharacterStorage.Current.GetClearStageData() );
					}else if(GlobalController.LoadStageType == StageType.Rade) {
						AchievemenInfoManager.GetInstance().Check_RaidClear( GlobalController.SelectChapterIndex, GlobalController.LevelOfDifficulty);
					}

					// Replaces the draw set with the server's list; it needs an entry for every
					// value in CardOrder before SetDrawItem shuffles and shows it.
					DrawContent = stageClearResult.drawContent.ToArray();

					SetDrawItem();
					OpenWindow(true);

					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(3, 0);
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(7, 3);
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(8, 5);
					
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(3, 2);
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(7, 5);
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(8, 7);
					
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(3, 3);
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(7, 6);
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(8, 8);
					
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(3, 1);
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(7, 4);
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(8, 6);
					
				}
				break;
			#endregion
			#region DRAWING_BOX_RESULT
			case Type.DRAWING_BOX_RESULT:
                if(message.result.Equals(ResultCode.RESULT_SUCCESS)) {
					int nActNum = animator.GetInteger ("ActNumber");

					// First draw: DrawContent[0] is the won item. Index 0 is taken out, the rest
					// is shuffled, and 0 is put back at the picked slot, so the picked card shows
					// the won item; for example, picking slot 2 gives {x, y, 0}.
					if(nActNum == 1) {
						// 보상뽑기 선택 수신
						CharacterStorage.Current.AddContent( DrawContent[0] );
						CardOrder.Remove(0);
						Shuffle();
						CardOrder.Insert(nSelectCard,0);
						DrawIcon();

						StartCoroutine ("CreateOpenEffect");

					} else {
						// 추가 보상수령 선택 수신
						CharacterStorage.Current.AddContent( DrawContent[1] );
						CardOrder.Remove(0);
						CardOrder.Insert(2,0);
						CardOrder.Remove(1);
						CardOrder.Insert(nSelectCard,1);
						DrawIcon();

						CharacterStorage.AddGem(-50);

						StartCoroutine("CreateOpenEffect");
					}
					// Tells the animator which card to reveal.
					animator.SetInteger("SelectCardNumber", nSelectCard);
				}
                break;
			#endregion
			#region STAGE_GIVEUP_RESULT
			// Follows the same experience and gold path as a clear, but offers no cards and opens
			// the failure view.
			case Type.STAGE_GIVEUP_RESULT:
				if(message.result.Equals(ResultCode.RESULT_SUCCESS)) {

					var stageGiveupResult = message.stageGiveupResult;

					// 레벨업 체크
					switch (GlobalController.LoadStageType) {
					case FenneVo.StageType.Rade :
					case FenneVo.StageType.General :

						int nPrevLv = CharacterStorage.Current.level;
						float fPrevPercent = CharacterStorage.Current.GetExpPercent();

						SetTextLevel(nPrevLv);
						ExpGaugeBar.SetGauge(fPrevPercent , false);

						CharacterStorage.Current.AddEXP(stageGiveupResult.exp);

						fPrevPercent = CharacterStorage.Current.GetExpPercent();
						int nSuccessWave = CharacterStorage.Current.level - nPrevLv;
					
						SetExpGaugeBar(fPrevPercent , nSuccessWave);
					
						if(nSuccessWave > 0) {
							CharacterData.CalculateState(CharacterStorage.Current.CharacData.nUID , CharacterStorage.Current.level, out CharacterStorage.Current.CharacData);
							CharacterStorage.Current.AddSkillPoint(nSuccessWave);
						
							AchievemenInfoManager.GetInstance().Check_LevelUp(CharacterStorage.Current.level);

                            if (CharacterStorage.Current.MaxPlayPoint > CharacterStorage.Current.playPoint) {
                                int nPoint = CharacterStorage.Current.MaxPlayPoint - CharacterStorage.Current.playPoint;
                                if (nPoint >= 100) {
                                    nPoint = 100;
                                }
                                CharacterStorage.Current.AddPlayPoint(nPoint);
                            }
						}

						break;
					}

					CharacterStorage.AddGold(stageGiveupResult.gold);
					SetTextGold(stageGiveupResult.gold);
					
					switch(GlobalController.LODValue) {
						case 1:
							AchievemenInfoManager.GetInstance().AddCount(9, 4, 1);
						break;
						
						case 2:
							AchievemenInfoManager.GetInstance().AddCount(9, 5, 1);
						break;
						
						case 4:
							AchievemenInfoManager.GetInstance().AddCount(9, 6, 1);
						break;
					}

					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(3, 0);
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(7, 3);
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(8, 5);
					
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(3, 2);
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(7, 5);
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(8, 7);
					
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(3, 3);
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(7, 6);
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(8, 8);
					
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(3, 1);
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(7, 4);
					AchievemenInfoManager.GetInstance().Check_AchievementAttainment(8, 6);

					OpenWindow(false);

				}
			break;
			#endregion
			#region PVE_DRAWBOX_RESULT
			case Type.PVE_DRAWBOX_RESULT:
				if(message.result.Equals(ResultCode.RESULT_SUCCESS)) {
					var pveDrawboxResult = message.pveDrawboxResult;

					// The index is both a key in OtherCharacter and a position in TempContent;
					// select is the card slot that was tapped.
					int nIndex = pveDrawboxResult.index;
					int nSelect = pveDrawboxResult.select;

					Btn_Card[nSelect].interactable = false;

					CharacterInfo mCharacter;
					// NUID
					if(CharacterStorage.OtherCharacter.TryGetValue( nIndex , out mCharacter )) {
						Img_Card[nSelect].color = new Color(0.58f , 0.58f ,0.58f ,1.0f);
					} else {
						mCharacter = CharacterStorage.Current;
						for(int i =0; i < Btn_Card.Length; i++) {
							Btn_Card[i].interactable = false;
						}
					}

					InCardIcon[nSelect].SetIconType (SoaItemIcon.E_Icon_Type.GENERAL);
					// Character icons are looked up with nUID minus one.
					InCardIcon[nSelect].SetItemIcon(GetZeroIcon(),CharacterStorage.Icon[mCharacter.CharacData.nUID - 1],0, FenneVo.E_Rating.D, null);
					InCardIcon [nSelect].SetString (mCharacter.name);

					// 이미 당첨된 카드 보여줌
					CardOpen(nSelect);

					// 선택되지 않은 카드에 남아있는 컨텐츠를 위한 코드
					DrawContent[nSelect] = GlobalController.Instance.TempContent[nIndex];
					GlobalController.Instance.TempContent.RemoveAt(nIndex);
				}
			break;
			#endregion
			#region PVB_CLEAR_RESULT
			case Type.PVB_CLEAR_RESULT:
				if(!message.result.Equals(ResultCode.RESULT_SUCCESS)) {
					break;
				}
				CharacterStorage.Current.AddPVBPoint (message.pvbClearResult.score);
				CharacterStorage.Current.pvbMyRanking = message.pvbClearResult.rank;
				CharacterStorage.AddGold(message.pvbClearResult.gold);

				SetTextPVBPoint(message.pvbClearResult.score);
				SetTextGold(message.pvbClearResult.gold);

				// Each reward id is converted to an icon id and shown in the obtain slot at the
				// same position, with rating D.
				for(int i = 0 ; i < message.pvbClearResult.rewardId.Count; i++) {
					int RewardItemID = message.pvbClearResult.rewardId [i];
					RewardItemID = RewardPostData.GetIconID (RewardItemID);

					ObtainIcon [i].SetIconType (SoaItemIcon.E_Icon_Type.EQUIPMENT);
					ObtainIcon [i].SetItemIcon (
						GetRatingImg (E_Rating.D, RatingImgType.Background) ,
						GetItemImg (RewardItemID),
						-1,
						E_Rating.D,
						null);
				}

				int nBossStageIndex = GlobalController.LoadStage - 10001;

				// Sets the LODValue bit in the entry for this boss, so the entry records the
				// difficulty values cleared.
				CharacterStorage.Current.BossCombatList [nBossStageIndex] |= GlobalController.LODValue;

				// When the updated entry is the last one, a 0 entry is appended; for example,
				// Count 3 with index 2 becomes Count 4. The index must already be below Count.
				if (CharacterStorage.Current.BossCombatList.Count == nBossStageIndex + 1) {
						CharacterStorage.Current.BossCombatList.Add (0);
				}

				switch(GlobalController.LevelOfDifficulty) {
					case E_LevelOfDifficulty.NORMAL:
						AchievemenInfoManager.GetInstance().AddCount(9, 1, 1);
					break;
					
					case E_LevelOfDifficulty.HARD:
						AchievemenInfoManager.GetInstance().AddCount(9, 2, 1);
					break;
					
					case E_LevelOfDifficulty.HELL:
						AchievemenInfoManager.GetInstance().AddCount(9, 3, 1);
					break;
				}

				OpenWindow(true);
			break;
			#endregion
		}
	}

	/// <summary>
	/// After 0.1 seconds, attaches the selection effect to the picked card, centers it and sets its
	/// scale to 200.
	/// </summary>
	IEnumerator CreateOpenEffect() {
		yield return new WaitForSeconds(0.1f);
		SelectAni.gameObject.SetActive(true);
		SelectAni.SetParent(CardCollection.GetChild(nSelectCard));
		SelectAni.localPosition = new Vector2(0,0);
		SelectAni.localScale = new Vector3(200,200,200);
	}

	void ClearAndFail() {
		ClearFailAni.SetActive ( true ) ;
	}

	/// <summary>
	/// Waits 0.3 seconds, then checks once per frame until the play-point popup is closed, and only
	/// then loads the lobby.
	/// </summary>
	IEnumerator ShopMoveFunction() {
		yield return new WaitForSeconds(0.3f);
		while(true) {
			if(!GlobalController.IsOpenPopup(SystemPopUp.E_Type.PlayPointBuyCoutLack))
				break;

			yield return null;
		}
		AssetManager.LoadLevel("LobbyLoading");
	}

	/// <summary>
	/// Dispose runs before CardOrder is nulled below, so its list is cleared first. Callbacks are
	/// unregistered only while a NetworkScript instance still exists.
	/// </summary>
	public override void OnDestroy() {
		base.OnDestroy();

		Dispose();

		if(NetworkScript.IsInstance) {
			NetworkScript.Instance.RegisterCallMethod(Type.STAGE_START_RESULT, null);
			NetworkScript.Instance.RegisterCallMethod(Type.DRAWING_BOX_RESULT, null);
			NetworkScript.Instance.RegisterCallMethod(Type.STAGE_CLEAR_RESULT, null);
			NetworkScript.Instance.RegisterCallMethod(Type.STAGE_GIVEUP_RESULT, null);
			NetworkScript.Instance.RegisterCallMethod(Type.PVE_DRAWBOX_RESULT, null);
			NetworkScript.Instance.RegisterCallMethod (Type.PVB_CLEAR_RESULT, null);

		}

		// The search includes inactive children, so hidden images also drop their sprites.
		Image[] _spImages = GetComponentsInChildren<Image>(true);
		for(int i = 0 ; i < _spImages.Length ; i ++) {
			_spImages[i].sprite = null;
		}
		_spImages = null;
		BackGround.sprite = null;
		BackGround = null;
		for(int i = 0 ; i < backGroundPiece.Length ; i ++) {
			backGroundPiece[i].sprite = null;
		}
		backGroundPiece = null;

		imgFontPoint = null;

		CardCollection = null;
		Img_Card = null;
		Btn_Card = null;
		InCardIcon = null;
		BtnOnMore = null;
		OnMoreMoneyText = null;
		
		BtnCollectNomal = null;
		BtnCollectRade = null;
		
		ExpGaugeBar = null;
		for(int i = 0 ; i < TextClearTime.Length ; i ++) {
			TextClearTime[i].font = null;
		}
		TextClearTime = null;
		TextLevel = null;
		TextGold = null;
		ObtainIcon = null;
		ClearFailAni = null;
		ObtainAni = null;
		SelectAni = null;
		LevelUpAni = null;
		LevelUpGagueAni = null;
		SuccessnFaile = null;
		SpriteOpenCard = null;
		SpriteFontPoint = null;
		Txt_Second = null;
		Txt_MapName = null;

		animator = null;
		Stamp = null;
		BtnNextStage = null;
		BtnBossSelect = null;
		BtnGotoStageSelect = null;
		
		DrawContent = null;
		
		CardOrder = null;

		Raycaster = null;
	}

	/// <summary>
	/// The null check lets this run after OnDestroy has already set CardOrder to null.
	/// </summary>
	public override void Dispose ()
	{
		base.Dispose ();
		
		if(CardOrder != null)
			CardOrder.Clear();
	}
}
