/*
 * Drives the stage-details popup: Replace fills it for one stage, three toggles collect paid buffs
 * into a flag set, and OnBaseBtnUp either starts the stage or spends a clear ticket on an instant
 * clear. Server calls go through NetworkScript: most requests register a handler for their result
 * type, and that handler clears itself by registering null once it has run, while the stage-start
 * handler stays registered from Awake until OnDestroy. The code runs in two modes. When PopupMgr
 * exists it handles layout, rewards and scene changes; otherwise GlobalController shows the
 * loading overlay and scenes are loaded by name. Replace has to run before any button or toggle is
 * used, because it sets loadStage, chapterInNumber, eBuyBuff and stageLimit, which those handlers
 * read.
 */
using FenneVo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.zalronix.p2;
using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Popup root for a single stage; everything below except the serialized references is rebuilt by
/// each Replace call.
/// </summary>
public class Pop_StageMap : UI_Root
{
	public Text Txt_StageName;
	public Text Txt_StageDescript;
	public Text Txt_Cunsume;
	public Text Txt_RemainCount;
	public Text Txt_TicketClearCount;
	public Text[] Txt_BuffBuyGold;
	public Image Img_DifficultyIcon;
	public Image Img_BossIcon;
	/// <summary>
	/// One description image per state: index 0 is the default text and indexes 1 to 3 match the
	/// three buff toggles. BuffTypeDescripImageSelect keeps exactly one of them enabled.
	/// </summary>
	public Image[] BuffDescriptImage = new Image[4];
	public Button Btn_FastClear;
	public SoaItemIcon rewardIcon;
	public Image ImgEvent_GoldX2;
	public Image ImgEvent_MonsterSoulX2;
	public Image ImgEvent_PlayCostAdd_1;
	/// <summary>
	/// True only when the stage has a monster card piece reward at the current difficulty.
	/// SetEventImage reads it to decide whether the soul event badge is shown.
	/// </summary>
	private bool bEvent_MonsterSoulX2;
	public Toggle[] ToggleBtn;
	public Sprite[] difficultySprite;
	/// <summary>
	/// Cached play-count record for loadStage taken from CharacterStorage. It stays null until the
	/// server's stage-select reply has been stored.
	/// </summary>
	private OneMessage.StageSelectResult stageLimit;
	private int buffDescriptIndex;
	/// <summary>
	/// Bit flags for the selected buffs. Gold is checked when a toggle turns on but is only
	/// deducted after the server confirms the stage start.
	/// </summary>
	private E_BuyBuff eBuyBuff;
	private IconMgr iconMgr;
	/// <summary>
	/// loadStage is the global stage number passed to Replace; chapterInNumber is that stage's
	/// position inside its chapter, derived from it.
	/// </summary>
	private int loadStage;
	private int chapterInNumber;
	/// <summary>
	/// Registers the persistent stage-start handler and attaches the popup to its parent at once,
	/// so it is usable as soon as it is instantiated.
	/// </summary>
	protected override void Awake()
	{
		MyGameObject = base.gameObject;
		MyTransform = base.transform;
		NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.STAGE_START_RESULT, new NetworkScript.OnReadMessage(this.ReceiveStageMap));
		SetActive(true);
	}

	/// <summary>
	/// Showing reparents the popup; hiding destroys the GameObject, so a closed popup is never
	/// reused.
	/// </summary>
	public override void SetActive(bool bActive)
	{
		if (bActive)
		{
			if (PopupMgr.Instance)
			{
				MyTransform.SetParent(PopupMgr.Instance.transform);
				MyTransform.localScale = Vector2.one;
				MyTransform.position = new Vector2(0f, -9f);
				PopupMgr.Instance.SetSiblingIndex(MyTransform);
				OpenSoundPlay();
				// In PopupMgr mode the popup manager also supplies the icons. In the other mode
				// iconMgr must be set through SetIconMgr before Replace, which dereferences it.
				iconMgr = PopupMgr.Instance;
			}
			else
			{
				GlobalController.Instance.SetSubLayerChild(MyTransform);
				MyTransform.localScale = Vector2.one;
				MyTransform.localPosition = Vector2.zero;
			}
		}
		else
		{
			// Drops the boss sprite reference before Destroy so it is not held until the object is
			// actually gone.
			Img_BossIcon.sprite = null;
			Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// With PopupMgr the manager closes this popup; without it the popup destroys itself through
	/// SetActive(false).
	/// </summary>
	public override void OnBackPressed()
	{
		if (PopupMgr.Instance)
		{
			PopupMgr.Instance.ShowPopup(E_UI_Index.POPSTAGEMAP, false);
		}
		else
		{
			SetActive(false);
		}
	}

	public void SetIconMgr(IconMgr iconMgr)
	{
		this.iconMgr = iconMgr;
	}

	/// <summary>
	/// Rebuilds every display field for one stage and resets the buff selection. It finishes with
	/// SetRemainCount, which may send a server request and complete later.
	/// </summary>
	public void Replace(int loadStage)
	{
		this.loadStage = loadStage;
		chapterInNumber = ChapterData.GetChapterInStageNumber(loadStage);
		StageInfo stageInfo = ChapterData.GetStageInfo(loadStage);
		// If the toggles' change events call the OnToggleChange handlers, they fire here.
		// Resetting eBuyBuff and the description images afterwards overrides whatever those
		// handlers set, so this order matters.
		for (int i = 0; i < ToggleBtn.Length; i++)
		{
			ToggleBtn[i].isOn = false;
		}
		eBuyBuff = E_BuyBuff.NONE;
		buffDescriptIndex = 0;
		BuffDescriptImage[0].enabled = true;
		for (int j = 1; j < 4; j++)
		{
			BuffDescriptImage[j].enabled = false;
		}
		// Only HARD and HELL define a card piece reward; any other difficulty leaves num at 0 and
		// shows blank icons.
		int num = 0;
		switch (GlobalController.LevelOfDifficulty)
		{
		case E_LevelOfDifficulty.HARD:
			num = stageInfo.nMonsterCardPieceUID_Hard;
			break;
		case E_LevelOfDifficulty.HELL:
			num = stageInfo.nMonsterCardPieceUID_Hell;
			break;
		}
		if (num > 0)
		{
			Sprite cardImg = iconMgr.GetCardImg(IngameMPData.GetMakeCardID(num));
			Sprite monsterPiece = iconMgr.GetMonsterPiece();
			rewardIcon.SetItemIcon(iconMgr.GetZeroIcon(), cardImg, 0, E_Rating.D, monsterPiece);
			bEvent_MonsterSoulX2 = true;
		}
		else
		{
			Sprite zeroIcon = iconMgr.GetZeroIcon();
			rewardIcon.SetItemIcon(zeroIcon, zeroIcon, 0, E_Rating.D, zeroIcon);
			bEvent_MonsterSoulX2 = false;
		}
		// The difficulty enum value is used directly as an index, so difficultySprite needs one
		// entry per difficulty in enum order.
		Img_DifficultyIcon.sprite = difficultySprite[(int)GlobalController.LevelOfDifficulty];
		Img_BossIcon.sprite = iconMgr.GetStageBossImg(stageInfo.number);
		Txt_StageName.text = ChapterData.GetStageName(stageInfo.number);
		Txt_StageDescript.text = ChapterData.GetStageDescript(stageInfo.number);
		SetPlayPoint();
		SetDestruction();
		// Fast clear needs the stage to be reached already. With 10 stages per chapter, a
		// difficulty value of 1 and in-chapter stage 3, num2 is 13, so the button is enabled only
		// if the chapter's progress level is at least 13.
		int chapterInStageLevel = CharacterStorage.Current.GetChapterInStageLevel(GlobalController.SelectChapterIndex);
		int num2 = (int)GlobalController.LevelOfDifficulty * ChapterData.GetStageCount(GlobalController.SelectChapterIndex) + chapterInNumber;
		if (num2 > chapterInStageLevel)
		{
			Btn_FastClear.interactable = false;
		}
		else
		{
			Btn_FastClear.interactable = true;
		}
		// Runs last because, on a cache miss, it sends a request and registers a handler that
		// completes the popup asynchronously.
		SetRemainCount();
		SetEventImage();
	}

	/// <summary>
	/// Each badge loads the same event sprite sheet and uses a fixed index from it. The soul badge
	/// also needs bEvent_MonsterSoulX2, so Replace must set that flag before calling this.
	/// </summary>
	private void SetEventImage()
	{
		if ((GlobalController.LevelOfDifficulty == E_LevelOfDifficulty.NORMAL && GlobalController.Instance.IsEvent(4, 4)) || (GlobalController.LevelOfDifficulty == E_LevelOfDifficulty.HARD && GlobalController.Instance.IsEvent(4, 5)) || (GlobalController.LevelOfDifficulty == E_LevelOfDifficulty.HELL && GlobalController.Instance.IsEvent(4, 6)))
		{
			Sprite[] array = AssetManager.LoadAll<Sprite>("UI_Image/ui_event_icon");
			ImgEvent_GoldX2.sprite = array[1];
			ImgEvent_GoldX2.enabled = true;
		}
		else
		{
			ImgEvent_GoldX2.sprite = null;
			ImgEvent_GoldX2.enabled = false;
		}
		if ((GlobalController.LevelOfDifficulty == E_LevelOfDifficulty.HARD && GlobalController.Instance.IsEvent(4, 0)) || (GlobalController.LevelOfDifficulty == E_LevelOfDifficulty.HELL && GlobalController.Instance.IsEvent(4, 1)))
		{
			if (bEvent_MonsterSoulX2)
			{
				Sprite[] array2 = AssetManager.LoadAll<Sprite>("UI_Image/ui_event_icon");
				ImgEvent_MonsterSoulX2.sprite = array2[0];
				ImgEvent_MonsterSoulX2.enabled = true;
			}
			else
			{
				ImgEvent_MonsterSoulX2.sprite = null;
				ImgEvent_MonsterSoulX2.enabled = false;
			}
		}
		else
		{
			ImgEvent_MonsterSoulX2.sprite = null;
			ImgEvent_MonsterSoulX2.enabled = false;
		}
		// This is the same event test SetRemainCount uses to raise the play cap from 3 to 4, so
		// the badge and the counter always agree.
		if ((GlobalController.LevelOfDifficulty == E_LevelOfDifficulty.HARD && GlobalController.Instance.IsEvent(4, 2)) || (GlobalController.LevelOfDifficulty == E_LevelOfDifficulty.HELL && GlobalController.Instance.IsEvent(4, 3)))
		{
			Sprite[] array3 = AssetManager.LoadAll<Sprite>("UI_Image/ui_event_icon");
			ImgEvent_PlayCostAdd_1.sprite = array3[2];
			ImgEvent_PlayCostAdd_1.enabled = true;
		}
		else
		{
			ImgEvent_PlayCostAdd_1.sprite = null;
			ImgEvent_PlayCostAdd_1.enabled = false;
		}
	}

	/// <summary>
	/// Shows "need (have)" and turns red when short. For example, need 6 and have 4 gives "6 (4)"
	/// in red.
	/// </summary>
	private void SetPlayPoint()
	{
		if (CharacterStorage.Current.playPoint < CharacterStorage.Current.NeedPlayPoint)
		{
			Txt_Cunsume.color = Color.red;
		}
		else
		{
			Txt_Cunsume.color = Color.white;
		}
		Txt_Cunsume.text = string.Format("{0} ({1})", CharacterStorage.Current.NeedPlayPoint, CharacterStorage.Current.playPoint);
	}

	private void SetDestruction()
	{
		Txt_TicketClearCount.text = CharacterStorage.CharacDestruction.ToString();
	}

	/// <summary>
	/// If no limit is cached, asks the server, stores the reply, then calls itself again so the
	/// cached branch draws the text. If the request fails the handler is still cleared, and the
	/// text keeps its previous value.
	/// </summary>
	private void SetRemainCount()
	{
		stageLimit = CharacterStorage.Current.GetStageLimit(loadStage);
		if (stageLimit == null)
		{
			NetworkScript.Instance.SendStageSelect(GlobalController.SelectChapterIndex, chapterInNumber);
			if (PopupMgr.Instance == null)
			{
				GlobalController.Instance.SetLoadingProgress(true, true);
			}
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.STAGE_SELECT_RESULT, (NetworkScript.OnReadMessage)delegate(OneMessage message)
			{
				if (message.result == OneMessage.ResultCode.RESULT_SUCCESS)
				{
					CharacterStorage.Current.SetStageLimit(loadStage, message.stageSelectResult);
					SetRemainCount();
				}
				if (PopupMgr.Instance == null)
				{
					GlobalController.Instance.SetLoadingProgress(false, true);
				}
				NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.STAGE_SELECT_RESULT, null);
			});
		}
		else
		{
			// A negative playNumber is drawn as zero remaining, in red.
			if (0 > stageLimit.playNumber)
			{
				Txt_RemainCount.color = Color.red;
			}
			else
			{
				Txt_RemainCount.color = Color.white;
			}
			if ((GlobalController.LevelOfDifficulty == E_LevelOfDifficulty.HARD && GlobalController.Instance.IsEvent(4, 2)) || (GlobalController.LevelOfDifficulty == E_LevelOfDifficulty.HELL && GlobalController.Instance.IsEvent(4, 3)))
			{
				if (0 > stageLimit.playNumber)
				{
					Txt_RemainCount.text = string.Format("0 / 4", stageLimit.playNumber);
				}
				else
				{
					// Shows remaining plays out of the cap. With playNumber 1 this gives "3 / 4"
					// during the event and "2 / 3" otherwise.
					Txt_RemainCount.text = string.Format("{0} / 4", 4 - stageLimit.playNumber);
				}
			}
			else if (0 > stageLimit.playNumber)
			{
				Txt_RemainCount.text = string.Format("0 / 3", stageLimit.playNumber);
			}
			else
			{
				Txt_RemainCount.text = string.Format("{0} / 3", 3 - stageLimit.playNumber);
			}
		}
	}

	/// <summary>
	/// Button 0 closes the popup, 1 starts the stage and 2 instant-clears it with a ticket; any
	/// other value does nothing.
	/// </summary>
	public void OnBaseBtnUp(int nBtn)
	{
		switch (nBtn)
		{
		default:
			return;
		case 0:
			OnBackPressed();
			return;
		case 1:
		case 2:
			// When play is free, both buttons 1 and 2 send a plain stage start with tutorial
			// progress minus one. The play-limit checks below are skipped.
			if (CharacterStorage.FreePlayPoint())
			{
				int progressTutorial = CharacterStorage.GetProgressTutorial();
				NetworkScript.Instance.SendStageStart(GlobalController.SelectChapterIndex, chapterInNumber + ChapterData.GetStageCount(GlobalController.SelectChapterIndex) * (int)GlobalController.LevelOfDifficulty, (int)eBuyBuff, progressTutorial - 1);
				if (PopupMgr.Instance == null)
				{
					GlobalController.Instance.SetLoadingProgress(true, true);
				}
			}
			else
			{
				switch (CharacterStorage.Current.IsPlayAble(stageLimit))
				{
				case CharacterInfo.PlayImpossible.PlayAble:
					// With more than 21 inventory entries, the player must first confirm a popup;
					// only Ok continues to the start or clear.
					if (CharacterStorage.Current.InvanItemData.Count > 21)
					{
						GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Ok_Cancle, "인벤토리 여유공간이 부족합니다.\r\n일부 보상을 받지 못할 수 있습니다.\r\n이대로 진행하시겠습니까?", delegate(SystemPopUp popup, E_SP eSp)
						{
							popup.Close();
							if (eSp == E_SP.Ok)
							{
								this.StageStartOrDestruction(nBtn == 2);
							}
						});
					}
					else
					{
						StageStartOrDestruction(nBtn == 2);
					}
					break;
				case CharacterInfo.PlayImpossible.PlayPointLeak:
				{
					if (CharacterStorage.VipInfo.PlayPointChargeRemain > 0)
					{
						int playPointBuyAble = VipData.GetPlayCostBuyAble(CharacterStorage.VipInfo.VIPLevel);
						// The gem price is looked up by how many purchases were already made
						// today. For example, 5 allowed with 3 remaining prices purchase index 2.
						int consum = VipData.GetPlayPointBuyGem(playPointBuyAble - CharacterStorage.VipInfo.PlayPointChargeRemain);
						SystemPopUp systemPopUp = GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.RequestGem, string.Format("플레이 포인트를 구매 하시겠습니까?\r\n금일 구매 가능 횟수 {0}/{1}", CharacterStorage.VipInfo.PlayPointChargeRemain, playPointBuyAble), delegate(SystemPopUp popup, E_SP eSP)
						{
							if (eSP == E_SP.Ok)
							{
								if (CharacterStorage.CharacCache < consum)
								{
									popup.Close();
									OpenGemLackPopup();
								}
								else
								{
									NetworkScript.Instance.SendPlayPointBuy();
									if (PopupMgr.Instance == null)
									{
										GlobalController.Instance.SetLoadingProgress(true, true);
									}
									NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PLAY_POINT_BUY_RESULT, (NetworkScript.OnReadMessage)delegate(OneMessage message)
									{
										if (message.result == OneMessage.ResultCode.RESULT_SUCCESS)
										{
											// On success, adds 120 play points, uses up one daily
											// purchase, refreshes the cost text and deducts the
											// gems locally, matching the price the popup showed.
											CharacterStorage.Current.AddPlayPoint(120);
											CharacterStorage.VipInfo.PlayPointChargeRemain--;
											SetPlayPoint();
											CharacterStorage.AddGem(-consum);
										}
										popup.Close();
										if (PopupMgr.Instance == null)
										{
											GlobalController.Instance.SetLoadingProgress(false, true);
										}
										NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PLAY_POINT_BUY_RESULT, null);
									});
								}
							}
							else
							{
								popup.Close();
							}
						});
						// Shows the gem price on the popup that was just opened; the callback
						// above runs only after the player presses a button.
						systemPopUp.SetRequestValue(consum);
					}
					else
					{
						GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.PlayPointBuyCoutLack, null, delegate(SystemPopUp popup, E_SP eSP)
						{
							popup.Close();
							if (eSP == E_SP.Ok)
							{
								MoveShop();
							}
						});
					}
					break;
				}
				case CharacterInfo.PlayImpossible.PlayCountLeak:
				{
					if (CharacterStorage.VipInfo.PlayCountResetRemain > 0)
					{
						int playCountResetAble = VipData.GetPlayCountResetAble(CharacterStorage.VipInfo.VIPLevel);
						// Priced the same way as the play-point purchase, using the number of
						// resets already used today.
						int consum = VipData.GetPlayCountResetGem(playCountResetAble - CharacterStorage.VipInfo.PlayCountResetRemain);
						SystemPopUp systemPopUp2 = GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.RequestGem, string.Format("플레이 횟수를 리셋 하시겠습니까?\r\n금일 리셋 가능 횟수 {0}/{1}", CharacterStorage.VipInfo.PlayCountResetRemain, playCountResetAble), delegate(SystemPopUp popup, E_SP eSP)
						{
							if (eSP == E_SP.Ok)
							{
								if (CharacterStorage.CharacCache < consum)
								{
									popup.Close();
									OpenGemLackPopup();
								}
								else
								{
									NetworkScript.Instance.SendStageReset(GlobalController.SelectChapterIndex, chapterInNumber);
									if (PopupMgr.Instance == null)
									{
										GlobalController.Instance.SetLoadingProgress(true, true);
									}
									NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.STAGE_RESET_RESULT, (NetworkScript.OnReadMessage)delegate(OneMessage message)
									{
										if (message.result == OneMessage.ResultCode.RESULT_SUCCESS)
										{
											// Clears the cached count in place, so the
											// SetRemainCount call after it shows the full cap
											// without a new request.
											stageLimit.playNumber = 0;
											CharacterStorage.VipInfo.PlayCountResetRemain--;
											SetRemainCount();
											CharacterStorage.AddGem(-consum);
										}
										popup.Close();
										if (PopupMgr.Instance == null)
										{
											GlobalController.Instance.SetLoadingProgress(false, true);
										}
										NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.STAGE_RESET_RESULT, null);
									});
								}
							}
							else
							{
								popup.Close();
							}
						});
						systemPopUp2.SetRequestValue(consum);
					}
					else
					{
						GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.PlayCountResetLack, null, delegate(SystemPopUp popup, E_SP eSP)
						{
							popup.Close();
							if (eSP == E_SP.Ok)
							{
								MoveShop();
							}
						});
					}
					break;
				}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Instant clear spends one clear ticket through a stage-clear request; a normal start sends a
	/// stage start, whose reply arrives at ReceiveStageMap.
	/// </summary>
	private void StageStartOrDestruction(bool destruction)
	{
		if (destruction)
		{
			if (CharacterStorage.CharacDestruction > 0)
			{
				NetworkScript.Instance.SendStageClear(true, GlobalController.SelectChapterIndex, chapterInNumber + ChapterData.GetStageCount(GlobalController.SelectChapterIndex) * (int)GlobalController.LevelOfDifficulty);
				if (PopupMgr.Instance == null)
				{
					GlobalController.Instance.SetLoadingProgress(true, true);
				}
				NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.STAGE_CLEAR_RESULT, (NetworkScript.OnReadMessage)delegate(OneMessage message)
				{
					if (message.result == OneMessage.ResultCode.RESULT_SUCCESS)
					{
						CharacterStorage.Current.UsePlayPoint();
						AchievemenInfoManager.GetInstance().AddCount(5, 0, 1, true);
						AchievemenInfoManager.GetInstance().AddCount(7, 8, 1, true);
						// Achievement counts are bumped per LODValue; values other than 1, 2 and 4
						// add nothing here.
						switch (GlobalController.LODValue)
						{
						case 1:
							AchievemenInfoManager.GetInstance().AddCount(9, 4, 1, true);
							break;
						case 2:
							AchievemenInfoManager.GetInstance().AddCount(9, 5, 1, true);
							break;
						case 4:
							AchievemenInfoManager.GetInstance().AddCount(9, 6, 1, true);
							break;
						}
						int level = CharacterStorage.Current.level;
						CharacterStorage.Current.AddEXP(message.stageClearResult.exp);
						// The number of levels gained is measured across AddEXP and awarded as
						// skill points; stats are recalculated only when it is positive.
						int num = CharacterStorage.Current.level - level;
						if (num > 0)
						{
							CharacterData.CalculateState(CharacterStorage.Current.CharacData.nUID, CharacterStorage.Current.level, out CharacterStorage.Current.CharacData);
							CharacterStorage.Current.AddSkillPoint(num);
							AchievemenInfoManager.GetInstance().Check_LevelUp(CharacterStorage.Current.level);
							if (CharacterStorage.Current.MaxPlayPoint > CharacterStorage.Current.playPoint)
							{
								// Play-point refill on level-up is the shortfall capped at 100.
								// For example, max 150 and current 20 gives 130, which is capped
								// to 100.
								int num2 = CharacterStorage.Current.MaxPlayPoint - CharacterStorage.Current.playPoint;
								if (num2 >= 100)
								{
									num2 = 100;
								}
								CharacterStorage.Current.AddPlayPoint(num2);
							}
							Transform obj = UnityEngine.Object.Instantiate<GameObject>(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_levelup_title")).transform;
							obj.SetParent(MyTransform);
							obj.localScale = new Vector3(1f, 1f, 1f);
							obj.localPosition = Vector2.zero;
						}
						// Rewards shown are the base contents, only the first draw entry, and a
						// gold entry with a fixed id holding the cleared gold.
						List<OneMessage.CommenContent> list = new List<OneMessage.CommenContent>();
						list.AddRange(message.stageClearResult.baseContent);
						list.Add(message.stageClearResult.drawContent[0]);
						list.Add(new OneMessage.CommenContent
						{
							id = 59997,
							value = message.stageClearResult.gold
						});
						if (PopupMgr.Instance)
						{
							PopupMgr.Instance.SetObtainItem(list, "스테이지 클리어");
						}
						else
						{
							// Without PopupMgr the rewards are added to storage here before the
							// obtain popup is shown. In PopupMgr mode, SetObtainItem is handed the
							// list instead.
							CharacterStorage.Current.AddContents(list);
							Pop_ObtainItem pop_ObtainItem = GlobalController.Instance.CreateObtainPopup();
							pop_ObtainItem.Init("스테이지 클리어", iconMgr, list);
						}
						// Updates the local state to match the server: one more play, one fewer
						// ticket, then refreshes all three counters.
						stageLimit.playNumber++;
						CharacterStorage.AddDestruction(-1);
						SetPlayPoint();
						SetRemainCount();
						SetDestruction();
					}
					if (PopupMgr.Instance == null)
					{
						GlobalController.Instance.SetLoadingProgress(false, true);
					}
					NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.STAGE_CLEAR_RESULT, null);
				});
			}
			else
			{
				GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.ClearTicketLack, null, null);
			}
		}
		else
		{
			// The stage number is sent as in-chapter number plus stage count times difficulty
			// value, the same formula the fast-clear check uses.
			NetworkScript.Instance.SendStageStart(GlobalController.SelectChapterIndex, chapterInNumber + ChapterData.GetStageCount(GlobalController.SelectChapterIndex) * (int)GlobalController.LevelOfDifficulty, (int)eBuyBuff, 0);
			if (PopupMgr.Instance == null)
			{
				GlobalController.Instance.SetLoadingProgress(true, true);
			}
		}
	}

	private void OpenGemLackPopup()
	{
		GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.GemLack, null, delegate(SystemPopUp popup, E_SP eSP)
		{
			popup.Close();
			if (eSP == E_SP.Ok)
			{
				MoveShop();
			}
		});
	}

	/// <summary>
	/// In PopupMgr mode the shop opens in the current scene on the gem tab. Otherwise a flag is set
	/// for the lobby and the scene is switched.
	/// </summary>
	public void MoveShop()
	{
		if ((bool)PopupMgr.Instance)
		{
			PopupMgr.Instance.ShowPopup(PopupMgr.Instance.FirstUIIndex, false);
			// Calls back twice on the manager's first window before hiding the lobby and opening
			// the shop.
			PopupMgr.Instance.FirstWindow.OnBackPressed();
			PopupMgr.Instance.FirstWindow.OnBackPressed();
			PopupMgr.Instance.SetActiveWindow(E_UI_Index.LOBBY, false);
			UI_Shop uI_Shop = (UI_Shop)PopupMgr.Instance.SetActiveWindow(E_UI_Index.SHOP, true);
			uI_Shop.SetTab(UI_Shop.Tab.Gem);
		}
		else
		{
			GlobalController.LobbyToShop = true;
			StartCoroutine(ShopMoveFunction());
		}
	}

	/// <summary>
	/// Waits briefly, then waits frame by frame while the play-point purchase-count popup is open,
	/// before loading the lobby scene and closing this popup.
	/// </summary>
	private IEnumerator ShopMoveFunction()
	{
		yield return new WaitForSeconds(0.3f);
		while (GlobalController.IsOpenPopup(SystemPopUp.E_Type.PlayPointBuyCoutLack))
		{
			yield return null;
		}
		AssetManager.LoadLevel("LobbyLoading");
		OnBackPressed();
	}

	/// <summary>
	/// Before selecting a buff, checks gold against its own cost plus the costs already selected.
	/// For example, auto skill with both others on needs 800 + 400 + 400 = 1600; if gold is short,
	/// the toggle is switched back off.
	/// </summary>
	public void OnToggleChange_1(bool bToggle)
	{
		if (bToggle)
		{
			int num = 800;
			if ((eBuyBuff & E_BuyBuff.ATTACK_UP) > E_BuyBuff.NONE)
			{
				num += 400;
			}
			if ((eBuyBuff & E_BuyBuff.HP_UP) > E_BuyBuff.NONE)
			{
				num += 400;
			}
			if (CharacterStorage.CharacGold < num)
			{
				ToggleBtn[0].isOn = false;
			}
			else
			{
				eBuyBuff |= E_BuyBuff.AUTO_SKILL;
			}
		}
		else
		{
			eBuyBuff &= ~E_BuyBuff.AUTO_SKILL;
		}
		// The description index changes even when the toggle was reverted, so the matching text
		// still shows.
		buffDescriptIndex = 1;
		BuffTypeDescripImageSelect();
	}

	public void OnToggleChange_2(bool bToggle)
	{
		if (bToggle)
		{
			int num = 400;
			if ((eBuyBuff & E_BuyBuff.AUTO_SKILL) > E_BuyBuff.NONE)
			{
				num += 800;
			}
			if ((eBuyBuff & E_BuyBuff.HP_UP) > E_BuyBuff.NONE)
			{
				num += 400;
			}
			if (CharacterStorage.CharacGold < num)
			{
				ToggleBtn[1].isOn = false;
			}
			else
			{
				eBuyBuff |= E_BuyBuff.ATTACK_UP;
			}
		}
		else
		{
			eBuyBuff &= ~E_BuyBuff.ATTACK_UP;
		}
		buffDescriptIndex = 2;
		BuffTypeDescripImageSelect();
	}

	public void OnToggleChange_3(bool bToggle)
	{
		if (bToggle)
		{
			int num = 400;
			if ((eBuyBuff & E_BuyBuff.AUTO_SKILL) > E_BuyBuff.NONE)
			{
				num += 800;
			}
			if ((eBuyBuff & E_BuyBuff.ATTACK_UP) > E_BuyBuff.NONE)
			{
				num += 400;
			}
			if (CharacterStorage.CharacGold < num)
			{
				ToggleBtn[2].isOn = false;
			}
			else
			{
				eBuyBuff |= E_BuyBuff.HP_UP;
			}
		}
		else
		{
			eBuyBuff &= ~E_BuyBuff.HP_UP;
		}
		buffDescriptIndex = 3;
		BuffTypeDescripImageSelect();
	}

	/// <summary>
	/// Hides all four descriptions, then shows only the one at buffDescriptIndex.
	/// </summary>
	private void BuffTypeDescripImageSelect()
	{
		for (int i = 0; i < 4; i++)
		{
			BuffDescriptImage[i].enabled = false;
		}
		BuffDescriptImage[buffDescriptIndex].enabled = true;
	}

	public void ReceiveStageMap(OneMessage message)
	{
		switch (message.type)
		{
		case OneMessage.Type.STAGE_START_RESULT:
			// On success, stores the buffs globally, charges the same gold amounts the toggles
			// checked, and uses a play point unless play is free, before leaving for the game.
			if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
			{
				GlobalController.BuyBuff = eBuyBuff;
				if ((eBuyBuff & E_BuyBuff.AUTO_SKILL) > E_BuyBuff.NONE)
				{
					CharacterStorage.AddGold(-800L, false);
				}
				if ((eBuyBuff & E_BuyBuff.ATTACK_UP) > E_BuyBuff.NONE)
				{
					CharacterStorage.AddGold(-400L, false);
				}
				if ((eBuyBuff & E_BuyBuff.HP_UP) > E_BuyBuff.NONE)
				{
					CharacterStorage.AddGold(-400L, false);
				}
				if (!CharacterStorage.FreePlayPoint())
				{
					CharacterStorage.Current.UsePlayPoint();
				}
				if ((bool)PopupMgr.Instance)
				{
					PopupMgr.Instance.GotoInGame(loadStage, chapterInNumber);
				}
				else
				{
					// Closes this popup before loading the game scene; the stage numbers are
					// handed over through GlobalController's static fields.
					OnBackPressed();
					GlobalController.Instance.SetLoadingProgress(false, true);
					GlobalController.LoadStage = loadStage;
					GlobalController.SelectChapterInStageNumber = chapterInNumber;
					AssetManager.LoadLevel("InGameUI");
				}
			}
			else if (PopupMgr.Instance == null)
			{
				GlobalController.Instance.SetLoadingProgress(false, true);
			}
			break;
		}
	}

	/// <summary>
	/// Removes the persistent stage-start handler, but only while a NetworkScript instance exists.
	/// It then clears fonts, sprites and references held by the popup.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();
		if (NetworkScript.IsInstance)
		{
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.STAGE_START_RESULT, null);
		}
		Txt_StageName.font = null;
		Txt_StageDescript.font = null;
		Txt_Cunsume.font = null;
		Txt_RemainCount.font = null;
		Txt_StageName = null;
		Txt_StageDescript = null;
		Txt_Cunsume = null;
		Txt_RemainCount = null;
		rewardIcon = null;
		Img_BossIcon.sprite = null;
		for (int i = 0; i < BuffDescriptImage.Length; i++)
		{
			BuffDescriptImage[i].sprite = null;
		}
		Img_BossIcon = null;
		BuffDescriptImage = null;
		difficultySprite = null;
		ToggleBtn = null;
	}
}
