/*
 * A help popup that stacks one or more help images vertically inside a scroll view, with the image
 * set chosen by the help type. SetHelpType stores the type and starts a coroutine that loads the
 * images, places them top-down under rootTransform and resizes the content for scrolling. The
 * popup opens itself in Awake and destroys its own GameObject when closed.
 */
using FenneVo;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Pop_Help : UI_Root
{    
    /// <summary>
    /// Each value selects a fixed list of image resource paths in ImageLoadR.
    /// </summary>
    public enum eHelpType
    {
        E_STAGE,
        E_PVP,
        E_PVB,
        E_RAID,
        E_DUNGEON,
        E_OPTION,
    }

    public RectTransform rootTransform;
    public CriScrollRect scrollRect;    
    public eHelpType _eHelpType = eHelpType.E_STAGE;

    public void SetHelpType(eHelpType __eHelpType)
    {
        // The type has to be stored before loading starts, because the coroutine reads _eHelpType
        // when it builds its list.
        _eHelpType = __eHelpType;

        ImageLoad();
    }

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
            MyTransform.localScale = new Vector2(1, 1);
            MyTransform.position = new Vector2(0, -9);

            cPopupMgr.SetSiblingIndex(MyTransform);
            OpenSoundPlay();
            ShowShadowBG(true);
        }
        else
        {
            MyTransform.position = basePosition;
            ShowShadowBG(false);
            Destroy(gameObject);
        }
    }

    public void ImageLoad()
    {
        // Each call starts a new coroutine that adds more pieces under rootTransform; nothing here
        // removes pieces added before.
        StartCoroutine(ImageLoadR());
    }

    IEnumerator ImageLoadR()   
    {
        // Waiting until the end of the frame lets the popup finish its setup before the pieces are
        // built.
        yield return new WaitForEndOfFrame();

        List<string> list_strLoadImageFileName = new List<string>();
        switch (_eHelpType)
        {
            case eHelpType.E_STAGE:
                list_strLoadImageFileName.Add("Help_Image/ui_help_worldmap_1");
                break;

            case eHelpType.E_PVP:
                list_strLoadImageFileName.Add("Help_Image/ui_help_pvp_1");
                list_strLoadImageFileName.Add("Help_Image/ui_help_pvp_2");
                list_strLoadImageFileName.Add("Help_Image/ui_help_pvp_3");
                break;

            case eHelpType.E_PVB:
                list_strLoadImageFileName.Add("Help_Image/ui_help_boss_1");
                list_strLoadImageFileName.Add("Help_Image/ui_help_boss_2");
                list_strLoadImageFileName.Add("Help_Image/ui_help_boss_3");
                break;

            case eHelpType.E_RAID:
                list_strLoadImageFileName.Add("Help_Image/ui_help_raid_1");
                break;

            case eHelpType.E_DUNGEON:
                list_strLoadImageFileName.Add("Help_Image/ui_help_mydungeon_1");
                list_strLoadImageFileName.Add("Help_Image/ui_help_mydungeon_2");                
                break;

            case eHelpType.E_OPTION:
                list_strLoadImageFileName.Add("Help_Image/ui_help_option_1");
                list_strLoadImageFileName.Add("Help_Image/ui_help_option_2");
                list_strLoadImageFileName.Add("Help_Image/ui_help_option_3");
                list_strLoadImageFileName.Add("Help_Image/ui_help_option_4");
                break;
        }


        float _fHeight = 0f;

        // Each piece is as wide as the widest sprite seen so far. For widths 600, 720 and 640 the
        // pieces come out 600, 720 and 720 wide.
        float _fMaxWidth = 0;
        int nCount = 0;
        while (nCount < list_strLoadImageFileName.Count)
        {
            GameObject Piece = new GameObject();
            Image _Image = Piece.AddComponent<Image>();
            // Only the first sprite at each path is used, so every path must load at least one
            // sprite.
            Sprite[] _Sprite = AssetManager.LoadAll<Sprite>(list_strLoadImageFileName[nCount]);
            _Image.sprite = _Sprite[0];

            //Image _image 크기를 넘어서는 최대 넓이값을 찾는다.
            if (_fMaxWidth < _Sprite[0].rect.width)
            {
                _fMaxWidth = _Sprite[0].rect.width;
            }

            Piece.transform.SetParent(rootTransform);
            Piece.transform.localScale = new Vector3(1f, 1f, 1f);
            _Image.rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0f, _Sprite[0].rect.height);
            // The y position is the total height of the pieces above, which stacks them downward
            // from the top. For heights 400 and 300 they sit at 0 and -400.
            _Image.rectTransform.anchoredPosition = new Vector2(0f, -_fHeight);
            _Image.rectTransform.sizeDelta = new Vector2(_fMaxWidth, _Sprite[0].rect.height);
            _Image.rectTransform.pivot = new Vector2(0.5f, 1f);
            _fHeight += _Sprite[0].rect.height;

            nCount++;
        }

        // The content height becomes the sum of all piece heights, and the content is moved back
        // to the top before the scroll view recalculates its size.
        rootTransform.sizeDelta = new Vector2(rootTransform.sizeDelta.x, _fHeight);
        rootTransform.anchoredPosition = new Vector2(0f, 0f);
        scrollRect.CalculateContentSize();
    }

    public override void OnBackPressed()
    {
        // Closing goes through the popup manager with the HELP index.
        cPopupMgr.ShowPopup(E_UI_Index.HELP, false);
    }

    public void OnBaseButtonUp(int _nBtn)
    {
        switch (_nBtn)
        {
            case 0:
                OnBackPressed();
                break;
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
