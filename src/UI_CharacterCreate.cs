/*
 * Runs the character-creation popup. When activated, it selects the first character choice, hides
 * the create button image and clears the name field. Each name edit shows or hides that image and
 * trims names over a weighted length. The create button rejects a character type the player
 * already owns or a filtered name, and otherwise sends the create request over the network.
 * Deactivating destroys the object, and OnDestroy then calls Dispose to drop the UI references.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using ProtoBuf;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using UnityEngine.Advertisements;
using System.Security.Cryptography;
using System.Security.Authentication;
using FenneVo;

public class UI_CharacterCreate : UI_Root
{
    bool bActive;
    int nChoiceCharacter = 0;

    public Image CreateBtnImage;
    public InputField CharacterCreateName;

    protected override void Awake()
    {
        base.Awake();

        SetActiveObj(true);
        MyTransform.SetParent(cPopupMgr.transform);
        MyTransform.SetSiblingIndex((int)E_UI_Index.CHARACTERCREATE);
        MyTransform.localScale = new Vector2(1, 1);

        Radio_Group radio = GetComponentInChildren<Radio_Group>();
        // The radio group reports a zero-based button index, which OnCharacterRadioUp turns into
        // the stored choice.
        radio.SelectCall = OnCharacterRadioUp;
    }

    public override void SetActive(bool bActive)
    {
        // Repeating the same state does nothing. Deactivation destroys the object, so that path
        // can run only once.
        if (this.bActive == bActive)
            return;

        this.bActive = bActive;

        if (bActive)
        {
            OnCharacterRadioUp(0);
            MyTransform.position = new Vector3(0, -9, 0);
            CreateBtnImage.enabled = false;
            CharacterCreateName.text = string.Empty;

        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void EditChange(string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            CreateBtnImage.enabled = true;
        }
        else
        {
            CreateBtnImage.enabled = false;
        }

        //글자 제한
        int nCount = 0;
        // Weighted length: ASCII letters and digits count 1, anything else counts 2. For example,
        // eight Korean syllables count 16 and are kept, but a ninth makes 18 and is cut.
        for (int i = 0; i < str.Length; i++)
        {
            if (IsNumeric(str[i]))
                nCount += 1;
            else if (IsEnglish(str[i]))
                nCount += 1;
            else
                nCount += 2;
        }


        if (nCount > 16)
        {
            // Only the final character is dropped.
            CharacterCreateName.text = str.Remove(str.Length - 1, 1);
        }
    }

    public override void OnBackPressed()
    {
        cPopupMgr.SetActiveWindow(E_UI_Index.CHARACTERCREATE, false);
        cPopupMgr.SetActiveWindow(E_UI_Index.CHARACTERSELECT, true);
    }

    public void OnButtonUp(int nBtn)
    {
        switch (nBtn)
        {
            case 0:         // X버튼 
                OnBackPressed();
                break;
            case 1:     // 생성 버튼 
                {
                    int nCount = CharacterStorage.MyCharacter.Count;
                    for (int i=0; i<nCount; ++i)
                    {
                        // Slot keys may have gaps. A missing key raises the loop bound by one, so
                        // all Count stored characters are still reached. For example, keys {0,2}
                        // with Count 2: i=1 is missing, the bound becomes 3, and i=2 is checked.
                        if (!CharacterStorage.MyCharacter.ContainsKey(i)) { nCount += 1; continue; }

                        // A stored character whose UID equals the chosen type blocks creation.
                        if(CharacterStorage.MyCharacter[i].CharacData.nUID == nChoiceCharacter)
                        {
                            ((Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING)).Replace(E_Warning_Type.CHARACTERCLONE_NOT_SELECT);
                            return;
                        }
                    }
                    
                    // Both name filters fail the same way: the field is cleared and the same
                    // warning is shown.
                    if(FilterStorage.Filter_Name(CharacterCreateName.text))
                    {
                        CharacterCreateName.text = string.Empty;
                        ((Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING)).Replace(E_Warning_Type.CHARACTERCREATE_FAIL_UNTRUE_NAME);
                    }
                    else if (FilterStorage.Filter_SpecialCharacters(CharacterCreateName.text))
                    {
                        CharacterCreateName.text = string.Empty;
                        ((Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING)).Replace(E_Warning_Type.CHARACTERCREATE_FAIL_UNTRUE_NAME);
                    }
                    else
                    {
                        NetworkScript.Instance.SendCharacterCreate(nChoiceCharacter, CharacterCreateName.text, UI_CharacterSelect.SelectIndex);
                    }
                    // The image is hidden after every outcome. It returns when EditChange sees
                    // non-empty text.
                    CreateBtnImage.enabled = false;
                }
                break;
            case 2:     // 취소 버튼 
                break;
        }
    }

    bool IsEnglish(char ch)
    {
        if (('a' <= ch && ch <= 'z') || ('A' <= ch && ch <= 'Z'))
        {
            return true;
        }
        return false;
    }
    bool IsNumeric(char ch)
    {
        if ('0' <= ch && ch <= '9')
        {
            return true;
        }
        return false;
    }

    public void OnCharacterRadioUp(int nBtn)
    {
        // Stored as index plus one, so button 0 gives 1. This is the value compared with nUID and
        // sent to the server.
        nChoiceCharacter = nBtn + 1;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Dispose();
    }

    public override void Dispose()
    {
        CreateBtnImage.sprite = null;
        CreateBtnImage = null;
        CharacterCreateName = null;
    }
}
