/*
 * Runs the in-game shop screen, whose tab buttons each load a list of shop rows and show them in
 * one of two scroll views: a five-slot list for ordinary goods or a twelve-slot, two-per-row grid
 * for costumes. Scrolling and tab changes refill the visible slots through the Replace callbacks.
 * Tapping a slot checks inventory room and funds, then opens a confirm popup whose callback sends
 * the buy or billing request. Server replies arrive at the single handler registered in Awake,
 * which updates CharacterStorage balances and the VIP gauge. ShopInfo, selectTab, nSelectIndex and
 * nSelectCostume are shared by all of these steps, so a tab must be loaded before any selection or
 * reply is handled.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using FenneVo;
using System;
using com.zalronix.p2;
using IgaworksUnityAOS;

/// <summary>
/// Screen object that is switched on and off through SetActive; it also keeps the costume preview
/// applied to the current character until that preview is bought, reverted or the screen closes.
/// </summary>
public class UI_Shop : UI_Root {
	/// <summary>
	/// Each value is cast to int and used both as the radio button index and as the ShopData key,
	/// so the order of these members must match both.
	/// </summary>
	public enum Tab
	{
		Rune,
		CardCostume,
		Card,
		CharacterCostume,
		Equipment,
		Gold,
		Gem
	}
	
	public SoaScrollView 		ScrollView;
	public SoaScrollView 		ScrollViewCostume;
	
	public Transform 			TransSellItem;
	public Transform 			TransSellCostume;
	public Transform 			TransCostumeCharacter;
	
	public Image				SelectImage;
	/// <summary>
	/// Index 0 marks the selected weapon costume and index 1 the selected armor costume; each image
	/// is re-parented onto whichever grid slot holds that selection.
	/// </summary>
	public Image[]				SelectCostumeImage = new Image[2];
	public Radio_Group			RadioBtn;
	
	private Tab					selectTab;
	/// <summary>
	/// Holds the ShopInfo index previewed in each costume slot (0 weapon, 1 armor), or -1 when
	/// nothing is selected there.
	/// </summary>
	private int[]				nSelectCostume = new int[2];
	
	private Transform CostumeCharacterPos;
	/// <summary>
	/// Rows for the current tab; for costume tabs only rows whose item's byJob matches the current
	/// character's UID are kept.
	/// </summary>
	private stClientExportShopInfo[] ShopInfo;
	/// <summary>
	/// Index into ShopInfo of the last tapped item; the confirm callbacks and every server reply
	/// read this row, so it must not change while a purchase is pending.
	/// </summary>
	private int nSelectIndex;
	/// <summary>
	/// Set when a costume preview has been put on the character, so that leaving the tab or the
	/// screen calls SetEquipItem to restore the real equipment.
	/// </summary>
	private bool bCostumeChange;
	private bool bActive;

	public Transform[] ShopItemTrans = new Transform[5];
	private Image[] ShopItemImage = new Image[5];
	private Image[] ShopItemFreeImage = new Image[5];
	private Text[] ShopItemFreeText = new Text[5];
	
	public Image[] backgroundPiece = new Image[2];

	/// <summary>
	/// Icon sheet cache keyed by shop item UID divided by six; filled lazily by GetItemImg and
	/// emptied on tab change, back press and Dispose.
	/// </summary>
	protected Dictionary<int, Sprite[]> ShopItemIcon = new Dictionary<int, Sprite[]>();
	
	private Text[] CostumeCharacterText = new Text[2];
	/// <summary>
	/// Twelve costume slots, which form six rows of two in the costume grid.
	/// </summary>
	private GameObject[] ShopCostumeObj = new GameObject[12];
	private Image[] ShopCostumeImage = new Image[12];
	private Text[] CostumeName = new Text[12];
	private Text[] CostumeSellMoney = new Text[12];

	public GaugeBar vipExpBar;

	public Text TexrNowVipRating;
	public Text TexrNextVipRating;
	public Text TexrNextCasyCount;
	public Image ImgMaxVIPLevel;

	/// <summary>
	/// Redraws the VIP block; a positive gap between VIPLevel and prevLevel makes the gauge animate
	/// across that many levels at that speed and blocks popup events until OnEndGaugeMove has run
	/// its effect. Example: prevLevel 3 and VIPLevel 5 give a speed of 2 and two levels passed to
	/// SetGauge, or one if 5 is the maximum level, since the max branch lowers the count by one.
	/// </summary>
	void Replace_Vip(bool smoothGauge = false)
	{
		int levelDiff = CharacterStorage.VipInfo.VIPLevel - CharacterStorage.VipInfo.prevLevel;

		if (levelDiff > 0)
		{
			vipExpBar.SmoothSpeed = levelDiff;
			vipExpBar.OnEndSmoothChage = OnEndGaugeMove;
			cPopupMgr.EventEnable(false);
		}
		else
		{
			vipExpBar.SmoothSpeed = 1.2f;
			vipExpBar.OnEndSmoothChage = null;
		}

		// At max level there is no next rating or remaining point count to show, so both texts are
		// blanked and the max badge is shown instead.
		if (CharacterStorage.VipInfo.VIPLevel >= VipData.GetMaxLevel())
		{
			if (levelDiff > 0)
			{
				--levelDiff;
			}

			TexrNextCasyCount.text = string.Empty;
			TexrNextVipRating.text = string.Empty;
			ImgMaxVIPLevel.enabled = true;
		}
		else
		{
			TexrNextCasyCount.text = CharacterStorage.VipInfo.RemainNextVIPPoint.ToString();
			TexrNextVipRating.text = (CharacterStorage.VipInfo.VIPLevel + 1).ToString();
			ImgMaxVIPLevel.enabled = false;
		}

		vipExpBar.SetGauge(CharacterStorage.VipInfo.SetVipExp(0), smoothGauge, levelDiff);
		TexrNowVipRating.text = CharacterStorage.VipInfo.VIPLevel.ToString();
		CharacterStorage.VipInfo.SetVIPLevelUpSettingFunc();
	}

	/// <summary>
	/// Runs when the smooth gauge finishes a level-up move; spawns the level-up effect as a child
	/// of the current level text, scaled to 100, then defers the VIP popup.
	/// </summary>
	void OnEndGaugeMove()
	{
		Transform levelupTransform = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_buildup")).transform;
		levelupTransform.SetParent(TexrNowVipRating.transform);
		levelupTransform.localPosition = Vector2.zero;
		levelupTransform.localScale = new Vector3(100, 100, 1);
		
		StartCoroutine(WaiteEffect());
	}

	/// <summary>
	/// Waits half a second so the effect plays, then re-enables the popup events that Replace_Vip
	/// disabled and opens the VIP popup with its level-up effect.
	/// </summary>
	IEnumerator WaiteEffect()
	{
		yield return new WaitForSeconds(0.5f);
		cPopupMgr.EventEnable(true);
		Pop_VIP puVIP = (Pop_VIP)cPopupMgr.ShowPopup(E_UI_Index.VIP_POST);
		puVIP.LevelUpEffect();
	}
	
	/// <summary>
	/// Caches child components by fixed position, so the prefab layout must stay as follows: each
	/// item slot has its icon at child 0 and a free badge at child 1 with its text inside; each
	/// costume icon has image, name and a price holder whose first child is the price text. The
	/// same handler serves three message types and is unregistered in OnDestroy.
	/// </summary>
	protected override void Awake()
	{
		ScrollView.Replace = ReplaceTrigger;
		ScrollViewCostume.Replace = ReplaceTriggerCostume;
		
		SelectImage.enabled = false;
		for (int i=0; i<2; i++)
		{
			nSelectCostume[i] = -1;
			SelectCostumeImage[i].enabled = false;
		}
		
		RadioBtn.SelectCall = TabButtonUp;
		
		for (int i=0; i<5; i++)
		{
			ShopItemImage[i] = ShopItemTrans[i].GetChild(0).GetComponent<Image>();
			ShopItemFreeImage[i] = ShopItemTrans[i].GetChild(1).GetComponent<Image>();
			ShopItemFreeText[i] = ShopItemTrans[i].GetChild(1).GetChild(0).GetComponent<Text>();
		}
		
		Transform CostumeSellTrans = TransSellCostume.GetChild(0).transform;
		for (int i=0; i<12; i++)
		{
			Transform Icon= CostumeSellTrans.GetChild(i).transform;
			ShopCostumeObj[i] = Icon.gameObject;
			ShopCostumeImage[i] = Icon.GetChild(0).GetComponent<Image>();
			CostumeName[i] = Icon.GetChild(1).GetComponent<Text>();
			CostumeSellMoney[i] = Icon.GetChild(2).GetChild(0).GetComponent<Text>();
		}
		
		CostumeCharacterPos = TransCostumeCharacter.GetChild(1).transform;
		for (int i=0; i<2; i++)
		{
			CostumeCharacterText[i] = TransCostumeCharacter.GetChild(3).GetChild(i).GetComponent<Text>();
		}
		
		NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.SHOP_BUY_RESULT, ReceiveUI_ShopBuyResult);
		NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PAYLOAD_REQUEST_RESULT, ReceiveUI_ShopBuyResult);
		NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PAYMENTS_REQUEST_RESULT, ReceiveUI_ShopBuyResult);
		base.Awake();
	}

	/// <summary>
	/// The early return makes repeated calls with the same state no-ops; opening resets every
	/// selection and shows the item panel, and closing blanks all icons and restores the
	/// character's real equipment when a costume preview was applied.
	/// </summary>
	public override void SetActive(bool bActive)
	{
		if (this.bActive == bActive)
			return;
		this.bActive = bActive;
		
		SetActiveObj(bActive);
		if(bActive)
		{
			Camera.main.transform.position = this.basePosition + new Vector3(0f, 0f, -10f);
			nSelectIndex = 0;
			SelectImage.enabled = false;
			for (int i=0; i<2; i++)
			{
				nSelectCostume[i] = -1;
				SelectCostumeImage[i].enabled = false;
			}
			
			TransSellItem.gameObject.SetActive(true);
			TransSellCostume.gameObject.SetActive(false);
			TransCostumeCharacter.gameObject.SetActive(false);

			Sprite[] list = AssetManager.LoadAll<Sprite>("UI_Image/ui_shop_2");
			backgroundPiece[0].sprite = list[0];
			backgroundPiece[1].sprite = list[1];

			// The flag is consumed here so the lobby loading object is removed only on the first
			// opening after coming from the lobby.
			if(GlobalController.LobbyToShop)
			{
				GlobalController.LobbyToShop = false;
				GameObject lobbyToGameLoading = GameObject.FindWithTag("LobbyLoading");
				if(lobbyToGameLoading != null)
					lobbyToGameLoading.SendMessage("SelfDestroy", SendMessageOptions.DontRequireReceiver);
			}

			Replace_Vip(false);
			cPopupMgr.puOpenCard.SetReady(this, null);
		}
		else
		{
			cPopupMgr.puOpenCard.Clear();
			backgroundPiece[0].sprite = null;
			backgroundPiece[1].sprite = null;
			ShopItemIconSetting(true);
			ShopCostumeIconSetting(true);
			if (CharacterMovement.Gamer)
			{
				if (bCostumeChange)
				{
					bCostumeChange = false;
					CharacterMovement.Gamer.SetEquipItem();
				}
				CharacterMovement.Gamer.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Goes through the radio group with the tab's int value instead of setting selectTab directly.
	/// </summary>
	public void SetTab(Tab tab)
	{
		RadioBtn.RadioButtonUp((int)tab);
	}
	
	/// <summary>
	/// Without a selected character only the Gem tab may open: the radio is forced back to Gem and
	/// any other tab shows a warning and stops. Otherwise the icon cache and asset bundles are
	/// released before the new tab's rows are loaded.
	/// </summary>
	public void TabButtonUp(int nBtn)
	{
		if (CharacterMovement.Gamer == null)
		{
			RadioBtn.SelectButton((int)Tab.Gem);
			if (nBtn != (int)Tab.Gem)
			{
				Pop_CommonWarning popup = (Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING);
				popup.Replace(E_Warning_Type.CHARACTER_NOT_SELECT);
				return;
			}
		}
		ShopItemIcon.Clear();
		AssetManager.UnloadAssetBundle();

		selectTab = (Tab)nBtn;
		nSelectIndex = 0;
		SelectImage.enabled = false;
		for (int i=0; i<2; i++)
		{
			nSelectCostume[i] = -1;
			SelectCostumeImage[i].enabled = false;
		}
		
		// Both costume tabs share the costume grid and character stage; the character stands at
		// CostumeCharacterPos there and at the origin for other tabs.
		bool bCostume = (selectTab == Tab.CardCostume || selectTab == Tab.CharacterCostume);
		TransSellItem.gameObject.SetActive(!bCostume);
		TransSellCostume.gameObject.SetActive(bCostume);
		TransCostumeCharacter.gameObject.SetActive(bCostume);
		
		if (CharacterMovement.Gamer)
		{
			CharacterMovement.Gamer.gameObject.SetActive(true);
			CharacterMovement.Gamer.transform.position = (bCostume) ? CostumeCharacterPos.position : Vector3.zero;
			CharacterMovement.Gamer.AMTSetPlay(HashIDs.LobbyStop);
		}
		
		if (bCostume)
		{
			CostumeReplace();
			ScrollViewCostume.ResetIndex(0);
		}
		else
		{
			Replace();
			ScrollView.ResetIndex(0);
		}
		
		// Leaving the character costume tab drops any preview by re-equipping the character's real
		// items.
		if (selectTab != Tab.CharacterCostume && bCostumeChange)
		{
			bCostumeChange = false;
			CharacterMovement.Gamer.SetEquipItem();
			CharacterMovement.Gamer.AMTSetPlay(HashIDs.LobbyStop);
		}
	}
	
	/// <summary>
	/// Turns the tapped slot into a ShopInfo index from the scroll view's 1-based StandIndex.
	/// Example: list slot 2 with StandIndex 3 gives 2 + 3 - 1 = 4; costume slot 5 with StandIndex 2
	/// gives 5 + (2 - 1) * 2 = 7. Taps past the end of ShopInfo are ignored.
	/// </summary>
	public void ItemSelectButtonUp(int nBtn)
	{
		if (selectTab != Tab.CardCostume && selectTab != Tab.CharacterCostume)
			nSelectIndex = nBtn + ScrollView.StandIndex - 1;
		else
			nSelectIndex = nBtn + (ScrollViewCostume.StandIndex-1)*2;
		
		if (ShopInfo.Length == 0)
			return;
		
		if (ShopInfo.Length <= nSelectIndex)
			return;

		int customCount = 0;
		// A nonzero customCount means the item still has free uses; the fund checks below then
		// pass and the confirm popup shows a price of 0.
		CharacterStorage.VipInfo.GetCheckShopFreeItemFunc(ShopInfo[nSelectIndex].nShopItemUID, ref customCount);
		
		// Inventory caps come before any payment popup: card item 3003 is refused above 189 cards,
		// character costumes above 47, equipment items 5006 and 5007 above 14 items, and other
		// equipment at 24 or more.
		if (selectTab == Tab.Card)
		{
			if (ShopInfo[nSelectIndex].nShopItemUID == 3003 && CharacterStorage.Current.MonsterCardData.Count > 189)
			{
				Pop_CommonWarning popup = (Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING);
				popup.Replace(E_Warning_Type.INVAN_SIZE_OVER);
				return;
			}
		}
		else if (selectTab == Tab.CharacterCostume)
		{
			if (CharacterStorage.Current.InvanCostumeData.Count > 47)
			{
				Pop_CommonWarning popup = (Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING);
				popup.Replace(E_Warning_Type.INVAN_SIZE_OVER);
				return;
			}
		}
		else if (selectTab == Tab.Equipment)
		{
			if (ShopInfo[nSelectIndex].nShopItemUID == 5006 || ShopInfo[nSelectIndex].nShopItemUID == 5007) {
				if (CharacterStorage.Current.InvanItemData.Count > 14) {
					Pop_CommonWarning popup = (Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING);
					popup.Replace(E_Warning_Type.INVAN_SIZE_OVER);
					return;
				}
			} else {
				if (CharacterStorage.Current.InvanItemData.Count >= 24) {
					Pop_CommonWarning popup = (Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING);
					popup.Replace(E_Warning_Type.SHOP_ITEM_FULL);
					return;
				}
			}
		}
		
		if (selectTab != Tab.CardCostume && selectTab != Tab.CharacterCostume)
		{
			SelectImage.transform.localPosition = ShopItemTrans[nBtn].localPosition;
			// nSellCondition picks the payment path: 0 pays gold through the item sell popup, 1
			// pays cash and 3 pays friendship points through the cash question popup, and 2 starts
			// store billing. During the tutorial the balance checks are skipped.
			if (ShopInfo[nSelectIndex].nSellCondition == 0)
			{
				if (customCount == 0 &&
					CharacterStorage.CharacGold < ShopInfo[nSelectIndex].nSellMoney && CharacterStorage.IsProgressTutorial() == false)
				{
					Pop_CommonWarning popup = (Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING);
					popup.Replace(E_Warning_Type.GOLD_LACK);
					return;
				}
				cPopupMgr.ItemSell.nSellType = 11;
				cPopupMgr.ItemSell.nSellMoney = (customCount == 0) ? ShopInfo[nSelectIndex].nSellMoney : 0;
				
				cPopupMgr.ItemSell.Replace();
				Pop_EquipItemSell popup2 = (Pop_EquipItemSell)cPopupMgr.ShowPopup(E_UI_Index.EQUIPITEMINFO_SELL);
				popup2.OnResult = SendChoice;
			}
			else if (ShopInfo[nSelectIndex].nSellCondition == 1)
			{
				if (customCount == 0 &&
					CharacterStorage.CharacCache < ShopInfo[nSelectIndex].nSellMoney && CharacterStorage.IsProgressTutorial() == false)
				{
					Pop_CommonWarning popup = (Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING);
					popup.Replace(E_Warning_Type.CASH_LACK);
					return;
				}
				Pop_QuestionCash popup2 = (Pop_QuestionCash)cPopupMgr.ShowPopup(E_UI_Index.QUESTIONCASH);
				popup2.Replace(E_CashQuestion_Type.SHOP_BUY);
				popup2.szMoneyText.text = (customCount == 0) ? ShopInfo[nSelectIndex].nSellMoney.ToString() : 0.ToString();
				popup2.CashQuestionFunc = SendChoice;
			}
			else if (ShopInfo[nSelectIndex].nSellCondition == 2)
			{
				Pop_QuestionCash popup2 = (Pop_QuestionCash)cPopupMgr.ShowPopup(E_UI_Index.QUESTIONCASH);
				popup2.Replace(E_CashQuestion_Type.SHOP_BUY_CASH);
				popup2.szMoneyText.text = ShopInfo[nSelectIndex].nSellMoney.ToString();
				popup2.CashQuestionFunc = Billing;
			}
			else if (ShopInfo[nSelectIndex].nSellCondition == 3)
			{
				if (customCount == 0 &&
					CharacterStorage.Current.friendShipPoint < ShopInfo[nSelectIndex].nSellMoney && CharacterStorage.IsProgressTutorial() == false)
				{
					Pop_CommonWarning popup = (Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING);
					popup.Replace(E_Warning_Type.FRIENDSHIPPOINT_LACK);
					return;
				}
				Pop_QuestionCash popup2 = (Pop_QuestionCash)cPopupMgr.ShowPopup(E_UI_Index.QUESTIONCASH);
				popup2.Replace(E_CashQuestion_Type.SHOP_BUY_FRIENDSHIP);
				popup2.szMoneyText.text = (customCount == 0) ? ShopInfo[nSelectIndex].nSellMoney.ToString() : 0.ToString();
				popup2.CashQuestionFunc = SendChoice;
			}
		}
		else
		{
			// Only condition 1 is handled on costume tabs; a costume already owned (looked up by
			// UID plus 50000) is refused with a toast before the cash check.
			SelectImage.transform.localPosition = ShopCostumeImage[nBtn].transform.localPosition;
			if (ShopInfo[nSelectIndex].nSellCondition == 1)
			{
				if (CharacterStorage.Current.IsOverlapCostume(ShopInfo[nSelectIndex].nShopItemUID + 50000))
				{
					GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Toast, "이미 구입하신 코스튬 입니다.");
					return;
				}

				if (customCount == 0 &&
					CharacterStorage.CharacCache < ShopInfo[nSelectIndex].nSellMoney && CharacterStorage.IsProgressTutorial() == false)
				{
					Pop_CommonWarning popup = (Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING);
					popup.Replace(E_Warning_Type.CASH_LACK);
					return;
				}
				Pop_QuestionCash popup2 = (Pop_QuestionCash)cPopupMgr.ShowPopup(E_UI_Index.QUESTIONCASH);
				popup2.Replace(E_CashQuestion_Type.SHOP_BUY);
				popup2.szMoneyText.text = (customCount == 0) ? ShopInfo[nSelectIndex].nSellMoney.ToString() : 0.ToString();
				popup2.CashQuestionFunc = SendChoice;
			}
		}
		// The highlight stays visible while a confirm popup is open; SendChoice and Billing hide
		// it again.
		SelectImage.enabled = true;
	}
	
	/// <summary>
	/// Returns to character select when no character exists and to the lobby otherwise, after
	/// dropping the icon cache.
	/// </summary>
	public override void OnBackPressed()
	{
		ShopItemIcon.Clear();
		
		cPopupMgr.SetActiveWindow(E_UI_Index.SHOP , false);
		
		if (CharacterMovement.Gamer == null)
			cPopupMgr.SetActiveWindow(E_UI_Index.CHARACTERSELECT, true);
		else
			cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, true);
	}

	/// <summary>
	/// Button 0 closes the shop and button 1 opens the VIP popup.
	/// </summary>
	public void BaseButtonUp(int nBtn)
	{
		switch (nBtn)
		{
			case 0:
				OnBackPressed();
				break;
			case 1:
				cPopupMgr.ShowPopup(E_UI_Index.VIP_POST);
				break;
		}
	}

	/// <summary>
	/// Toggles a costume preview on the character; the item kind chosen by UID plus 50000 decides
	/// the slot. Tapping the already selected costume removes the preview and re-equips the worn
	/// items, while tapping another one replaces the slot's selection and marks bCostumeChange.
	/// </summary>
	public void CostumeImageButtonUp(int nBtn)
	{
		int nIndex = nBtn + (ScrollViewCostume.StandIndex-1)*2;
		stClientItemData Data;
		ItemData.GetData(50000 + ShopInfo[nIndex].nShopItemUID, out Data);
		
		if (Data.eKind == E_Item_Kind.COSTUME_WEAPON)
		{
			if (SelectCostumeImage[0].enabled && nIndex == nSelectCostume[0])
			{
				nSelectCostume[0] = -1;
				SelectCostumeImage[0].enabled = false;
				CostumeCharacterText[0].text = string.Empty;
				int nTID = CharacterStorage.Current.WearItemData[0].nUID;
				int nEnchant = CharacterStorage.Current.WearItemData[0].byChapter;
				CharacterMovement.Gamer.ExcuteEquipItem(nTID, nEnchant, E_Item_Kind.WEAPON);
				CharacterMovement.Gamer.AMTSetPlay(HashIDs.LobbyStop);
			}
			else
			{
				nSelectCostume[0] = nIndex;
				SelectCostumeImage[0].transform.SetParent( ShopCostumeImage[nBtn].transform );
				SelectCostumeImage[0].transform.localPosition = Vector2.zero;
				SelectCostumeImage[0].enabled = true;
				CostumeCharacterText[0].text = "이동속도 5%";
				CharacterMovement.Gamer.ExcuteEquipItem_Costume(50000 + ShopInfo[nIndex].nShopItemUID, E_Item_Kind.COSTUME_WEAPON);
				CharacterMovement.Gamer.AMTSetPlay(HashIDs.LobbyStop);
				bCostumeChange = true;
			}
		}
		else if (Data.eKind == E_Item_Kind.COSTUME_ARMOR)
		{
			if (SelectCostumeImage[1].enabled && nIndex == nSelectCostume[1])
			{
				nSelectCostume[1] = -1;
				SelectCostumeImage[1].enabled = false;
				CostumeCharacterText[1].text = string.Empty;
				CharacterMovement.Gamer.SetCostumeSpRender_Swap(false);
				// Walks E_Item_Kind from WEAPON while its int value is below 4, re-equipping the
				// WearItemData entry at that value and passing the next kind value as the equip
				// kind.
				for (E_Item_Kind i=E_Item_Kind.WEAPON; (int)i<4; i++)
				{
					int nTID = CharacterStorage.Current.WearItemData[(int)i].nUID;
					int nEnchant = CharacterStorage.Current.WearItemData[(int)i].byChapter;
					CharacterMovement.Gamer.ExcuteEquipItem(nTID, nEnchant, i+1);
				}
				CharacterMovement.Gamer.AMTSetPlay(HashIDs.LobbyStop);
			}
			else
			{
				nSelectCostume[1] = nIndex;
				SelectCostumeImage[1].transform.SetParent( ShopCostumeImage[nBtn].transform );
				SelectCostumeImage[1].transform.localPosition = Vector2.zero;
				SelectCostumeImage[1].enabled = true;
				CostumeCharacterText[1].text = "이동속도 5%";
				CharacterMovement.Gamer.SetCostumeSpRender_Swap(true);
				CharacterMovement.Gamer.ExcuteEquipItem_Costume(50000 + ShopInfo[nIndex].nShopItemUID, E_Item_Kind.COSTUME_ARMOR);
				CharacterMovement.Gamer.AMTSetPlay(HashIDs.LobbyStop);
				bCostumeChange = true;
			}
		}
	}

	/// <summary>
	/// Button 0 buys the previewed weapon and armor costumes in one request; button 1 drops both
	/// previews and re-equips the real items. Either selection alone is enough to buy, but an owned
	/// costume in either slot stops the whole purchase.
	/// </summary>
	public void CostumeAllBuyBtn(int nBtn)
	{
		switch (nBtn)
		{
			case 0:
				if (nSelectCostume[0] == -1 && nSelectCostume[1] == -1)
					return;
				
				if (nSelectCostume[0] != -1 || nSelectCostume[1] != -1)
				{
					bool b = false;
					if (nSelectCostume[0] != -1 && CharacterStorage.Current.IsOverlapCostume(ShopInfo[nSelectCostume[0]].nShopItemUID + 50000))
					{
						b = true;
					}
					if (nSelectCostume[1] != -1 && CharacterStorage.Current.IsOverlapCostume(ShopInfo[nSelectCostume[1]].nShopItemUID + 50000))
					{
						b = true;
					}
					if (b)
					{
						GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Toast, "이미 구입하신 코스튬 입니다.");
						return;
					}

					// The price sums the selected rows, for example a 300 weapon and a 500 armor
					// give 800 checked against cash and shown in the popup.
					int nPrice = 0;
					if (nSelectCostume[0] != -1)
						nPrice += ShopInfo[nSelectCostume[0]].nSellMoney;
					if (nSelectCostume[1] != -1)
						nPrice += ShopInfo[nSelectCostume[1]].nSellMoney;
					
					if (CharacterStorage.Current.InvanCostumeData.Count > 46) //47개(0~46)에서 구매시
					{
						Pop_CommonWarning popup = (Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING);
						popup.Replace(E_Warning_Type.INVAN_SIZE_OVER);
						// break leaves the switch, so it ends the method just as return does.
						break;
					}

					if (CharacterStorage.CharacCache < nPrice)
					{
						Pop_CommonWarning popup = (Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING);
						popup.Replace(E_Warning_Type.CASH_LACK);
						break;
					}

					Pop_QuestionCash popup2 = (Pop_QuestionCash)cPopupMgr.ShowPopup(E_UI_Index.QUESTIONCASH);
					popup2.Replace(E_CashQuestion_Type.SHOP_BUY);
					popup2.szMoneyText.text = nPrice.ToString();
					popup2.CashQuestionFunc = SendChoice2;
				}
				break;
			case 1:
				CharacterMovement.Gamer.SetEquipItem();
				CharacterMovement.Gamer.AMTSetPlay(HashIDs.LobbyStop);
				nSelectCostume[0] = -1;
				nSelectCostume[1] = -1;
				SelectCostumeImage[0].enabled = false;
				SelectCostumeImage[1].enabled = false;
				break;
		}
	}
	
	/// <summary>
	/// Called by the scroll view when its position changes; the argument is unused because
	/// ShopItemIconSetting reads StandIndex itself.
	/// </summary>
	private void ReplaceTrigger(int StandIndex)
	{
		ShopItemIconSetting();
	}
	
	private void ReplaceTriggerCostume(int StandIndex)
	{
		ShopCostumeIconSetting();
	}
	
	/// <summary>
	/// Loads the rows for the tab's int key and tells the scroll view how many rows exist before
	/// drawing the visible ones.
	/// </summary>
	public void Replace()
	{
		ShopData.GetData((int)selectTab, out ShopInfo);
		ScrollView.SetMaxItemCount(ShopInfo.Length);
		ShopItemIconSetting();
	}
	
	/// <summary>
	/// Keeps only the rows whose costume item matches the current character, then sizes the grid in
	/// rows of two. Example: 7 matching rows give 7 / 2 = 3, plus 1 for the remainder, so 4 rows.
	/// </summary>
	public void CostumeReplace()
	{
		stClientExportShopInfo[] TempData;
		List<stClientExportShopInfo> List = new List<stClientExportShopInfo>();
		ShopData.GetData((int)selectTab, out TempData);
		
		stClientItemData Data;
		for (int i=0; i<TempData.Length; i++)
		{
			ItemData.GetData(50000 + TempData[i].nShopItemUID, out Data);
			if (Data.byJob == CharacterStorage.Current.CharacData.nUID)
			{
				List.Add(TempData[i]);
			}
		}
		
		stClientExportShopInfo[] Temp = new stClientExportShopInfo[List.Count];
		for (int i=0; i<List.Count; i++)
		{
			Temp[i] = List[i];
		}
		ShopInfo = Temp;
		
		int nMaxCnt = 0;
		nMaxCnt = ShopInfo.Length/2;
		if (ShopInfo.Length%2 > 0)
			nMaxCnt++;
		ScrollViewCostume.SetMaxItemCount(nMaxCnt);

		ShopCostumeIconSetting();
	}

	/// <summary>
	/// With Clean set, all five slots get the zero icon; otherwise slot i shows row i + StandIndex
	/// - 1 with its free badge and remaining count, and slots past the end show the zero icon with
	/// no badge.
	/// </summary>
	private void ShopItemIconSetting(bool Clean = false)
	{
		if (Clean == true)
		{
			Sprite ZeroSprite = cPopupMgr.GetZeroIcon();
			for (int i=0; i<5; i++)
			{
				ShopItemImage[i].sprite = ZeroSprite;
			}
		}
		else
		{
			for (int i=0; i<5; i++)
			{
				int nIndex = i + ScrollView.StandIndex - 1;
		
				// A negative index leaves that slot's previous contents untouched.
				if (nIndex < 0)
					continue;
				if (nIndex < ShopInfo.Length)
				{
					ShopItemImage[i].sprite = GetItemImg((int)ShopInfo[nIndex].nShopItemUID);
					int customCount = 0;
					if(CharacterStorage.VipInfo.GetCheckShopFreeItemFunc(ShopInfo[nIndex].nShopItemUID, ref customCount))
					{
						ShopItemFreeImage[i].enabled = true;
						ShopItemFreeText[i].text = customCount.ToString();
					}
					else
					{
						ShopItemFreeImage[i].enabled = false;
						ShopItemFreeText[i].text = string.Empty;
					}
				}
				else
				{
					ShopItemImage[i].sprite = cPopupMgr.GetZeroIcon();
					ShopItemFreeImage[i].enabled = false;
					ShopItemFreeText[i].text = string.Empty;
				}
			}
		}
	}

	/// <summary>
	/// With Clean set, the grid icons are blanked and both selections are reset to -1. Otherwise
	/// both markers are hidden first and shown again only when their selected row is among the
	/// twelve visible slots, so scrolling a selection out of view hides its marker.
	/// </summary>
	private void ShopCostumeIconSetting(bool Clean = false)
	{
		if (Clean == true)
		{
			Sprite ZeroSprite = cPopupMgr.GetZeroIcon();
			for (int i=0; i<12; i++)
			{
				ShopCostumeImage[i].sprite = ZeroSprite;
			}
			for (int i=0; i<2; i++)
			{
				nSelectCostume[i] = -1;
			}
		}
		else
		{
			for (int i=0; i<2; i++)
			{
				SelectCostumeImage[i].enabled = false;
			}
			for (int i=0; i<12; i++)
			{
				int nIndex = i + (ScrollViewCostume.StandIndex-1)*2;
		
				if (nIndex < 0)
					continue;

				if (nIndex < ShopInfo.Length)
				{
					ShopCostumeObj[i].SetActive(true);
					ShopCostumeImage[i].sprite = cPopupMgr.GetItemImg(50000 + ShopInfo[nIndex].nShopItemUID);
					CostumeName[i].text = ShopInfo[nIndex].szSellItemName;
					CostumeSellMoney[i].text = ShopInfo[nIndex].nSellMoney.ToString();

					if (nSelectCostume[0] == nIndex)
					{
						SelectCostumeImage[0].enabled = true;
						SelectCostumeImage[0].transform.SetParent( ShopCostumeImage[i].transform );
						SelectCostumeImage[0].transform.localPosition = Vector2.zero;
					}
					if (nSelectCostume[1] == nIndex)
					{
						SelectCostumeImage[1].enabled = true;
						SelectCostumeImage[1].transform.SetParent( ShopCostumeImage[i].transform );
						SelectCostumeImage[1].transform.localPosition = Vector2.zero;
					}
				}
				else
				{
					ShopCostumeObj[i].SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Icons come in sheets of six sprites per file. Example: UID 14 gives sheet 14 / 6 = 2, loaded
	/// from ui_shopicon_3, and sprite 14 - 12 = 2; a sheet shorter than the offset yields null.
	/// </summary>
	public Sprite GetItemImg(int nIndex)
	{
		int nIconIndex = nIndex/6;
		if (!ShopItemIcon.ContainsKey(nIconIndex))
		{
			Sprite[] TempIcon = AssetManager.LoadAll<Sprite>(string.Format("Icon_Common/ui_shopicon_{0}", nIconIndex+1));
			ShopItemIcon.Add(nIconIndex, TempIcon);
		}

		nIndex -= (nIconIndex*6);
		if (ShopItemIcon[nIconIndex].Length <= nIndex)
			return null;
		return ShopItemIcon[nIconIndex][nIndex];
	}

	/// <summary>
	/// On Ok the row at nSelectIndex is sent as a single buy; any answer clears the highlight.
	/// </summary>
	public void SendChoice(Respond result)
	{
		if (result == Respond.Ok)
			NetworkScript.Instance.SendShopBuy((int)ShopInfo[nSelectIndex].nShopItemUID);
		if (SelectImage.enabled)
			SelectImage.enabled = false;
	}
	
	/// <summary>
	/// Sends the UIDs of one or both previewed costumes as one buy request; the reply comes back
	/// through the SHOP_BUY_RESULT case.
	/// </summary>
	public void SendChoice2(Respond result)
	{
		if (result == Respond.Ok)
		{
			List<int> Element = new List<int>();
			if (nSelectCostume[0] != -1)
			{
				Element.Add(ShopInfo[nSelectCostume[0]].nShopItemUID);
			}
			if (nSelectCostume[1] != -1)
			{
				Element.Add(ShopInfo[nSelectCostume[1]].nShopItemUID);
			}
			NetworkScript.Instance.SendShopBuy(Element);
		}
	}

	/// <summary>
	/// Store billing takes two steps: this payload request, then the PAYLOAD_REQUEST_RESULT case
	/// starts the store purchase with the returned payload.
	/// </summary>
	public void Billing(Respond result)
	{
		if (result == Respond.Ok)
		{
			NetworkScript.Instance.SendPayloadRequest();
		}
		if (SelectImage.enabled)
			SelectImage.enabled = false;
	}

	
	/// <summary>
	/// Single handler for all three registered message types; every case reads the row at
	/// nSelectIndex, and failed results are ignored.
	/// </summary>
	private void ReceiveUI_ShopBuyResult(OneMessage message)
	{
		switch(message.type)
		{
			case OneMessage.Type.SHOP_BUY_RESULT:
			{
				if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
				{
					// Zero or one content entry shows one reveal popup; more entries go to the
					// obtain list instead.
					if (message.shopBuyResult.content.Count <= 1)
					{
						OneMessage.CommenContent Content;
						bool bItem = (message.shopBuyResult.content.Count > 0);
						if (bItem)
						{
							Content = message.shopBuyResult.content[0];
							CharacterStorage.Current.AddContent(Content);
						}
						else
						{
							// With no content, Gold and Gem buys build a display entry from the
							// server total minus the local balance; for other tabs the new entry
							// keeps its default values.
							Content = new OneMessage.CommenContent();
							if (selectTab == Tab.Gold)
							{
								Content.id = 59997;
								Content.value = (int)(message.shopBuyResult.gold - CharacterStorage.CharacGold);
							}
							else if (selectTab == Tab.Gem)
							{
								Content.id = 59999;
								Content.value = (int)(message.shopBuyResult.cash - CharacterStorage.CharacCache);
							}
						}

						// Marks a free use as spent and redraws the icons so the badge count
						// updates.
						CharacterStorage.VipInfo.SetCheckShopFreeItemFunc(ShopInfo[nSelectIndex].nShopItemUID);
						ShopItemIconSetting();

						Pop_OpenCard popup = (Pop_OpenCard)cPopupMgr.ShowPopup(E_UI_Index.OPENCARD);
						popup.SetItem(Content, bItem);
					}
					else
					{
						cPopupMgr.SetObtainItem(message.shopBuyResult.content, ShopInfo[nSelectIndex].szSellItemName);
					}
					// Runs after the popup entry is built because it brings the local balances up
					// to the server totals, which would turn the differences taken above into
					// zero.
					CalculateBuyResult(message);
				}
			}
			break;
			case OneMessage.Type.PAYLOAD_REQUEST_RESULT:
			{
				if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
				{
					NetworkScript.Instance.BuyProductID(ShopInfo[nSelectIndex].ProductID, message.payloadRequestResult.payload);
				}
			}
			break;

			case OneMessage.Type.PAYMENTS_REQUEST_RESULT:
			{
				if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
				{
					// The purchase is reported to the analytics plugin and Unity Analytics only
					// when an orderID is pending, and the ID is cleared so the same order is
					// reported once.
					if(string.IsNullOrEmpty(NetworkScript.Instance.orderID) == false)
					{
						IgaworksUnityPluginAOS.Adbrix.purchase(
							NetworkScript.Instance.orderID,
							ShopInfo[nSelectIndex].ProductID, 
							ShopInfo[nSelectIndex].szSellItemName, 
							ShopInfo[nSelectIndex].nSellMoney, 
							message.paymentsRequestResult.cash, 
							IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, 
							string.Empty);

						Analytics.Transaction(ShopInfo[nSelectIndex].ProductID, ShopInfo[nSelectIndex].nSellMoney, "KRW");

						NetworkScript.Instance.orderID = string.Empty;
					}

					CharacterStorage.AddGem(message.paymentsRequestResult.cash);
					//유료 상품 구매시 서버에서 보내온 VIP 포인트로 대체
					CharacterStorage.VipInfo.SetVipExp(message.paymentsRequestResult.exp);

					AchievemenInfoManager.GetInstance().AddCount(11, 3, message.paymentsRequestResult.cash, true);
					
					OneMessage.CommenContent Content = new OneMessage.CommenContent();
					Content.id = 59999;
					Content.value = message.paymentsRequestResult.cash;

					Pop_OpenCard popup = (Pop_OpenCard)cPopupMgr.ShowPopup(E_UI_Index.OPENCARD);
					popup.SetItem(Content, false);
					// The VIP gauge animates only after the reward popup closes.
					popup.OnCloseCall = () =>
					{
						Replace_Vip(true);
					};
				}
			}
			break;
		}
	}

	/// <summary>
	/// The server sends absolute totals, so each gain is server value minus local value; for
	/// example server gold 1500 against local 1000 adds 500. Only positive gold and soul gains pass
	/// the flag to AddGold and AddSoul, and friendship points are set directly.
	/// </summary>
	private void CalculateBuyResult(OneMessage message)
	{
		long lgoldgain = message.shopBuyResult.gold - CharacterStorage.CharacGold;
		long lsoulgain = message.shopBuyResult.soul - CharacterStorage.CharacSoul;
		long lcashgain = message.shopBuyResult.cash - CharacterStorage.CharacCache;
		CharacterStorage.AddGold(lgoldgain, lgoldgain > 0);
		CharacterStorage.AddSoul(lsoulgain, lsoulgain > 0);
		CharacterStorage.AddGem(lcashgain);
		CharacterStorage.Current.SetFriendShip(message.shopBuyResult.point);

		if(lgoldgain > 0)
		{
			AchievemenInfoManager.GetInstance().AddCount(11, 4, (int)lgoldgain, true);
		}

		// A cash gain adds VIP experience equal to that gain minus the row's nCasy.
		if(lcashgain > 0)
		{
			CharacterStorage.VipInfo.SetVipExp((int)lcashgain - ShopInfo[nSelectIndex].nCasy);
		}
	}
	
	/// <summary>
	/// Unregisters the three handlers only while a network instance exists, then releases cached
	/// data, clears text fonts and drops every UI reference.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();
		if (NetworkScript.IsInstance)
		{
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.SHOP_BUY_RESULT, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PAYLOAD_REQUEST_RESULT, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PAYMENTS_REQUEST_RESULT, null);
		}
		Dispose();
		ScrollView = null;
		ScrollViewCostume = null;
		ShopItemTrans = null;
		ShopItemImage = null;
		ShopItemFreeImage = null;
		ShopItemFreeText = null;
		if (SelectImage != null)
		{
			SelectImage.sprite = null;
		}
		TransSellCostume = null;
		TransCostumeCharacter = null;
		ShopCostumeImage = null;
		if (CostumeName != null)
		{
			for (int i=0; i<CostumeName.Length; i++)
			{
				if (CostumeName[i] != null)
				{
					CostumeName[i].font = null;
				}
			}
			CostumeName = null;
		}
		if (CostumeSellMoney != null)
		{
			for (int i=0; i<CostumeSellMoney.Length; i++)
			{
				if (CostumeSellMoney[i] != null)
				{
					CostumeSellMoney[i].font = null;
				}
			}
			CostumeSellMoney = null;
		}
		CostumeCharacterPos = null;
		if (CostumeCharacterText != null)
		{
			for (int i=0; i<CostumeCharacterText.Length; i++)
			{
				if (CostumeCharacterText[i] != null)
				{
					CostumeCharacterText[i].font = null;
				}
			}
			CostumeCharacterText = null;
		}
		SelectCostumeImage = null;
		RadioBtn = null;

		vipExpBar = null;
		TexrNowVipRating = null;
		TexrNextVipRating = null;
		TexrNextCasyCount = null;
		ImgMaxVIPLevel = null;
	}

	/// <summary>
	/// Drops the loaded rows and icon cache; ShopInfo stays null until Replace or CostumeReplace
	/// runs again, so selection and reply handlers must not run before that.
	/// </summary>
	public override void Dispose()
	{
		ShopInfo = null;
		ShopItemIcon.Clear();
	}
}
