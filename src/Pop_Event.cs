/*
 * An event-banner popup that opens itself when created and steps through event images that are
 * currently inside their time window. Each back press shows the next valid image, and the popup
 * closes once none is left. Closing runs CloseCall and destroys the GameObject. A static "stop
 * today" flag is kept in PlayerPrefs as the month and day, and holds only while the current date
 * matches it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FenneVo;

public class Pop_Event : UI_Root
{
    [Serializable]
    public class Pop_EventInfo
    {
        public Sprite sprite;
        /// <summary>
        /// lStart and lEnd are compared with GlobalController.CurrentTimeMillis; when both are 0
        /// the entry has no time limit.
        /// </summary>
        public long lStart;
        public long lEnd;
    }

    public Pop_EventInfo[] stOneStoreInfo;
    public Pop_EventInfo[] stGoogleInfo;
    public Pop_EventInfo[] stPublicInfo;

    /// <summary>
    /// Index of the next entry to try. It already points past the image on screen.
    /// </summary>
    private int nImageIndex = 0;
    public Image _BackGroundImage;
    public Toggle stopTodayToggle;
    public System.Action CloseCall;

    /// <summary>
    /// Rebuilt on each opening from the Google list followed by the public list.
    /// </summary>
    private List<Pop_EventInfo> stActiveInfo = new List<Pop_EventInfo>();

    /// <summary>
    /// Cleared whenever the popup actually displays an image; this class never sets it back to
    /// true.
    /// </summary>
    public static bool bEventDisplay = true;

    public static bool StopToday
    {
        get
        {
            string stopData = PlayerPrefs.GetString("StopTodayEventPopup");
            // The stored value has the form "month.day", for example "7.15". It only counts while
            // both parts equal the current month and day.
            string[] stopDataStrArray = stopData.Split('.');
            if (stopDataStrArray.Length > 1 && (DateTime.Now.Month.ToString() == stopDataStrArray[0] && DateTime.Now.Day.ToString() == stopDataStrArray[1]))
                return true;
            else
                return false;
        }
        set
        {
            if (value)
                PlayerPrefs.SetString("StopTodayEventPopup", string.Format("{0}.{1}", DateTime.Now.Month, DateTime.Now.Day));
            else
                PlayerPrefs.DeleteKey("StopTodayEventPopup");
        }
    }

    protected override void Awake()
    {
        base.Awake();
        SetActiveObj(true);
        SetActive(true);
    }

    public void Init_PopEventInfo()
    {
        // Clearing first stops repeated openings from adding the same entries twice.
        stActiveInfo.Clear();

        for (int i = 0; i < this.stGoogleInfo.Length; i++)
        {
            stActiveInfo.Add(this.stGoogleInfo[i]);
        }

        for (int i = 0; i < this.stPublicInfo.Length; i++)
        {
            stActiveInfo.Add(this.stPublicInfo[i]);
        }
    }

    public override void SetActive(bool bActive)
    {
        if (bActive)
        {
            Init_PopEventInfo();
            // The popup opens only if at least one entry is inside its window; otherwise it closes
            // and destroys itself straight away.
            if (stActiveInfo.Count > 0 && EventActiveTimeCheck())
            {
                MyTransform.SetParent(cPopupMgr.transform);
                MyTransform.localScale = new Vector2(1, 1);
                MyTransform.position = new Vector2(0, -9);

                cPopupMgr.SetSiblingIndex(MyTransform);
                OpenSoundPlay();
                ShowShadowBG(true);

                nImageIndex = 0;
                SetBackGroundImage();
                bEventDisplay = false;
                this.stopTodayToggle.isOn = false;
            }
            else
            {
                SetActive(false);
                // The popup is also removed from the manager's list of open popups, because it
                // never finished opening.
                cPopupMgr.RemoveOpenPopup(E_UI_Index.POPEVENT);
            }
        }
        else
        {
            MyTransform.position = basePosition;
            ShowShadowBG(false);
            // CloseCall runs once and is then dropped, just before the object is destroyed.
            CloseCall.Call();
            CloseCall = null;

            Destroy(gameObject);
        }
    }

    public override void OnBackPressed()
    {
        // Each back press first tries to show the next valid image; the popup closes only when
        // none is left.
        if (!SetBackGroundImage())
        {
            cPopupMgr.ShowPopup(E_UI_Index.POPEVENT, false);
        }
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

    private bool EventActiveTimeCheck()
    {
        for (int i = 0; i < stActiveInfo.Count; i++)
        {
            long currentTime = GlobalController.CurrentTimeMillis();

            // The start and end checks are strict, so an entry whose start or end equals the
            // current time does not count as active.
            if (stActiveInfo[i].lEnd == 0 && stActiveInfo[i].lStart == 0)
                return true;
            else if (stActiveInfo[i].lEnd > currentTime && stActiveInfo[i].lStart < currentTime)
                return true;
        }

        return false;
    }

    private bool SetBackGroundImage()
    {
        // Entries with no sprite or outside their window are skipped. For example, if entry 1 has
        // no sprite, the press after entry 0 shows entry 2.
        while (stActiveInfo.Count > nImageIndex)
        {
            if (stActiveInfo[nImageIndex].sprite != null)
            {
                if ((stActiveInfo[nImageIndex].lEnd > GlobalController.CurrentTimeMillis() && stActiveInfo[nImageIndex].lStart < GlobalController.CurrentTimeMillis()) || (stActiveInfo[nImageIndex].lEnd == 0 && stActiveInfo[nImageIndex].lStart == 0))
                {
                    // The post-increment leaves the index on the next entry, ready for the
                    // following press.
                    _BackGroundImage.sprite = stActiveInfo[nImageIndex++].sprite;
                    return true;
                }
                else
                    nImageIndex++;
            }
            else
                nImageIndex++;
        }

        return false;
    }

    public void ToggleStopToday(bool toggle)
    {
        StopToday = toggle;
    }
}
