/*
 * Lets the player pick a new dungeon facility to build. A radio group of tabs selects a
 * DungeonType, and the scroll view's Replace callback fills each DGBuildItem with sprites, build
 * time, soul and gold cost and card requirements for that type. Pressing an item highlights it,
 * checks soul then gold, and asks the item whether its cards are ready; CreateRequest then
 * confirms with the player, sends the build message with the chosen cards and, on a successful
 * reply, records the construction, deducts currencies, cards and pieces, and closes.
 */
using UnityEngine;
using System.Collections.Generic;
using FenneVo;

public class Pop_DungeonNewCreate : UI_Root 
{
    //관리하는 UI
    public Transform highLight;

    /// <summary>
    /// Entry count for every tab except Core, and the stride between types in the name sprite
    /// sheet.
    /// </summary>
    int maxItemCout = 6;

    DGBuildItem[] items;

    SoaScrollView scrollView;

    Radio_Group tabButton;

    DungeonType tabDungeon = DungeonType.Core;

    Sprite[] itemGround;
    Sprite[] itemGroundBottom;
    Sprite[] itemName;

    protected override void Awake()
    {
        base.Awake();
        SetActiveObj(true);

        tabButton = GetComponentInChildren<Radio_Group>();
        tabButton.SelectCall = OnTabButtonUp;

        scrollView = GetComponentInChildren<SoaScrollView>();
        scrollView.Replace = Replace;

        // Item slots are the DGBuildItem children of the scroll view in hierarchy order; Replace
        // and OnItemButtonUp index them by that position.
        items = scrollView.GetComponentsInChildren<DGBuildItem>();

        SetActive(true);
    }
	bool bActive = false;


    public override void SetActive(bool bActive)
    {
        if (this.bActive == bActive)
        {
            return;
        }

        this.bActive = bActive;
        if (bActive)					// 활성화 시
        {
            MyTransform.SetParent(cPopupMgr.transform);
            MyTransform.localScale = new Vector2(1.0f, 1.0f);
            MyTransform.position = new Vector2(0.0f, -9.0f);
            cPopupMgr.SetSiblingIndex(MyTransform);

            OpenSoundPlay();
            ShowShadowBG(true);
			StartCoroutine (OpenEffect());

            // Sprite sheets are loaded before the first tab is selected so Replace has them when
            // it fills the items.
            itemGround = AssetManager.LoadAll<Sprite>("Mydungeon/ui_mydungeon_3");
            itemGroundBottom = AssetManager.LoadAll<Sprite>("Mydungeon/ui_mydungeon_9");
            itemName = AssetManager.LoadAll<Sprite>("Mydungeon/ui_mydungeon_text_1");

            scrollView.SetMaxItemCount(1);
            tabButton.RadioButtonUp(0);
        }
        else							// 비활성화 시
        {
            MyTransform.position = basePosition;
            ShowShadowBG(false);
            itemGround = null;
            itemGroundBottom = null;
            itemName = null;
            Destroy(gameObject);
        }
    }

    public override void OnBackPressed()
    {
		cPopupMgr.ShowPopup (E_UI_Index.DUNGEONCREATE, false);
    }
    
    //버튼 핸들러
    public void OnButtonUp(int nBtn)
    {
        switch(nBtn)
        {
        case 0:
                //닫기
            OnBackPressed();
            break;
        case 1:
            break;
        case 2:
            break;
        case 3:
            break;
        }
    }
	public void OnTabButtonUp_Tutorial()
	{
		// Selects tab 1 on the radio group and calls the handler directly rather than relying on
		// the group's callback.
		tabButton.SelectButton(1);

        OnTabButtonUp(1);
	}
    //탭 버튼 핸들러
    void OnTabButtonUp(int nBtn)
    {
		// Tab n selects the DungeonType with value n + 1; the view returns to the top and the
		// highlight is hidden because the earlier selection no longer applies.
		tabDungeon = (DungeonType)(nBtn + 1);
		scrollView.ResetIndex(0);
        //하이라이트 숨기기
        highLight.gameObject.SetActive(false);
        //최대 몇개뜰건지.
        switch(tabDungeon)
        {
		// Core lists a single entry; the other types list maxItemCout.
		case DungeonType.Core:
			scrollView.SetMaxItemCount (1);
			break;
		case DungeonType.GoldMine:
			scrollView.SetMaxItemCount (maxItemCout);
			break;
		case DungeonType.SoulGen:
			scrollView.SetMaxItemCount (maxItemCout);
			break;
		case DungeonType.CardFactory:
			scrollView.SetMaxItemCount (maxItemCout);
			break;
        }
    }
    
