/*
 * Shows another player's profile: level, name, attack, defence and HP, two monster-card icons, and
 * a character model dressed in that player's equipment. CharacterSettingCallFunc reads the
 * server's hero info, builds a CharacterInfo with worn items and fills the card icons. It then
 * starts CharacterSetting on cPopupMgr, which creates and places the model and writes the text
 * fields. Awake opens the popup immediately, and closing destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using FenneVo;

public class Pop_RankerInfomation : UI_Root
{
    private CharacterMovement OtherPlayer;

    public Transform TransCharacter;

    [HideInInspector]
    public CharacterInfo OtherInfo;

    public Text[] RankerInfo = new Text[5];
    /// <summary>
    /// Attack, defence and HP in that order, written out by TextDisplay.
    /// </summary>
    private int[] nValue = new int[3];
    public SoaItemIcon[] MonsterCardIcon = new SoaItemIcon[2];

    protected override void Awake()
    {
        base.Awake();

        SetActiveObj(true);

        SetActive(true);
    }

    public override void SetActive(bool bActive)
    {
        if (bActive)
        {
            MyTransform.SetParent(cPopupMgr.transform);
            MyTransform.localScale = Vector3.one;
            cPopupMgr.SetSiblingIndex(MyTransform);

            ((RectTransform)MyTransform).anchoredPosition = new Vector2(-284f, -32f);
        }
        else
        {
            for (int i = 0; i < MonsterCardIcon.Length; i++)
            {
                // Card icons are cleared before the popup is destroyed.
                MonsterCardIcon[i].SetItemIcon(null, null, 0, E_Rating.D, null);
            }

            Destroy(gameObject);
        }
    }
    public void CharacterSettingCallFunc(int _nUID, int _nLevel, string _Name, com.zalronix.p2.OneMessage message)
    {
        stClientCharacterData cData = new stClientCharacterData();
        cData.nUID = _nUID;
        // Only the UID, name and level are filled in; the other numeric fields are 0.
        OtherInfo = new CharacterInfo(0, 0, _Name, _nLevel, cData);

        nValue[0] = message.heroInfoResult.hero.attack;
        nValue[1] = message.heroInfoResult.hero.defend;
        nValue[2] = message.heroInfoResult.hero.hp;

        stClientItemData Data;
        for (int i = 0; i < message.heroInfoResult.item.Count; i++)
        {
            stIngameItemData Item = new stIngameItemData();
            ItemData.GetData(message.heroInfoResult.item[i].itemID, out Data);
            Item.nUID = Data.nUID;
            Item.byChapter = Data.byChapter;
            Item.eKind = Data.eKind;

            // Items whose lookup returns UID 0 are skipped.
            if (Item.nUID == 0) continue;

            // Each kind goes into a fixed WearItemData slot; other kinds are ignored, and slots 5
            // and 6 are not filled here.
            switch (Data.eKind)
            {
                case E_Item_Kind.WEAPON: OtherInfo.WearItemData[0] = Item; break;
                case E_Item_Kind.HELMET: OtherInfo.WearItemData[1] = Item; break;
                case E_Item_Kind.ARMOR: OtherInfo.WearItemData[2] = Item; break;
                case E_Item_Kind.GLOVES: OtherInfo.WearItemData[3] = Item; break;
                case E_Item_Kind.SHOES: OtherInfo.WearItemData[4] = Item; break;
                case E_Item_Kind.COSTUME_WEAPON: OtherInfo.WearItemData[7] = Item; break;
                case E_Item_Kind.COSTUME_ARMOR: OtherInfo.WearItemData[8] = Item; break;
            }
        }

        // Both icons are reset to the empty item image, so a card with ID 0 stays shown as empty.
        Sprite sprNull = cPopupMgr.GetItemImg(0);
        for (int i = 0; i < 2; i++)
        {
            MonsterCardIcon[i].SetItemIcon(sprNull, sprNull, 0, E_Rating.D, null);
        }

        for (int i = 0; i < message.heroInfoResult.card.Count; i++)
        {
            if (message.heroInfoResult.card[i].cardID > 0)
            {
                MonsterCardIcon[i].SetItemIcon(cPopupMgr.GetCardRatingImg((E_Rating)message.heroInfoResult.card[i].clss),
                cPopupMgr.GetCardImg(message.heroInfoResult.card[i].cardID), message.heroInfoResult.card[i].level, (E_Rating)message.heroInfoResult.card[i].clss, null);
            }
        }

        // The coroutine belongs to cPopupMgr, so it is not tied to this popup's GameObject.
        cPopupMgr.StartCoroutine(CharacterSetting());
    }

    public IEnumerator CharacterSetting()
    {
        GlobalController.Instance.SetLoadingProgress(true, true);
        // Waits one frame so the loading indicator appears before the character is created.
        yield return null;

        // A model from an earlier call is destroyed so repeated calls do not stack models.
        if(OtherPlayer != null) { Destroy(OtherPlayer.gameObject); OtherPlayer = null; }

        OtherPlayer = GlobalController.Instance.CreateCharacter(OtherInfo);
        OtherPlayer.LayerChange(E_Layer_Index.UI);
        OtherPlayer.SortLayerrChange("UnderPopup");
        OtherPlayer.SetEquipItem();
        OtherPlayer.AMTSetPlay(HashIDs.LobbyStop);

        OtherPlayer.MyTransform.SetParent(TransCharacter);
        OtherPlayer.MyTransform.localScale = new Vector2(150f, 150f);
        OtherPlayer.MyTransform.localPosition = Vector2.zero;

        TextDisplay();
        // Bundles are unloaded after the model and its equipment are built.
        AssetManager.UnloadAssetBundle();
        yield return null;

        GlobalController.Instance.SetLoadingProgress(false, true);
    }
    private void TextDisplay()
    {
        RankerInfo[0].text = OtherInfo.level.ToString();
        RankerInfo[1].text = OtherInfo.name;
        RankerInfo[2].text = nValue[0].ToString();
        RankerInfo[3].text = nValue[1].ToString();
        RankerInfo[4].text = nValue[2].ToString();
    }
    public override void OnBackPressed()
    {
        cPopupMgr.ShowPopup(E_UI_Index.RANKERINFOMATION, false);
    }
    public void OnCloseBtn()
    {
        OnBackPressed();
    }
    public override void OnDestroy()
    {
        base.OnDestroy();

        TransCharacter = null;

        for (int i = 0; i < 5; i++)
        {
            if (RankerInfo[i] != null)
            {
                RankerInfo[i].font = null;
            }
        }
        RankerInfo = null;
        MonsterCardIcon = null;
        OtherPlayer = null;
        OtherInfo = null;
    }
}
