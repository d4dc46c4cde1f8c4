/*
 * Lets the player sell every item of the chosen rating grades in one request, taken from either
 * the inventory or the storage list depending on bStorageFlag. Each grade toggle sets or clears
 * one bit of E_SellRating. Replace then clears the pending lists and rescans the item list,
 * filling ItemSellList with item ids and ItemDeleteList with their positions while summing the
 * sell price shown in SellMoneyText. OnButtonUpSell sends the ids and registers a one-shot reply
 * handler that credits gold, removes the sold entries locally and closes the popup. Closing goes
 * through the popup manager, which ends in SetActive(false) and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using FenneVo;

public class Pop_ItemMassSell : UI_Root
{
    #region Public Fields

    [HideInInspector]
    public List<com.zalronix.p2.OneMessage.UUID> ItemSellList = new List<com.zalronix.p2.OneMessage.UUID>();

    public Text SellMoneyText;

    public Toggle[] ToggleBtn;
    #endregion

    #region Private Fields

    [HideInInspector]
    public bool bStorageFlag;

    [HideInInspector]
    private bool bTatolBtn = false;

    /// <summary>
    /// Bit mask of selected grades; an item is picked when the bit for its grade is set, tested
    /// with a bitwise and.
    /// </summary>
    private E_SellItemRating E_SellRating;

    /// <summary>
    /// Positions within the scanned list, in ascending order because they are added as the scan
    /// walks forward.
    /// </summary>
    private List<int> ItemDeleteList = new List<int>();

    private int nSellMoney;

    #endregion

    #region Unity Methods

    protected override void Awake()
    {
        base.Awake();
        SetActiveObj(true);
        SetActive(true);
    }

    #endregion

    #region Public Methods

    public override void SetActive(bool active)
    {

        // Every call, opening or closing, first clears all toggles, the grade mask, the total and
        // the all flag, so a new popup starts with nothing picked.
        for (int i = 0; i < ToggleBtn.Length; i++)
        {
            ToggleBtn[i].isOn = false;
        }
        E_SellRating = E_SellItemRating.NONE;
        nSellMoney = 0;

        SellMoneyText.text = nSellMoney.ToString("N0");

        bTatolBtn = false;

        if (true == active)
        {
            MyTransform.SetParent(cPopupMgr.transform);
            MyTransform.localScale = Vector3.one;

            cPopupMgr.SetSiblingIndex ( MyTransform);

            MyTransform.position = new Vector2 ( 0f, -9f);

            OpenSoundPlay();

            ShowShadowBG(true);
        }
        else
        {
            MyTransform.position = basePosition;

            ShowShadowBG(false);
            // Closing destroys the object rather than hiding it, so each opening builds a new
            // instance.
            Destroy ( this.gameObject);
        }
    }

    public override void OnBackPressed()
    {
        cPopupMgr.ShowPopup(E_UI_Index.POPITEMMASSSELL, false);
    }

    public void OnButtonClose()
    {
        OnBackPressed();
    }

    public void OnButtonUpSell()
    {
        if (ItemSellList.Count == 0)
        {
            return;
        }

        // The reply may arrive after the popup is destroyed, so the picked indexes are kept here.
        List<int> deleteList = new List<int>(ItemDeleteList);

        NetworkScript.Instance.SendItemSell(ItemSellList);
        
        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.ITEM_SELL_RESULT, (message) =>
        {
            if (message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
            {
                // The reply carries the new total gold, so only the difference is added; for
                // example, a reply of 1500 with 1200 held adds 300.
                long tmpGood = (message.itemSellResult.totalGold - CharacterStorage.CharacGold);

                CharacterStorage.AddGold(tmpGood);

                if (false == bStorageFlag)
                {
                    // Removing from the highest position down keeps earlier positions valid: with
                    // positions [1, 3], removing 3 first leaves position 1 in place, whereas
                    // removing 1 first would shift the item at 3 to 2.
                    for (int i = deleteList.Count - 1; i >= 0; --i)
                    {
                        CharacterStorage.Current.InvanItemData.RemoveAt(deleteList[i]);
                    }

                }
                else if (true == bStorageFlag)
                {
                    for (int i = deleteList.Count - 1; i >= 0; --i)
                    {
                        CharacterStorage.Current.StorageItemData.RemoveAt(deleteList[i]);
                    }
                }

                // Unity's overloaded comparison reports a destroyed component as null, so the
                // popup is closed only if it still exists; the equipment view is refreshed either
                // way.
                if (this != null)
                {
                    OnBackPressed();
                }
                cPopupMgr.ui_Equipment.Replace();
            }

            // Clears the handler after any reply, success or not, so one request handles exactly
            // one result.
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.ITEM_SELL_RESULT, null);
        });
    }

    /// <summary>
    /// Returns the summed sell price of every item in _ItemList whose grade bit is set in
    /// E_SellRating, and appends each such item's id to ItemSellList and its index to
    /// ItemDeleteList. It does not clear those lists, so it is reached through Replace, which
    /// clears them first; calling it twice without clearing would list the same items twice. Items
    /// with a grade other than D, C, B, A or S are never picked, and the five cases differ only in
    /// the grade bit tested.
    /// </summary>
    public int SellMoneyCalculateFunc(List<stIngameItemData> _ItemList)
    {
        int nTmpSellMonyey = 0;

        for (int i = 0; i < _ItemList.Count; i++)
        {
            switch (_ItemList[i].eRating)
            {
                case E_Rating.D:
                    {
                        if (((int)E_SellRating & (int)E_SellItemRating.D) > 0)
                        {
                            // The price comes from ItemSellMoney using the item's grade and
                            // enchant level; the first argument is always 0 here.
                            nTmpSellMonyey += COptionFunction.ItemSellMoney(0, _ItemList[i].eRating, _ItemList[i].nItemEnchantLevel);

                            com.zalronix.p2.OneMessage.UUID tempUUID = new com.zalronix.p2.OneMessage.UUID();

                            tempUUID.uid1 = _ItemList[i].LIndex1;
                            tempUUID.uid2 = _ItemList[i].LIndex2;

                            ItemSellList.Add(tempUUID);
                            ItemDeleteList.Add(i);
                        }
                    }
                    break;
                case E_Rating.C:
                    {
                        if (((int)E_SellRating & (int)E_SellItemRating.C) > 0)
                        {
                            nTmpSellMonyey += COptionFunction.ItemSellMoney(0, _ItemList[i].eRating, _ItemList[i].nItemEnchantLevel);

                            com.zalronix.p2.OneMessage.UUID tempUUID = new com.zalronix.p2.OneMessage.UUID();

                            tempUUID.uid1 = _ItemList[i].LIndex1;
                            tempUUID.uid2 = _ItemList[i].LIndex2;

                            ItemSellList.Add(tempUUID);
                            ItemDeleteList.Add(i);
                        }
                    }
                    break;
                case E_Rating.B:
                    {
                        if (((int)E_SellRating & (int)E_SellItemRating.B) > 0)
                        {
                            nTmpSellMonyey += COptionFunction.ItemSellMoney(0, _ItemList[i].eRating, _ItemList[i].nItemEnchantLevel);

                            com.zalronix.p2.OneMessage.UUID tempUUID = new com.zalronix.p2.OneMessage.UUID();

                            tempUUID.uid1 = _ItemList[i].LIndex1;
                            tempUUID.uid2 = _ItemList[i].LIndex2;

                            ItemSellList.Add(tempUUID);
                            ItemDeleteList.Add(i);
                        }
                    }
                    break;
                case E_Rating.A:
                    {
                        if (((int)E_SellRating & (int)E_SellItemRating.A) > 0)
                        {
                            nTmpSellMonyey += COptionFunction.ItemSellMoney(0, _ItemList[i].eRating, _ItemList[i].nItemEnchantLevel);

                            com.zalronix.p2.OneMessage.UUID tempUUID = new com.zalronix.p2.OneMessage.UUID();

                            tempUUID.uid1 = _ItemList[i].LIndex1;
                            tempUUID.uid2 = _ItemList[i].LIndex2;

                            ItemSellList.Add(tempUUID);
                            ItemDeleteList.Add(i);
                        }
                    }
                    break;
                case E_Rating.S:
                    {
                        if (((int)E_SellRating & (int)E_SellItemRating.S) > 0)
                        {
                            nTmpSellMonyey += COptionFunction.ItemSellMoney(0, _ItemList[i].eRating, _ItemList[i].nItemEnchantLevel);

                            com.zalronix.p2.OneMessage.UUID tempUUID = new com.zalronix.p2.OneMessage.UUID();

                            tempUUID.uid1 = _ItemList[i].LIndex1;
                            tempUUID.uid2 = _ItemList[i].LIndex2;

                            ItemSellList.Add(tempUUID);
                            ItemDeleteList.Add(i);
                        }
                    }
                    break;
            }
        }

        return nTmpSellMonyey;
    }

    public void SellItemMoneyCalculate()
    {
        // Returns before touching nSellMoney when there is no current character, so the shown
        // total keeps its previous value.
        if (null == CharacterStorage.Current)
        {
            return;
        }

        nSellMoney = 0;

        if (true == bStorageFlag)
        {
            nSellMoney = SellMoneyCalculateFunc(CharacterStorage.Current.StorageItemData);
        }
        else
        {
            nSellMoney = SellMoneyCalculateFunc(CharacterStorage.Current.InvanItemData);
        }
    }

    /// <summary>
    /// Rebuilds the pick from scratch each time a toggle changes; clearing both lists first is what
    /// stops SellMoneyCalculateFunc from appending duplicates. The total is shown with group
    /// separators, so 12345 displays as "12,345" under an English culture.
    /// </summary>
    public void Replace()
    {
        ItemSellList.Clear();
        ItemDeleteList.Clear();

        SellItemMoneyCalculate();
        SellMoneyText.text = nSellMoney.ToString("N0");
    }

    #endregion

    #region Private Methods


    /// <summary>
    /// All-grades toggle. Turning it on switches on every grade toggle from 1 to 5 that is off;
    /// turning it off clears them only when the comparison below holds. The grade mask is not
    /// changed here, because its bits change only in OnToggleChange_1 to OnToggleChange_5. The
    /// method then records the state in bTatolBtn and rescans.
    /// </summary>
    public void OnToggleChange_0(bool bToggle)
    {
        bool bIsButtonFull = true;

        ToggleBtn[0].isOn = bToggle;

        if (true == bToggle)
        {

            // ToggleBtn indices 1 to 5 are the grade toggles, in the order D, C, B, A, S, matching
            // OnToggleChange_1 to OnToggleChange_5.
            for (int i = 1; i < 6; i++)
            {
                if (false == ToggleBtn[i].isOn)
                {
                    ToggleBtn[i].isOn = bToggle;
                }
            }
        }
        else
        {
            if (true == (bIsButtonFull == ToggleBtn[1].isOn == ToggleBtn[2].isOn == ToggleBtn[3].isOn == ToggleBtn[4].isOn == ToggleBtn[5].isOn))
            {
                for (int i = 1; i < 6; i++)
                {
                    ToggleBtn[i].isOn = bToggle;
                }
            }
        }

        bTatolBtn = bToggle;
        Replace();
    }

    /// <summary>
    /// Grade D toggle: sets or clears the D bit, copies the new state onto the all toggle while
    /// bTatolBtn is set, then rescans so the price and the picked lists follow the new mask.
    /// OnToggleChange_2 to OnToggleChange_5 do the same for C, B, A and S.
    /// </summary>
    public void OnToggleChange_1(bool bToggle)
    {
        if (true == bToggle)
        {
            E_SellRating |= E_SellItemRating.D;

        }
        else
        {
            E_SellRating &= ~E_SellItemRating.D;
        }

        if (true == bTatolBtn)
        {
            ToggleBtn[0].isOn = bToggle;
        }

        Replace();

    }
    public void OnToggleChange_2(bool bToggle)
    {
        if (true == bToggle)
        {
            E_SellRating |= E_SellItemRating.C;

        }
        else
        {
            E_SellRating &= ~E_SellItemRating.C;
        }

        if (true == bTatolBtn)
        {
            ToggleBtn[0].isOn = bToggle;
        }
        Replace();

    }
    public void OnToggleChange_3(bool bToggle)
    {
        if (true == bToggle)
        {
            E_SellRating |= E_SellItemRating.B;

        }
        else
        {
            E_SellRating &= ~E_SellItemRating.B;
        }

        if (true == bTatolBtn)
        {
            ToggleBtn[0].isOn = bToggle;
        }
        Replace();

    }
    public void OnToggleChange_4(bool bToggle)
    {
        if (true == bToggle)
        {
            E_SellRating |= E_SellItemRating.A;

        }
        else
        {
            E_SellRating &= ~E_SellItemRating.A;
        }

        if (true == bTatolBtn)
        {
            ToggleBtn[0].isOn = bToggle;
        }
        Replace();

    }
    public void OnToggleChange_5(bool bToggle)
    {
        if (true == bToggle)
        {
            E_SellRating |= E_SellItemRating.S;

        }
        else
        {
            E_SellRating &= ~E_SellItemRating.S;
        }

        if (true == bTatolBtn)
        {
            ToggleBtn[0].isOn = bToggle;
        }
        Replace();


    }

    /// <summary>
    /// Empties both pick lists by removing index 0 until the count reaches zero, since the loop
    /// index is never advanced, then drops the references.
    /// </summary>
    public override void OnDestroy()
    {
        this.Dispose();

        this.SellMoneyText = null;
        this.ToggleBtn = null;

        for(int i = 0; i < ItemSellList.Count; )
        {
            ItemSellList.RemoveAt(i);
        }

        for (int i = 0; i < ItemDeleteList.Count; )
        {
            ItemDeleteList.RemoveAt(i);
        }

        this.ItemSellList = null;
        this.ItemDeleteList = null;
    }

    #endregion
}
