/*
 * Shows the card-placement popup for the current dungeon (DungeonInfo.current): the cards placed
 * in it, the three cards or piece stacks its next level needs, the level-up cost and time, and a
 * once-a-second countdown of work time and clear cost. Awake creates the per-slot candidate lists
 * and then opens the popup through SetActive(true), which loads the sprite sheets that Replace,
 * MonsterCardSetting and SetIconSetting index into. Replace runs MonsterCardSetting and
 * SetIconSetting; it runs on open and after a card is placed. Placing a card goes through
 * Pop_DungeonCardView and a MINE_MONSTER request, while finishing work and upgrading go through
 * OnButtonUp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.zalronix.p2;
using FenneVo;
using UnityEngine;
using UnityEngine.UI;

public class Pop_DungeonCardPlace : UI_Root
{
	public GameObject SelectObj;
	public SoaScrollView ScrollView;
	public Image TitleBaseImage;
	public Image TitleImage;
	public Text TitleLevel;
	public Text NowClearCost;
	public Text InfoTime;
	public Button LvUpBtn;
	public Text[] LevelUpBtnText = new Text[5];
	public Image CoverImage;
	public Transform TransCardBtn;
	public SoaItemIcon[] monsterIcon = new SoaItemIcon[3];
	public GameObject[] iconBlind = new GameObject[3];
	public Text[] NeedPieceCount = new Text[3];
	public Image[] ArrowImage = new Image[3];
	public SoaItemIcon[] placeMonsterIcons = new SoaItemIcon[4];
	public Text[] placeMonsterNames = new Text[4];
	public Text[] placeMonsterAttributes = new Text[4];
	public Text[] placeMonsterAttacks = new Text[4];
	public Image[] AttributeImage = new Image[4];
	private Sprite[] TitleBaseSprite;
	private Sprite[] AttributeSprite;
	private Sprite[] TitleNameSprite;
	private bool bActive;
	/// <summary>
	/// Child index under TransCardBtn of the card slot the player picked; -1 means none, which
	/// keeps SetIconSetting from showing the selection marker.
	/// </summary>
	private int nSelectIndex = -1;
	/// <summary>
	/// One list per required upgrade slot, holding the free cards with the needed UID and rating;
	/// element 0 is the card shown and sent, and OnButtonUpMonsterPlus rotates it.
	/// </summary>
	private List<IngameCardData>[] useAbleCard = new List<IngameCardData>[3];
	private List<IngameCardData> freeCard;
	/// <summary>
	/// Filled by ref in MonsterCardSetting for the next level; a UID of 0 means that slot needs
	/// nothing.
	/// </summary>
	private int[] nArrNeedCardUID = new int[3];
	private int[] nArrNeedCardRating = new int[3];
	/// <summary>
	/// Set false by MonsterCardSetting when any needed slot has neither a free card nor enough
	/// pieces, and OnButtonUp case 2 then shows a warning instead of upgrading.
	/// </summary>
	private bool upgradeAble;
	/// <summary>
	/// Materials passed to UpgradeRequest, at most one entry per required slot, cleared and rebuilt
	/// on every MonsterCardSetting.
	/// </summary>
	private List<DungeonUpgradeCardInfo> SendCardInfo = new List<DungeonUpgradeCardInfo>();
	private const int CardValue = 4;

	protected override void Awake()
	{
		base.Awake();
		base.SetActiveObj(true);
		// Each scroll move calls ReplaceTrigger, which redraws only the placed-card rows.
		ScrollView.Replace = ReplaceTrigger;
		// Slots whose needed UID is 0 are never reassigned in MonsterCardSetting, so these empty
		// lists are what OnButtonUp and OnButtonUpMonsterPlus read for them.
		for (int i = 0; i < useAbleCard.Length; i++)
		{
			useAbleCard[i] = new List<IngameCardData>();
		}
		SetActive(true);
	}

	public override void SetActive(bool bActive)
	{
		// Repeated calls with the same state do nothing, so the sprite sheets are loaded once per
		// open.
		if (this.bActive == bActive)
		{
			return;
		}
		this.bActive = bActive;
		if (bActive)
		{
			MyTransform.SetParent(cPopupMgr.transform);
			MyTransform.localScale = new Vector2(1f, 1f);
			MyTransform.position = new Vector2(0f, -9f);
			cPopupMgr.SetSiblingIndex(MyTransform);
			base.OpenSoundPlay();
			ShowShadowBG(true);
			// These sheets are indexed by Replace, MonsterCardSetting and SetIconSetting, so they
			// must be loaded before Replace runs below; closing drops them.
			TitleBaseSprite = AssetManager.LoadAll<Sprite>("Mydungeon/ui_mydungeon_4");
			AttributeSprite = AssetManager.LoadAll<Sprite>("Mydungeon/ui_mydungeon_2");
			TitleNameSprite = AssetManager.LoadAll<Sprite>("Mydungeon/ui_mydungeon_text_1");
			SelectObj.SetActive(false);
			nSelectIndex = -1;
			// The placement scroll always has three items.
			ScrollView.SetMaxItemCount(3);
			ScrollView.ResetIndex(0);
			Replace();
		}
		else
		{
			TitleBaseSprite = null;
			AttributeSprite = null;
			TitleNameSprite = null;
			MyTransform.position = base.basePosition;
			ShowShadowBG(false);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public void OnEnable()
	{
		// Starts the countdown each time the object is enabled; Unity stops the coroutine when the
		// object is disabled or destroyed.
		StartCoroutine(Timer());
	}

	private IEnumerator Timer()
	{
		while (true)
		{
			// TotalHours truncated to int keeps whole days in the hour count, e.g. 1 day 2 hours 5
			// minutes shows 26 hours, 5 minutes, 0 seconds; RemainTime is read separately for each
			// part.
			InfoTime.text = $"{(int)(DungeonInfo.current.RemainTime.TotalHours)}시 {DungeonInfo.current.RemainTime.Minutes}분 {DungeonInfo.current.RemainTime.Seconds}초";
			NowClearCost.text = DungeonInfo.current.costWorkEnd.ToString();
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// StandIndex is ignored because the placed-card rows do not depend on the scroll position.
	/// </summary>
	private void ReplaceTrigger(int StandIndex)
	{
		SetIconSetting();
	}

	public void SetIconSetting()
	{
		// Every row is reset first with the placeholder item image and empty texts, so rows with
		// no placed card show blank.
		Sprite itemImg = cPopupMgr.GetItemImg(0);
		for (int i = 0; i < 4; i++)
		{
			placeMonsterIcons[i].SetItemIcon(null, null, 0, E_Rating.D, null);
			AttributeImage[i].sprite = itemImg;
			placeMonsterNames[i].text = string.Empty;
			placeMonsterAttributes[i].text = string.Empty;
			placeMonsterAttacks[i].text = string.Empty;
		}
		for (int j = 0; j < DungeonInfo.current.CardList.Count; j++)
		{
			// Each placed card fills the row at its Position + 1, so Position 0 lands in row 1.
			Sprite cardImg = cPopupMgr.GetCardImg(DungeonInfo.current.CardList[j].nUID);
			placeMonsterIcons[DungeonInfo.current.CardList[j].Position + 1].SetItemIcon(null, cardImg, DungeonInfo.current.CardList[j].byLevel, DungeonInfo.current.CardList[j].eRating);
			placeMonsterNames[DungeonInfo.current.CardList[j].Position + 1].text = DungeonInfo.current.CardList[j].szName;
			placeMonsterAttributes[DungeonInfo.current.CardList[j].Position + 1].text = COptionFunction.AttributeFunction(DungeonInfo.current.CardList[j].eCardAttribute);
			placeMonsterAttacks[DungeonInfo.current.CardList[j].Position + 1].text = DungeonInfo.current.CardList[j].nAttack.ToString();
			// The row marker uses sprite 12 of the attribute sheet when the card's attribute
			// equals the dungeon's, and 13 otherwise.
			if (DungeonInfo.current.Attribute == DungeonInfo.current.CardList[j].eCardAttribute)
			{
				AttributeImage[DungeonInfo.current.CardList[j].Position + 1].sprite = AttributeSprite[12];
			}
			else
			{
				AttributeImage[DungeonInfo.current.CardList[j].Position + 1].sprite = AttributeSprite[13];
			}
		}
		// Keeps the selection marker on the chosen card button after a redraw; scale is reset
		// because SetParent keeps the world scale by default.
		if (nSelectIndex >= 0)
		{
			SelectObj.SetActive(true);
			Transform transform = SelectObj.transform;
			transform.SetParent(TransCardBtn.transform.GetChild(nSelectIndex).transform);
			transform.localScale = new Vector3(1f, 1f, 1f);
			transform.localPosition = Vector2.zero;
		}
	}

	public void OnButtonUp(int nIndex)
	{
		switch (nIndex)
		{
		case 0:
			OnBackPressed();
			break;
		case 1:
			// Finishing work needs at least one placed card and CharacterStorage.CharacCache of at
			// least costWorkEnd; either shortage shows a warning and sends nothing.
			if (DungeonInfo.current.CardList.Count <= 0)
			{
				((Pop_CommonWarning)PopupMgr.Instance.ShowPopup(E_UI_Index.COMMONWARNING)).Replace(E_Warning_Type.PLEASE_PLACE_CARD);
			}
			else if (CharacterStorage.CharacCache < DungeonInfo.current.costWorkEnd)
			{
				((Pop_CommonWarning)PopupMgr.Instance.ShowPopup(E_UI_Index.COMMONWARNING)).Replace(E_Warning_Type.CASH_LACK);
			}
			else
			{
				NetworkScript.Instance.SendMineBuild(DungeonInfo.current.Uid);
				// Gems are deducted and WorkComplete applied only on success, but the popup closes
				// whatever the result; RegisterCallMethod is then called with the type alone.
				NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MINE_BUILD_RESULT, delegate(OneMessage message)
				{
					if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
					{
						CharacterStorage.AddGem(-DungeonInfo.current.costWorkEnd);
						DungeonInfo.current.WorkComplete(message.mineBuildResult.etime);
					}
					NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MINE_BUILD_RESULT);
					OnBackPressed();
				});
			}
			break;
		case 2:
		{
			bool flag = false;
			// upgradeAble comes from the last MonsterCardSetting run.
			if (!upgradeAble)
			{
				((Pop_CommonWarning)PopupMgr.Instance.ShowPopup(E_UI_Index.COMMONWARNING)).Replace(E_Warning_Type.DUNGEON_CARD_ERROR);
				break;
			}
			// Only the head card of each slot, the one that would be consumed, is checked; the
			// first rune with nUID above 0 stops both loops and asks for confirmation.
			for (int i = 0; i < 3; i++)
			{
				if (useAbleCard[i].Count != 0 && useAbleCard[i][0].stRuneData.Length > 0)
				{
					for (int j = 0; j < useAbleCard[i][0].stRuneData.Length; j++)
					{
						if (useAbleCard[i][0].stRuneData[j].nUID > 0)
						{
							flag = true;
							break;
						}
					}
					if (flag)
					{
						break;
					}
				}
			}
			if (flag)
			{
				// UpgradeRequest is sent only if the player confirms; cancelling just closes the
				// system popup and leaves this popup open.
				GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.DungeonCardRuneWarning, null, delegate(SystemPopUp popup, E_SP eSP)
				{
					popup.Close();
					if (eSP == E_SP.Ok)
					{
						DungeonInfo.current.UpgradeRequest(OnBackPressed, SendCardInfo);
					}
				});
			}
			else
			{
				DungeonInfo.current.UpgradeRequest(OnBackPressed, SendCardInfo);
			}
			break;
		}
		}
	}

	public void OnCardButtonUp(int nindex)
	{
		nSelectIndex = nindex + ScrollView.StandIndex - 1;
		SelectObj.SetActive(true);
		Transform transform = SelectObj.transform;
		transform.SetParent(TransCardBtn.transform.GetChild(nSelectIndex).transform);
		transform.localPosition = Vector2.zero;
		// The card picked in Pop_DungeonCardView comes back through this delegate; nSelectIndex is
		// read when the card is picked, not when the button was pressed.
		Pop_DungeonCardView pop_DungeonCardView = (Pop_DungeonCardView)cPopupMgr.ShowPopup(E_UI_Index.DUNGEONCARDVIEW);
		pop_DungeonCardView.SetType(Pop_DungeonCardView.ViewType.CardPlace, delegate(IngameCardData cardData)
		{
			// The sent position combines dungeon index and slot, e.g. Index 2 and slot 1 give 21.
			int nPosition = DungeonInfo.current.Index * 10 + nSelectIndex;
			NetworkScript.Instance.SendMineMonster(cardData.LIndex1, cardData.LIndex2, DungeonInfo.current.Uid, nPosition);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MINE_MONSTER_RESULT, delegate(OneMessage message)
			{
				// On success the card is stored, end time and Work state set, cards resorted, this
				// popup redrawn and the picker closed; on failure the picker stays open.
				if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
				{
					DungeonInfo.current.AddMonster(nPosition, cardData);
					DungeonInfo.current.SetEndTime(message.mineMonsterResult.etime);
					DungeonInfo.current.state = DungeonState.Work;
					CharacterStorage.Current.SortCardData();
					Replace();
					pop_DungeonCardView.OnBackPressed();
				}
				NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MINE_MONSTER_RESULT);
			});
		});
	}

	public void OnButtonUpMonsterPlus(int nBtn)
	{
		// A visible blind marks a slot short of pieces, so the button opens stage navigation for
		// that card instead of cycling candidates.
		if (iconBlind[nBtn].activeSelf)
		{
			Pop_Navigation.nSelectMonsterImage = nArrNeedCardUID[nBtn];
			Pop_Navigation.nSelectMonsterPieceUID = Pop_Navigation.nSelectMonsterImage + 30000;
			PopupMgr.Instance.ShowPopup(E_UI_Index.STAGE_NAVIGATION);
		}
		else
		{
			// With one candidate or none there is nothing to cycle.
			if (useAbleCard[nBtn].Count <= 1)
			{
				return;
			}
			// Moves the head candidate to the end so the next one becomes the card shown and sent,
			// e.g. [A, B, C] becomes [B, C, A].
			IngameCardData item = useAbleCard[nBtn][0];
			useAbleCard[nBtn].Remove(item);
			useAbleCard[nBtn].Add(item);
			item = useAbleCard[nBtn][0];
			Sprite cardImg = cPopupMgr.GetCardImg(item.nUID);
			monsterIcon[nBtn].SetItemIcon(null, cardImg, item.byLevel, item.eRating);
			monsterIcon[nBtn].ChangeAnimation();
			// All candidates share the needed UID, so the SendCardInfo entry holding the old head
			// is matched by nUID and pointed at the new head.
			for (int i = 0; i < SendCardInfo.Count; i++)
			{
				if (SendCardInfo[i].CardInfo != null && item.nUID == SendCardInfo[i].CardInfo.nUID)
				{
					SendCardInfo[i].CardInfo = item;
				}
			}
		}
	}

	public void Replace()
	{
		MonsterCardSetting();
		TitleLevel.text = DungeonInfo.current.Level.ToString();
		// Both sprite indexes come from the dungeon's Type and Attribute, e.g. Type 3 and
		// Attribute 2 give title index (3 - 2) * 6 + 2 + 1 = 9.
		TitleBaseImage.sprite = TitleBaseSprite[(byte)DungeonInfo.current.Attribute];
		int num = (int)DungeonInfo.current.Type - 2;
		int num2 = num * 6 + (byte)DungeonInfo.current.Attribute + 1;
		TitleImage.sprite = TitleNameSprite[num2];
		TitleImage.SetNativeSize();
		// Three button states: at MaxUpAbleLevel the button is disabled and shows only that level;
		// at or above UpAbleLevel the cover shows and texts clear; below it, next level, both
		// costs and needed time are shown.
		if (DungeonInfo.current.Level >= DungeonInfo.current.MaxUpAbleLevel)
		{
			LvUpBtn.interactable = false;
			CoverImage.enabled = false;
			for (int i = 0; i < 4; i++)
			{
				LevelUpBtnText[i].text = string.Empty;
			}
			LevelUpBtnText[4].text = DungeonInfo.current.MaxUpAbleLevel.ToString();
		}
		else
		{
			LvUpBtn.interactable = true;
			LevelUpBtnText[4].text = string.Empty;
			if (DungeonInfo.current.Level >= DungeonInfo.current.UpAbleLevel)
			{
				CoverImage.enabled = true;
				for (int j = 0; j < 4; j++)
				{
					LevelUpBtnText[j].text = string.Empty;
				}
			}
			else
			{
				TimeSpan timeSpan = DungeonInfo.current.needTimeLvUp;
				CoverImage.enabled = false;
				LevelUpBtnText[0].text = (DungeonInfo.current.Level + 1).ToString();
				LevelUpBtnText[1].text = DungeonInfo.current.costLvUp(0).ToString();
				LevelUpBtnText[2].text = string.Format("{0}시 {1}분 {2}초", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
				LevelUpBtnText[3].text = DungeonInfo.current.costLvUp(1).ToString();
			}
		}
		SetIconSetting();
	}

	public void MonsterCardSetting()
	{
		// SendCardInfo and upgradeAble are rebuilt from scratch for the next level, so they
		// reflect the current free cards and pieces.
		SendCardInfo.Clear();
		Sprite itemImg = cPopupMgr.GetItemImg(0);
		freeCard = CharacterStorage.Current.GetFreeCard();
		DungeonsConstructionConsumptionManager.GetInstance().GetConsumptionMonsterCardInfo((E_DUNGEON_KIND)DungeonInfo.current.Type, (E_DUNGEON_DETAIL_KIND)DungeonInfo.current.Attribute, DungeonInfo.current.Level + 1, ref nArrNeedCardRating, ref nArrNeedCardUID);
		upgradeAble = true;
		for (int i = 0; i < 3; i++)
		{
			int nNeedUID = nArrNeedCardUID[i];
			// A slot needing nothing shows a placeholder, adds no SendCardInfo entry and keeps its
			// previous candidate list.
			if (nNeedUID == 0)
			{
				monsterIcon[i].SetIconType(SoaItemIcon.E_Icon_Type.GENERAL);
				monsterIcon[i].SetItemIcon(null, TitleBaseSprite[6], 0, E_Rating.D);
				iconBlind[i].SetActive(false);
				ArrowImage[i].enabled = false;
				continue;
			}
			E_Rating eNeedRating = (E_Rating)(byte)nArrNeedCardRating[i];
			// Free cards are preferred over pieces; the head match becomes this slot's
			// SendCardInfo entry.
			useAbleCard[i] = freeCard.FindAll((IngameCardData card) => card.eRating == eNeedRating && card.nUID == nNeedUID);
			if (useAbleCard[i].Count > 0)
			{
				Sprite cardImg = cPopupMgr.GetCardImg(nNeedUID);
				monsterIcon[i].SetIconType(SoaItemIcon.E_Icon_Type.MONSTERCARD);
				monsterIcon[i].SetItemIcon(null, cardImg, useAbleCard[i][0].byLevel, eNeedRating);
				NeedPieceCount[i].text = string.Empty;
				DungeonUpgradeCardInfo dungeonUpgradeCardInfo = new DungeonUpgradeCardInfo();
				dungeonUpgradeCardInfo.CardInfo = useAbleCard[i][0];
				SendCardInfo.Add(dungeonUpgradeCardInfo);
			}
			else
			{
				// With no matching card, pieces that make the needed card count if their bundle
				// reaches the rating's max; e.g. 8 of 10 shows "8/10", blinds the slot and blocks
				// the upgrade.
				IngameMPData ingameMPData = CharacterStorage.Current.MonsterPieceData.Find((IngameMPData piece) => piece.GetMakeCardID() == nNeedUID);
				if (ingameMPData != null)
				{
					int bundle = ingameMPData.bundle;
					int num = CMonsterCardPiece.DungeonMonsterCardPieceMaxCount(eNeedRating);
					Sprite cardImg2 = cPopupMgr.GetCardImg(nNeedUID);
					monsterIcon[i].SetIconType(SoaItemIcon.E_Icon_Type.MONSTER_PIECE);
					monsterIcon[i].SetItemIcon(null, cardImg2, 0, eNeedRating, cPopupMgr.GetMonsterPiece());
					NeedPieceCount[i].text = bundle + "/" + num;
					if (bundle >= num)
					{
						DungeonUpgradeCardInfo dungeonUpgradeCardInfo2 = new DungeonUpgradeCardInfo();
						dungeonUpgradeCardInfo2.MPInfo = ingameMPData;
						// Only the required count is sent, not the whole bundle.
						dungeonUpgradeCardInfo2.nBundle = num;
						SendCardInfo.Add(dungeonUpgradeCardInfo2);
						iconBlind[i].SetActive(false);
					}
					else
					{
						DungeonUpgradeCardInfo item = new DungeonUpgradeCardInfo();
						SendCardInfo.Add(item);
						iconBlind[i].SetActive(true);
						upgradeAble = false;
					}
				}
				else
				{
					// With neither card nor pieces the icon is blank and the upgrade is blocked,
					// but no SendCardInfo entry is added and the blind is left as it was.
					monsterIcon[i].SetIconType(SoaItemIcon.E_Icon_Type.MONSTERCARD);
					monsterIcon[i].SetItemIcon(null, null, 0, E_Rating.D);
					upgradeAble = false;
				}
			}
			// The arrow shows only when another candidate exists to cycle to; piece slots have an
			// empty list, so it stays off.
			if (useAbleCard[i].Count > 1)
			{
				ArrowImage[i].enabled = true;
			}
			else
			{
				ArrowImage[i].enabled = false;
			}
		}
	}

	public override void OnBackPressed()
	{
		// Hides this popup, then asks the current dungeon to redraw from its own data.
		cPopupMgr.ShowPopup(E_UI_Index.DUNGEONCARDPLACE, bShow: false);
		SelectObj.SetActive(false);
		DungeonInfo.current.Replace(DungeonInfo.current);
	}

	public override void OnDestroy()
	{
		// Drops references to scene objects, fonts and sprites; the null checks cover fields left
		// unassigned.
		base.OnDestroy();
		SelectObj = null;
		ScrollView = null;
		TitleBaseImage = null;
		TitleImage = null;
		if (TitleLevel != null)
		{
			TitleLevel.font = null;
		}
		if (NowClearCost != null)
		{
			NowClearCost.font = null;
		}
		if (InfoTime != null)
		{
			InfoTime.font = null;
		}
		TitleLevel = null;
		NowClearCost = null;
		InfoTime = null;
		LvUpBtn = null;
		for (int i = 0; i < LevelUpBtnText.Length; i++)
		{
			if (LevelUpBtnText[i] != null)
			{
				LevelUpBtnText[i].font = null;
			}
		}
		LevelUpBtnText = null;
		if (CoverImage != null)
		{
			CoverImage.sprite = null;
		}
		CoverImage = null;
		for (int j = 0; j < placeMonsterNames.Length; j++)
		{
			if (placeMonsterNames[j] != null)
			{
				placeMonsterNames[j].font = null;
			}
		}
		for (int k = 0; k < placeMonsterAttributes.Length; k++)
		{
			if (placeMonsterAttributes[k] != null)
			{
				placeMonsterAttributes[k].font = null;
			}
		}
		for (int l = 0; l < placeMonsterAttacks.Length; l++)
		{
			if (placeMonsterAttacks[l] != null)
			{
				placeMonsterAttacks[l].font = null;
			}
		}
		placeMonsterNames = null;
		placeMonsterAttributes = null;
		placeMonsterAttacks = null;
		for (int m = 0; m < AttributeImage.Length; m++)
		{
			if (AttributeImage[m] != null)
			{
				AttributeImage[m].sprite = null;
			}
		}
		AttributeImage = null;
		placeMonsterIcons = null;
		TitleBaseSprite = null;
		AttributeSprite = null;
		TitleNameSprite = null;
		TransCardBtn = null;
		freeCard = null;
		useAbleCard = null;
		for (int n = 0; n < 3; n++)
		{
			if (ArrowImage[n] != null)
			{
				ArrowImage[n].sprite = null;
			}
		}
		ArrowImage = null;
		SendCardInfo = null;
	}
}
