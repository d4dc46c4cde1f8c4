/*
 * Shows terms-of-use and personal-information texts in two scroll views and, when there is no
 * popup manager, keeps the close button hidden until both agreement toggles are checked. Awake
 * caches and blanks the Text children of each scroll view, hooks the refill callbacks and opens
 * the popup. Opening loads each text asset into a list of lines and resets both views to the top,
 * after which the views call the Replace triggers as they scroll. Closing goes through the popup
 * manager when there is one; otherwise the object destroys itself.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using FenneVo;

public class PoP_TermsandConditions : UI_Root
{
    /// <summary>
    /// Number of Text slots refilled per scroll step; each scroll view needs at least this many
    /// child Text objects or the refill loop indexes past the cached array.
    /// </summary>
    public const int nLeftItemValue =  11;
    public const int nRightItemValue = 11;

    public SoaScrollView _LeftTextSoaScrollView; //이용약관 텍스트
    private Text[] _LeftTextTermsandConditions;

    public SoaScrollView _RightTextSoaScrollView; //개인정보 텍스트
    private Text[] _RightTextTermsandConditions;

    public GameObject Go_Toggle;
    public GameObject Go_BtnClose;
    

    public SoaToggle LeftToggle;
    public SoaToggle RightToggle;

    bool bCheckLeft = false;
    bool bCheckRight = false;
    List<string> List_LeftString = new List<string>();
    List<string> List_RightString = new List<string>();

    protected override void Awake()
    {
        Transform LeftText = _LeftTextSoaScrollView.transform;
        // Every child of the scroll view is assumed to carry a Text component; blanking them here
        // keeps slot 0 empty, since the refill skips it while the index is 0.
        _LeftTextTermsandConditions = new Text[LeftText.childCount];
        for (int i = 0; i < _LeftTextTermsandConditions.Length; i++)
        {
            _LeftTextTermsandConditions[i] = LeftText.GetChild(i).GetComponent<Text>();
            _LeftTextTermsandConditions[i].text = string.Empty;
        }

        Transform RightText = _RightTextSoaScrollView.transform;
        _RightTextTermsandConditions = new Text[RightText.childCount];
        for (int i = 0; i < _RightTextTermsandConditions.Length; i++)
        {
            _RightTextTermsandConditions[i] = RightText.GetChild(i).GetComponent<Text>();
            _RightTextTermsandConditions[i].text = string.Empty;
        }

        _LeftTextSoaScrollView.Replace = LeftReplaceTrigger;
        _RightTextSoaScrollView.Replace = RightReplaceTrigger;

        base.Awake();
        SetActiveObj(true);
        SetActive(true);
    }


    public override void SetActive(bool bActive)
    {
        if (bActive)
        {
            // With a popup manager the panel is moved under it, ordered by the manager and shown
            // over a shadow background; without one it stays in place and only its scale is reset.
            if (cPopupMgr != null)
            {
                MyTransform.SetParent(cPopupMgr.transform);
                MyTransform.localScale = new Vector2(1.0f, 1.0f);
                cPopupMgr.SetSiblingIndex(MyTransform);
                MyTransform.position = new Vector2(0.0f, -9.0f);

                ShowShadowBG(true);
            }
            else
            {
                MyTransform.localScale = new Vector2(1.0f, 1.0f);
            }

            OpenSoundPlay();
            /***********************************************************************/
            List_LeftString.Clear();
            List_RightString.Clear();
            GetString(ref List_LeftString, "Data/TermsofUse");
            GetString(ref List_RightString, "Data/PersonalInformationCollected");


            // The count is set, the index reset to 0, then the real line count set, and the
            // trigger is called directly so the first page is filled without waiting for a scroll.
            _LeftTextSoaScrollView.SetMaxItemCount(nLeftItemValue);    //임시로 한지점을 보여준다.
            _LeftTextSoaScrollView.ResetIndex(0);						 //보여줄 처음 값
            _LeftTextSoaScrollView.SetMaxItemCount(List_LeftString.Count);    //실제 데이터의 개수
            LeftReplaceTrigger(0);

            _RightTextSoaScrollView.SetMaxItemCount(nRightItemValue);  //임시로 한지점을 보여준다.
            _RightTextSoaScrollView.ResetIndex(0);						//보여줄 처음 값
            _RightTextSoaScrollView.SetMaxItemCount(List_RightString.Count);  //실제 데이터의 개수
            RightReplaceTrigger(0);

            // Without a popup manager the agreement toggles are shown and the close button starts
            // hidden because neither box is checked yet; with one, the toggles are hidden.
            if (null == cPopupMgr)
            {
                Go_Toggle.SetActive(true);
                SetCloseBunActivation();
            }
            else
            {
                Go_Toggle.SetActive(false);
            }
            
        }
        else
        {
            if (cPopupMgr != null)
            {
                
                ShowShadowBG(false);

            }
            // Deactivation destroys the popup rather than hiding it.
            Destroy(gameObject);
        }
    }
    /***************************************************************************/
    void LeftReplaceTrigger(int StandIndex)    //스크롤 뷰에서 값 전해줌
    {
        for (int i = 0; i < nLeftItemValue; i++)      //값이 계속 변경되며 들어 온다.
        {
            int TermsandConditionsIndex = StandIndex + i - 1;     //- 1 임시 값
            if (TermsandConditionsIndex < 0)  // 사용하지 않는 첫 인덱스값 이기 때문.
            {
                continue;
            }

            if (TermsandConditionsIndex < 0 || TermsandConditionsIndex >= List_LeftString.Count)
            {
                _LeftTextTermsandConditions[i].text = string.Empty;
                continue;
            }
            else
            {
                _LeftTextTermsandConditions[i].text =  List_LeftString[TermsandConditionsIndex];
            }
        }
    }
    /***************************************************************************/
    void RightReplaceTrigger(int StandIndex)    //스크롤 뷰에서 값 전해줌
    {
        // Same mapping as the left view; the loop bound 11 matches nRightItemValue.
        for (int i = 0; i < 11; i++)      //값이 계속 변경되며 들어 온다.
        {
            int TermsandConditionsIndex = StandIndex + i - 1;     //- 1 임시 값
            if (TermsandConditionsIndex < 0)  // 사용하지 않는 첫 인덱스값 이기 때문.
            {
                continue;
            }

            if (TermsandConditionsIndex < 0 || TermsandConditionsIndex >= List_RightString.Count)
            {
                _RightTextTermsandConditions[i].text = string.Empty;
                continue;
            }
            else
            {
                _RightTextTermsandConditions[i].text =  List_RightString[TermsandConditionsIndex];
            }
        }
    }

    public override void OnBackPressed()
    {
        if (cPopupMgr != null)
        {
            cPopupMgr.ShowPopup(E_UI_Index.TERMS_AND_CONDITIONS, false);
        }
        else
        {
            Destroy(gameObject);
        }
    }


    void SetCloseBunActivation()
    {
        // The close button is visible only while both boxes are checked; this runs after every
        // toggle change and on opening without a manager.
        if (bCheckLeft == true && bCheckRight == true)
        {
            Go_BtnClose.SetActive(true);
        }
        else
        {
            Go_BtnClose.SetActive(false);
        }
        
    }

    //체크 버튼 핸들러
    public void OnCheckButtonUp(int _nBtn)
    {
        // Button 0 flips the terms agreement and button 1 the personal-information agreement; each
        // flip updates its toggle graphic and re-evaluates the close button.
        switch (_nBtn)
        {
            case 0:
                if (bCheckLeft == true)
                {
                    bCheckLeft = false;
                }
                else
                {
                    bCheckLeft = true;
                }
                LeftToggle.SetToggle(bCheckLeft);
                SetCloseBunActivation();
                break;
            case 1:
                if (bCheckRight == true)
                {
                    bCheckRight = false;
                }
                else
                {
                    bCheckRight = true;
                }
                RightToggle.SetToggle(bCheckRight);
                SetCloseBunActivation();
                break;
        }
    }
    //버튼 핸들러
    public void OnBaseButtonUp(int _nBtn)
    {
        switch (_nBtn)
        {
            // A standalone popup ignores the close press until both agreements are checked; under
            // a popup manager it always closes.
            case 0://X
                //닫기
                if (null == cPopupMgr)
                {
                    if (bCheckLeft == true && bCheckRight == true)
                    {
                         OnBackPressed();
                    }
                }
                else
                {
                    OnBackPressed();
                }
                break;
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // Font references of the cached texts are cleared before the arrays and line lists are
        // released.
        for (int i = 0; i < _LeftTextTermsandConditions.Length; ++i)
        {
            _LeftTextTermsandConditions[i].font = null;
        }
        _LeftTextTermsandConditions = null;

        for (int i = 0; i < _RightTextTermsandConditions.Length; ++i)
        {
            _RightTextTermsandConditions[i].font = null;
        }
        _RightTextTermsandConditions = null;
        
        List_LeftString.Clear();
        List_RightString.Clear();
    }

    /// <summary>
    /// Loads a text asset and appends its lines to the list, skipping the first line: the loop
    /// reads one line ahead and adds only the line read after the current one. For a file with
    /// lines Title, A and B the list gets A and B.
    /// </summary>
    void GetString(ref List<string> _List_Text,string _FilePath)
    {
        TextAsset txt = AssetManager.Load<UnityEngine.Object>(_FilePath) as TextAsset;
        StringReader reader = new StringReader(txt.text);

        string Line = reader.ReadLine();
        string[] data;
        string[] emptyspace = { "\r\n" };
        while (Line != null)
        {
            data = Line.Split(emptyspace, StringSplitOptions.None);
            if (data.Length == 0)
            {
                reader.Close();
                return;
            }
            Line = reader.ReadLine();

            if (Line != null)
            {
                _List_Text.Add(Line);
            }
        }
    }
}
