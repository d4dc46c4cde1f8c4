/*
 * Drives the character equipment screen. It caches the icons for the worn slots, the costume slots
 * and the 24 inventory slots, and draws them from CharacterStorage.Current in one of three modes:
 * normal gear, paged costumes, or blanked while the storage window is open. Taps and drags become
 * popups and server requests. Equip, storage-move and upgrade requests append the item's id pair
 * to workItems before sending, and the reply handler registered in Awake consumes that queue
 * head-first to apply the change locally; auto-equip uses autoEquipItems instead. Most paths end
 * in Replace, which redraws the icons and recomputes the stat labels.
 */
using com.zalronix.p2;
using FenneVo;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Uses cPopupMgr and the window hooks SetActive, OnBackPressed and OnDestroy from UI_Root, which
/// this class overrides or calls without declaring.
/// </summary>
public class UI_Equipment : UI_Root
{
	[SerializeField]
	public Transform EquipItemCollect;

	[SerializeField]
	public Transform CostumeItemCollect;

	[SerializeField]
	public Transform InvanItemCollect;

	[SerializeField]
	public Transform CharacterPos;

	[SerializeField]
	public GameObject Btn_CostumeON_Weapon;

	[SerializeField]
	public GameObject Btn_CostumeOFF_Weapon;

	[SerializeField]
	public GameObject Btn_CostumeON_Armor;

	[SerializeField]
	public GameObject Btn_CostumeOFF_Armor;

	[SerializeField]
	public GameObject Btn_CostumePage;

	[SerializeField]
	public GameObject SelectImage_CostumeWeapon;

	[SerializeField]
	public GameObject SelectImage_CostumeArmor;

	[SerializeField]
	public Text szLevelText;

	[SerializeField]
	public Text szNameText;

	[SerializeField]
	public Text szAttackText;

	[SerializeField]
	public Text szDefenceText;

	[SerializeField]
	public Text szHPText;

	[SerializeField]
	public Text txtCostumePage;

	[SerializeField]
	public Text txtCostumeOptionWeapon;

	[SerializeField]
	public Text txtCostumeOptionArmor;

	/// <summary>
	/// Markers placed over the inventory slots of the chosen level-up materials. The number of
	/// these images caps how many materials get a marker; extra materials get none.
	/// </summary>
	[SerializeField]
	public Image[] EnchantCheckIcon = new Image[5];

	[SerializeField]
	public Image CheckIcon;

	[SerializeField]
	public Button Btn_Storage;

	/// <summary>
	/// Filled from the first two sprites of UI_Image/ui_character_2 when the window opens, and set
	/// to null again when it closes.
	/// </summary>
	[SerializeField]
	public Image[] backgroundPiece = new Image[2];

	[SerializeField]
	public Image AutoEquipBtn;

	[SerializeField]
	public Image ItemMassSellBtn;

	[SerializeField]
	public Image ImgEvent_ReinforceEXP_X2;

	[SerializeField]
	public Image ImgEvent_Soulhalf;

	/// <summary>
	/// Latest upgrade ray effect, parented to the upgrade popup. It is kept so DestroyUpgradeRayAni
	/// can remove it; the firework effect is not tracked.
	/// </summary>
	private Transform upgradeRayAni;

	/// <summary>
	/// Worn slots 0 to 6 of WearItemData map one-to-one to these seven icons in Replace.
	/// </summary>
	private SUB_ItemIcon[] Equip_Btn = new SUB_ItemIcon[7];

	/// <summary>
	/// Icon 0 shows WearItemData[7] and icon 1 shows WearItemData[8], the slots that
	/// SetCostumeOnOffButton treats as costume weapon and costume armor.
	/// </summary>
	private SUB_ItemIcon[] CostumeBtn = new SUB_ItemIcon[2];

	/// <summary>
	/// Holds 24 inventory icons. The same 24 is the inventory cap in TakeOut and the costume page
	/// size.
	/// </summary>
	private SUB_ItemIcon[] InvanBtn = new SUB_ItemIcon[24];

	/// <summary>
	/// Last tapped inventory button index; SelectSlide steps from it.
	/// </summary>
	private int SelectInvan;

	/// <summary>
	/// Soul cost stored by UpgradeCheck and deducted locally when the upgrade reply succeeds.
	/// OpenWindow resets it to 0.
	/// </summary>
	private int nUpgradeSoul;

	/// <summary>
	/// While this holds a handler, inventory taps are passed to it instead of opening the item info
	/// popup. OpenLevelUpPopup assigns it and that popup's close result clears it.
	/// </summary>
	public Action<stIngameItemData> ItemSelectCall;

	/// <summary>
	/// Zero-based costume page. The label shows it plus one, and paging clamps it to
	/// 0..nMaxCostumePage.
	/// </summary>
	private int nCurrentCostumePage;

	private int nMaxCostumePage;

	/// <summary>
	/// Switches Replace and OnInvanButtonUp between the normal inventory and the paged costume
	/// list. Buttons 5 and 6 set it; back and close clear it.
	/// </summary>
	private bool bShowEquipCostume;

	/// <summary>
	/// Mirrors the last SetActive value, so a repeated call with the same value does nothing.
	/// </summary>
	private bool bActive;

	/// <summary>
	/// First-in, first-out queue of id pairs for requests still waiting for a reply. Each equip,
	/// move or upgrade reply consumes the head entry.
	/// </summary>
	private System.Collections.Generic.List<SoaGUID> workItems = new System.Collections.Generic.List<SoaGUID>();

	/// <summary>
	/// Items picked by OnAutoEquipped and sent in one batch. They are applied when an equip success
	/// arrives while workItems is empty.
	/// </summary>
	private System.Collections.Generic.List<SoaGUID> autoEquipItems = new System.Collections.Generic.List<SoaGUID>();

	/// <summary>
	/// Items captured at drag start. Keys are the inventory slot (0 to 23) or the storage slot plus
	/// 1000, so the two sources never share a key.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, stIngameItemData> drageItemClt = new System.Collections.Generic.Dictionary<int, stIngameItemData>();

