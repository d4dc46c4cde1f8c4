/*
 * Builds and shows the VIP daily presents and free purchases that CharacterStorage reports with a
 * nonzero day, each line carrying its day text. When nothing qualifies, the popup closes itself at
 * once. Awake collects the text rows and calls SetActive(true), which runs
 * GetVipNotice_Explanation. That method asks GetExplanation for each category and pads the list
 * with leading blanks, and ReplaceTrigger then copies the list into the rows. Both ways of closing
 * call CloseCall, clear it and destroy the popup.
 */
using FenneVo;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.zalronix.p2;

/// <summary>
/// Vip 안내용 시각.
/// </summary>
public class Pop_VIP_Notice : UI_Root
{
    /// <summary>
    /// Day and value recorded for each category GetExplanation accepts, in the order the categories
    /// are checked.
    /// </summary>
    public struct stDayByDayPresent
    {
        public int nDay;
        public int nValue;
    }
	/// <summary>
	/// Member order is relied on throughout. The first five values go straight to
	/// GetDayByDayPresent, and the next nine are offset from MONSTERCARD for GetItemFreeBuy. Each
	/// value plus one picks its vip_Notice_Explanation key, and DAY both bounds the category loop
	/// and picks the day text.
	/// </summary>
	private enum VIP_NOTICE_Explanation : int
	{
		JEWELRY,
		SOUL,
		RESURRECTION_TICKETS,
		PLAY_POINT,
        ANNIHILATED_TICKETS,

        MONSTERCARD,
        PREMIUM_MONSTERCARD,
        ARMOR,
        PREMIUM_ARMOR,
        WEAPON,
        PREMIUM_WEAPON,
        RUNE,
        PREMIUM_RUNE,
        PREMIUM_ACCESSORIES,

        DAY
    }
    /// <summary>
    /// Rows ReplaceTrigger writes, so the scroll view needs at least this many Text children.
    /// </summary>
    public const int nItemValue = 11;
    public static bool bShowFlag = false;
	public SoaScrollView _TextSoaScrollView;
	public List<string> List_String = new List<string>();
    public List<stDayByDayPresent> List_DayByDayPresent = new List<stDayByDayPresent>();
    private Text[] _Text_VIP_Notice;
	/// <summary>
	/// Run when the popup closes, then cleared.
	/// </summary>
	public Action CloseCall = null;
    protected override void Awake()
    {
        base.Awake();

        SetActiveObj(true);


        // Each child of the scroll view must carry a Text component, because every child becomes a
        // row in child order.
        Transform _ContentTransform = _TextSoaScrollView.transform;
        _Text_VIP_Notice = new Text[_ContentTransform.childCount];
        for (int n = 0; n < _Text_VIP_Notice.Length; ++n)
        {
            _Text_VIP_Notice[n] = _ContentTransform.GetChild(n).GetComponent<Text>();
            _Text_VIP_Notice[n].text = string.Empty;
        }

        _TextSoaScrollView.Replace = ReplaceTrigger;


        SetActive(true);
    }

