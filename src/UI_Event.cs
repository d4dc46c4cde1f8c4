/*
 * Runs the event popup: a scrolling column of active event kinds, a scrolling list of achievement
 * rows for the chosen kind, and a live countdown to that kind's end. Awake caches each row's
 * widgets by child position and hooks both scroll views' Replace callbacks. SetActive(true) loads
 * the default list, sets which kind buttons are clickable, selects button 1 and starts the
 * TimeCalculate coroutine. Selecting a kind reloads list_DisplayAchievementInfo from the
 * AchievemenInfoManager singleton, and OnButtonUp asks it for a row's reward. Deactivating, or
 * activating with no active events, stops the timer and destroys the popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using FenneVo;
using UnityEngine;
using UnityEngine.UI;

public partial class UI_Event : UI_Root
{
	/// <summary>
	/// Index into AchievemenInfoManager.list_ActiveEventList of the selected kind, not a button
	/// index. ReplaceTrigger_EventKind compares it with each row's list index to pick the selected
	/// sprite.
	/// </summary>
	private int nSelect_EventKind;
	/// <summary>
	/// Visible kind-button index last pressed, returned by GetSelectBtnKind.
	/// </summary>
	private int nSelectKindBtn;
	private Sprite ZeroIcon;
	public Sprite Sprite_SelectedImage;
	public Sprite Sprite_NotSelectedImage;
	private Text Text_SelectEvent_Title;
	private Text Text_SelectEvent_Explication;
	private Text Text_SelectEvent_EndTime;
	public SoaScrollView ScrollViewEventKind;
	public SoaScrollView ScrollViewEventDetailsKind;
	/// <summary>
	/// Row count of the current details list, passed to the details scroll view's SetMaxItemCount.
	/// </summary>
	private int nEventDetailsKindMax;
	/// <summary>
	/// Last state applied by SetActive, so a repeated call with the same value does nothing.
	/// </summary>
	private bool bActive;
	/// <summary>
	/// Achievement rows behind the details scroll; cleared and refilled whenever the chosen kind
	/// changes.
	/// </summary>
	private List<stGetAchievementInfo> list_DisplayAchievementInfo = new List<stGetAchievementInfo>();
	/// <summary>
	/// Seven kind buttons, one per visible row of ScrollViewEventKind; the 7-slot arrays below
	/// follow the same row order.
	/// </summary>
	public GameObject[] buttons = new GameObject[7];
	private Image[] Image_EventKindBackGround = new Image[7];
	private Text[] Text_EventKindTitles = new Text[7];
	private Image[] ImgNewEvent = new Image[7];
	/// <summary>
	/// Visible rows in the kind scroll; the details scroll has 4, matching the 4-slot arrays and
	/// the first dimension of soaItemIcon.
	/// </summary>
	private int nMaskInEventKindScollCount = 7;
	private Image[] Image_EventDetailsKindBackGround = new Image[4];
	private GaugeBar[] EvnetDetailsKindBar = new GaugeBar[4];
	private Image[] Image_EvnetDetailsKindGage = new Image[4];
	private Image[] Image_Completion = new Image[4];
	private Button[] Btn_Completion = new Button[4];
	private Image[] Image_EvnetDetailsKind_HighLight = new Image[4];
	private SoaItemIcon[,] soaItemIcon = new SoaItemIcon[4,3];
	private Text[] Text_EvnetDetailsKind_Title = new Text[4];
	private Text[] Text_EvnetDetailsKind_Explication = new Text[4];
	private Text[] Text_EvnetDetailsKind_Gage = new Text[4];
	private int nMaskInEventDetailsKindScollCount = 4;
	/// <summary>
	/// Per visible kind row, the event kind whose new-event badge is shown, or 0 when no badge is
	/// shown. OnSelectEventKindButton uses it to clear the right badge flag.
	/// </summary>
	private int[] nRealEventKindListNumber = new int[7];
	/// <summary>
	/// Kind titles indexed by the event kind values held in list_ActiveEventList; 19 entries.
	/// </summary>
	private string[] strEventKindList = new string[]
	{
		"\ubaa8\ud5d8 \ub178\uba40 \ubaa8\ub4dc \ud50c\ub808\uc774\ud558\uace0 \uc18c\uc6b8\uc744 \uc2b5\ub4dd!",
		"\ubaa8\ud5d8 \ud558\ub4dc \ubaa8\ub4dc \ud50c\ub808\uc774\ud558\uace0 \uc18c\uc6b8\uc744 \uc2b5\ub4dd!",
		"\ubaa8\ud5d8 \ud5ec \ubaa8\ub4dc \ud50c\ub808\uc774\ud558\uace0 \uc18c\uc6b8\uc744 \uc2b5\ub4dd!",
		"\ub300\uc804 \ubaa8\ub4dc \ud50c\ub808\uc774 \uc774\ubca4\ud2b8",
		"PVP \uc810\uc218 \ub204\uc801 \uc774\ubca4\ud2b8",
		"\ub2e4\ud568\uaed8 \ub808\uc774\ub4dc\ub85c \ub2ec\ub824\uc694",
		"\ubcf4\uc2a4\ub300\uc804 \ud50c\ub808\uc774",
		"\ubcf4\uc2a4\ub300\uc804\uc5d0 \ub3c4\uc804\ud558\uc790! - \ub178\uba40",
		"\ubcf4\uc2a4\ub300\uc804\uc5d0 \ub3c4\uc804\ud558\uc790! - \ud558\ub4dc",
		"\ubcf4\uc2a4\ub300\uc804\uc5d0 \ub3c4\uc804\ud558\uc790! - \ud5ec",
		"\ub9c8\uc774\ub358\uc804 \uace8\ub4dc \uc218\ub839",
		"\ub9c8\uc774\ub358\uc804 \uce74\ub4dc \uc218\ub839",
		"\ub9c8\uc774\ub358\uc804 \uc18c\uc6b8 \uc218\ub839",
		"\uace8\ub4dc \uc18c\ube44 \uc774\ubca4\ud2b8",
		"\uc18c\uc6b8 \uc18c\ube44 \uc774\ubca4\ud2b8",
		"\ubcf4\uc11d \uc18c\ube44 \uc774\ubca4\ud2b8",
		"\ubcf4\uc11d \ucda9\uc804 \uc774\ubca4\ud2b8",
		"\uace8\ub4dc \uad6c\ub9e4 \uc774\ubca4\ud2b8",
		"\uce5c\uad6c \ub4f1\ub85d \uc774\ubca4\ud2b8"
	};
	/// <summary>
	/// Kind explanations, parallel to strEventKindList by index; also 19 entries.
	/// </summary>
	private string[] strEventKindExplanationList = new string[]
	{
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \ubaa8\ud5d8 \ub178\uba40 \ubaa8\ub4dc\ub97c \ud50c\ub808\uc774 \ud558\uba74 [\ubab9\uc2a4\ud130 \uc18c\uc6b8], [\uc12c\uba78\uad8c],[\uace8\ub4dc]\ub97c \uc120\ubb3c",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \ubaa8\ud5d8 \ud558\ub4dc \ubaa8\ub4dc\ub97c \ud50c\ub808\uc774 \ud558\uba74 [\ubab9\uc2a4\ud130 \uc18c\uc6b8], [\uc12c\uba78\uad8c],[\uace8\ub4dc]\ub97c \uc120\ubb3c",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \ubaa8\ud5d8 \ud5ec \ubaa8\ub4dc\ub97c \ud50c\ub808\uc774 \ud558\uba74 [\ubab9\uc2a4\ud130 \uc18c\uc6b8], [\uc12c\uba78\uad8c],[\uace8\ub4dc]\ub97c \uc120\ubb3c",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \ub300\uc804 \ubaa8\ub4dc\ub97c \ud50c\ub808\uc774(\ub204\uc801)\ud558\uba74 \ucd94\uac00 [\uc18c\uc6b8], [\uc6b0\uc815\ud3ec\uc778\ud2b8], [\uace8\ub4dc]\ub97c \ub4dc\ub824\uc694.",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 PVP \uc810\uc218\ub97c \uc62c\ub9ac\uba74 [\uace8\ub4dc], [\uc12c\uba78\uad8c], [\ud504\ub9ac\ubbf8\uc5c4\ub8ec] \ub4f1\uc758 \uc120\ubb3c\uc744 \ub4dc\ub824\uc694 ",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \ub808\uc774\ub4dc\ub97c \ud50c\ub808\uc774 \ud558\uba74 [\uace8\ub4dc], [\ubcf4\uc11d], [\uc6b0\uc815\ud3ec\uc778\ud2b8]\ub97c \ub4dc\ub824\uc694.(\ub9e4\uc77c \ub9ac\uc14b)",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \ub300\uc804 \ubaa8\ub4dc\ub97c \ud50c\ub808\uc774(\ub204\uc801)\ud558\uba74 \ucd94\uac00 [\uc18c\uc6b8], [\uc6b0\uc815\ud3ec\uc778\ud2b8], [\uace8\ub4dc]\ub97c \ub4dc\ub824\uc694.",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \ubcf4\uc2a4\ub300\uc804 \ub178\uba40\uc744 \ud074\ub9ac\uc5b4 \ud558\uc2dc\uba74 [\uace8\ub4dc], [\ubd80\ud65c\uad8c], [\uc12c\uba78\uad8c] \uc120\ubb3c\uc744 \ub4dc\ub824\uc694.",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \ubcf4\uc2a4\ub300\uc804 \ud558\ub4dc\uc744 \ud074\ub9ac\uc5b4 \ud558\uc2dc\uba74 [\uace8\ub4dc], [\uc12c\uba78\uad8c], [\ud504\ub9ac\ubbf8\uc5c4 \ubc29\uc5b4\uad6c] \uc120\ubb3c\uc744 \ub4dc\ub824\uc694.",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \ubcf4\uc2a4\ub300\uc804 \ud5ec\uc744 \ud074\ub9ac\uc5b4 \ud558\uc2dc\uba74 [\uace8\ub4dc], [\uc12c\uba78\uad8c], [\ud504\ub9ac\ubbf8\uc5c4 \ubb34\uae30] \uc120\ubb3c\uc744 \ub4dc\ub824\uc694.",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \ub9c8\uc774\ub358\uc804\uc5d0\uc11c \uace8\ub4dc\ub97c \uc218\ub839\ud558\uba74 [\ubab9\uc2a4\ud130\uc18c\uc6b8], [\uace8\ub4dc], [\ud504\ub9ac\ubbf8\uc5c4 \ub8ec]\uc744 \ub4dc\ub824\uc694(\ub9e4\uc77c \ub9ac\uc14b)\ub839",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \ub9c8\uc774\ub358\uc804\uc5d0\uc11c \uace8\ub4dc\ub97c \uce74\ub4dc\ud558\uba74 [\ubab9\uc2a4\ud130\uc18c\uc6b8], [\uace8\ub4dc], [\uc18c\uc6b8]\uc744 \ub4dc\ub824\uc694.(\ub9e4\uc77c \ub9ac\uc14b)",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \ub9c8\uc774\ub358\uc804\uc5d0\uc11c \uace8\ub4dc\ub97c \uc218\ub839\ud558\uba74 [\ubab9\uc2a4\ud130\uc18c\uc6b8], [\uace8\ub4dc], [\uc12c\uba78\uad8c], [\ud504\ub9ac\ubbf8\uc5c4 \ub8ec]\uc744 \ub4dc\ub824\uc694.(\ub9e4\uc77c \ub9ac\uc14b)",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \uace8\ub4dc\ub97c \uc0ac\uc6a9\ud558\uc2dc\uba74 [\uace8\ub4dc], [\ud504\ub9ac\ubbf8\uc5c4\ub8ec\uad8c], [\ubab9\uc2a4\ud130 \uc18c\uc6b8] \ub4f1\uc758 \uc120\ubb3c\uc744 \ub4dc\ub824\uc694.",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \uc18c\uc6b8\uc744 \uc0ac\uc6a9\ud558\uc2dc\uba74 [\uace8\ub4dc], [\uc12c\uba78\uad8c], [\ubab9\uc2a4\ud130 \uc18c\uc6b8] \ub4f1\uc758 \uc120\ubb3c\uc744 \ub4dc\ub824\uc694.",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \ubcf4\uc11d\uc744 \uc0ac\uc6a9\ud558\uc2dc\uba74 [\uace8\ub4dc], [\ubcf4\uc11d], [\ubab9\uc2a4\ud130 \uc18c\uc6b8], \ub4f1\uc758 \uc120\ubb3c\uc744 \ub4dc\ub824\uc694.",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \ubcf4\uc11d\uc744 \ucda9\uc804\ud558\uc2dc\uba74 [\uace8\ub4dc], [\ubcf4\uc11d], [\ubab9\uc2a4\ud130 \uc18c\uc6b8] \ub4f1\uc758 \uc120\ubb3c\uc744 \ub4dc\ub824\uc694.",
		"\uc774\ubca4\ud2b8 \uae30\uac04\uc5d0 \uace8\ub4dc\ub97c \uad6c\ub9e4\ud558\uc2dc\uba74 [\uace8\ub4dc], [\ubcf4\uc11d], [\ubab9\uc2a4\ud130 \uc18c\uc6b8] \ub4f1\uc758 \uc120\ubb3c\uc744 \ub4dc\ub824\uc694.",
		"\uc774\ubca4\ud2b8 \uae30\uac04 \ub3d9\uc548 \uce5c\uad6c\ub97c \ub4f1\ub85d\ud558\uba74 \uc120\ubb3c\uc744 \ub4dc\ub824\uc694."
	};

	/// <summary>
	/// Returns the visible button index last stored by OnSelectEventKindButton, not the list index.
	/// </summary>
	public int GetSelectBtnKind()
	{
		return this.nSelectKindBtn;
	}

	/// <summary>
	/// nIndex is a visible details row, 0 to 3; SetBackGroundImgDeActive turns every highlight off
	/// again.
	/// </summary>
	public void SetBackGroundImgActive(int nIndex)
	{
		this.Image_EvnetDetailsKind_HighLight[nIndex].enabled = true;
	}

	public void SetBackGroundImgDeActive()
	{
		for (int i = 0; i < this.Image_EvnetDetailsKind_HighLight.Length; i++)
		{
			this.Image_EvnetDetailsKind_HighLight[i].enabled = false;
		}
	}

	/// <summary>
	/// Loads the "Empty" sprite on first use and returns the cached one after that.
	/// </summary>
	public Sprite GetZeroIcon()
	{
		if (this.ZeroIcon == null)
		{
			this.ZeroIcon = AssetManager.Load<Sprite>("Empty");
		}
		return this.ZeroIcon;
	}

	/// <summary>
	/// Widgets are found by child position, so reordering children in the prefab breaks these
	/// lookups.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		this.SetActiveObj(true);
		// Reparents the popup under the popup manager's window and resets its scale to 1.
		this.MyTransform.SetParent(this.cPopupMgr.Window);
		this.MyTransform.localScale = new Vector2(1f, 1f);
		// Child 3 holds the selected kind's title, explanation and end-time texts at children 0, 1
		// and 2.
		this.Text_SelectEvent_Title = base.transform.GetChild(3).GetChild(0).GetComponent<Text>();
		this.Text_SelectEvent_Explication = base.transform.GetChild(3).GetChild(1).GetComponent<Text>();
		this.Text_SelectEvent_EndTime = base.transform.GetChild(3).GetChild(2).GetComponent<Text>();
		// Each kind row has its background at child 0, title at 1 and new-event badge at 2.
		for (int i = 0; i < this.nMaskInEventKindScollCount; i++)
		{
			Transform child = this.ScrollViewEventKind.transform.GetChild(i);
			this.Image_EventKindBackGround[i] = child.GetChild(0).GetComponent<Image>();
			this.Text_EventKindTitles[i] = child.GetChild(1).GetComponent<Text>();
			this.ImgNewEvent[i] = child.GetChild(2).GetComponent<Image>();
		}
		// Each details row holds the completion button, icon group, title, explanation, gauge,
		// highlight and completion image at children 0 through 6.
		for (int j = 0; j < this.nMaskInEventDetailsKindScollCount; j++)
		{
			Transform detailsChild = this.ScrollViewEventDetailsKind.transform.GetChild(j);
			this.Image_EventDetailsKindBackGround[j] = detailsChild.GetComponent<Image>();
			this.Btn_Completion[j] = detailsChild.GetChild(0).GetComponent<Button>();
			// Three reward icons per details row, under child 1.
			for (int k = 0; k < 3; k++)
			{
				this.soaItemIcon[j, k] = detailsChild.GetChild(1).GetChild(k).GetComponent<SoaItemIcon>();
			}
			this.Text_EvnetDetailsKind_Title[j] = detailsChild.GetChild(2).GetComponent<Text>();
			this.Text_EvnetDetailsKind_Explication[j] = detailsChild.GetChild(3).GetComponent<Text>();
			this.EvnetDetailsKindBar[j] = detailsChild.GetChild(4).GetComponent<GaugeBar>();
			this.Image_EvnetDetailsKindGage[j] = detailsChild.GetChild(4).GetChild(0).GetComponent<Image>();
			this.Text_EvnetDetailsKind_Gage[j] = detailsChild.GetChild(4).GetChild(1).GetComponent<Text>();
			this.Image_EvnetDetailsKind_HighLight[j] = detailsChild.GetChild(5).GetComponent<Image>();
			// Highlights start hidden and are shown only through SetBackGroundImgActive.
			this.Image_EvnetDetailsKind_HighLight[j].enabled = false;
			this.Image_Completion[j] = detailsChild.GetChild(6).GetComponent<Image>();
		}
		// The scroll views call these with their new StandIndex, so the row widgets are refilled
		// as the user scrolls.
		this.ScrollViewEventKind.Replace = new Action<int>(this.ReplaceTrigger_EventKind);
		this.ScrollViewEventDetailsKind.Replace = new Action<int>(this.ReplaceTrigger_EventDetailsKind);
	}

	/// <summary>
	/// Activating with zero active events takes the else branch and destroys the popup, the same as
	/// deactivating.
	/// </summary>
	public override void SetActive(bool bActive)
	{
		if (this.bActive == bActive)
		{
			return;
		}
		this.bActive = bActive;
		// Rebuilds the manager's active-event list first, so the count checked below is current.
		AchievemenInfoManager.GetInstance().SetActiveEventList();
		if (bActive && 0 < AchievemenInfoManager.GetInstance().list_ActiveEventList.Count)
		{
			// Puts the main camera at this window's basePosition, pulled back 10 units on z.
			Camera.main.transform.position = this.basePosition + new Vector3(0f, 0f, -10f);
			this.nSelect_EventKind = 1;
			// Offset 5 is also what OnSelectEventKindButton adds to a kind value, so this preloads
			// the list for kind value 0.
			stGetAchievementInfo[] allAchievementInfo = AchievemenInfoManager.GetInstance().GetAllAchievementInfo(5);
			this.list_DisplayAchievementInfo.Clear();
			this.nEventDetailsKindMax = allAchievementInfo.Length;
			for (int i = 0; i < allAchievementInfo.Length; i++)
			{
				this.list_DisplayAchievementInfo.Add(allAchievementInfo[i]);
			}
			// Button j shows list entry j - 1, so button 0 is skipped. With 3 active events,
			// buttons 1 to 3 become clickable and 4 to 6 do not.
			for (int j = 0; j < this.nMaskInEventKindScollCount; j++)
			{
				int nListIndex = 0 + j - 1;
				if (nListIndex >= 0)
				{
					if (nListIndex < AchievemenInfoManager.GetInstance().list_ActiveEventList.Count)
					{
						this.buttons[j].GetComponent<Button>().interactable = true;
					}
					else
					{
						this.buttons[j].GetComponent<Button>().interactable = false;
					}
				}
			}
			// Fills both scroll views for StandIndex 0 before the selection below reads their rows
			// and nRealEventKindListNumber.
			this.ReplaceTrigger_EventDetailsKind(0);
			this.ReplaceTrigger_EventKind(0);
			this.ScrollViewEventKind.ResetIndex(0);
			this.ScrollViewEventKind.SetMaxItemCount(AchievemenInfoManager.GetInstance().list_ActiveEventList.Count);
			// Selects button 1, which maps to list index 0 when StandIndex is 0, and loads its
			// details.
			this.OnSelectEventKindButton(1);
			// Started by name so the StopCoroutine("TimeCalculate") call below can end it.
			base.StartCoroutine("TimeCalculate");
		}
		else
		{
			// Stops the countdown before the object is destroyed, so it does not update texts on a
			// destroyed popup.
			base.StopCoroutine("TimeCalculate");
			for (int k = 0; k < this.Image_EvnetDetailsKindGage.Length; k++)
			{
				this.Image_EvnetDetailsKindGage[k].sprite = null;
			}
			for (int l = 0; l < this.Image_EvnetDetailsKind_HighLight.Length; l++)
			{
				this.Image_EvnetDetailsKind_HighLight[l].sprite = null;
			}
			// Destroying the object runs OnDestroy, which drops the remaining references.
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Row i shows list entry StandIndex + i - 1. With StandIndex 2, rows 0 to 6 show entries 1 to
	/// 7; with StandIndex 0, row 0 maps to -1 and is left unchanged.
	/// </summary>
	private void ReplaceTrigger_EventKind(int StandIndex)
	{
		for (int i = 0; i < this.nMaskInEventKindScollCount; i++)
		{
			int nListIndex = StandIndex + i - 1;
			if (nListIndex >= 0)
			{
				if (nListIndex < AchievemenInfoManager.GetInstance().list_ActiveEventList.Count)
				{
					this.Text_EventKindTitles[i].text = this.strEventKindList[AchievemenInfoManager.GetInstance().list_ActiveEventList[nListIndex]];
					// Marks the row whose list index equals the stored selection.
					if (this.nSelect_EventKind == nListIndex)
					{
						this.Image_EventKindBackGround[i].sprite = this.Sprite_SelectedImage;
					}
					else
					{
						this.Image_EventKindBackGround[i].sprite = this.Sprite_NotSelectedImage;
					}
					// The badge flag is looked up by event kind, not by list index.
					if (AchievemenInfoManager.GetInstance().bDisplayKindNewEventImage[AchievemenInfoManager.GetInstance().list_ActiveEventList[nListIndex]])
					{
						// Indexed by visible row, matching the row that shows the badge.
						this.nRealEventKindListNumber[i] = AchievemenInfoManager.GetInstance().list_ActiveEventList[nListIndex];
						this.ImgNewEvent[i].enabled = true;
					}
					else
					{
						this.nRealEventKindListNumber[i] = 0;
						this.ImgNewEvent[i].enabled = false;
					}
				}
				else
				{
					// Rows past the end of the active list have their background and badge hidden.
					this.Image_EventKindBackGround[i].enabled = false;
					this.ImgNewEvent[i].enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Closes the event popup and shows the lobby; the back button and the coroutine's exit path do
	/// the same.
	/// </summary>
	public override void OnBackPressed()
	{
		this.cPopupMgr.SetActiveWindow(E_UI_Index.EVENT, false);
		this.cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, true);
	}

	public void OnBackButton()
	{
		this.OnBackPressed();
	}

	/// <summary>
	/// _nBtnIndex is a visible kind row, 0 to 6. Both the detail list and the header texts come
	/// from the kind at list index StandIndex + _nBtnIndex - 1.
	/// </summary>
	public void OnSelectEventKindButton(int _nBtnIndex)
	{
		this.nSelectKindBtn = _nBtnIndex;
		// Input is disabled while the detail list is rebuilt; the early return below enables it
		// again.
		this.cPopupMgr.EventEnable(false);
		// Selection index from scroll offset: StandIndex 0 with button 1 gives list index 0.
		int nListIndex = this.ScrollViewEventKind.StandIndex + _nBtnIndex - 1;
		// Non-clickable buttons change nSelectKindBtn but leave the selection and details as they
		// were.
		if (!this.buttons[_nBtnIndex].GetComponent<Button>().interactable)
		{
			this.cPopupMgr.EventEnable(true);
			return;
		}
		for (int i = 0; i < this.nMaskInEventKindScollCount; i++)
		{
			this.Image_EventKindBackGround[i].sprite = this.Sprite_NotSelectedImage;
		}
		this.Image_EventKindBackGround[_nBtnIndex].sprite = this.Sprite_SelectedImage;
		// Clears the badge flag of the kind this row last showed a badge for, so the badge does
		// not return on the next refill.
		if (AchievemenInfoManager.GetInstance().bDisplayKindNewEventImage[this.nRealEventKindListNumber[_nBtnIndex]])
		{
			AchievemenInfoManager.GetInstance().bDisplayKindNewEventImage[this.nRealEventKindListNumber[_nBtnIndex]] = false;
			this.ImgNewEvent[_nBtnIndex].enabled = false;
		}
		this.nSelect_EventKind = nListIndex;
		// Details are fetched under the kind value plus 5: an active kind of 2 requests list 7.
		stGetAchievementInfo[] allAchievementInfo = AchievemenInfoManager.GetInstance().GetAllAchievementInfo(AchievemenInfoManager.GetInstance().list_ActiveEventList[nListIndex] + 5);
		this.list_DisplayAchievementInfo.Clear();
		this.nEventDetailsKindMax = allAchievementInfo.Length;
		for (int j = 0; j < allAchievementInfo.Length; j++)
		{
			this.list_DisplayAchievementInfo.Add(allAchievementInfo[j]);
		}
		// Sets the new row count before resetting the details scroll to its first row.
		this.ScrollViewEventDetailsKind.SetMaxItemCount(this.nEventDetailsKindMax);
		this.ScrollViewEventDetailsKind.ResetIndex(0);
		this.cPopupMgr.EventEnable(true);
		// The header title and explanation both come from the selected event kind.
		this.Text_SelectEvent_Title.text = this.strEventKindList[AchievemenInfoManager.GetInstance().list_ActiveEventList[nListIndex]];
		this.Text_SelectEvent_Explication.text = this.strEventKindExplanationList[AchievemenInfoManager.GetInstance().list_ActiveEventList[this.nSelect_EventKind]];
	}

	private void SetTimer()
	{
	}

	/// <summary>
	/// nButtonIndex is a visible details row; the row's entry is at StandIndex + nButtonIndex - 1,
	/// as in the kind list.
	/// </summary>
	public void OnButtonUp(int nButtonIndex)
	{
		this.cPopupMgr.EventEnable(false);
		int nInfoIndex = this.ScrollViewEventDetailsKind.StandIndex + nButtonIndex - 1;
		// A reward request is sent only when the UID is not negative and nProgressKind is 1; in
		// every case the highlights are then cleared and input is enabled again.
		if (0 <= this.list_DisplayAchievementInfo[nInfoIndex].nAchievementUID)
		{
			if (this.list_DisplayAchievementInfo[nInfoIndex].nProgressKind == 1)
			{
				AchievemenInfoManager.GetInstance().RequestOfCompensation(this.list_DisplayAchievementInfo[nInfoIndex].nAchievementUID, this.list_DisplayAchievementInfo[nInfoIndex].nStepInfo);
			}
		}
		this.SetBackGroundImgDeActive();
		this.cPopupMgr.EventEnable(true);
	}

	/// <summary>
	/// Sets the icon type and images from the item UID. Monster cards are checked first; every
	/// other item is handled by its ItemData kind.
	/// </summary>
	public void SetItemImage(ref SoaItemIcon _SoaItemIcon, int nUID, int nValue, E_Rating eRating, IconMgr iconMgr, bool outDrawValue = false)
	{
		int eItemType = 0;
		// For monster cards, eItemType 1 is passed as the third argument in place of nValue.
		if (ItemData.IsMonsterCard(nUID))
		{
			eItemType = 1;
			_SoaItemIcon.SetIconType(SoaItemIcon.E_Icon_Type.MONSTERCARD);
			_SoaItemIcon.SetItemIcon(iconMgr.GetCardRatingImg(eRating), iconMgr.GetCardImg(nUID), eItemType, eRating, null);
		}
		else
		{
			switch (ItemData.GetKind(nUID))
			{
			// Runes always use the D-rating rune frame, whatever eRating is passed.
			case E_Item_Kind.RUNE:
				_SoaItemIcon.SetIconType(SoaItemIcon.E_Icon_Type.RUN);
				_SoaItemIcon.SetItemIcon(iconMgr.GetRatingImg(E_Rating.D, IconMgr.RatingImgType.Runground), iconMgr.GetItemImg(nUID), nValue, E_Rating.D, null);
				break;
			case E_Item_Kind.POINT_FRENDSHIP:
			case E_Item_Kind.GOLD:
			case E_Item_Kind.SOUL:
			case E_Item_Kind.GEM:
			case E_Item_Kind.TICKET_REVIVAL:
			case E_Item_Kind.TICKET_CLEAR:
			case E_Item_Kind.POINT_PLAY:
				// Currency-like kinds show nValue; outDrawValue picks the POINT_TYPE layout
				// instead of GENERAL.
				if (outDrawValue)
				{
					_SoaItemIcon.SetIconType(SoaItemIcon.E_Icon_Type.POINT_TYPE);
				}
				else
				{
					_SoaItemIcon.SetIconType(SoaItemIcon.E_Icon_Type.GENERAL);
				}
				_SoaItemIcon.SetItemIcon(iconMgr.GetRatingImg(eRating, IconMgr.RatingImgType.Background), iconMgr.GetItemImg(nUID), nValue, E_Rating.D, null);
				break;
			// Monster pieces show the image of the card they make, with an empty frame and the
			// piece overlay.
			case E_Item_Kind.MONSTERPIECE:
				_SoaItemIcon.SetIconType(SoaItemIcon.E_Icon_Type.MONSTER_PIECE);
				_SoaItemIcon.SetItemIcon(iconMgr.GetZeroIcon(), iconMgr.GetCardImg(IngameMPData.GetMakeCardID(nUID)), nValue, E_Rating.D, iconMgr.GetMonsterPiece());
				break;
			// Accessories and costumes pass -1 as the value argument.
			case E_Item_Kind.NECKLACE:
			case E_Item_Kind.RING:
			case E_Item_Kind.COSTUME_WEAPON:
			case E_Item_Kind.COSTUME_ARMOR:
			case E_Item_Kind.COSTUME_DECOR:
				_SoaItemIcon.SetIconType(SoaItemIcon.E_Icon_Type.EQUIPMENT);
				_SoaItemIcon.SetItemIcon(iconMgr.GetRatingImg(eRating, IconMgr.RatingImgType.Background), iconMgr.GetItemImg(nUID), -1, E_Rating.D, null);
				break;
			// In this branch eItemType is still 0, so gear passes 0 as the value argument along
			// with its real rating.
			case E_Item_Kind.WEAPON:
			case E_Item_Kind.HELMET:
			case E_Item_Kind.ARMOR:
			case E_Item_Kind.GLOVES:
			case E_Item_Kind.SHOES:
				_SoaItemIcon.SetIconType(SoaItemIcon.E_Icon_Type.EQUIPMENT);
				_SoaItemIcon.SetItemIcon(iconMgr.GetRatingImg(eRating, IconMgr.RatingImgType.Background), iconMgr.GetItemImg(nUID), eItemType, eRating, null);
				break;
			// Unlisted kinds use the general layout and pass -1 as the value argument.
			default:
				_SoaItemIcon.SetIconType(SoaItemIcon.E_Icon_Type.GENERAL);
				_SoaItemIcon.SetItemIcon(iconMgr.GetRatingImg(eRating, IconMgr.RatingImgType.Background), iconMgr.GetItemImg(nUID), -1, E_Rating.D, null);
				break;
			}
		}
	}

	/// <summary>
	/// Once per second, writes the time left for the selected kind. On expiry it falls back to the
	/// default list, and it closes the popup once that list is empty.
	/// </summary>
	private IEnumerator TimeCalculate()
	{
		// The end time is read once, when the coroutine starts; the loop keeps counting toward
		// this same value.
		long RemainTimeConversion = GlobalController.Instance.GetEventEndTime(AchievemenInfoManager.GetInstance().list_AchievementsUIDList[AchievemenInfoManager.GetInstance().list_ActiveEventList[this.nSelect_EventKind]]);
		while (true)
		{
			DateTime EventEndDateTime = this.GetMillisecondtoDataTime(RemainTimeConversion);
			// Time left, clamped at zero and held as a DateTime so its parts can be read.
			// DateTime(0) is day 1, hence Day - 1 below. One day, 2 h, 3 min and 4 s left gives
			// day 2, shown as 01 days, 02:03:04.
			DateTime TimeCalculate = new DateTime(Math.Max(0L, EventEndDateTime.Ticks - DateTime.Now.Ticks));
			StringBuilder strBuilder = new StringBuilder();
			// Days, hours, minutes and seconds are each padded to two digits.
			strBuilder.AppendFormat("이벤트 종료 시간: {0}일 {1}:{2}:{3}", new object[]
			{
				(TimeCalculate.Day - 1).ToString("D2"),
				TimeCalculate.Hour.ToString("D2"),
				TimeCalculate.Minute.ToString("D2"),
				TimeCalculate.Second.ToString("D2")
			});
			this.Text_SelectEvent_EndTime.text = strBuilder.ToString();
			// The end time is compared with GlobalController.NowTicks, while the text above uses
			// DateTime.Now.
			if (EventEndDateTime.Ticks < GlobalController.NowTicks)
			{
				this.nSelect_EventKind = 1;
				stGetAchievementInfo[] _stGetAchievementInfo = AchievemenInfoManager.GetInstance().GetAllAchievementInfo(5);
				this.list_DisplayAchievementInfo.Clear();
				this.nEventDetailsKindMax = _stGetAchievementInfo.Length;
				for (int nCount = 0; nCount < _stGetAchievementInfo.Length; nCount++)
				{
					this.list_DisplayAchievementInfo.Add(_stGetAchievementInfo[nCount]);
				}
				// With no default achievements left, the loop ends and the popup closes.
				if (this.list_DisplayAchievementInfo.Count == 0)
				{
					break;
				}
				this.ReplaceTrigger_EventDetailsKind(0);
				this.ReplaceTrigger_EventKind(0);
				this.ScrollViewEventKind.ResetIndex(0);
				this.ScrollViewEventKind.SetMaxItemCount(AchievemenInfoManager.GetInstance().list_ActiveEventList.Count);
				this.OnSelectEventKindButton(1);
			}
			yield return new WaitForSeconds(1f);
		}
		// Reached only through the break above; closes the popup and shows the lobby, as
		// OnBackPressed does.
		this.cPopupMgr.SetActiveWindow(E_UI_Index.EVENT, false);
		this.cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, true);
	}

	/// <summary>
	/// Treats the value as milliseconds since the Unix epoch. The epoch DateTime is Unspecified,
	/// which ToLocalTime treats as UTC; 86,400,000 ms gives one day after the epoch, in local time.
	/// </summary>
	private DateTime GetMillisecondtoDataTime(long _lMillisecond)
	{
		DateTime d = new DateTime(1970, 1, 1);
		return d.AddMilliseconds((double)_lMillisecond).ToLocalTime();
	}

	/// <summary>
	/// Clears sprites and fonts on the cached widgets and drops the references. Elements are
	/// null-checked because a prefab lookup may have found nothing.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();
		this.ScrollViewEventKind = null;
		this.ScrollViewEventDetailsKind = null;
		this.list_DisplayAchievementInfo.Clear();
		this.list_DisplayAchievementInfo = null;
		// Sprite references are cleared before each array is dropped; Btn_Completion and
		// EvnetDetailsKindBar are dropped without a per-element pass.
		for (int i = 0; i < this.Image_EventKindBackGround.Length; i++)
		{
			if (this.Image_EventKindBackGround[i] != null)
			{
				this.Image_EventKindBackGround[i].sprite = null;
			}
		}
		this.Image_EventKindBackGround = null;
		this.EvnetDetailsKindBar = null;
		for (int j = 0; j < this.Image_EvnetDetailsKindGage.Length; j++)
		{
			if (this.Image_EvnetDetailsKindGage[j] != null)
			{
				this.Image_EvnetDetailsKindGage[j].sprite = null;
			}
		}
		this.Image_EvnetDetailsKindGage = null;
		for (int k = 0; k < this.Image_Completion.Length; k++)
		{
			if (this.Image_Completion[k] != null)
			{
				this.Image_Completion[k].sprite = null;
			}
		}
		this.Image_Completion = null;
		this.Btn_Completion = null;
		for (int l = 0; l < this.Image_EvnetDetailsKind_HighLight.Length; l++)
		{
			if (this.Image_EvnetDetailsKind_HighLight[l] != null)
			{
				this.Image_EvnetDetailsKind_HighLight[l].sprite = null;
			}
		}
		this.Image_EvnetDetailsKind_HighLight = null;
		// The fixed bound of 4 matches the first dimension of soaItemIcon, with 3 icons per row.
		for (int m = 0; m < 4; m++)
		{
			this.soaItemIcon[m, 0] = null;
			this.soaItemIcon[m, 1] = null;
			this.soaItemIcon[m, 2] = null;
		}
		for (int n = 0; n < this.Text_EvnetDetailsKind_Title.Length; n++)
		{
			if (this.Text_EvnetDetailsKind_Title[n] != null)
			{
				this.Text_EvnetDetailsKind_Title[n].font = null;
			}
		}
		for (int nExplication = 0; nExplication < this.Text_EvnetDetailsKind_Explication.Length; nExplication++)
		{
			if (this.Text_EvnetDetailsKind_Explication[nExplication] != null)
			{
				this.Text_EvnetDetailsKind_Explication[nExplication].font = null;
			}
		}
		for (int nGage = 0; nGage < this.Text_EvnetDetailsKind_Gage.Length; nGage++)
		{
			if (this.Text_EvnetDetailsKind_Gage[nGage] != null)
			{
				this.Text_EvnetDetailsKind_Gage[nGage].font = null;
			}
		}
		for (int nNewEvent = 0; nNewEvent < this.ImgNewEvent.Length; nNewEvent++)
		{
			if (this.ImgNewEvent[nNewEvent] != null)
			{
				this.ImgNewEvent[nNewEvent].sprite = null;
			}
		}
		this.ImgNewEvent = null;
		this.Text_SelectEvent_Title = null;
		this.Text_SelectEvent_Explication = null;
		this.Text_SelectEvent_EndTime = null;
	}
}