	/// <summary>
	/// Collects SUB_ItemIcon components from the three containers in child order and wires
	/// inventory drags. It then enables dragging on every slot, hides the selection marker and
	/// points all four item reply types at one handler.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		base.SetActiveObj(true);
		int num = 0;
		// Children without a SUB_ItemIcon are skipped. Icon index therefore follows the order of
		// icon-bearing children, not the raw child index.
		for (int i = 0; i < this.EquipItemCollect.childCount; i++)
		{
			Transform child = this.EquipItemCollect.GetChild(i);
			SUB_ItemIcon component = child.GetComponent<SUB_ItemIcon>();
			if (component)
			{
				this.Equip_Btn[num++] = component;
			}
		}
		num = 0;
		for (int j = 0; j < this.CostumeItemCollect.childCount; j++)
		{
			Transform child = this.CostumeItemCollect.GetChild(j);
			SUB_ItemIcon component = child.GetComponent<SUB_ItemIcon>();
			if (component)
			{
				this.CostumeBtn[num++] = component;
			}
		}
		num = 0;
		// Reads child k for 24 positions, so InvanItemCollect needs at least 24 children or
		// GetChild fails with an out-of-bounds error.
		for (int k = 0; k < this.InvanBtn.Length; k++)
		{
			Transform child = this.InvanItemCollect.GetChild(k);
			SUB_ItemIcon component = child.GetComponent<SUB_ItemIcon>();
			if (component)
			{
				this.InvanBtn[num] = component;
				// Inventory buttons start disabled; Replace enables only the slots that hold an
				// item.
				this.InvanBtn[num].ButtonEnable(false);
				// The slot number is handed to AddDragListener and comes back as index, so each
				// listener reports its own slot to OnInvanDrag.
				this.InvanBtn[num].AddDragListener(delegate(Vector2 endPos, int index, EventTriggerType type)
				{
					this.OnInvanDrag(endPos, index, type);
				}, num);
				num++;
			}
		}
		this.DragEnable(true, -1);
		this.SelectItemCheck(-1);
		// Unequip replies also reach ReceiveUI_Equipment, but no switch case matches them, so they
		// only trigger its final Replace.
		NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.ITEM_EQUIP_RESULT, new NetworkScript.OnReadMessage(this.ReceiveUI_Equipment));
		NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.ITEM_UNEQUIP_RESULT, new NetworkScript.OnReadMessage(this.ReceiveUI_Equipment));
		NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.ITEM_UPGRADE_RESULT, new NetworkScript.OnReadMessage(this.ReceiveUI_Equipment));
		NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.ITEM_MOVE_RESULT, new NetworkScript.OnReadMessage(this.ReceiveUI_Equipment));
	}

	/// <summary>
	/// Sets dragging on every inventory slot to enable, except allowIndex, which is always enabled.
	/// The default -1 matches no slot. For example, DragEnable(false, 3) locks every slot except
	/// slot 3.
	/// </summary>
	public void DragEnable(bool enable, int allowIndex = -1)
	{
		for (int i = 0; i < this.InvanBtn.Length; i++)
		{
			if (allowIndex == i)
			{
				this.InvanBtn[i].DrageEnable(true);
			}
			else
			{
				this.InvanBtn[i].DrageEnable(enable);
			}
		}
	}

	/// <summary>
	/// Opening places the character and the grid, loads the backgrounds and sets the event badges.
	/// Closing hides the character, drops pending request ids and drag captures, and blanks every
	/// icon. Calls that do not change the state return at once.
	/// </summary>
	public override void SetActive(bool bActive)
	{
		if (this.bActive == bActive)
		{
			return;
		}
		this.bActive = bActive;
		if (bActive)
		{
			this.OpenWindow();
			Sprite[] array = AssetManager.LoadAll<Sprite>("UI_Image/ui_character_2");
			this.backgroundPiece[0].sprite = array[0];
			this.backgroundPiece[1].sprite = array[1];
			// Auto-equip is enabled only when the storage window is closed. While storage is open,
			// Replace blanks the worn slots.
			if (!this.cPopupMgr.IsOpenWindow(E_UI_Index.STORAGE))
			{
				this.AutoEquipBtn.enabled = true;
			}
			this.ItemMassSellBtn.enabled = true;
			// The badges follow EQUIP event 0 and event 3. Event 3 also halves the upgrade cost in
			// UpgradeCheck, which keeps that badge tied to the cost actually charged.
			if (GlobalController.Instance.IsEvent(E_Event_Type.EQUIP, 0))
			{
				this.ImgEvent_ReinforceEXP_X2.enabled = true;
			}
			else
			{
				this.ImgEvent_ReinforceEXP_X2.enabled = false;
			}
			if (GlobalController.Instance.IsEvent(E_Event_Type.EQUIP, 3))
			{
				this.ImgEvent_Soulhalf.enabled = true;
			}
			else
			{
				this.ImgEvent_Soulhalf.enabled = false;
			}
		}
		else
		{
			if (CharacterMovement.Gamer)
			{
				CharacterMovement.Gamer.gameObject.SetActive(false);
			}
			// Emptying workItems here means replies that arrive after the window closes no longer
			// match a queued request.
			this.Clear();
			this.backgroundPiece[0].sprite = null;
			this.backgroundPiece[1].sprite = null;
			// Replace(true) blanks the worn and inventory icons and skips the normal gear and
			// costume drawing.
			this.Replace(true);
			this.AutoEquipBtn.enabled = false;
			this.ItemMassSellBtn.enabled = false;
		}
	}

	/// <summary>
	/// Empties the two id queues and the drag captures only. Costume mode, the page and the
	/// selection marker are left as they are.
	/// </summary>
	public void Clear()
	{
		this.autoEquipItems.Clear();
		this.workItems.Clear();
		this.drageItemClt.Clear();
	}

	/// <summary>
	/// Resets the stored soul cost and shows the character at CharacterPos in the lobby idle pose.
	/// It then moves the camera to this window and takes the inventory grid back before the first
	/// Replace.
	/// </summary>
	private void OpenWindow()
	{
		this.nUpgradeSoul = 0;
		if (CharacterMovement.Gamer)
		{
			CharacterMovement.Gamer.gameObject.SetActive(true);
			CharacterMovement.Gamer.MyTransform.position = this.CharacterPos.position;
			CharacterMovement.Gamer.AMTSetPlay(HashIDs.LobbyStop);
		}
		Camera.main.transform.position = this.basePosition + new Vector3(0f, 0f, -10f);
		// The grid is reparented under this window and set as the second-to-last sibling. Later
		// siblings draw on top in Unity UI, so only the last child stays above it.
		this.InvanItemCollect.SetParent(this.MyTransform);
		this.InvanItemCollect.position = base.transform.position;
		this.InvanItemCollect.SetSiblingIndex(this.MyTransform.childCount - 2);
		if (this.Btn_CostumePage.activeSelf)
		{
			this.Btn_CostumePage.SetActive(false);
		}
		this.Replace(false);
	}

	/// <summary>
	/// Handles the costume weapon (WearItemData[7]) and costume armor (WearItemData[8]) slots. An
	/// empty slot hides both buttons and the highlight. An occupied slot shows OFF plus the
	/// highlight while its costume is displayed, and only ON while it is hidden.
	/// </summary>
	private void SetCostumeOnOffButton()
	{
		if (0 < CharacterStorage.Current.WearItemData[7].nUID)
		{
			if (CharacterStorage.Current.bShowCostume_Weapon)
			{
				this.Btn_CostumeON_Weapon.SetActive(false);
				this.Btn_CostumeOFF_Weapon.SetActive(true);
				this.SelectImage_CostumeWeapon.gameObject.SetActive(true);
			}
			else
			{
				this.Btn_CostumeON_Weapon.SetActive(true);
				this.Btn_CostumeOFF_Weapon.SetActive(false);
				this.SelectImage_CostumeWeapon.gameObject.SetActive(false);
			}
		}
		else
		{
			this.Btn_CostumeON_Weapon.SetActive(false);
			this.Btn_CostumeOFF_Weapon.SetActive(false);
			this.SelectImage_CostumeWeapon.gameObject.SetActive(false);
		}
		if (0 < CharacterStorage.Current.WearItemData[8].nUID)
		{
			if (CharacterStorage.Current.bShowCostume_Armor)
			{
				this.Btn_CostumeON_Armor.SetActive(false);
				this.Btn_CostumeOFF_Armor.SetActive(true);
				this.SelectImage_CostumeArmor.gameObject.SetActive(true);
			}
			else
			{
				this.Btn_CostumeON_Armor.SetActive(true);
				this.Btn_CostumeOFF_Armor.SetActive(false);
				this.SelectImage_CostumeArmor.gameObject.SetActive(false);
			}
		}
		else
		{
			this.Btn_CostumeON_Armor.SetActive(false);
			this.Btn_CostumeOFF_Armor.SetActive(false);
			this.SelectImage_CostumeArmor.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The last zero-based page is Count / 24 with integer division; for example, 30 costumes give
	/// 1, so pages 0 and 1. nCurrentCostumePage is not reset here.
	/// </summary>
	private void SetCostumeInvenPage()
	{
		if (0 < CharacterStorage.Current.InvanCostumeData.Count)
		{
			this.nMaxCostumePage = CharacterStorage.Current.InvanCostumeData.Count / 24;
		}
		else
		{
			this.nMaxCostumePage = 0;
		}
	}

	private void OnReturnEquip()
	{
		this.bShowEquipCostume = false;
	}

	/// <summary>
	/// Leaves costume mode, re-enables the storage button, hides the marker and the inventory info
	/// popup, then deactivates this window before activating the lobby.
	/// </summary>
	public override void OnBackPressed()
	{
		this.bShowEquipCostume = false;
		this.Btn_Storage.interactable = true;
		this.SelectItemCheck(-1);
		this.cPopupMgr.ShowPopup(E_UI_Index.INVANITEMINFO, false);
		this.cPopupMgr.SetActiveWindow(E_UI_Index.EQUIPMENT, false);
		this.cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, true);
	}

	/// <summary>
	/// Dispatches button ids: 0 back, 1 character info, 4 switch to storage, 5 enter costume mode,
	/// 6 leave it, 7 and 8 page the costumes, 9 and 10 toggle weapon or armor costume display. Any
	/// other id does nothing.
	/// </summary>
	public void OnButtonUp(int nBtn)
	{
		switch (nBtn)
		{
		case 0:
			this.OnBackPressed();
			break;
		case 1:
			this.SelectItemCheck(-1);
			this.cPopupMgr.ShowPopup(E_UI_Index.INVANITEMINFO, false);
			this.cPopupMgr.ShowPopup(E_UI_Index.CHARACTERINFO, true);
			break;
		case 4:
			if (this.cPopupMgr.IsOpenPopup(E_UI_Index.POPITEMUPGRADE))
			{
				this.cPopupMgr.ShowPopup(E_UI_Index.POPITEMUPGRADE, false);
			}
			if (this.cPopupMgr.IsOpenPopup(E_UI_Index.POPITEMLEVELUP))
			{
				this.cPopupMgr.ShowPopup(E_UI_Index.POPITEMLEVELUP, false);
			}
			this.cPopupMgr.SetActiveWindow(E_UI_Index.EQUIPMENT, false);
			this.cPopupMgr.SetActiveWindow(E_UI_Index.STORAGE, true);
			// Sets the storage window's back action to its MoveEquipment routine.
			this.cPopupMgr.ui_Storage.BackPressRoutine = new Action(this.cPopupMgr.ui_Storage.MoveEquipment);
			break;
		case 5:
			this.bShowEquipCostume = true;
			this.Btn_Storage.interactable = false;
			this.cPopupMgr.ShowPopup(E_UI_Index.INVANITEMINFO, false);
			this.cPopupMgr.ShowPopup(E_UI_Index.EQUIPITEMINFO, false);
			this.SelectItemCheck(-1);
			// The page count must be set before Replace, which uses it for the pager label.
			this.SetCostumeInvenPage();
			this.SetCostumeOnOffButton();
			this.Replace(false);
			// The pager, auto-equip and mass-sell buttons change only when the pager's state
			// flips, so pressing 5 twice leaves them as they are.
			if (!this.Btn_CostumePage.activeSelf)
			{
				this.Btn_CostumePage.SetActive(true);
				this.AutoEquipBtn.enabled = false;
				this.ItemMassSellBtn.enabled = false;
			}
			break;
		case 6:
			this.bShowEquipCostume = false;
			this.Btn_Storage.interactable = true;
			this.cPopupMgr.ShowPopup(E_UI_Index.INVANITEMINFO, false);
			this.cPopupMgr.ShowPopup(E_UI_Index.EQUIPITEMINFO, false);
			this.SelectItemCheck(-1);
			this.Replace(false);
			if (this.Btn_CostumePage.activeSelf)
			{
				this.Btn_CostumePage.SetActive(false);
				this.AutoEquipBtn.enabled = true;
				this.ItemMassSellBtn.enabled = true;
			}
			break;
		case 7:
			// Paging is clamped to 0..nMaxCostumePage and redraws only on a real change. Example:
			// with max 1 and current 1, next gives 2, which is reset to 1 with no redraw.
			this.nCurrentCostumePage++;
			if (this.nMaxCostumePage < this.nCurrentCostumePage)
			{
				this.nCurrentCostumePage = this.nMaxCostumePage;
			}
			else
			{
				this.Replace(false);
			}
			break;
		case 8:
			this.nCurrentCostumePage--;
			if (0 > this.nCurrentCostumePage)
			{
				this.nCurrentCostumePage = 0;
			}
			else
			{
				this.Replace(false);
			}
			break;
		case 9:
		{
			// Display mask sent to the server: weapon 1, armor 2, decor 4. For example, weapon and
			// decor shown with armor hidden gives 5.
			CharacterStorage.Current.bShowCostume_Weapon = !CharacterStorage.Current.bShowCostume_Weapon;
			this.SetCostumeOnOffButton();
			int num = 0;
			if (CharacterStorage.Current.bShowCostume_Weapon)
			{
				num++;
			}
			if (CharacterStorage.Current.bShowCostume_Armor)
			{
				num += 2;
			}
			if (CharacterStorage.Current.bShowCostume_Decor)
			{
				num += 4;
			}
			NetworkScript.Instance.CostumeView(num);
			this.Replace(false);
			// The character model is dressed again and returned to the idle pose so the toggle
			// shows at once.
			CharacterMovement.Gamer.SetEquipItem();
			CharacterMovement.Gamer.AMTSetPlay(HashIDs.LobbyStop);
			break;
		}
		case 10:
		{
			CharacterStorage.Current.bShowCostume_Armor = !CharacterStorage.Current.bShowCostume_Armor;
			this.SetCostumeOnOffButton();
			int num = 0;
			if (CharacterStorage.Current.bShowCostume_Weapon)
			{
				num++;
			}
			if (CharacterStorage.Current.bShowCostume_Armor)
			{
				num += 2;
			}
			if (CharacterStorage.Current.bShowCostume_Decor)
			{
				num += 4;
			}
			NetworkScript.Instance.CostumeView(num);
			this.Replace(false);
			CharacterMovement.Gamer.SetEquipItem();
			CharacterMovement.Gamer.AMTSetPlay(HashIDs.LobbyStop);
			break;
		}
		}
	}

	/// <summary>
	/// Lets outside callers queue an id pair, so its reply is consumed in order with this window's
	/// own requests.
	/// </summary>
	public void AddWorkItem(long LIndex1, long LIndex2)
	{
		this.workItems.Add(new SoaGUID(LIndex1, LIndex2));
	}

	/// <summary>
	/// The id is queued before sending so the ITEM_EQUIP_RESULT handler knows which item to move
	/// into its slot.
	/// </summary>
	private void Equip(stIngameItemData itemData)
	{
		this.workItems.Add(new SoaGUID(itemData.LIndex1, itemData.LIndex2));
		NetworkScript.Instance.SendItemEquip(itemData.LIndex1, itemData.LIndex2);
	}

	/// <summary>
	/// Moves an inventory item to storage (move target 1) while storage holds fewer than storageMax
	/// items. Otherwise it shows the area warning and sends nothing, so nothing is queued either.
	/// </summary>
	private void Keep(stIngameItemData itemData)
	{
		if (CharacterStorage.Current.StorageItemData.Count >= CharacterStorage.Current.storageMax)
		{
			((Pop_CommonWarning)this.cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true)).Replace(E_Warning_Type.AREA_LACK);
			return;
		}
		this.workItems.Add(new SoaGUID(itemData.LIndex1, itemData.LIndex2));
		NetworkScript.Instance.SendItemMove(itemData.LIndex1, itemData.LIndex2, 1);
	}

	/// <summary>
	/// Reverse of Keep, using move target 0. It is refused when the inventory already holds 24
	/// items.
	/// </summary>
	private void TakeOut(stIngameItemData itemData)
	{
		if (CharacterStorage.Current.InvanItemData.Count >= 24)
		{
			((Pop_CommonWarning)this.cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true)).Replace(E_Warning_Type.AREA_LACK);
			return;
		}
		this.workItems.Add(new SoaGUID(itemData.LIndex1, itemData.LIndex2));
		NetworkScript.Instance.SendItemMove(itemData.LIndex1, itemData.LIndex2, 0);
	}

	/// <summary>
	/// Opens the equip info popup only for an occupied worn slot (nUID above 0).
	/// </summary>
	public void OnWearButtonUp(int nBtn)
	{
		if (CharacterStorage.Current.WearItemData[nBtn].nUID > 0)
		{
			this.OpenEquipInfo(CharacterStorage.Current.WearItemData[nBtn]);
		}
	}

	/// <summary>
	/// Storage pages are 1-based with 25 slots each; page 2, button 3 gives list index 28. Indexes
	/// past the end of the list are ignored.
	/// </summary>
	public void OnStorageButtonUp(int nBtn)
	{
		int num = (this.cPopupMgr.ui_Storage.nNowPage - 1) * 25 + nBtn;
		if (CharacterStorage.Current.StorageItemData.Count > num)
		{
			this.OpenEquipInfo(CharacterStorage.Current.StorageItemData[num]);
		}
	}

	/// <summary>
	/// Shows the worn or storage item popup and maps its result codes: 1 upgrade, 2 level up, 3
	/// sell, 4 close, 5 take out to the inventory. Upgrade and level up open their popup before
	/// this one closes.
	/// </summary>
	private void OpenEquipInfo(stIngameItemData selectItem)
	{
		Pop_EquipItemInfo popEquipItemInfo = (Pop_EquipItemInfo)this.cPopupMgr.ShowPopup(E_UI_Index.EQUIPITEMINFO, true);
		popEquipItemInfo.Replace(selectItem);
		popEquipItemInfo.OnResult = delegate(int result, stIngameItemData viewItem)
		{
			switch (result)
			{
			case 1:
				this.OpenUpGradePopup(viewItem);
				popEquipItemInfo.OnBackPressed();
				break;
			case 2:
				this.OpenLevelUpPopup(viewItem);
				popEquipItemInfo.OnBackPressed();
				break;
			case 3:
				// Sell leaves the info popup open; OpenItemSellPopup closes it once the sell
				// dialog answers.
				this.OpenItemSellPopup(viewItem, popEquipItemInfo);
				break;
			case 4:
				this.SelectItemCheck(-1);
				popEquipItemInfo.OnBackPressed();
				break;
			case 5:
				this.SelectItemCheck(-1);
				this.TakeOut(viewItem);
				this.cPopupMgr.ShowPopup(E_UI_Index.INVANITEMINFO, false);
				popEquipItemInfo.OnBackPressed();
				break;
			}
		};
		this.Replace(false);
	}

	/// <summary>
	/// Resolves the tapped slot to an item from the current costume page or the inventory, and
	/// ignores empty slots. The item then goes either to ItemSelectCall or to the inventory info
	/// popup, and the slot gets the marker.
	/// </summary>
	public void OnInvanButtonUp(int nBtn)
	{
		stIngameItemData stIngameItemData = null;
		if (this.bShowEquipCostume)
		{
			// The guard compares this page's list index with the total costume count.
			if (CharacterStorage.Current.InvanCostumeData.Count > this.nCurrentCostumePage * 24 + nBtn)
			{
				int index = this.nCurrentCostumePage * 24 + nBtn;
				stIngameItemData = CharacterStorage.Current.InvanCostumeData[index];
			}
		}
		else if (CharacterStorage.Current.InvanItemData.Count > nBtn)
		{
			stIngameItemData = CharacterStorage.Current.InvanItemData[nBtn];
		}
		if (stIngameItemData == null)
		{
			return;
		}
		// Set before the ItemSelectCall check, so SelectSlide continues from this slot even when
		// the tap picks a material.
		this.SelectInvan = nBtn;
		// When ItemSelectCall.Call reports true, for example while OpenLevelUpPopup's handler is
		// set, the tap is consumed there and no info popup opens.
		if (this.ItemSelectCall.Call(stIngameItemData))
		{
			return;
		}
		Pop_InvanItemInfo popIvanInfo = (Pop_InvanItemInfo)this.cPopupMgr.ShowPopup(E_UI_Index.INVANITEMINFO, true);
		popIvanInfo.Replace(stIngameItemData);
		// Result codes: 0 equip, 1 upgrade, 2 level up, 3 sell, 4 close, 5 keep in storage. Every
		// result then redraws.
		popIvanInfo.OnResult = delegate(int result, stIngameItemData viewItem)
		{
			switch (result)
			{
			case 0:
				this.Equip(viewItem);
				popIvanInfo.OnBackPressed();
				break;
			case 1:
				this.OpenUpGradePopup(viewItem);
				popIvanInfo.OnBackPressed();
				break;
			case 2:
				this.OpenLevelUpPopup(viewItem);
				popIvanInfo.OnBackPressed();
				break;
			case 3:
				this.OpenItemSellPopup(viewItem, popIvanInfo);
				break;
			case 4:
				this.SelectItemCheck(-1);
				popIvanInfo.OnBackPressed();
				break;
			case 5:
				this.SelectItemCheck(-1);
				this.Keep(viewItem);
				this.cPopupMgr.ShowPopup(E_UI_Index.EQUIPITEMINFO, false);
				popIvanInfo.OnBackPressed();
				break;
			}
			this.Replace(false);
		};
		this.SelectItemCheck(nBtn);
		this.Replace(false);
	}

	/// <summary>
	/// Closes both info popups and opens the upgrade popup. Result 0 closes it; 1 checks soul and
	/// sends the request; 2 removes the ray effect and hides the popup.
	/// </summary>
	private void OpenUpGradePopup(stIngameItemData selectItem)
	{
		this.cPopupMgr.ShowPopup(E_UI_Index.INVANITEMINFO, false);
		this.cPopupMgr.ShowPopup(E_UI_Index.EQUIPITEMINFO, false);
		Pop_ItemUpGrade upgradePopup = (Pop_ItemUpGrade)this.cPopupMgr.ShowPopup(E_UI_Index.POPITEMUPGRADE, true);
		upgradePopup.Replace(selectItem);
		upgradePopup.OnResult = delegate(int result, stIngameItemData viewItem)
		{
			switch (result)
			{
			case 0:
				upgradePopup.OnBackPressed();
				this.SelectItemCheck(-1);
				break;
			case 1:
				// UpgradeCheck also stores nUpgradeSoul, which the success reply deducts, so it
				// must run before the request goes out.
				if (!this.UpgradeCheck(selectItem))
				{
					((Pop_CommonWarning)this.cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true)).Replace(E_Warning_Type.SOUL_LACK);
					return;
				}
				// Queued so the ITEM_UPGRADE_RESULT handler can find which item to raise.
				this.workItems.Add(new SoaGUID(selectItem.LIndex1, selectItem.LIndex2));
				NetworkScript.Instance.SendItemUpGrade(selectItem.LIndex1, selectItem.LIndex2);
				break;
			case 2:
				this.DestroyUpgradeRayAni();
				this.cPopupMgr.ShowPopup(E_UI_Index.POPITEMUPGRADE, false);
				this.SelectItemCheck(-1);
				break;
			}
		};
	}

	/// <summary>
	/// Locks inventory dragging and routes inventory taps to popItemLevelUp.SelectUseItem, so taps
	/// pick materials instead of opening popups. Result 1 closes the popup and undoes both changes.
	/// </summary>
	private void OpenLevelUpPopup(stIngameItemData selectItem)
	{
		this.DragEnable(false, -1);
		this.cPopupMgr.ShowPopup(E_UI_Index.EQUIPITEMINFO, false);
		Pop_ItemLevelUp popItemLevelUp = (Pop_ItemLevelUp)this.cPopupMgr.ShowPopup(E_UI_Index.POPITEMLEVELUP, true);
		popItemLevelUp.SetEnchantItem(selectItem);
		popItemLevelUp.OnResult = delegate(int result, stIngameItemData viewItem, System.Collections.Generic.List<stIngameItemData> useItemList)
		{
			switch (result)
			{
			case 0:
				// Confirming with no materials selected does nothing, and a failed LevelUpCheck
				// shows the gold warning instead of sending.
				if (useItemList.Count <= 0)
				{
					return;
				}
				if (!popItemLevelUp.LevelUpCheck())
				{
					((Pop_CommonWarning)PopupMgr.Instance.ShowPopup(E_UI_Index.COMMONWARNING, true)).Replace(E_Warning_Type.GOLD_LACK);
					return;
				}
				{
					// Each material becomes a UUID pair, in selection order, for SendItemLevelUp.
					OneMessage.UUID[] array = new OneMessage.UUID[useItemList.Count];
					for (int j = 0; j < useItemList.Count; j++)
					{
						array[j] = new OneMessage.UUID();
						array[j].uid1 = useItemList[j].LIndex1;
						array[j].uid2 = useItemList[j].LIndex2;
					}
					NetworkScript.Instance.SendItemLevelUp(selectItem.LIndex1, selectItem.LIndex2, array);
				}
				break;
			case 1:
				popItemLevelUp.OnBackPressed();
				this.ItemSelectCall = null;
				this.DragEnable(true, -1);
				this.SelectItemCheck(-1);
				break;
			}
		};
		// Runs when the popup's selection changes. It marks the target item's inventory slot, then
		// moves one EnchantCheckIcon over each material's slot. Items are matched by reference,
		// not by id.
		popItemLevelUp.ReplaceCall = delegate(stIngameItemData viewItem, System.Collections.Generic.List<stIngameItemData> useItemList)
		{
			int num = CharacterStorage.Current.InvanItemData.FindIndex((stIngameItemData item) => object.ReferenceEquals(item, viewItem));
			if (num >= 0)
			{
				this.SelectItemCheck(num);
			}
			int i = 0;
			while (i < this.EnchantCheckIcon.Length)
			{
				// With 2 materials and 5 icons, icons 0 and 1 move onto the materials' slots and
				// icons 2 to 4 are hidden.
				if (i >= useItemList.Count)
				{
					this.EnchantCheckIcon[i].enabled = false;
				}
				else
				{
					num = CharacterStorage.Current.InvanItemData.FindIndex((stIngameItemData item) => object.ReferenceEquals(item, useItemList[i]));
					this.EnchantCheckIcon[i].enabled = true;
					this.EnchantCheckIcon[i].transform.position = this.InvanBtn[num].transform.position;
				}
				i++;
			}
			this.Replace(false);
		};
		this.ItemSelectCall = new Action<stIngameItemData>(popItemLevelUp.SelectUseItem);
	}

	/// <summary>
	/// The price comes from COptionFunction.ItemSellMoney with the item's rating and enchant level.
	/// On Ok, one sale request is sent and a one-time ITEM_SELL_RESULT handler is registered. The
	/// given info popup closes whatever the answer.
	/// </summary>
	private void OpenItemSellPopup(stIngameItemData selectItem, UI_Root popInfo)
	{
		Pop_EquipItemSell pop_EquipItemSell = (Pop_EquipItemSell)this.cPopupMgr.ShowPopup(E_UI_Index.EQUIPITEMINFO_SELL, true);
		pop_EquipItemSell.nSellMoney = COptionFunction.ItemSellMoney(0, selectItem.eRating, (int)selectItem.nItemEnchantLevel);
		pop_EquipItemSell.nSellType = 0;
		pop_EquipItemSell.Replace();
		pop_EquipItemSell.OnResult = delegate(Respond respond)
		{
			if (respond == Respond.Ok)
			{
				OneMessage.UUID uUID = new OneMessage.UUID();
				uUID.uid1 = selectItem.LIndex1;
				uUID.uid2 = selectItem.LIndex2;
				System.Collections.Generic.List<OneMessage.UUID> list = new System.Collections.Generic.List<OneMessage.UUID>();
				list.Add(uUID);
				NetworkScript.Instance.SendItemSell(list);
				// The handler removes itself on its first reply, success or not, so it runs once
				// per sale.
				NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.ITEM_SELL_RESULT, delegate(OneMessage message)
				{
					if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
					{
						// The reply carries the new gold total, so only the difference is added: a
						// total of 1500 with 1200 held adds 300.
						long nValue = message.itemSellResult.totalGold - CharacterStorage.CharacGold;
						CharacterStorage.AddGold(nValue, false);
						CharacterStorage.Current.RemoveItem(selectItem);
						this.Replace(false);
						this.SelectItemCheck(-1);
					}
					NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.ITEM_SELL_RESULT, null);
				});
			}
			popInfo.OnBackPressed();
		};
	}

	/// <summary>
	/// Begin-drag captures the slot's inventory item; any other event type ends the drag. A drop
	/// with x below 640 stores the item if storage is open and equips it otherwise. The capture is
	/// removed either way.
	/// </summary>
	public void OnInvanDrag(Vector2 endPos, int nBtn, EventTriggerType type)
	{
		if (type == EventTriggerType.BeginDrag)
		{
			// Raises the grid to the second-to-last sibling so it draws above earlier siblings
			// during the drag.
			this.InvanItemCollect.SetSiblingIndex(this.MyTransform.childCount - 2);
			// A repeated begin event for the same slot keeps the first capture.
			if (CharacterStorage.Current.InvanItemData.Count > nBtn && !this.drageItemClt.ContainsKey(nBtn))
			{
				this.drageItemClt.Add(nBtn, CharacterStorage.Current.InvanItemData[nBtn]);
			}
		}
		else
		{
			if (endPos.x < 640f)
			{
				stIngameItemData itemData;
				if (this.drageItemClt.TryGetValue(nBtn, out itemData))
				{
					if (this.cPopupMgr.IsOpenWindow(E_UI_Index.STORAGE))
					{
						this.Keep(itemData);
					}
					else
					{
						this.Equip(itemData);
					}
				}
			}
			this.drageItemClt.Remove(nBtn);
		}
	}

	/// <summary>
	/// Mirror of OnInvanDrag for storage slots. It captures under key nBtn + 1000 using the page
	/// offset (page 2, button 3 is index 28) and takes the item out to the inventory when dropped
	/// with x above 640.
	/// </summary>
	public void OnStorageDrag(Vector2 endPos, int nBtn, EventTriggerType type)
	{
		if (type == EventTriggerType.BeginDrag)
		{
			this.cPopupMgr.ui_Storage.StorageItemCollect.SetSiblingIndex(this.MyTransform.childCount - 2);
			int num = (this.cPopupMgr.ui_Storage.nNowPage - 1) * 25 + nBtn;
			if (CharacterStorage.Current.StorageItemData.Count > num && !this.drageItemClt.ContainsKey(nBtn + 1000))
			{
				this.drageItemClt.Add(nBtn + 1000, CharacterStorage.Current.StorageItemData[num]);
			}
		}
		else
		{
			if (endPos.x > 640f)
			{
				stIngameItemData itemData;
				if (this.drageItemClt.TryGetValue(nBtn + 1000, out itemData))
				{
					this.TakeOut(itemData);
				}
			}
			this.drageItemClt.Remove(nBtn + 1000);
		}
	}

	/// <summary>
	/// Steps the selection by dir, for example -1 or 1, and reuses the tap path. A step past either
	/// end of the inventory list does nothing.
	/// </summary>
	public void SelectSlide(int dir)
	{
		int num = this.SelectInvan + dir;
		if (num < 0 || num >= CharacterStorage.Current.InvanItemData.Count)
		{
			return;
		}
		this.OnInvanButtonUp(num);
	}

	/// <summary>
	/// Server replies are matched to requests by order: each equip, move or upgrade request appends
	/// its item id to workItems, and each success reply consumes workItems[0]. A failed reply
	/// also consumes the head entry, so the next reply is matched against the following request.
	/// </summary>
	private void ReceiveUI_Equipment(OneMessage message)
	{
		switch (message.type)
		{
		// On equip success, the head id is looked up among the costumes first, then in the
		// inventory. The slot's previous item goes back to the list the new item came from.
		case OneMessage.Type.ITEM_EQUIP_RESULT:
		{
			if (!message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
			{
				if (0 < this.workItems.Count)
				{
					this.workItems.RemoveAt(0);
				}
				break;
			}
			stIngameItemData stIngameItemData = null;
			if (0 < this.workItems.Count)
			{
				long LIndex = this.workItems[0].LIndex1;
				long LIndex2 = this.workItems[0].LIndex2;
				stIngameItemData = CharacterStorage.Current.InvanCostumeData.Find((stIngameItemData item) => item.LIndex1 == LIndex && item.LIndex2 == LIndex2);
				if (stIngameItemData != null)
				{
					// The slot index is the kind byte minus one; for example, a kind byte of 8
					// fills WearItemData[7].
					int num = (byte)stIngameItemData.eKind - 1;
					if (CharacterStorage.Current.WearItemData[num].nUID > 0)
					{
						CharacterStorage.Current.InvanCostumeData.Add(CharacterStorage.Current.WearItemData[num]);
					}
					CharacterStorage.Current.WearItemData[num] = stIngameItemData;
					CharacterStorage.Current.InvanCostumeData.Remove(stIngameItemData);
					// Equipping a costume turns its display flag on, so the new costume shows at
					// once.
					switch (CharacterStorage.Current.WearItemData[num].eKind)
					{
					case E_Item_Kind.COSTUME_WEAPON:
						CharacterStorage.Current.bShowCostume_Weapon = true;
						break;
					case E_Item_Kind.COSTUME_ARMOR:
						CharacterStorage.Current.bShowCostume_Armor = true;
						break;
					case E_Item_Kind.COSTUME_DECOR:
						CharacterStorage.Current.bShowCostume_Decor = true;
						break;
					}
					CharacterMovement.Gamer.SetEquipItem();
					AchievemenInfoManager.GetInstance().Check_Costume();
				}
				else
				{
					stIngameItemData = CharacterStorage.Current.InvanItemData.Find((stIngameItemData item) => item.LIndex1 == LIndex && item.LIndex2 == LIndex2);
					if (stIngameItemData != null)
					{
						int num2 = (byte)stIngameItemData.eKind - 1;
						if (CharacterStorage.Current.WearItemData[num2].nUID > 0)
						{
							CharacterStorage.Current.InvanItemData.Add(CharacterStorage.Current.WearItemData[num2]);
						}
						CharacterStorage.Current.WearItemData[num2] = stIngameItemData;
						CharacterStorage.Current.InvanItemData.Remove(stIngameItemData);
						CharacterMovement.Gamer.SetEquipItem();
					}
				}
				// The head entry is consumed whether or not the item was found.
				this.workItems.RemoveAt(0);
			}
			else
			{
				// With an empty queue, the reply is treated as the answer to OnAutoEquipped's
				// batch: each pick still in the inventory is swapped in, then the list is cleared.
				for (int i = 0; i < this.autoEquipItems.Count; i++)
				{
					stIngameItemData = CharacterStorage.Current.InvanItemData.Find((stIngameItemData item) => item.LIndex1 == this.autoEquipItems[i].LIndex1 && item.LIndex2 == this.autoEquipItems[i].LIndex2);
					if (stIngameItemData != null)
					{
						int num3 = (byte)stIngameItemData.eKind - 1;
						if (CharacterStorage.Current.WearItemData[num3].nUID > 0)
						{
							CharacterStorage.Current.InvanItemData.Add(CharacterStorage.Current.WearItemData[num3]);
						}
						CharacterStorage.Current.WearItemData[num3] = stIngameItemData;
						CharacterStorage.Current.InvanItemData.Remove(stIngameItemData);
					}
				}
				CharacterMovement.Gamer.SetEquipItem();
				this.autoEquipItems.Clear();
			}
			// Shared tail for every equip success: idle pose, marker cleared, info popups closed,
			// costume buttons refreshed.
			CharacterMovement.Gamer.AMTSetPlay(HashIDs.LobbyStop);
			this.SelectItemCheck(-1);
			this.cPopupMgr.ShowPopup(E_UI_Index.INVANITEMINFO, false);
			this.cPopupMgr.ShowPopup(E_UI_Index.EQUIPITEMINFO, false);
			this.SetCostumeOnOffButton();
			break;
		}
		case OneMessage.Type.ITEM_UPGRADE_RESULT:
			// On upgrade success, workItems[0] is read and removed, then worn, inventory and
			// storage items are searched in that order. A found item gains one rating, its enchant
			// resets to 0, and it takes the base value and options from the reply.
			if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
			{
				AchievemenInfoManager.GetInstance().AddCount(2, 6, 1, true);
				AchievemenInfoManager.GetInstance().AddCount(7, 1, 1, true);
				AchievemenInfoManager.GetInstance().AddCount(8, 2, 1, true);
				Pop_ItemUpGrade ui = this.cPopupMgr.GetUI<Pop_ItemUpGrade>(E_UI_Index.POPITEMUPGRADE);
				stIngameItemData stIngameItemData = null;
				long LIndex = this.workItems[0].LIndex1;
				long LIndex2 = this.workItems[0].LIndex2;
				this.workItems.RemoveAt(0);
				stIngameItemData = CharacterStorage.Current.WearItemData.Find((stIngameItemData item) => item.LIndex1 == LIndex && item.LIndex2 == LIndex2);
				if (stIngameItemData == null)
				{
					stIngameItemData = CharacterStorage.Current.InvanItemData.Find((stIngameItemData item) => item.LIndex1 == LIndex && item.LIndex2 == LIndex2);
				}
				if (stIngameItemData == null)
				{
					stIngameItemData = CharacterStorage.Current.StorageItemData.Find((stIngameItemData item) => item.LIndex1 == LIndex && item.LIndex2 == LIndex2);
				}
				if (stIngameItemData != null)
				{
					stIngameItemData.eRating += 1;
					stIngameItemData.nItemEnchantLevel = 0;
					stIngameItemData.BasicAbility = message.itemUpgradeResult.baseValue;
					// Options are copied by position, so stOption entries beyond the reply's count
					// keep their old values.
					for (int i = 0; i < message.itemUpgradeResult.addType.Count; i++)
					{
						stIngameItemData.stOption[i].eOptionType = (OneMessage.ItemType)message.itemUpgradeResult.addType[i];
						stIngameItemData.stOption[i].fOptionValue = message.itemUpgradeResult.addValue[i];
					}
					AchievemenInfoManager.GetInstance().Check_Equip(stIngameItemData.byChapter, (byte)stIngameItemData.eKind, stIngameItemData.eRating);
					ui.Replace(stIngameItemData);
					// Deducts the cost that UpgradeCheck stored when the request was sent.
					CharacterStorage.AddSoul((long)(-(long)this.nUpgradeSoul), false);
					// The ray effect is kept in upgradeRayAni and set as the first sibling so the
					// popup draws over it; the firework is created untracked.
					this.upgradeRayAni = ((GameObject)UnityEngine.Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_upgrade_ray"))).transform;
					this.upgradeRayAni.SetParent(ui.MyTransform);
					this.upgradeRayAni.SetSiblingIndex(0);
					this.upgradeRayAni.localPosition = Vector2.zero;
					this.upgradeRayAni.localScale = new Vector3(1f, 1f, 1f);
					Transform transform = ((GameObject)UnityEngine.Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_upgrade_firework"))).transform;
					transform.SetParent(ui.MyTransform);
					transform.localPosition = Vector2.zero;
					transform.localScale = new Vector3(1f, 1f, 1f);
				}
			}
			else if (0 < this.workItems.Count)
			{
				this.workItems.RemoveAt(0);
			}
			break;
		case OneMessage.Type.ITEM_MOVE_RESULT:
			// On move success, an item still found in the inventory has gone to storage; otherwise
			// it is moved from storage into the inventory.
			if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS) && 0 < this.workItems.Count)
			{
				stIngameItemData stIngameItemData = CharacterStorage.Current.InvanItemData.Find((stIngameItemData item) => item.LIndex1 == this.workItems[0].LIndex1 && item.LIndex2 == this.workItems[0].LIndex2);
				if (stIngameItemData == null)
				{
					stIngameItemData = CharacterStorage.Current.StorageItemData.Find((stIngameItemData item) => item.LIndex1 == this.workItems[0].LIndex1 && item.LIndex2 == this.workItems[0].LIndex2);
					CharacterStorage.Current.InvanItemData.Add(stIngameItemData);
					CharacterStorage.Current.StorageItemData.Remove(stIngameItemData);
				}
				else
				{
					CharacterStorage.Current.InvanItemData.Remove(stIngameItemData);
					CharacterStorage.Current.StorageItemData.Add(stIngameItemData);
				}
				this.workItems.RemoveAt(0);
			}
			else if (0 < this.workItems.Count)
			{
				this.workItems.RemoveAt(0);
			}
			break;
		}
		// Every reply, including unequip replies and failures, ends with a full redraw.
		this.Replace(false);
	}

	/// <summary>
	/// A negative index hides the marker; otherwise the marker moves to InvanBtn[nIndex], so the
	/// index must be 0 to 23.
	/// </summary>
	public void SelectItemCheck(int nIndex)
	{
		if (nIndex < 0)
		{
			this.CheckIcon.enabled = false;
			return;
		}
		this.CheckIcon.enabled = true;
		this.CheckIcon.transform.position = this.InvanBtn[nIndex].transform.position;
	}

	/// <summary>
	/// The cost is UpgradeCosts, halved by integer division while EQUIP event 3 is active (301
	/// becomes 150). Soul must be strictly above the cost: 150 soul against a cost of 150 fails.
	/// </summary>
	private bool UpgradeCheck(stIngameItemData selectItem)
	{
		this.nUpgradeSoul = selectItem.UpgradeCosts() / ((!GlobalController.Instance.IsEvent(E_Event_Type.EQUIP, 3)) ? 1 : 2);
		if (CharacterStorage.CharacSoul > (long)this.nUpgradeSoul)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Does nothing when no ray effect exists, and clears the field after destroying it so a second
	/// call also does nothing.
	/// </summary>
	public void DestroyUpgradeRayAni()
	{
		if (this.upgradeRayAni != null)
		{
			UnityEngine.Object.Destroy(this.upgradeRayAni.gameObject);
			this.upgradeRayAni = null;
		}
	}

	/// <summary>
	/// Redraws the top area, then the 24-slot grid, then the stats. Storage open or Clean blanks
	/// the worn slots and hides both slot groups. Otherwise bShowEquipCostume picks worn slots 0 to
	/// 6 or costume slots 7 and 8.
	/// </summary>
	public void Replace(bool Clean = false)
	{
		if (this.cPopupMgr.IsOpenWindow(E_UI_Index.STORAGE))
		{
			// The storage window is redrawn first, with the same Clean flag.
			this.cPopupMgr.ui_Storage.Replace(Clean);
		}
		if (this.cPopupMgr.IsOpenWindow(E_UI_Index.STORAGE) || Clean)
		{
			Sprite itemImg = this.cPopupMgr.GetItemImg(0);
			for (int i = 0; i < 7; i++)
			{
				this.Equip_Btn[i].SetItemIcon(itemImg, itemImg, -1);
				this.Equip_Btn[i].ButtonEnable(false);
			}
			this.EquipItemCollect.gameObject.SetActive(false);
			this.CostumeItemCollect.gameObject.SetActive(false);
		}
		else if (!this.bShowEquipCostume)
		{
			if (!this.EquipItemCollect.gameObject.activeSelf)
			{
				this.EquipItemCollect.gameObject.SetActive(true);
			}
			if (this.CostumeItemCollect.gameObject.activeSelf)
			{
				this.CostumeItemCollect.gameObject.SetActive(false);
			}
			for (int j = 0; j < 7; j++)
			{
				int nUID = CharacterStorage.Current.WearItemData[j].nUID;
				E_Rating eRating = CharacterStorage.Current.WearItemData[j].eRating;
				int nItemEnchantLevel = CharacterStorage.Current.WearItemData[j].nItemEnchantLevel;
				Sprite itemImg2 = this.cPopupMgr.GetItemImg(0);
				// nUID 0 marks an empty slot, which is drawn with the item-0 image and disabled.
				if (nUID == 0)
				{
					this.Equip_Btn[j].SetItemIcon(itemImg2, itemImg2, -1);
					this.Equip_Btn[j].ButtonEnable(false);
				}
				else
				{
					this.Equip_Btn[j].SetItemIcon(this.cPopupMgr.GetRatingImg(eRating, IconMgr.RatingImgType.Background), this.cPopupMgr.GetItemImg(nUID), nItemEnchantLevel);
					this.Equip_Btn[j].ButtonEnable(true);
				}
			}
		}
		else
		{
			if (this.EquipItemCollect.gameObject.activeSelf)
			{
				this.EquipItemCollect.gameObject.SetActive(false);
			}
			if (!this.CostumeItemCollect.gameObject.activeSelf)
			{
				this.CostumeItemCollect.gameObject.SetActive(true);
			}
			int nUID2 = CharacterStorage.Current.WearItemData[7].nUID;
			E_Rating eRating2 = CharacterStorage.Current.WearItemData[7].eRating;
			int nItemEnchantLevel2 = CharacterStorage.Current.WearItemData[7].nItemEnchantLevel;
			Sprite itemImg3 = this.cPopupMgr.GetItemImg(0);
			if (nUID2 == 0)
			{
				this.CostumeBtn[0].SetItemIcon(itemImg3, itemImg3, -1);
				this.CostumeBtn[0].ButtonEnable(false);
			}
			else
			{
				this.CostumeBtn[0].SetItemIcon(this.cPopupMgr.GetRatingImg(eRating2, IconMgr.RatingImgType.Background), this.cPopupMgr.GetItemImg(nUID2), nItemEnchantLevel2);
				this.CostumeBtn[0].ButtonEnable(true);
			}
			nUID2 = CharacterStorage.Current.WearItemData[8].nUID;
			eRating2 = CharacterStorage.Current.WearItemData[8].eRating;
			nItemEnchantLevel2 = CharacterStorage.Current.WearItemData[8].nItemEnchantLevel;
			if (nUID2 == 0)
			{
				this.CostumeBtn[1].SetItemIcon(itemImg3, itemImg3, -1);
				this.CostumeBtn[1].ButtonEnable(false);
			}
			else
			{
				this.CostumeBtn[1].SetItemIcon(this.cPopupMgr.GetRatingImg(eRating2, IconMgr.RatingImgType.Background), this.cPopupMgr.GetItemImg(nUID2), nItemEnchantLevel2);
				this.CostumeBtn[1].ButtonEnable(true);
			}
		}
		// Grid: Clean blanks all 24 icons, normal mode shows the first 24 inventory items, and
		// costume mode shows the slice for the current page.
		if (Clean)
		{
			Sprite itemImg4 = this.cPopupMgr.GetItemImg(0);
			for (int k = 0; k < 24; k++)
			{
				this.InvanBtn[k].SetItemIcon(itemImg4, itemImg4, -1);
			}
		}
		else if (!this.bShowEquipCostume)
		{
			for (int l = 0; l < 24; l++)
			{
				if (CharacterStorage.Current.InvanItemData.Count > l)
				{
					int nUID3 = CharacterStorage.Current.InvanItemData[l].nUID;
					E_Rating eRating3 = CharacterStorage.Current.InvanItemData[l].eRating;
					int nItemEnchantLevel3 = CharacterStorage.Current.InvanItemData[l].nItemEnchantLevel;
					this.InvanBtn[l].SetItemIcon(this.cPopupMgr.GetRatingImg(eRating3, IconMgr.RatingImgType.Background), this.cPopupMgr.GetItemImg(nUID3), nItemEnchantLevel3);
					this.InvanBtn[l].ButtonEnable(true);
				}
				else
				{
					Sprite itemImg5 = this.cPopupMgr.GetItemImg(0);
					this.InvanBtn[l].SetItemIcon(ref itemImg5, ref itemImg5, -1);
					this.InvanBtn[l].ButtonEnable(false);
				}
			}
		}
		else
		{
			for (int m = 0; m < 24; m++)
			{
				// Counts the items left from this page's start. Page 1 with 30 costumes leaves 6,
				// so slots 0 to 5 show items 24 to 29 and slots 6 to 23 are blank.
				if (CharacterStorage.Current.InvanCostumeData.Count - this.nCurrentCostumePage * 24 > m)
				{
					int nUID4 = CharacterStorage.Current.InvanCostumeData[this.nCurrentCostumePage * 24 + m].nUID;
					E_Rating eRating4 = CharacterStorage.Current.InvanCostumeData[this.nCurrentCostumePage * 24 + m].eRating;
					int nItemEnchantLevel4 = CharacterStorage.Current.InvanCostumeData[this.nCurrentCostumePage * 24 + m].nItemEnchantLevel;
					this.InvanBtn[m].SetItemIcon(this.cPopupMgr.GetRatingImg(eRating4, IconMgr.RatingImgType.Background), this.cPopupMgr.GetItemImg(nUID4), nItemEnchantLevel4);
					this.InvanBtn[m].ButtonEnable(true);
				}
				else
				{
					Sprite itemImg6 = this.cPopupMgr.GetItemImg(0);
					this.InvanBtn[m].SetItemIcon(ref itemImg6, ref itemImg6, -1);
					this.InvanBtn[m].ButtonEnable(false);
				}
			}
		}
		// Stats are recomputed for the character before the labels read power, defence and max HP.
		CharacterStorage.Current.CalculateFinalStat(CharacterMovement.Gamer);
		this.szLevelText.text = "Lv. " + CharacterStorage.Current.level.ToString();
		this.szNameText.text = CharacterStorage.Current.name;
		this.szAttackText.text = CharacterMovement.Gamer.GetPower().ToString("F0");
		this.szDefenceText.text = CharacterMovement.Gamer.GetDefence().ToString("F0");
		this.szHPText.text = CharacterMovement.Gamer.FixedState.nMaxHp.ToString();
		if (this.bShowEquipCostume)
		{
			// The page label is one-based: page 0 with max 1 shows 1/2.
			this.txtCostumePage.text = string.Concat(new object[]
			{
				this.nCurrentCostumePage + 1,
				"/",
				this.nMaxCostumePage + 1
			});
			stIngameItemData stIngameItemData = CharacterStorage.Current.WearItemData[7];
			if (0 < stIngameItemData.nUID)
			{
				this.txtCostumeOptionWeapon.enabled = true;
				COptionFunction.E_Notation e_Notation = COptionFunction.E_Notation.None;
				// Only the first option of each costume is shown. Percent multiplies by 0.01
				// before P2, which multiplies by 100 again, so 15 shows as 15.00 with a percent
				// sign; Percent_100 formats the raw value, so 0.15 shows the same. Spacing of the
				// symbol follows the current culture.
				string text = COptionFunction.OptionFunction(stIngameItemData.stOption[0].eOptionType, ref e_Notation);
				if (stIngameItemData.stOption[0].eOptionType > OneMessage.ItemType.NONE)
				{
					switch (e_Notation)
					{
					case COptionFunction.E_Notation.None:
						this.txtCostumeOptionWeapon.text = string.Format("{0} {1}", text, stIngameItemData.stOption[0].fOptionValue.ToString());
						break;
					case COptionFunction.E_Notation.Percent:
						this.txtCostumeOptionWeapon.text = string.Format("{0} {1}", text, (stIngameItemData.stOption[0].fOptionValue * 0.01f).ToString("P2"));
						break;
					case COptionFunction.E_Notation.Percent_100:
						this.txtCostumeOptionWeapon.text = string.Format("{0} {1}", text, stIngameItemData.stOption[0].fOptionValue.ToString("P2"));
						break;
					case COptionFunction.E_Notation.Float:
						this.txtCostumeOptionWeapon.text = string.Format("{0} {1}", text, stIngameItemData.stOption[0].fOptionValue.ToString("F2"));
						break;
					}
				}
				else
				{
					this.txtCostumeOptionWeapon.text = string.Empty;
				}
			}
			else
			{
				this.txtCostumeOptionWeapon.enabled = false;
			}
			stIngameItemData = CharacterStorage.Current.WearItemData[8];
			if (0 < stIngameItemData.nUID)
			{
				this.txtCostumeOptionArmor.enabled = true;
				COptionFunction.E_Notation e_Notation2 = COptionFunction.E_Notation.None;
				string text2 = COptionFunction.OptionFunction(stIngameItemData.stOption[0].eOptionType, ref e_Notation2);
				// Same formatting as the weapon option. An option type not above NONE shows empty
				// text while the label stays enabled.
				if (stIngameItemData.stOption[0].eOptionType > OneMessage.ItemType.NONE)
				{
					switch (e_Notation2)
					{
					case COptionFunction.E_Notation.None:
						this.txtCostumeOptionArmor.text = string.Format("{0} {1}", text2, stIngameItemData.stOption[0].fOptionValue.ToString());
						break;
					case COptionFunction.E_Notation.Percent:
						this.txtCostumeOptionArmor.text = string.Format("{0} {1}", text2, (stIngameItemData.stOption[0].fOptionValue * 0.01f).ToString("P2"));
						break;
					case COptionFunction.E_Notation.Percent_100:
						this.txtCostumeOptionArmor.text = string.Format("{0} {1}", text2, stIngameItemData.stOption[0].fOptionValue.ToString("P2"));
						break;
					case COptionFunction.E_Notation.Float:
						this.txtCostumeOptionArmor.text = string.Format("{0} {1}", text2, stIngameItemData.stOption[0].fOptionValue.ToString("F2"));
						break;
					}
				}
				else
				{
					this.txtCostumeOptionArmor.text = string.Empty;
				}
			}
			else
			{
				this.txtCostumeOptionArmor.enabled = false;
			}
		}
	}

	/// <summary>
	/// For each worn slot 0 to 6, finds the inventory item of kind slot + 1 with the highest
	/// BasicAbility, where the earliest wins ties. That item is queued only if it beats the worn
	/// item's BasicAbility. All picks go out in one request, and nothing is sent when none qualify.
	/// </summary>
	public void OnAutoEquipped()
	{
		int num = 0;
		for (int i = 0; i < 7; i++)
		{
			num = i;
			int num2 = -1;
			for (int j = 0; j < CharacterStorage.Current.InvanItemData.Count; j++)
			{
				if ((byte)CharacterStorage.Current.InvanItemData[j].eKind == num + 1)
				{
					num2 = j;
					break;
				}
			}
			if (num2 != -1)
			{
				// Example: kind-1 items with abilities 10, 30 and 30 give the first 30. It is
				// queued only if the slot 0 item's ability is below 30.
				for (int k = num2; k < CharacterStorage.Current.InvanItemData.Count; k++)
				{
					if ((byte)CharacterStorage.Current.InvanItemData[k].eKind == num + 1 && num2 != k && CharacterStorage.Current.InvanItemData[num2].BasicAbility < CharacterStorage.Current.InvanItemData[k].BasicAbility)
					{
						num2 = k;
					}
				}
				if (CharacterStorage.Current.WearItemData[num].BasicAbility < CharacterStorage.Current.InvanItemData[num2].BasicAbility)
				{
					this.autoEquipItems.Add(new SoaGUID(CharacterStorage.Current.InvanItemData[num2].LIndex1, CharacterStorage.Current.InvanItemData[num2].LIndex2));
				}
			}
		}
		if (0 < this.autoEquipItems.Count)
		{
			// workItems stays empty for this batch, which is how the reply handler tells it apart
			// from single equips.
			NetworkScript.Instance.SendItemEquip(this.autoEquipItems);
		}
	}

	/// <summary>
	/// Does nothing while the level-up popup is open; otherwise it opens mass sell with
	/// bStorageFlag false.
	/// </summary>
	public void OnButtonUpItemMassSell()
	{
		if (this.cPopupMgr.IsOpenPopup(E_UI_Index.POPITEMLEVELUP))
		{
			return;
		}
		Pop_ItemMassSell pop_ItemMassSell = (Pop_ItemMassSell)this.cPopupMgr.ShowPopup(E_UI_Index.POPITEMMASSSELL, true);
		pop_ItemMassSell.bStorageFlag = false;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		// The four reply handlers are unregistered only if the network singleton still exists.
		// Fonts, sprites and references are then dropped.
		if (NetworkScript.IsInstance)
		{
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.ITEM_EQUIP_RESULT, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.ITEM_UNEQUIP_RESULT, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.ITEM_UPGRADE_RESULT, null);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.ITEM_MOVE_RESULT, null);
		}
		this.EquipItemCollect = null;
		this.CostumeItemCollect = null;
		this.InvanItemCollect = null;
		this.CharacterPos = null;
		this.Btn_CostumeON_Weapon = null;
		this.Btn_CostumeOFF_Weapon = null;
		this.Btn_CostumeON_Armor = null;
		this.Btn_CostumeOFF_Armor = null;
		this.Btn_CostumePage = null;
		this.SelectImage_CostumeWeapon = null;
		this.SelectImage_CostumeArmor = null;
		if (this.szLevelText != null)
		{
			this.szLevelText.font = null;
			this.szLevelText = null;
		}
		if (this.szNameText != null)
		{
			this.szNameText.font = null;
			this.szNameText = null;
		}
		if (this.szAttackText != null)
		{
			this.szAttackText.font = null;
			this.szAttackText = null;
		}
		if (this.szDefenceText != null)
		{
			this.szDefenceText.font = null;
			this.szDefenceText = null;
		}
		if (this.szHPText != null)
		{
			this.szHPText.font = null;
			this.szHPText = null;
		}
		if (this.txtCostumePage != null)
		{
			this.txtCostumePage.font = null;
			this.txtCostumePage = null;
		}
		if (this.txtCostumeOptionWeapon != null)
		{
			this.txtCostumeOptionWeapon.font = null;
			this.txtCostumeOptionWeapon = null;
		}
		if (this.txtCostumeOptionArmor != null)
		{
			this.txtCostumeOptionArmor.font = null;
			this.txtCostumeOptionArmor = null;
		}
		for (int i = 0; i < this.EnchantCheckIcon.Length; i++)
		{
			if (this.EnchantCheckIcon[i] != null)
			{
				this.EnchantCheckIcon[i].sprite = null;
			}
		}
		this.EnchantCheckIcon = null;
		this.CheckIcon = null;
		this.Btn_Storage = null;
		for (int j = 0; j < this.backgroundPiece.Length; j++)
		{
			if (this.backgroundPiece[j] != null)
			{
				this.backgroundPiece[j].sprite = null;
			}
		}
		this.backgroundPiece = null;
		if (this.AutoEquipBtn != null)
		{
			this.AutoEquipBtn.sprite = null;
		}
		if (this.ItemMassSellBtn != null)
		{
			this.ItemMassSellBtn.sprite = null;
		}
		this.Equip_Btn = null;
		this.CostumeBtn = null;
		this.InvanBtn = null;
		this.upgradeRayAni = null;
	}
}