    public override void SetActive(bool bActive)
    {
        if (bActive == true)
        {
            bShowFlag = false;

            // 페이즈가 나오는 popup이기에 바뀌어도 다실행해준다
            MyTransform.SetParent(cPopupMgr.transform);
            MyTransform.localScale = new Vector2(1, 1);
            MyTransform.position = new Vector2(0, -9);
            cPopupMgr.SetSiblingIndex(MyTransform);

            // The popup is shown only when at least one line was built. Otherwise it closes in
            // place, and the return ends the method right after.
            if (true == GetVipNotice_Explanation())
            {
                OpenSoundPlay();
                ShowShadowBG(true);

                // The item count is set to the row count for the index reset, then to the padded
                // list size.
                _TextSoaScrollView.SetMaxItemCount(nItemValue);
                _TextSoaScrollView.ResetIndex(0);
                _TextSoaScrollView.SetMaxItemCount(List_String.Count);

                ReplaceTrigger(0);
            }
            else
            {
                MyTransform.position = basePosition;
                ShowShadowBG(false);
                CloseCall.Call();
                CloseCall = null;
                Destroy(gameObject);
                return;
            }
        }
        else
        {
            MyTransform.position = basePosition;
            ShowShadowBG(false);
            CloseCall.Call();
            CloseCall = null;
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Uses the same shift as Pop_VIP: row i shows entry StandIndex + i - 1, so at StandIndex 0 row
    /// 0 keeps its old text and the list starts on row 1.
    /// </summary>
    private void ReplaceTrigger(int StandIndex)
    {
        for (int i = 0; i < nItemValue; ++i)
        {
            int nMasterDataIndex = StandIndex + i - 1;
            if (nMasterDataIndex < 0)
            {
                continue;
            }
            if (nMasterDataIndex < 0 || nMasterDataIndex >= List_String.Count)
            {
                _Text_VIP_Notice[i].text = string.Empty;
            }
            else
            {
                _Text_VIP_Notice[i].text = List_String[nMasterDataIndex];
            }
        }
    }

    /// <summary>
    /// Hides VIP_NOTICE through the popup manager.
    /// </summary>
    public override void OnBackPressed()
    {
        cPopupMgr.ShowPopup(E_UI_Index.VIP_NOTICE, false);
    }

    public void OnBaseButtonUp(int _nBtn)
    {
        switch (_nBtn)
        {
            case (int)E_BtnState.BACK:
                {
                    OnBackPressed();
                    break;
                }
        }
    }
    public override void OnDestroy()
    {
        base.OnDestroy();

        for (int n = 0; n < _Text_VIP_Notice.Length; ++n)
        {
            _Text_VIP_Notice[n].font = null;
        }
        _Text_VIP_Notice = null;
        List_String.Clear();
    }

    /// <summary>
    /// Returns true when at least one category produced a line.
    /// </summary>
    public bool GetVipNotice_Explanation()
    {
        List_String.Clear();
        List_DayByDayPresent.Clear();

        for (int i = 0; i < (int)VIP_NOTICE_Explanation.DAY; ++i)
        {
            GetExplanation((VIP_NOTICE_Explanation)i);
        }

        if (0 < List_String.Count)
        {
            List<string> List_NewString = new List<string>();

            int nNullCount = 0;
            // Short lists get blank entries in front so their lines start further down. One line
            // gets 4 blanks, 2 to 3 lines get 3, 4 to 6 get 2, 7 gets 1, and 8 or more get none.
            // With 2 lines the list becomes 5 entries, and after the row shift the text lands on
            // rows 4 and 5.
            switch (List_String.Count)
            {
                case 1:
                    nNullCount = 4;
                    break;
                case 2:
                case 3:
                    nNullCount = 3;
                    break;
                case 4:
                case 5:
                case 6:
                    nNullCount = 2;
                    break;
                case 7:
                    nNullCount = 1;
                    break;
                case 8:
                case 9:
                    nNullCount = 0;
                    break;
            }


            if (0 < nNullCount)
            {
                for (int i = 0; i < nNullCount; ++i)
                {
                    List_NewString.Add(string.Empty);
                }

                List_NewString.AddRange(List_String.ToArray());

                List_String.Clear();
                List_String.AddRange(List_NewString.ToArray());
            }

            return true;
        }

        return false;
    }
    /// <summary>
    /// Adds one line for a category. The first five read a daily present by their own value, and
    /// the item categories read a free purchase by their index from MONSTERCARD (ARMOR is 2). A
    /// failed read or a day of 0 adds nothing and returns false.
    /// </summary>
    private bool GetExplanation(VIP_NOTICE_Explanation _VIP_NOTICE_Explanation)
    {
        int nDay = 0;
        int nValue = 0;
        switch (_VIP_NOTICE_Explanation)
        {
            case VIP_NOTICE_Explanation.JEWELRY:
            case VIP_NOTICE_Explanation.SOUL:
            case VIP_NOTICE_Explanation.RESURRECTION_TICKETS:
            case VIP_NOTICE_Explanation.PLAY_POINT:
            case VIP_NOTICE_Explanation.ANNIHILATED_TICKETS:
                if (CharacterStorage.VipInfo.GetDayByDayPresent((int)_VIP_NOTICE_Explanation, ref nDay, ref nValue))
                {
                }
                else
                {
                    return false;
                }
                break;
            case VIP_NOTICE_Explanation.MONSTERCARD:
            case VIP_NOTICE_Explanation.PREMIUM_MONSTERCARD:
            case VIP_NOTICE_Explanation.ARMOR:
            case VIP_NOTICE_Explanation.PREMIUM_ARMOR:
            case VIP_NOTICE_Explanation.WEAPON:
            case VIP_NOTICE_Explanation.PREMIUM_WEAPON:
            case VIP_NOTICE_Explanation.RUNE:
            case VIP_NOTICE_Explanation.PREMIUM_RUNE:
            case VIP_NOTICE_Explanation.PREMIUM_ACCESSORIES:
                if (CharacterStorage.VipInfo.GetItemFreeBuy((int)_VIP_NOTICE_Explanation - (int)VIP_NOTICE_Explanation.MONSTERCARD, ref nDay, ref nValue))
                {
                }
                else
                {
                    return false;
                }
                break;
        }
        if (0 == nDay)
        {
            return false;
        }

        // The key number is the value plus one, so ARMOR (7) reads vip_Notice_Explanation_8. Only
        // the first five categories format nValue into their text.
        string string_Explanation = "vip_Notice_Explanation_" + ((int)_VIP_NOTICE_Explanation + 1).ToString();
        string string_ExplanationRule = string.Empty;

        string_ExplanationRule = LanguageData.LoadString(string_Explanation);

        if ((int)_VIP_NOTICE_Explanation < (int)VIP_NOTICE_Explanation.MONSTERCARD)
        {
            string_ExplanationRule = string.Format(string_ExplanationRule, nValue);
        }

        // The day text, key vip_Notice_Explanation_15 from DAY, is appended after three spaces. A
        // negative day adds no line but still records the pair below and returns true.
        if (0 < nDay)
        {
            string string_ExplanationDay = "vip_Notice_Explanation_" + ((int)VIP_NOTICE_Explanation.DAY + 1).ToString();

            string temp_string_ExplanationDay = LanguageData.LoadString(string_ExplanationDay);

            temp_string_ExplanationDay = string.Format(temp_string_ExplanationDay, nDay);

            string_ExplanationRule = string_ExplanationRule + "   " + temp_string_ExplanationDay;

            List_String.Add(string_ExplanationRule);
        }

        stDayByDayPresent _stDayByDayPresent = new stDayByDayPresent();
        _stDayByDayPresent.nValue = nValue;
        _stDayByDayPresent.nDay = nDay;
        List_DayByDayPresent.Add(_stDayByDayPresent);


        return true;
    }
}
