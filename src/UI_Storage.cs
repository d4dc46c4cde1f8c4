/*
 * Shows the item storage as pages of 25 slots over CharacterStorage.Current.StorageItemData. The
 * capacity storageMax decides which slots can be used and how many pages exist. Opening moves the
 * inventory box under this window and redraws both it (through cPopupMgr.ui_Equipment) and the
 * storage page; closing blanks both. An expansion goes from a cash check to a confirmation popup,
 * then SendChoice asks the server, and ReceiveStoragePlus applies the result: five more slots, a
 * jump to the last page, effects over the new slots and the gem charge.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using FenneVo;
using COptionFunction = FenneVo.COptionFunction;
using com.zalronix.p2;


public class UI_Storage : UI_Root
{
    public Transform    StorageItemCollect;     //스토리지 아이템박스
    public Transform    InvanItemCollect;       //인벤 아이템박스 

    public Text szPageText;                     //페이지텍스트
    public Image ItemMassSellBtn;               //아이템일괄판매버튼
    

    /// <summary>
    /// Holds 25 slot components, filled in Awake from the first 25 children of StorageItemCollect.
    /// </summary>
    private SUB_ItemIcon[]  StorageBtn = new SUB_ItemIcon[25]; //스토리지하나

	public Image[]		backgroundPiece		= new Image[2];


    [HideInInspector]
    public int              nNowPage;                           //현재페이지
    /// <summary>
    /// ceil(storageMax / 25), and never less than 1.
    /// </summary>
    private int             nMaxPage;                           //최대페이지
    private bool bActive = false;


    /// <summary>
    /// Run by OnBackPressed; SetActive(true) sets it to MoveLobby and OnDestroy clears it.
    /// </summary>
    public Action           BackPressRoutine = null;

    /// <summary>
    /// Collects the slot components and registers the expansion result handler before the base
    /// Awake runs.
    /// </summary>
    protected override void Awake()
    {
        // 가지고 있는 장비 사이즈
        for (int i = 0; i < StorageBtn.Length; i++)
        {
            Transform child = StorageItemCollect.GetChild(i);
            StorageBtn[i] = child.GetComponent<SUB_ItemIcon>();
        }

        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.WAREHOUSE_EXPANSION_RESULT, ReceiveStoragePlus);

        base.Awake();
    }

    public void Start()
    {
        // Each slot forwards drags to the equipment UI along with its own index.
        for (int i = 0; i < StorageBtn.Length; i++)
        {
            StorageBtn[i].AddDragListener(cPopupMgr.ui_Equipment.OnStorageDrag, i);
        }
    }

    /// <summary>
    /// Sets the drag state of every slot. The slot at allowIndex is always enabled, and the default
    /// -1 matches no slot.
    /// </summary>
    public void DragEnable(bool enable, int allowIndex = -1)
    {
        for (int i = 0; i < StorageBtn.Length; i++)
        {
            if (allowIndex == i) StorageBtn[i].DrageEnable(true);
            else StorageBtn[i].DrageEnable(enable);
        }        
    }

    // 활성화
    public override void SetActive( bool bActive )
    {
        // Repeated calls with the same state return early.
        if( this.bActive == bActive ) return;

        this.bActive = bActive;
        SetActiveObj( bActive );

        if ( bActive )
        {
			OpenWindow();

            Sprite[] sprites = AssetManager.LoadAll<Sprite>("UI_Image/ui_character_3");
            backgroundPiece[0].sprite = sprites[0];
            backgroundPiece[1].sprite = sprites[1];
            
            BackPressRoutine = MoveLobby;

            cPopupMgr.ui_Equipment.ItemMassSellBtn.enabled = true;         
            // When storage opens, the equipment UI's mass-sell button is shown and its auto-equip
            // button is hidden.
            if(cPopupMgr.ui_Equipment.AutoEquipBtn.enabled) cPopupMgr.ui_Equipment.AutoEquipBtn.enabled = false;
        }
        else
        {
			backgroundPiece[0].sprite = null;
			backgroundPiece[1].sprite = null;

            // When storage closes, both the equipment inventory and the storage slots are blanked.
            cPopupMgr.ui_Equipment.Replace(true);
            cPopupMgr.ui_Equipment.Clear();
            Replace(true);
        }
    }

	// 윈도우 열기
	private void OpenWindow()
	{
        Camera.main.transform.position = basePosition + new Vector3(0, 0, -10);

		// 아이템 트랜스폼 이동
		InvanItemCollect.SetParent(transform);
		// The inventory item box is reparented to this window and moved onto it.
		InvanItemCollect.position = transform.position;

		nNowPage = 1;
        
        // e.g. storageMax 30 gives ceil(1.2) = 2 pages; 25 or less gives 1 page, so a capacity of
        // zero still yields one page.
        if(CharacterStorage.Current.storageMax <= 25) 
        {
            nMaxPage = 1;
        }
        else 
        {
           nMaxPage = Mathf.CeilToInt(CharacterStorage.Current.storageMax / 25f);
        }

		cPopupMgr.ui_Equipment.Replace(false);
		Replace(false);
	}

	// 되돌아가기 버튼
    public override void OnBackPressed()
    {
        BackPressRoutine();
       
    }

	// 로비로 이동 버튼
    public void MoveLobby()
    {
        cPopupMgr.ui_Equipment.SelectItemCheck(-1);
        cPopupMgr.ShowPopup(E_UI_Index.INVANITEMINFO, false);
       
        cPopupMgr.SetActiveWindow(E_UI_Index.STORAGE, false);
        cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, true);
    }

	public void MoveEquipment()
	{
		if (cPopupMgr.IsOpenPopup(E_UI_Index.POPITEMUPGRADE))
			cPopupMgr.ShowPopup(E_UI_Index.POPITEMUPGRADE, false);

		if (cPopupMgr.IsOpenPopup(E_UI_Index.POPITEMLEVELUP))
			cPopupMgr.ShowPopup(E_UI_Index.POPITEMLEVELUP, false);

		cPopupMgr.SetActiveWindow(E_UI_Index.STORAGE, false);
        cPopupMgr.SetActiveWindow(E_UI_Index.EQUIPMENT, true);
	}

	// 버튼 충돌처리
	public void OnButtonUp( int nBtn )
    {
        switch( nBtn )
        {
            case 0:
                {                    
                    MoveLobby();
                }
                break;
            case 1: // << 앞페이지로
                {
                    // Paging stops at page 1 and at nMaxPage.
                    if (nNowPage == 1)
                        return;

                    --nNowPage;
                    Replace(false);
                }
                break;
            case 2: // >> 뒷페이지로
                {
                    if (nNowPage == nMaxPage)
                        return;

                    nNowPage += 1;
                    Replace(false);
                }
                break;
            case 3: // 보관함 확장하기
                {
                    // Without enough cash, a warning is shown and break leaves the switch.
                    // Otherwise the question popup calls SendChoice with the answer.
                    if(CharacterStorage.CharacCache<CharacterStorage.Current.GetStoragePlusCost()) {
                        ((Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING,true)).Replace(E_Warning_Type.CASH_LACK);
                        break;
                    }

                    Pop_QuestionCash popQ = (Pop_QuestionCash)cPopupMgr.ShowPopup(E_UI_Index.QUESTIONCASH,true);
                    popQ.Replace(E_CashQuestion_Type.STORAGE_PLUS);
                    popQ.CashQuestionFunc = SendChoice;
                }
                break;
			case 4: // 캐릭터 장비화면으로 이동
				{
					MoveEquipment();
				}
				break;
			// Button 5 does nothing.
			case 5: //자동장착
				{	
                    break;
				}
        }
    }

    // 보관함 뿌려주기
    public void Replace(bool Clean = false)
    {
        // Slot i on page p shows index (p - 1) * 25 + i, e.g. page 2, slot 3 shows index 28.
        // Indices below storageMax show the item (rating background, icon and enchant level) and
        // stay clickable, or show a blank disabled slot when no item is there. Indices at or past
        // storageMax show the lack image and are disabled, e.g. storageMax 30 on page 2 leaves
        // slots 5 to 24 disabled.
        int ItemCount = 25;
        if (Clean == true)
        {
            Sprite blankSprite = cPopupMgr.GetItemImg(0);
            for (int i = 0; i < ItemCount; i++)
            {
                StorageBtn[i].SetItemIcon(blankSprite, blankSprite, -1);
            }
        }
        else
        {

            int Index = (nNowPage - 1) * ItemCount;

            for (int i = 0; i < ItemCount; i++)
            {
                if (CharacterStorage.Current.storageMax > (i + Index))
                {
                    int nUID = 0;
                    if( CharacterStorage.Current.StorageItemData.Count > ( i + Index ) )
                    {
                        nUID = CharacterStorage.Current.StorageItemData[i + Index].nUID;

                        E_Rating eRating = CharacterStorage.Current.StorageItemData[i + Index].eRating;
                        StorageBtn[i].SetItemIcon( cPopupMgr.GetRatingImg(eRating, IconMgr.RatingImgType.Background), cPopupMgr.GetItemImg(nUID), CharacterStorage.Current.StorageItemData[i + Index].nItemEnchantLevel );
                        StorageBtn[i].ButtonEnable(true);
                    }
                    else
                    {
                        Sprite blankSprite = cPopupMgr.GetItemImg(0);
                        StorageBtn[i].SetItemIcon(ref blankSprite, ref blankSprite, -1);
                        StorageBtn[i].ButtonEnable(false);
                    }
                }
                else
                {
                    Sprite blankSprite = cPopupMgr.GetItemImg(0);
                    Sprite lackSprite = cPopupMgr.LackImage;

                    StorageBtn[i].SetItemIcon(ref blankSprite, ref lackSprite, -1);
                    StorageBtn[i].ButtonEnable(false);
                }
            }
        }

        // Shown as current/max, e.g. 1/2.
        szPageText.text = nNowPage + "/" + nMaxPage;
    }

    public void SendChoice(Respond result)
    {
        if (result == Respond.Ok)
        {
            NetworkScript.Instance.SendStoragePlus();
        }
    }

    private void ReceiveStoragePlus(OneMessage message)
    {
        switch (message.type)
        {
            case OneMessage.Type.WAREHOUSE_EXPANSION_RESULT:
                {
                    if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
                    {
						// Each successful expansion adds five slots.
						CharacterStorage.Current.storageMax += 5;

                        if( CharacterStorage.Current.storageMax <= 25 ) 
                        {
                            nMaxPage = 1;
                        }
                        else
                        {
                           nMaxPage = Mathf.CeilToInt(CharacterStorage.Current.storageMax / 25f);
                        }
                        // Jumps to the last page, so the new slots are on screen.
                        nNowPage = nMaxPage;

                        Replace(false);
						// Page-local index of the first new slot. e.g. storageMax 30 on page 2
						// gives 30 - 25 - 5 = 0, and 25 on page 1 gives 20, so the five effects
						// cover slots 0 to 4 or 20 to 24.
						int start = CharacterStorage.Current.storageMax - ( nMaxPage - 1 )*25 - 5;

						for (int i = 0; i < 5; i++)
						{
							Transform effectTrf = GameObject.Instantiate( AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_buildup") ).transform;  
							effectTrf.SetParent( transform );
							effectTrf.localPosition = StorageBtn[start + i].transform.localPosition;
							effectTrf.localScale = new Vector3(100, 100, 1);
						}
						
                        // The gem cost is read before nStoragePlusCount is incremented.
                        CharacterStorage.AddGem(-CharacterStorage.Current.GetStoragePlusCost());
                        ++CharacterStorage.Current.nStoragePlusCount;
                    }
                }
                break;
        }
    }

    public void OnButtonUpItemMassSell()
    {
        Pop_ItemMassSell popIMS = (Pop_ItemMassSell)cPopupMgr.ShowPopup(E_UI_Index.POPITEMMASSSELL, true);
        // Marks the mass-sell popup as opened from storage.
        popIMS.bStorageFlag = true;        
    }

    public override void OnDestroy()
    {
        base.OnDestroy();        
        // Unregisters the handler by passing null, and only while the network instance still
        // exists.
        if (NetworkScript.IsInstance) NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.WAREHOUSE_EXPANSION_RESULT, null);


		for (int i = 0; i < backgroundPiece.Length; ++i )
		{
			backgroundPiece[i].sprite = (null);
		}
		backgroundPiece = null;

        ItemMassSellBtn.sprite = (null);

        StorageItemCollect = null;
        InvanItemCollect = null;
        szPageText.font = (null);
        szPageText = null;
        StorageBtn = null;

        BackPressRoutine = null;
    }
}
