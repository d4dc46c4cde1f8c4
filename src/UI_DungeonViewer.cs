/*
 * Shows the current character's dungeon list in a scroll view and reuses three blocks for the
 * entries just before, at and after the view's stand index. Turning the screen on loads the
 * attribute, title and background sprites, gives them to the blocks, sets the character icon and
 * event badges, and sizes the view from the dungeon count. Scroll callbacks reach Replace(int),
 * which fills the three-entry window and destroys dungeon objects two steps away. Turning the
 * screen off destroys the spawned dungeon objects, clears the blocks and destroys this screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FenneVo;

public class UI_DungeonViewer : UI_Root
{
    public SoaScrollView view;
    /// <summary>
    /// Slot 0 shows the entry before the stand index, slot 1 the entry at it and slot 2 the entry
    /// after it. CreateDungeon writes to slot index + 1.
    /// </summary>
    public MyDungeonBlock[] block = new MyDungeonBlock[3];
    public Image CharacterIcon;
    public Image[] backGroundPiece = new Image[2];
    /// <summary>
    /// Needs at least two images. Active event badges fill from slot 0 upward, so a lone second
    /// event still uses slot 0.
    /// </summary>
    public Image[] ImgEvent;

    Sprite[] AttributeSprite;
    Sprite[] TitleNameSprite;

    List<DungeonInfo> loadDungeon;

    protected override void Awake ()
    {
        base.Awake ();

        SetActiveObj (true);

        MyTransform.SetParent (cPopupMgr.Window);
        // Places this screen under the popup manager's window. Sibling index 4 sets where it draws
        // among that window's children.
        MyTransform.SetSiblingIndex(4);
        MyTransform.localScale = Vector3.one;
        // Method-group conversion binds the Replace(int) overload, so the view reports stand
        // indices here.
        view.Replace = Replace;
    }

    public override void SetActive (bool active)
    {
        if (active == true)
        {
            Camera.main.transform.position = basePosition + new Vector3 (0, 0, -10);
            loadDungeon = CharacterStorage.Current.DungeonData;

            AttributeSprite  = AssetManager.LoadAll<Sprite>("Mydungeon/ui_mydungeon_2");
            TitleNameSprite  = AssetManager.LoadAll<Sprite>("Mydungeon/ui_mydungeon_text_1");

            Sprite[] BackGround = AssetManager.LoadAll<Sprite>("UI_Image/ui_baseGround");
            backGroundPiece[0].sprite = BackGround[0];
            backGroundPiece[1].sprite = BackGround[1];

            for(int i = 0; i < block.Length; i ++)
            {
                block[i].AttributeSprite = AttributeSprite;
                block[i].TitleNameSprite = TitleNameSprite;
            }

            // nUID counts from 1 and the icon array from 0, so nUID 1 uses Icon[0].
            int index = CharacterStorage.Current.CharacData.nUID - 1;
            CharacterIcon.sprite = CharacterStorage.Icon[index];

            Replace();

            CharacterStorage.Current.SortCardData();

            ImgEvent[0].enabled = false;
            ImgEvent[1].enabled = false;

            // Counts the badges placed so far. With both events active, the first badge goes to
            // slot 0 and the second to slot 1.
            int setParentIndex = 0;
            if(GlobalController.Instance.IsEvent(3, 0))
            {
                Sprite[] imgOutline = AssetManager.LoadAll<Sprite>("UI_Image/ui_event_icon");
                ImgEvent[setParentIndex].sprite = imgOutline[1];
                ImgEvent[setParentIndex].enabled = true;
                setParentIndex ++;
            }

            if(GlobalController.Instance.IsEvent(3, 1))
            {
                Sprite[] imgOutline = AssetManager.LoadAll<Sprite>("UI_Image/ui_event_icon");
                ImgEvent[setParentIndex].sprite = imgOutline[3];
                ImgEvent[setParentIndex].enabled = true;
            }
        }
        else
        {
            cPopupMgr.puOpenCard.Clear();
            
            // Only the spawned dungeon objects are destroyed here; the list itself belongs to
            // CharacterStorage.
            for(int i = 0; i < loadDungeon.Count; i++)
            {
                if(loadDungeon[i].myDungeon != null)
                {
                    Destroy(loadDungeon[i].myDungeon.gameObject);
                }
            }

            AttributeSprite = null;
            TitleNameSprite = null;

            backGroundPiece[0].sprite = null;
            backGroundPiece[1].sprite = null;
     
            for(int i = 0; i < block.Length; i ++)
            {
                block[i].Clear();
            }

            ImgEvent[0].sprite = null;
            ImgEvent[1].sprite = null;

            // A turned-off viewer is destroyed, so showing it again needs a new instance that runs
            // Awake.
            Destroy (gameObject);
        }
    }

    /// <summary>
    /// Index 0 goes back, 1 opens the card view with no data, and 2 opens dungeon help.
    /// </summary>
    public void OnButtonUp (int nindex)
    {
        switch (nindex)
        {
            case 0 : OnBackPressed(); break;
            case 1 : cPopupMgr.ShowPopup(E_UI_Index.DUNGEONCARDVIEW, true).GetComponent<Pop_DungeonCardView>().SetType(Pop_DungeonCardView.ViewType.CardView, null); break;
			case 2 :
                 Pop_Help clobby = cPopupMgr.ShowPopup(E_UI_Index.HELP, true).GetComponent<Pop_Help>();
                    clobby.SetHelpType(Pop_Help.eHelpType.E_DUNGEON); break;
         }
        
    }

    public override void OnBackPressed ()
    {
        cPopupMgr.SetActiveWindow(E_UI_Index.DUNGEONVIEWER, false);
        cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, true);
    }
    
    /// <summary>
    /// Destroys every spawned dungeon object, then scrolls the view back to the first entry.
    /// </summary>
    public void MoveToCore()
    {
        for(int i = 0; i < loadDungeon.Count; i++)
        {
            if(loadDungeon[i].myDungeon != null)
            {
                Destroy(loadDungeon[i].myDungeon.gameObject);
            }
        }

        view.ResetIndex(0);
    }

    public void Replace ()
    {
        // The item count comes from the dungeon list, so an empty list gives zero items.
        view.SetMaxItemCount(loadDungeon.Count);
    }

    void Replace (int standIndex)
    {
        // With stand index 5, entry 3 is destroyed, entries 4, 5 and 6 are built, and entry 7 is
        // destroyed. Indices outside the list are handled in the two helpers.
        DestroyDungeon (standIndex - 2);
        CreateDungeon (standIndex - 1);
        CreateDungeon (standIndex);
        CreateDungeon (standIndex + 1);
        DestroyDungeon (standIndex + 2);
    }

    private void CreateDungeon (int standIndex)
    {
        // Offset from the view's stand index. For stand index s, the entries s-1, s and s+1 give
        // -1, 0 and 1, which select blocks 0, 1 and 2.
        int index = standIndex - view.StandIndex;

        // A neighbour before the first entry or past the last has no data, so its block is hidden.
        if(standIndex < 0 || standIndex >= loadDungeon.Count)
        {
            if (index >= -1 || index <= 1)
                block[index + 1].SetActive(false, this);
            
            return;
        }

        if (index >= -1 || index <= 1)
            block[index + 1].SetActive(true, this);
        block[index + 1].DungeonSetting(loadDungeon[standIndex]);

        if(loadDungeon[standIndex].myDungeon != null)
            loadDungeon[standIndex].myDungeon.transform.localPosition = new Vector2((standIndex - view.StandIndex) * view.ItemSize, 0);
    }

    private void DestroyDungeon (int standIndex)
    {
        if(standIndex < 0 || standIndex >= loadDungeon.Count)
            return;

        if(loadDungeon[standIndex].myDungeon != null)
        {
            Destroy(loadDungeon[standIndex].myDungeon.gameObject);
            loadDungeon[standIndex].myDungeon = null;
        }

        // Drops the entry's Replace reference together with its destroyed object.
        loadDungeon[standIndex].Replace = null;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        view = null;
        block = null;
        CharacterIcon = null;

        AttributeSprite = null;
        TitleNameSprite = null;
        loadDungeon = null;

        // Sprites are cleared while the arrays are still held, because the arrays are nulled next.
        backGroundPiece[0].sprite = null;
        backGroundPiece[1].sprite = null;
        backGroundPiece = null;

        ImgEvent[0].sprite = null;
        ImgEvent[1].sprite = null;
        ImgEvent = null;
    }
}
