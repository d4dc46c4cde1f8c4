/*
 * Runs the raid lobby window. The player picks a difficulty tab and an unlocked boss from a scroll
 * list. The start button then either sells more raid play points or sends a PVE join request.
 * SetActive(true) counts the unlocked bosses for each difficulty into nOpenStage, and every later
 * selection check and image lookup reads nOpenStage[nLevel]. Joining is asynchronous:
 * ReceivePve_Join_Result stores the slot index and difficulty, then ReceivePve_UserInfo_Result
 * builds the other party members, enters the game and spends one raid point.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Text;
using com.zalronix.p2;
using FenneVo;

public class UI_RadeLobby : UI_Root
{
	public SoaScrollView			ScrollView;
	public Radio_Group				RadioBtn;
	public GameObject				SelectObj;
	public Transform				TransBossImage;
	private Image					BossImage;
	public Transform				TransStageList;
	public Text						RadePlayPoint;
	/// <summary>
	/// Holds the six stage button images, cached in Awake from the first six children of
	/// TransStageList; ReplaceTrigger refills their sprites on each scroll.
	/// </summary>
	private Image[]					StageBtnImage = new Image[6];	
	/// <summary>
	/// Caches sprite sheets by bucket, where a bucket is the button index divided by 16; it is
	/// emptied when the window closes.
	/// </summary>
	private Dictionary<int, Sprite[]> StageBtnImageIcon = new Dictionary<int, Sprite[]>();

	/// <summary>
	/// Lets SetActive ignore a repeated call with the same state, so the setup or teardown runs
	/// once per change.
	/// </summary>
	private bool					bActive;

	/// <summary>
	/// Holds the selected boss. Zero means no boss is selected, and a selected boss is sent to the
	/// server as nStage-1.
	/// </summary>
	private int						nStage;

	/// <summary>
	/// Holds one unlocked-boss count per difficulty, indexed by nLevel 0 to 2.
	/// </summary>
	private int[]					nOpenStage = new int[3];

	private int						nLevel;
	/// <summary>
	/// Sets the number of scroll items, and also the visible range that ReplaceTrigger uses to
	/// decide whether the selection marker can be shown.
	/// </summary>
	private int						nBossMaxCount = 5;
	/// <summary>
	/// Sets the cap that raid play points refill to, and the denominator shown in the point label.
	/// </summary>
	private int						nMaxRadePlayPoint = 3;

	public Image[]					backgroundPiece = new Image[2];
	public Button[]					buttonRade = new Button[2];

	protected override void Awake()
	{
		// The callbacks are wired before base.Awake so the radio group and scroll view can call
		// back as soon as they are used.
		RadioBtn.SelectCall = TabButtonUp;
		ScrollView.Replace = ReplaceTrigger;

		BossImage = TransBossImage.GetComponent<Image>();
		
		for(int nLoop = 0; nLoop < 6; ++nLoop)
		{
			// GetChild throws if TransStageList has fewer than six children.
			StageBtnImage[nLoop] = TransStageList.GetChild(nLoop).GetComponent<Image>();
		}

		// These handlers stay registered until OnDestroy replaces them with null.
		NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_JOIN_RESULT, new NetworkScript.OnReadMessage(ReceivePve_Join_Result));
		NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_USER_INFO, new NetworkScript.OnReadMessage(ReceivePve_UserInfo_Result));

		base.Awake();
		
    	SetActiveObj(true);

        // Reparenting to the popup window resets localScale, so it is set back to one right after.
        MyTransform.SetParent(cPopupMgr.Window);
        MyTransform.localScale = Vector3.one;
	}
	
	public override void SetActive(bool bActive)
	{
		if(this.bActive == bActive)
			return;
		
		this.bActive = bActive;
		
		if(bActive)
		{
			// The counts are rebuilt from zero each time the window opens, so progress made while
			// it was closed is picked up.
			nOpenStage[0] = 0;
			nOpenStage[1] = 0;
			nOpenStage[2] = 0;
			
			/// 해당 월드의 해당 레벨의 난이도에 대해 스테이지 수를 구한다.
			for(int nArea = 0; nArea < ChapterData.GetAreaCount(); ++nArea)
			{
				for(int nChapter = 0; nChapter < ChapterData.GetChapterCount(nArea); ++nChapter)
				{
					// Integer division turns stage progress into the number of full passes through
					// the chapter. For example, level 25 in a 10-stage chapter gives 2, which
					// unlocks a boss for difficulties 0 and 1. Difficulty 2 needs 3 or more.
					if(CharacterStorage.Current.GetChapterInStageLevel(nChapter) / ChapterData.GetStageCount(nChapter) >= 1)
						nOpenStage[0]++;

					if(CharacterStorage.Current.GetChapterInStageLevel(nChapter) / ChapterData.GetStageCount(nChapter) >= 2)
						nOpenStage[1]++;

					if(CharacterStorage.Current.GetChapterInStageLevel(nChapter) / ChapterData.GetStageCount(nChapter) > 2)
						nOpenStage[2]++;
				}
			}
			
			Camera.main.transform.position = basePosition + new Vector3(0, 0, -10);
			
			nStage = 0;
			nLevel = 0;
			
			///선택창 초기화
			BossImage.sprite = GetBossImg(nStage);

			Sprite[] sTemp = AssetManager.LoadAll<Sprite>("UI_Image/ui_levelofdifficulty");
			
			Radio_Button[] RadioBtnTemp = RadioBtn.GetRadioButton();
			
			// Each of the three tabs gets its off, on and touch sprites from the same loaded
			// sheet; on and touch share one sprite.
			RadioBtnTemp[0].Image_Off = sTemp[5];
			RadioBtnTemp[1].Image_Off = sTemp[3];
			RadioBtnTemp[2].Image_Off = sTemp[4];
			RadioBtnTemp[0].Image_On = sTemp[8];
			RadioBtnTemp[1].Image_On = sTemp[6];
			RadioBtnTemp[2].Image_On = sTemp[7];
			RadioBtnTemp[0].Image_Touch = sTemp[8];
			RadioBtnTemp[1].Image_Touch = sTemp[6];
			RadioBtnTemp[2].Image_Touch = sTemp[7];
			
			RadioBtn.SelectButton(nLevel);
			
			// Calling TabButtonUp directly resets the selection and the scroll list for difficulty
			// 0, matching the button selected just above.
			TabButtonUp(0);

			RadePlayPointRefresh();
		}
		else
		{
			// Closing returns the player and any monster cards to the origin before the window is
			// destroyed.
			CharacterMovement.Gamer.MyTransform.position = Vector2.zero;
			
			for(int nLoop = 0; nLoop < cPopupMgr.MonsterCard.Length; ++nLoop)
			{
				if(cPopupMgr.MonsterCard[nLoop] != null)
				cPopupMgr.MonsterCard[nLoop].position = Vector2.zero;
			}
			SelectObj.SetActive(false);			

			// The cached sheets and the button and boss sprites are released so the destroyed
			// window keeps no references to them.
			StageBtnImageIcon.Clear();

			/// 스크롤뷰 아이템 이미지 해제
			for(int nLoop = 0; nLoop < StageBtnImage.Length; nLoop++)
				StageBtnImage[nLoop].sprite = null;

			BossImage.sprite = null;
			
			Destroy(gameObject);
		}
	}
	
	public override void OnBackPressed()
	{
    	cPopupMgr.SetActiveWindow(E_UI_Index.RADELOBBY, false);
		
		cPopupMgr.SetActiveWindow(E_UI_Index.WORLDMAP, true);
	}
	
	public void OnBaseButtonUp(int _nBtn)
	{
		// Case 0 goes back, case 1 buys points or starts the raid, and case 2 opens the raid help.
		switch(_nBtn)
		{
		case 0:
			OnBackPressed();
			break;
		case 1:

			// With no points left, the player is offered a purchase instead of a join. Every
			// refusal path can end in the gem shop.
			if(CharacterStorage.Current.radePlayPoint==0)
			{
				GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.RadePointLack, null, (SystemPopUp popup, E_SP eSP) =>
				{
					popup.Close();

					if(eSP == E_SP.Ok)
					{
						// RadePointBuyCount works as the number of purchases left today: it blocks
						// buying at zero and is decremented after a successful buy.
						if(CharacterStorage.VipInfo.RadePointBuyCount == 0)
						{
							if(CharacterStorage.VipInfo.VIPLevel == 0)
							{
								GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.VIPLevelLack, null, (SystemPopUp requestPopup, E_SP eSP2) =>
								{
									requestPopup.Close();
									
									if(eSP2 == E_SP.Ok)
									{
										OnBackPressed();
										
										cPopupMgr.SetActiveWindow(E_UI_Index.WORLDMAP, false);
										
										UI_Shop uiShop = (UI_Shop)cPopupMgr.SetActiveWindow(E_UI_Index.SHOP, true);
										
										uiShop.SetTab(UI_Shop.Tab.Gem);
									}
									else if(eSP2 == E_SP.Cancel)
									{
										
									}
								});
							}
							else
							{
								GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.RadeCountLack, null, (SystemPopUp requestPopup, E_SP eSP2) =>
								{
									requestPopup.Close();

									if(eSP2 == E_SP.Ok)
									{
										OnBackPressed();

										cPopupMgr.SetActiveWindow(E_UI_Index.WORLDMAP, false);

										UI_Shop uiShop = (UI_Shop)cPopupMgr.SetActiveWindow(E_UI_Index.SHOP, true);

										uiShop.SetTab(UI_Shop.Tab.Gem);
									}
									else if(eSP2 == E_SP.Cancel)
									{

									}
								});
							}
						}
						else
						{
							int nMax;

							VipData.GetPlayPointRaidPointBuyNumber(CharacterStorage.VipInfo.VIPLevel, out nMax);

							// nMax minus the remaining count is the number of purchases already
							// made, and that number sets the gem price. For example, with nMax 5
							// and 3 left, the price for purchase number 2 is looked up.
							int consum = VipData.GetRadeCountResetGem(nMax-CharacterStorage.VipInfo.RadePointBuyCount);

							if(CharacterStorage.CharacCache < consum)
							{
								GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.GemLack, null, (SystemPopUp requestPopup, E_SP eSP2) =>
								{
									requestPopup.Close();
									
									if(eSP2 == E_SP.Ok)
									{
										OnBackPressed();
										
										cPopupMgr.SetActiveWindow(E_UI_Index.WORLDMAP, false);
										
										UI_Shop uiShop = (UI_Shop)cPopupMgr.SetActiveWindow(E_UI_Index.SHOP, true);
										
										uiShop.SetTab(UI_Shop.Tab.Gem);
									}
									else if(eSP2 == E_SP.Cancel)
									{
										
									}
								});
							}
							else
							{
								Pop_QuestionCash popQuestionCash = (Pop_QuestionCash)cPopupMgr.ShowPopup(E_UI_Index.QUESTIONCASH, true);

								popQuestionCash.CashQuestionFunc = (Respond result) =>
								{
									if(result == Respond.Ok)
									{
											NetworkScript.Instance.SendRadePointBuy();
											// The result handler is registered as a one-shot: it
											// sets itself back to null after running, whether or
											// not the purchase succeeded.
											NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.RAID_POINT_BUY_RESULT,(OneMessage message)=>
											                                          {
												
												if(message.result == OneMessage.ResultCode.RESULT_SUCCESS)
												{
													// A successful purchase adds 3 points, uses up one
													// purchase, refreshes the label and deducts the gems
													// on the client side.
													CharacterStorage.Current.AddRadePoint(3);
													
													CharacterStorage.VipInfo.RadePointBuyCount--;
													
													RadePlayPoint.text = CharacterStorage.Current.radePlayPoint.ToString() + " / " + nMaxRadePlayPoint.ToString();
													
													CharacterStorage.AddGem(-consum);
												}
												NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.RAID_POINT_BUY_RESULT, null);
											                                          });
									}
								};

								popQuestionCash.szText.text = string.Format("레이드 포인트를 구매 하시겠습니까?\r\n금일 구매 가능 횟수 {0}/{1}", CharacterStorage.VipInfo.RadePointBuyCount, nMax);
								popQuestionCash.szMoneyText.text = consum.ToString();
								
								popQuestionCash.Replace(E_CashQuestion_Type.CASH);						
								
							}
						}

					}
					else if(eSP == E_SP.Cancel)
					{

					}
				});
			}
			else if(nStage != 0)
			{
				// Joining needs a selected boss. The server gets a zero-based boss index, and the
				// cancel popup stays open until ReceivePve_UserInfo_Result closes it or a stop
				// succeeds.
				NetworkScript.Instance.SendPveJoin(nStage-1, nLevel);
				GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.PVECancel, null, (SystemPopUp popup, E_SP eSP) =>
				{
					// Pressing the popup sends a stop request. The popup closes only if the server
					// confirms, and that handler then unregisters itself.
					NetworkScript.Instance.SendPVEJoinStop();

					NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_JOIN_STOP_RESULT, (OneMessage message) => 
					                                          {
						if(message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
						{
							popup.Close();
						}
						NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_JOIN_STOP_RESULT, null);
					});
				});
			}
			else
			{
				// The start button with no boss selected only shows a warning.
				Pop_CommonWarning popCommonWarning = (Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true);
				popCommonWarning.Replace(E_Warning_Type.PVE_STAGE_ZERO);
			}
			break;

		case 2:
			Pop_Help popHelp = (Pop_Help)cPopupMgr.ShowPopup(E_UI_Index.HELP, true);
			popHelp.SetHelpType(Pop_Help.eHelpType.E_RAID);
			break;
		}
	}
	
	/// <summary>
	/// Only values 0 to 2 change nLevel; any other value keeps the current difficulty but still
	/// resets the selection and the list.
	/// </summary>
	public void TabButtonUp(int nBtn)
	{
		switch(nBtn)
		{
		case 0:
			nLevel = 0;
			break;
		case 1:
			nLevel = 1;
			break;
		case 2:
			nLevel = 2;
			break;
		}
		
		nStage = 0;
		
		BossImage.sprite = GetBossImg(nStage);
		
		SelectObj.SetActive(false);
		
		ScrollView.SetMaxItemCount(nBossMaxCount);
		ScrollView.ResetIndex(0);
	}
	
	public void StageButtonUp(int nBtn)
	{
		// The button slot is offset by the scroll position to get the boss index. Indices above
		// the unlocked count for the current difficulty are ignored.
		int nIndex = nBtn + ScrollView.StandIndex;
		
		if(nOpenStage[nLevel] <= 0 || nOpenStage[nLevel] < nIndex)
			return;
		
		nStage = nIndex;
		
		SelectObj.SetActive(true);
		
		Transform TransTemp = SelectObj.transform;
		
		// The selection marker becomes a child of the pressed scroll item so that it moves with
		// the item.
		TransTemp.SetParent(ScrollView.transform.GetChild(nBtn).transform);
		
		TransTemp.localScale = new Vector3(1, 1, 1);

		TransTemp.localPosition = Vector2.zero;
		
		BossImage.sprite = GetBossImg(nStage);
		
	}
	
	private void ReplaceTrigger(int StandIndex)
	{
		Transform TransTemp = SelectObj.transform;
		
		// When the selected boss is scrolled outside the visible range, the marker is pushed far
		// off-screen instead of being hidden.
		if(nStage - StandIndex < 0 || nStage - StandIndex >= nBossMaxCount)
		{
			TransTemp.localPosition = new Vector2(100000, 0);
		}
		else
		{		
			TransTemp.SetParent(ScrollView.transform.GetChild(nStage - StandIndex).transform);
			
			TransTemp.localScale = new Vector3(1, 1, 1);
			
			TransTemp.localPosition = Vector2.zero;
		}
		
		for(int nLoop = 0; nLoop < StageBtnImage.Length; ++nLoop)
		{
			int nIndex = nLoop + ScrollView.StandIndex;
			
			// Buttons whose index falls outside 0 to nBossMaxCount-1 show the sprite for index 0.
			if(nIndex < 0 || nIndex >= nBossMaxCount)
			{
				StageBtnImage[nLoop].sprite = GetBossBtnImg(0);
			}
			else
			{
				StageBtnImage[nLoop].sprite = GetBossBtnImg(nIndex);
			}
		}	
	}
	
	public Sprite GetBossImg(int nIndex)
	{
		// Indices that are zero, negative or above the unlocked count return the zero icon.
		// Otherwise the boss art is loaded by its one-based index.
		if(nIndex > nOpenStage[nLevel] || nIndex <= 0)
		{
			return cPopupMgr.GetZeroIcon();
		}

		Sprite sItem = AssetManager.Load<Sprite>(string.Format("Raid/ui_raid_boss_{0}", nIndex));

		return sItem;
	}
	
	public Sprite GetBossBtnImg(int nIndex)
	{
		// Locked bosses show the sprite at index 0.
		if(nIndex > nOpenStage[nLevel])
			nIndex = 0;

		// The index is split into a bucket and a position, 16 sprites per bucket. For example,
		// index 3 gives bucket 0 and position 3. Every bucket loads the same sheet.
		int nArrayIndex = nIndex / 16;

		if(!StageBtnImageIcon.ContainsKey(nArrayIndex))
		{
			StringBuilder keyString = new StringBuilder();
			keyString.AppendFormat("Raid/ui_raid_3");
			Sprite[] sItemImage = AssetManager.LoadAll<Sprite>(keyString.ToString());
			StageBtnImageIcon.Add(nArrayIndex, sItemImage);
		}

		nIndex -= (nArrayIndex * 16);

		// Returns null when the sheet has fewer sprites than the position needs.
		if(StageBtnImageIcon[nArrayIndex].Length <= nIndex)
			return null;

		return StageBtnImageIcon[nArrayIndex][nIndex];
	}

	private void RadePlayPointRefresh()
	{
		StringBuilder key = new StringBuilder();

		// The refresh tick is stored per player under a key built from uid1.
		key.AppendFormat("{0}RadePlayPointRefreshTicks", CharacterStorage.Current.uid1);
		
		string data = PlayerPrefs.GetString(key.ToString());
		
		// On the first visit there is no stored tick, so the current ticks are saved and the
		// points are shown unchanged.
		if(string.IsNullOrEmpty(data))
		{
			InfomationSave();
			
			RadePlayPoint.text = CharacterStorage.Current.radePlayPoint.ToString() + " / " + nMaxRadePlayPoint.ToString();
		}
		else
		{
			Int64 time = Int64.Parse(data);
			
			Int64 now = GlobalController.GetNowRefreshTicks();
			
			// Once GetNowRefreshTicks reaches the stored value, the points refill to
			// nMaxRadePlayPoint and a new tick is stored.
			if(now < time)//시간이 안지남
			{
				RadePlayPoint.text = CharacterStorage.Current.radePlayPoint.ToString() + " / " + nMaxRadePlayPoint.ToString();
			}
			else// 시간이 지남
			{
				CharacterStorage.Current.SetRadePoint(nMaxRadePlayPoint);
				
				InfomationSave();
				
				RadePlayPoint.text = CharacterStorage.Current.radePlayPoint.ToString() + " / " + nMaxRadePlayPoint.ToString();
			}
		}
	}

	private void InfomationSave()
	{
		StringBuilder key = new StringBuilder();
		key.AppendFormat("{0}RadePlayPointRefreshTicks", CharacterStorage.Current.uid1);
		PlayerPrefs.SetString(key.ToString(), GlobalController.NowTicks.ToString());
		PlayerPrefs.Save();
	}

	private void ReceivePve_Join_Result(OneMessage message)
	{
		if(message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
		{
			// The slot index stored here is used later by ReceivePve_UserInfo_Result to skip the
			// player's own entry.
			CharacterStorage.Current.nIndex = message.pveJoinResult.index;
			
			// The difficulty is taken from the current nLevel when the result arrives, not from
			// when the join was sent.
			GlobalController.LevelOfDifficulty = (E_LevelOfDifficulty)nLevel;
		}
	}
	
	private void ReceivePve_UserInfo_Result(OneMessage message)
	{
		if(message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
		{
			GlobalController.Instance.ClosePopup(SystemPopUp.E_Type.PVECancel);
			
			// The party list is rebuilt from scratch, keyed by each user's slot; empty slots and
			// the player's own slot are skipped.
			CharacterStorage.OtherCharacter.Clear();
			
			for(int nLoop = 0; nLoop < message.pveUserInfo.user.Count; ++nLoop)
			{
				if(message.pveUserInfo.user[nLoop] == null)
					continue;

				if(nLoop == CharacterStorage.Current.nIndex)
					continue;
				
				stClientCharacterData tempClientData;
				
				CharacterData.CalculateState(message.pveUserInfo.user[nLoop].job, message.pveUserInfo.user[nLoop].lv, out tempClientData);
				
				CharacterInfo tempChar = new CharacterInfo(0, 0, message.pveUserInfo.user[nLoop].name, message.pveUserInfo.user[nLoop].lv, tempClientData);

				// cosnView.data is read as a bitmask: 1 shows the weapon costume, 2 the armor and
				// 4 the decor. For example, 5 shows the weapon and the decor.
				int nCostume = System.Convert.ToInt32(message.pveUserInfo.user[nLoop].cosnView.data);
				
				if(0 < (1 & nCostume))
				{
					tempChar.bShowCostume_Weapon = true;
				}
				
				if(0 < (2 & nCostume))
				{
					tempChar.bShowCostume_Armor = true;
				}
				
				if(0 < (4 & nCostume))
				{
					tempChar.bShowCostume_Decor = true;
				}
				
				tempChar.nIndex = nLoop;
				
				tempChar.bIsBot = message.pveUserInfo.user[nLoop].isBot;
				
				for(int nLoop2 = 0; nLoop2 < message.pveUserInfo.user[nLoop].item.Count; ++nLoop2)
				{
					stIngameItemData tempData = ItemData.MixClientData(message.pveUserInfo.user[nLoop].item[nLoop2]);
					
					// Each item goes into the equipment slot given by its kind minus one, so a
					// later item of the same kind replaces an earlier one.
					tempChar.WearItemData[(byte)tempData.eKind-1] = tempData;
				}
				
				for(int nLoop2 = 0; nLoop2 < message.pveUserInfo.user[nLoop].skill.Count; ++nLoop2)
				{
					E_Skill_Classify eClassify = tempChar.GetUIDToSkillClassify(message.pveUserInfo.user[nLoop].skill[nLoop2].id);
					
					switch(eClassify)
					{
					// Counter skills set only level slot 0; all other skills set all three slots.
					case E_Skill_Classify.COUNTER_BUFF:
					case E_Skill_Classify.COUNTER_ATTACK:
						tempChar.SetSkillLevel(eClassify, 0, (byte)message.pveUserInfo.user[nLoop].skill[nLoop2].lv1);
						break;
					default:
						tempChar.SetSkillLevel(eClassify, 0, (byte)message.pveUserInfo.user[nLoop].skill[nLoop2].lv1);
						tempChar.SetSkillLevel(eClassify, 1, (byte)message.pveUserInfo.user[nLoop].skill[nLoop2].lv2);
						tempChar.SetSkillLevel(eClassify, 2, (byte)message.pveUserInfo.user[nLoop].skill[nLoop2].lv3);
						break;
					}
				}
				
				for(int nLoop2 = 0; nLoop2 < message.pveUserInfo.user[nLoop].monsterCard.Count; ++nLoop2)
				{
					tempChar.MonsterCardData.Add(CardData.MixClientData(message.pveUserInfo.user[nLoop].monsterCard[nLoop2]));
				}
				
				CharacterStorage.OtherCharacter.Add(nLoop, tempChar);
			}

			// Entering the game happens before the raid point is spent.
			cPopupMgr.GotoInGame(-nStage, 0);
			CharacterStorage.Current.UseRadePoint();
			
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		
		// The handlers are cleared only if the network singleton still exists, so teardown does
		// not go through NetworkScript.Instance when it is gone.
		if(NetworkScript.IsInstance)
		{
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_JOIN_RESULT, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVE_USER_INFO, null);
		}

		// 리소스 해제
		for(int nLoop = 0; nLoop < StageBtnImage.Length; ++nLoop)
		{
			if(StageBtnImage[nLoop] != null)
			{
				StageBtnImage[nLoop].sprite = null;
			}
		}

		StageBtnImage = null;
		StageBtnImageIcon.Clear();
		StageBtnImageIcon = null;
		SelectObj = null;
		TransBossImage = null;
		BossImage = null;
		TransStageList = null;
		StageBtnImage = null;

		if(RadePlayPoint!=null)
		{
			RadePlayPoint.font = null;
			RadePlayPoint = null;
		}

		ScrollView=null;

		RadioBtn = null;


		for(int i=0;i<backgroundPiece.Length;++i)
		{
			if(backgroundPiece[i]!=null)
			{
				backgroundPiece[i].sprite = null;
			}
		}

		backgroundPiece = null;
		buttonRade = null;
	}
}