    public void OnItemButtonUp(int nBtn)
    { 
    	// Same offset as Replace, so button nBtn maps to the entry it displays: with StandIndex 2,
    	// button 3 is entry 4.
    	int newIndex = scrollView.StandIndex + (nBtn-1);

		if (newIndex < scrollView.MaxCount)
		{
        int costGold, costSoul;

            highLight.SetParent(items[nBtn].transform.GetChild(0).transform);
        highLight.localPosition = Vector2.zero;
        highLight.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        highLight.gameObject.SetActive(true);

        // Costs are for level 0 of the current type; soul is checked before gold, so a player
        // short of both sees only the soul warning.
        MyDungeonCaculate.DungeonUpgradeCost(tabDungeon, 0, out costSoul, out costGold);
            
            if (CharacterStorage.CharacSoul < costSoul)
            {
                Pop_CommonWarning popup = cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true) as Pop_CommonWarning;
                popup.Replace(E_Warning_Type.SOUL_LACK);
            }
        else if (CharacterStorage.CharacGold < costGold)
            {
                Pop_CommonWarning popup = cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true) as Pop_CommonWarning;
                popup.Replace(E_Warning_Type.GOLD_LACK);
            }
            else
            {
                // The item's card check picks the path: 0 shows the card error, 1 asks through the
                // rune warning and builds only on Ok, 2 goes straight to CreateRequest, and any
                // other value does nothing.
                if (items[nBtn].DungeonSuccessFunc() == 0)
                {
                    Pop_CommonWarning popup = cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true) as Pop_CommonWarning;
                    popup.Replace(E_Warning_Type.DUNGEON_CARD_ERROR);
                    return;
                }
                else if (items[nBtn].DungeonSuccessFunc() == 1)
                {
                    GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.DungeonCardRuneWarning, null,
                    (popup, eSP) =>
                    {
                        popup.Close();

                        //정상 작동
                        if (eSP == E_SP.Ok)
                            CreateRequest(nBtn, newIndex, costGold, costSoul);

                        if (eSP == E_SP.Cancel)
                            return;
                    });
                }
                else if (items[nBtn].DungeonSuccessFunc() == 2)
                {
                    CreateRequest(nBtn, newIndex, costGold, costSoul);
                }
            }
        }
        else
        {
            highLight.gameObject.SetActive(false);
        }
    }
    //해당 던전 생성 리퀘스트를 보내는 함수
    void CreateRequest(int nBtn, int newIndex, int costGold, int costSoul)
    {
        //만들거냐 결정
        GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.AgreeDGCreate, null,
        (popup, eSp) =>
        {
            //예
            if (eSp == E_SP.Ok)
            {
                // One UUID per SendCardInfo entry, in order; entries without a card are sent as 0
                // and 0.
                List<com.zalronix.p2.OneMessage.UUID> uid_list = new List<com.zalronix.p2.OneMessage.UUID>();
                for (int i = 0; i < items[nBtn].SendCardInfo.Count; ++i)
                {
                    if(items[nBtn].SendCardInfo[i].CardInfo !=null)
                    {
                        com.zalronix.p2.OneMessage.UUID chg = new com.zalronix.p2.OneMessage.UUID();

                        chg.uid1 = items[nBtn].SendCardInfo[i].CardInfo.LIndex1;
                        chg.uid2 = items[nBtn].SendCardInfo[i].CardInfo.LIndex2;

                        uid_list.Add(chg);
                    }
                    else
                    {
                        com.zalronix.p2.OneMessage.UUID chg = new com.zalronix.p2.OneMessage.UUID();

                        chg.uid1 = 0;
                        chg.uid2 = 0;

                        uid_list.Add(chg);
                    }
                   
                }

                // The build id combines the tab's type with the entry index cast to E_Attribute,
                // the same value Replace passed to SetCardInfo.
                NetworkScript.Instance.SendMineBuild(DungeonInfo.current.MakeID(tabDungeon, (E_Attribute)newIndex), uid_list, false);//false 강화인지
                // The result handler is registered after the send and unregisters itself on any
                // reply, success or not, then closes the confirmation.
                NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.MINE_BUILD_RESULT,
                message =>
                {
                    if (message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
                    {
                        // On success the construction end time is recorded, soul and gold are
                        // deducted locally, each sent card is removed from the card list and each
                        // card-less entry's piece bundle drops by its nBundle.
                        DungeonInfo.current.Upgrading(message.mineBuildResult.id, message.mineBuildResult.etime);
                        CharacterStorage.AddSoul(-costSoul);
                        CharacterStorage.AddGold(-costGold);

                        for (int i = 0; i < items[nBtn].SendCardInfo.Count; ++i)
                        {
                            if (items[nBtn].SendCardInfo[i].CardInfo != null)
                            {
                                CharacterStorage.Current.MonsterCardData.Remove(items[nBtn].SendCardInfo[i].CardInfo);
                            }
                            else
                            {
                                items[nBtn].SendCardInfo[i].MPInfo.bundle -= items[nBtn].SendCardInfo[i].nBundle;
                            }
                        }
                        CharacterStorage.Current.SortCardData();

                        OnBackPressed();
                    }
                    NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.MINE_BUILD_RESULT, null);
                    popup.Close();
                });
            }
            else
            {
                popup.Close();
            }
        }
        );
    }

    /// <summary>
    /// Slot i shows entry standIndex + i - 1, leaving slot 0 for the entry above the top; slots
    /// outside the range get the zero icon.
    /// </summary>
    void Replace(int standIndex)//필요하다..! 교체!
    {
        for(int i=0;i< items.Length; ++i)
        {
            int dIndex = standIndex + i - 1;

            if (dIndex >=0 && dIndex < scrollView.MaxCount)
            {
                int DTypeToint = (int)(tabDungeon) - 2;
                // Name sprite index is (type value - 2) * maxItemCout + entry + 1, floored at 0:
                // type value 3 and entry 2 give 9, type value 1 and entry 0 give -5, so 0.
                int nIndex = DTypeToint * maxItemCout + (dIndex) + 1;
                if (nIndex < 0) nIndex = 0;

                //Core가 null아닌지// 핵 아닌지
                if ((DungeonInfo.core != null) == (tabDungeon == DungeonType.Core))
                {
                    // Reached when the core exists and the Core tab is shown, or when there is no
                    // core and another tab is shown; such entries show zero time and cost and are
                    // set inactive.
                    items[i].SetItem(
                        itemGround[1 + dIndex], itemGroundBottom[0], itemName[nIndex], 
                        0, 0, 0);
                    items[i].SetActive(false);
                }

                else
                {
                    int costGold, costSoul;

                    // Otherwise the entry gets the type's level-0 time and costs and its card
                    // requirements for attribute dIndex.
                    MyDungeonCaculate.DungeonUpgradeCost(tabDungeon,0, out costSoul, out costGold);
                    int updateTime = MyDungeonCaculate.DungeonUpgradeTime(tabDungeon, 0);

                    items[i].SetCardInfo(tabDungeon, (E_Attribute)dIndex);
                    items[i].SetItem(
                        itemGround[1 + dIndex], itemGroundBottom[0], itemName[nIndex],
                        updateTime, costSoul, costGold);

                    items[i].MonsterCardSetting();
                }
            }

            else
            {
                //빈걸로 설정.
                items[i].SetItem(cPopupMgr.GetZeroIcon(), cPopupMgr.GetZeroIcon(),
                    cPopupMgr.GetZeroIcon(), 0, 0, 0);
            }

        }

    }


    public override void OnDestroy()
    {
        base.OnDestroy();
        highLight = null;
        items = null;
        scrollView = null;
        tabButton = null;
        itemGround = null;
        itemGroundBottom = null;
        itemName = null;
    }
}
