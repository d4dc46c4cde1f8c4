/*
 * Drives a rewarded-ad screen with a star-point shop. A finished ad is reported to the server. A
 * success reply records the view time, starts a five-minute cooldown, counts the view against
 * nADSMaxCount and adds to ADSPoint; star points read on opening are ADSPoint divided by 5.
 * Choosing a slot opens a confirmation popup whose OK sends a purchase request, and success
 * deducts the cost. Five icon slots are refilled whenever the SoaScrollView's first visible index
 * changes, and TimeCalculate counts the cooldown down once per second.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using com.zalronix.p2;
using FenneVo;

public class UI_ADs : UI_Root
{
    private bool bActive;
    private int nADSNowCount;
    private int nStarPoint;
    private int nStarPointExp;
    private int nStarPointMax = 5;
    private int nADSMaxCount = 10;
    private int nSelectIndex;

    public Text szTimeCount;
    public Text szADSCount;
    public Text szStarPoint;

    public GaugeBar StarPointBar;

    public SoaScrollView ScrollView;
    private Image[] ShopItemImage = new Image[5];
    public Transform TransSellItem;

    public Image SelectImage;
    public Transform[] ShopItemTrans = new Transform[5];

    protected Dictionary<int, Sprite[]> ShopItemIcon = new Dictionary<int, Sprite[]>();

    /// <summary>
    /// True while TimeCalculate runs, so Replace never starts a second countdown; cleared when the
    /// countdown ends or the screen closes.
    /// </summary>
    bool bColFlag = false;   

    protected override void Awake()
    {
        base.Awake();

        ScrollView.Replace = ReplaceTrigger;
        SelectImage.enabled = false;

        MyTransform.SetParent(cPopupMgr.Window);
        MyTransform.SetSiblingIndex(4);
        MyTransform.localScale = Vector3.one;

        for (int i=0; i<5; i++)
        {
            ShopItemImage[i] = ShopItemTrans[i].GetChild(0).GetComponent<Image>();
        }

        SetActiveObj(true);

    }

    public override void SetActive(bool bActive)
    {
        if (this.bActive == bActive)
        {
            return;
        }

        this.bActive = bActive;
        SetActiveObj(bActive);
        if (bActive)
        {
            Camera.main.transform.position = basePosition + new Vector3(0, 0, -10);
            SelectImage.enabled = false;
            nADSNowCount = CharacterStorage.ADSCount;
            // Integer division, so an ADSPoint of 12 shows 2 star points.
            nStarPoint = CharacterStorage.ADSPoint / 5;
            nStarPointExp = CharacterStorage.StarPointExp;
            // SetMaxItemCount clamps StandIndex before the icons are drawn. ADSTimeLoad runs
            // before Replace so the cooldown check sees the restored base time.
            ScrollView.SetMaxItemCount(AdvertisingShopData.GetDataCount());
            ADSTimeLoad();
            Replace();
            GageBarRefresh();
        }
        else
        {
            // Closing resets every slot to the empty icon.
            ShopItemIconSetting(true);
            bColFlag = false;
        }
    }
 
    public override void OnBackPressed()
    {
        cPopupMgr.SetActiveWindow(E_UI_Index.ADS, false);
        cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, true);

    }

    #region ButtonUp Function
    public void OnButtonUp(int nBtn)
    {
        switch (nBtn)
        {
            case 0:
                OnBackPressed();
                break;
            case 1:
                {
                    long timeValue = 0;
                    // Three checks run in order: cooldown, view limit, then whether the rewarded
                    // placement is ready.
                    if (CalculateADSTime(ref timeValue) == false)
                    {
                      
                        GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Toast, "광고 시청 제한 시간입니다.");
                        return;
                    }

                    if (nADSNowCount == nADSMaxCount)
                    {
                        GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Toast, "오늘은 더 이상 광고 시청을 할 수 없습니다.");
                        return;
                    }

                    if (Advertisement.IsReady("rewardedVideo")) {
                        var options = new ShowOptions { resultCallback = result => {
                            switch(result) {
                            case ShowResult.Finished:
                                {
                                        NetworkScript.Instance.SendADView();
                                        //성공시.
                                        NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.AD_VIEW_RESULT, (message) =>
                                            {
                                                if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
                                                {
                                                        // The time goes to PlayerPrefs for ADSTimeLoad, and
                                                        // the cooldown is counted from server-based
                                                        // NowTicks.
                                                        ADSTimeSave();
                                                        CharacterStorage.ADSpointBaseTime = new DateTime(GlobalController.NowTicks).AddMinutes(5);
                                                        nADSNowCount++;
                                                        CharacterStorage.ADSCount = nADSNowCount;
                                                        CharacterStorage.ADSPoint++;

                                                        nStarPointExp = CharacterStorage.StarPointExp;
                                                        nStarPoint = CharacterStorage.StarPoint;

                                                        Replace();
                                                        GageBarRefresh();
                                                }
                                                // The handler unregisters after the first reply,
                                                // success or not.
                                                NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.AD_VIEW_RESULT, null);
                                            });
                                        break;
                                    }
                                // Skipped and failed ads give no reward and show the same message
                                // as an unready ad.
                                case ShowResult.Skipped:
                                case ShowResult.Failed:
                                    {
                                        GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Info, "광고가 정상적으로 처리되지 않았습니다.");
                                        break;
                                    }

                                }
                                return;
                            }
                        };
                        Advertisement.Show("rewardedVideo", options);
                    }
                    else {
                        GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Info, "광고가 정상적으로 처리되지 않았습니다.");
                    }
                    break;
                }
            default:
                break;
        }
    }

    public void ItemSelectButtonUp(int nBtn)
    {
        // Slot nBtn maps to data index nBtn + StandIndex - 1, the same offset ShopItemIconSetting
        // uses: StandIndex 3 and slot 2 give index 4.
        nSelectIndex = nBtn + ScrollView.StandIndex - 1;

        if (AdvertisingShopData.GetDataCount() == 0)
        {
            return;
        }

        if (nSelectIndex < 0 || AdvertisingShopData.GetDataCount() <= nSelectIndex)
        {
            return;
        }


        SelectImage.enabled = true;
        SelectImage.transform.localPosition = ShopItemTrans[nBtn].transform.localPosition;
        Pop_QuestionCash obj = (Pop_QuestionCash)cPopupMgr.ShowPopup(E_UI_Index.QUESTIONCASH, true);
        obj.nSelectIndex = nSelectIndex;
        obj.Replace(E_CashQuestion_Type.STAR);
        obj.CashQuestionFunc = SendChoice;

    }

    public void SendChoice(Respond result)
    {
        if (Respond.Ok == result)
        {
            // Checked locally before any request is sent.
            if ( nStarPoint < AdvertisingShopData.GetCost(nSelectIndex))
            {
                GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Toast, "스타포인트가 부족합니다.");
                return;
            }

            NetworkScript.Instance.SendStarBoxBuy(nSelectIndex);
            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.STARBOX_BUY_RESULT, (message) =>
            {
                if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
                {
                    // Mirrors the division by 5 on opening: a cost of 2 removes 10 from ADSPoint.
                    CharacterStorage.ADSPoint -= AdvertisingShopData.GetCost(nSelectIndex) * 5;
                    nStarPoint = CharacterStorage.StarPoint;
                    cPopupMgr.SetObtainItem(message.starBoxBuyResult.content, string.Empty);
                    Replace(); 
                }
                NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.STARBOX_BUY_RESULT, null);
            });


        }
        if (SelectImage.enabled)
        {
            SelectImage.enabled = false;
        }
    }
    #endregion

    public void Replace()
    {
        szStarPoint.text = nStarPoint.ToString();
        // Shows views left over the maximum: 3 watched of 10 gives "(7/10)".
        szADSCount.text = "(" + (nADSMaxCount - nADSNowCount).ToString() + "/" + nADSMaxCount.ToString() + ")";
        long timeValue = 0;
        // Clears the timer when the cooldown has passed; otherwise starts one countdown.
        if (CalculateADSTime(ref timeValue) == true)
        {
            szTimeCount.text = string.Empty;
        }
        else
        {
            if (bColFlag == false)
            {
                bColFlag = true;
                StartCoroutine(TimeCalculate());
            }
        }

        ShopItemIconSetting();
    }

    /// <summary>
    /// The index argument goes unused, since ShopItemIconSetting reads ScrollView.StandIndex
    /// itself.
    /// </summary>
    void ReplaceTrigger(int StandIndex)
    {
        ShopItemIconSetting();
    }

    void ShopItemIconSetting(bool Clean = false)
    {
        if (Clean) 
        {
            Sprite icon = cPopupMgr.GetZeroIcon();
            for (int i = 0; i < 5; ++i)
            {
                ShopItemImage[i].sprite = icon;
            } 
        }
        else
        {
            for (int i = 0; i < 5; ++i)
            {
                // At StandIndex 0, slot 0 maps to -1 and keeps its current sprite. Slots past the
                // data count get the empty icon.
                int nTryIndex = i + ScrollView.StandIndex - 1;

                if (nTryIndex < 0)
                {
                    continue;
                }


                if (nTryIndex < AdvertisingShopData.GetDataCount())
                {
                    ShopItemImage[i].sprite = GetItemImg(AdvertisingShopData.GetUID(nTryIndex));
                }
                else
                {
                    ShopItemImage[i].sprite = cPopupMgr.GetZeroIcon();
                }
            }
        }
    }

    public Sprite GetItemImg(int nIndex)
    {
        // The whole sprite sheet loads on each call, and the UID indexes into it, so every UID
        // must be below the sheet's sprite count.
        Sprite[] icons = AssetManager.LoadAll<Sprite>(string.Format("Icon_Common/ui_starshopicon_1"));
        return icons[nIndex];
      
    }

    #region 광고 타이머 함수
    public void TimeCountFunc(long loTimeValue)
    {
        if (loTimeValue > 0)
        {
            // The remaining ticks are read as a time of day, so Minute and Second give m:ss while
            // under an hour: 2 min 5 s shows "2:05".
            DateTime now = new DateTime(loTimeValue);
            szTimeCount.text = string.Format("{0}:{1}", now.Minute, now.Second.ToString("D2"));
        }
        else
        {
            szTimeCount.text = null;
        }
    }

    private bool CalculateADSTime(ref long loTimeValue)
    {
        // Remaining cooldown ticks go out; true only once the base time is strictly past.
        loTimeValue = CharacterStorage.ADSpointBaseTime.Ticks - GlobalController.NowTicks;
        if (loTimeValue < 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    IEnumerator TimeCalculate()
    {
        long loTimeValue = 0; ;
        while (true)
        {
            if (CalculateADSTime(ref loTimeValue) == true)
            {
                szTimeCount.text = string.Empty;
                bColFlag = false;
                yield break;

            }

            TimeCountFunc(loTimeValue);
            yield return new WaitForSeconds(1.0f);
        }
    }

    public void ADSTimeSave()
    {
        StringBuilder key = new StringBuilder();
        key.AppendFormat("ADSRefreshTicks");
        PlayerPrefs.SetString(key.ToString(), GlobalController.NowTicks.ToString());
        PlayerPrefs.Save();
    }

    public void ADSTimeLoad()
    {
        StringBuilder key = new StringBuilder();
        key.AppendFormat("ADSRefreshTicks");
        // With no saved value, the base time is set to now, so no wait is set. A saved value must
        // be text that long.Parse accepts, as ADSTimeSave writes.
        string nADSmTicks = PlayerPrefs.GetString(key.ToString());

        if (string.IsNullOrEmpty(nADSmTicks))
        {
            CharacterStorage.ADSpointBaseTime = new DateTime(GlobalController.NowTicks);
        }
        else
        {
            long nBeforeTicks = long.Parse(nADSmTicks);
            long nNowTick = GlobalController.NowTicks;
            long nResultTicks = nNowTick - nBeforeTicks;
            TimeSpan fiveMinite = new TimeSpan(nResultTicks);
            // More than five minutes since the saved view leaves no cooldown. Otherwise the base
            // time is now plus loFiveMin minus the elapsed ticks; at 10,000,000 ticks per second
            // that is 300 s, so 2 minutes elapsed leaves 3.
            if (fiveMinite.TotalMinutes > 5)
            {
                CharacterStorage.ADSpointBaseTime = new DateTime(GlobalController.NowTicks);
            }
            else
            {
                long loFiveMin = 3000000000;
                CharacterStorage.ADSpointBaseTime = new DateTime(GlobalController.NowTicks).AddTicks(loFiveMin - fiveMinite.Ticks);

            }
        }
        
    }
    #endregion
    public void GageBarRefresh()
    {
        // The float casts keep 3 of 5 at 0.6 instead of integer 0.
        float scaleStarPoint = (float)nStarPointExp / (float)nStarPointMax;
        StarPointBar.SetGauge(scaleStarPoint, false);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        StarPointBar = null;
    }
}
