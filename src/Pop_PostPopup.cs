/*
 * Shows the player's mailbox as a recycled scroll list, claims one mail or all mails through the
 * network, and plays reward effects when a single item is claimed. Awake connects the scroll
 * view's Replace callback and registers handlers for both mail-read results, then SetActive(true)
 * sorts CharacterStorage.PostList, caps the visible count and starts loading the ray and firework
 * prefabs. Tapping a row stores its list index in nDeleteIndex and sends a read request; on
 * success the result handler removes that entry, grants its contents and starts PostAnimation.
 * EffectCheck clears the effects one stage per call, and back presses and the full-screen
 * background button both go through it before anything closes.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections;
using System.Collections.Generic;

using FenneVo;

public class Pop_PostPopup : UI_Root
{
    public SoaScrollView ScrollView;
    /// <summary>
    /// Panel that shows the claimed item; PostResultItem activates it and parents the ray and
    /// firework effects to it.
    /// </summary>
    public Transform postItem;
    public SoaItemIcon ItemIcon;
    public Text ResultItemName;
    public Image ResultItemRating;
    public Image ResultItemQuality;

    /// <summary>
    /// Holds the live draw-effect instance while it plays; PostAnimation waits for it to become
    /// null, which EffectCheck does.
    /// </summary>
    public Transform effectDraw;
    public Transform effectRay;
    private Transform effectFirework;

    public Transform AllBackGroundBtn;

    /// <summary>
    /// Prefab templates filled in by EffectLoad; PostResultItem instantiates copies of them.
    /// </summary>
    private GameObject cloneEffectRay;
    private GameObject cloneEffectFirework;

    /// <summary>
    /// PostList index of the row tapped most recently; Receive_MailRead_Result removes the entry at
    /// this index once the server confirms the read.
    /// </summary>
    private int nDeleteIndex;
    /// <summary>
    /// Time.time when the result item appeared; EffectCheck keeps the ray until 0.6 s after this.
    /// </summary>
    public float ItemViewTime;

    /// <summary>
    /// One entry per visible row slot; Replace fills slot i from PostList[StandIndex + i - 1].
    /// </summary>
    public GameObject[] buttons = new GameObject[7];
    public Image[] postIcon = new Image[7];
    public Text[] TitleText = new Text[7];
    public Text[] ContentText = new Text[7];
    public Text[] TimeText = new Text[7];

    /// <summary>
    /// Indexed by the item's class for equipment in PostResultItem, so class values run 0 to 4.
    /// </summary>
    public Sprite[] itemRating = new Sprite[5];

    protected override void Awake()
    {
        base.Awake();

        SetActiveObj(true);

		// The scroll view calls Replace with its current stand index whenever rows need redrawing.
		ScrollView.Replace = Replace;
        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.MAIL_READ_RESULT, Receive_MailRead_Result);
        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.MAIL_READ_ALL_RESULT, Receive_AllMailRead_Result);

        SetActive(true);
    }
    public override void SetActive(bool active)
    {
        if (active)
        {
            MyTransform.SetParent(cPopupMgr.transform);
            MyTransform.localScale = new Vector2(1f, 1f);
			MyTransform.position = new Vector2(0f, -9f);

            cPopupMgr.SetSiblingIndex(MyTransform);
            OpenSoundPlay();
            ShowShadowBG(true);

            // Ascending by remaining time, so the mail closest to expiry is listed first.
            CharacterStorage.PostList.Sort((x, y) =>
            {
            	return x.remainTime.CompareTo(y.remainTime);
            });
            SetMaxMailCount();

			// Redraws the rows from the top of the freshly sorted list.
			ScrollView.ResetIndex(0);

            // Clears the new-mail flag and refreshes the lobby's mail icon so it drops the
            // indicator.
            FenneVo.PostInfo.newMailReceive = false;
            PopupMgr.Instance.ui_Lobby.ReplaceNewMailIcon();

            StartCoroutine(EffectLoad());
        }
        else
        {
            MyTransform.position = basePosition;
            ShowShadowBG(false);

            ResultItemRating.sprite = null;
            ResultItemQuality.sprite = null;

            // The popup is destroyed rather than hidden, and OnDestroy unregisters the network
            // handlers.
            cloneEffectRay = null;
            cloneEffectFirework = null;

			Destroy(gameObject);
        }
    }
    IEnumerator EffectLoad()
    {
        cPopupMgr.OpenBlind();

        BundleMgrInfo bundleInfo = AssetManager.CreateBundle("PrefabSkill/UI/UI_effect_shop_ray");
        // Use and UnUse bracket each bundle only for the duration of its asynchronous asset load.
        bundleInfo.Use();

        AssetBundleRequest reuqest = bundleInfo.assetBundle.LoadAssetAsync("UI_effect_shop_ray", typeof(GameObject));
        yield return reuqest;
        cloneEffectRay = reuqest.asset as GameObject;

        bundleInfo.UnUse();

        bundleInfo = AssetManager.CreateBundle("PrefabSkill/UI/UI_effect_upgrade_firework");
        bundleInfo.Use();

        reuqest = bundleInfo.assetBundle.LoadAssetAsync("UI_effect_upgrade_firework", typeof(GameObject));
        yield return reuqest;
        cloneEffectFirework = reuqest.asset as GameObject;

        bundleInfo.UnUse();

        cPopupMgr.CloseBlind();
    }
    public override void OnBackPressed()
    {
        // A true result means a back press only dismissed an effect; false, including while the
        // ray is under 0.6 s old, closes the popup.
        if (EffectCheck()) return;
        cPopupMgr.ShowPopup(E_UI_Index.POST, false);
    }

	/// <summary>
	/// Limits the scroll view to at most 20 rows: 35 mails give 20, 7 give 7, 0 give 0.
	/// </summary>
	private void SetMaxMailCount()
	{
		if (CharacterStorage.PostList.Count >= 20)
		{
			ScrollView.SetMaxItemCount(20);
		}
		else
		{
			ScrollView.SetMaxItemCount(CharacterStorage.PostList.Count);
		}
	}
    /// <summary>
    /// 0 closes and 1 claims all; other values are ignored.
    /// </summary>
    public void OnButtonUp(int nBtn)
    {
        switch (nBtn)
        {
            case 0:
                OnBackPressed();
                break;
            case 1:
                AllAcceptFunc();
                break;
        }
    }

    public void OnListButtonUp(int nBtn)
    {
        // Maps the tapped slot to the same index Replace used for it: StandIndex 3 and slot 2 give
        // entry 4.
        int nButtonIndex = nBtn + ScrollView.StandIndex - 1;
        nDeleteIndex = nButtonIndex;

        // Expired mail is dropped locally with a warning, and no request reaches the server.
        if (CharacterStorage.PostList[nButtonIndex].remainTime.TotalSeconds <= 0)
        {
            Pop_CommonWarning popup = (Pop_CommonWarning)PopupMgr.Instance.ShowPopup(E_UI_Index.COMMONWARNING, true);
            popup.Replace(E_Warning_Type.POST_TIME_DELETE);

            CharacterStorage.PostList.RemoveAt(nButtonIndex);
            SetMaxMailCount();
            return;
        }
        else
        {
            NetworkScript.Instance.SendMailRead(CharacterStorage.PostList[nButtonIndex].loPostGuid);
        }
    }
    private void Receive_MailRead_Result(com.zalronix.p2.OneMessage message)
    {
        // Only success is handled; any other result code leaves the list and the UI unchanged.
        if (message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
        {
            CharacterStorage.Current.AddContents(message.mailReadResult.mailContent);

            CharacterStorage.PostList.RemoveAt(nDeleteIndex);
            SetMaxMailCount();

            // The full-screen background button catches taps during the reward display so they go
            // to EffectCheck.
            AllBackGroundBtn.gameObject.SetActive(true);

			ScrollView.ResetIndex(0);

			// Started by name so EffectCheck can stop it with StopCoroutine("PostAnimation").
			StartCoroutine("PostAnimation", message);
        }
    }
    private IEnumerator PostAnimation(com.zalronix.p2.OneMessage message)
    {
        bool drawAnimation = false;

        // Several rewards are handed to the obtain-item popup instead of the single-item display.
        if (message.mailReadResult.mailContent.Count > 1)
        {
            AllBackGroundBtn.gameObject.SetActive(false);
            Pop_ObtainItem popup = (Pop_ObtainItem)cPopupMgr.ShowPopup(E_UI_Index.OBTAINITEM, true);
            popup.Init(string.Empty, cPopupMgr, message.mailReadResult.mailContent);
        }
        else
        {
            if (message.mailReadResult.mailContent.Count == 0)
            {
                AllBackGroundBtn.gameObject.SetActive(false);
                yield break;
            }

            com.zalronix.p2.OneMessage.CommenContent ResultItem = message.mailReadResult.mailContent[0];

            // Monster cards play the draw animation; costumes, runes, currencies, points, tickets
            // and kind 0 skip it; every other kind plays it.
            if (ItemData.IsMonsterCard(ResultItem.id) == true)  drawAnimation = true;
            else if (ItemData.IsCostume(ResultItem.id) == true || ItemData.IsRune(ResultItem.id) == true) drawAnimation = false;
            else
            {
                switch (ItemData.GetKind(ResultItem.id))
                {
                    case E_Item_Kind.POINT_FRENDSHIP:
                    case E_Item_Kind.GOLD:
                    case E_Item_Kind.SOUL:
                    case E_Item_Kind.GEM:
                    case E_Item_Kind.MONSTERPIECE:
                    case E_Item_Kind.TICKET_REVIVAL:
                    case E_Item_Kind.TICKET_CLEAR:
                    case E_Item_Kind.POINT_PLAY:
                    case 0:
                        drawAnimation = false;
                        break;
                    default:
                        drawAnimation = true;
                        break;
                }
            }

            if (drawAnimation)
            {
                effectDraw = ((GameObject)Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_draw"))).transform;
                effectDraw.SetParent(postItem.parent);
                // Placed as first sibling so it renders behind the other children of postItem's
                // parent.
                effectDraw.SetAsFirstSibling();
                effectDraw.localPosition = new Vector2(0, -200);
                effectDraw.localScale = new Vector3(100f, 100f, 100f);

                // Unity reports a destroyed object as null, so the loop ends when EffectCheck
                // destroys the effect.
                while (effectDraw != null)
                    yield return null;
            }

            PostResultItem(ResultItem);
        }
    }

    private void PostResultItem(com.zalronix.p2.OneMessage.CommenContent ResultItem)
    {
        // Starts the 0.6 s window during which EffectCheck will not dismiss the ray.
        ItemViewTime = Time.time;

        // Effects are only created when none exist, so a repeated claim reuses instances that are
        // still alive.
        if (effectRay == null)
        {
            effectRay = ((GameObject)Instantiate(cloneEffectRay)).transform;
            effectRay.SetParent(postItem);
            // Sibling index 1 draws the ray above postItem's first child; the firework goes last
            // so it draws on top.
            effectRay.SetSiblingIndex(1);
            effectRay.localPosition = Vector2.zero;
            effectRay.localScale = new Vector3(1f, 1f, 1f);
        }
        if (effectFirework == null)
        {
            effectFirework = ((GameObject)Instantiate(cloneEffectFirework)).transform;
            effectFirework.SetParent(postItem);
            effectFirework.SetAsLastSibling();
            effectFirework.localPosition = Vector2.zero;
            effectFirework.localScale = new Vector3(1f, 1f, 1f);
        }

        postItem.gameObject.SetActive(true);
        ItemIcon.SetContent(ResultItem, cPopupMgr, true);

        // Monster cards show only their card name, with no rating or quality badge.
        if (ItemData.IsMonsterCard(ResultItem.id) == true)
        {
            ResultItemName.text = CardData.GetName(ResultItem.id);
            ResultItemRating.enabled = false;
            ResultItemQuality.enabled = false;
        }
        else
        {
            E_Item_Kind nKind = ItemData.GetKind(ResultItem.id);
            // Relies on enum order: kinds from HELMET through SHOES show a class rating and a
            // quality sprite.
            if (nKind >= E_Item_Kind.HELMET && nKind <= E_Item_Kind.SHOES)
            {
                ResultItemRating.enabled = true;
                ResultItemRating.sprite = itemRating[ResultItem.@class];
                ResultItemQuality.enabled = true;
                ResultItemQuality.sprite = cPopupMgr.GetQuality((E_Quality)ResultItem.quality);
            }
            else
            {
                ResultItemRating.enabled = false;
                ResultItemQuality.enabled = false;
            }

            ResultItemName.text = ItemData.GetName(ResultItem.id);
        }
    }

    public void AllBackGroundButtonUp()
    {
        // The return value is ignored; each tap advances the effect dismissal by one stage.
        EffectCheck();
    }

    /// <summary>
    /// Dismisses effects in stages. A live draw effect is removed first and returns true, which
    /// also lets PostAnimation show the result. After that, the firework is always removed, and the
    /// ray is removed only once 0.6 s have passed, which also stops PostAnimation and hides the
    /// panel. Example: a tap 0.3 s after the item appears removes the firework and returns false; a
    /// tap at 0.8 s removes the ray and returns true.
    /// </summary>
    public bool EffectCheck()
    {
        if (effectDraw != null)
        {
            Destroy(effectDraw.gameObject);
            effectDraw = null;
            return true;
        }

        if (effectFirework != null)
        {
            Destroy(effectFirework.gameObject);
            effectFirework = null;
        }

        if (effectRay != null)
        {
            if (Time.time - ItemViewTime > 0.6f) 
            {
                Destroy(effectRay.gameObject);
                effectRay = null;

                StopCoroutine("PostAnimation");

                AllBackGroundBtn.gameObject.SetActive(false);
                postItem.gameObject.SetActive(false);
                return true;
            }
            else return false;
        }

        return false;
    }

    private void Receive_AllMailRead_Result(com.zalronix.p2.OneMessage message)
    {
        if (message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
        {
        	// Point slots 0 to 7 map in fixed order to gold, soul, gem, play, rade, friendship,
        	// revival and destruction.
        	CharacterStorage.AddGold(message.mailReadAllResult.point[0], false);
        	CharacterStorage.AddSoul(message.mailReadAllResult.point[1], false);
        	CharacterStorage.AddGem(message.mailReadAllResult.point[2]);
            CharacterStorage.Current.AddPlayPoint(message.mailReadAllResult.point[3]);
        	CharacterStorage.Current.AddRadePoint(message.mailReadAllResult.point[4]);
        	CharacterStorage.Current.AddFriendShip(message.mailReadAllResult.point[5]);
        	CharacterStorage.AddRevival(message.mailReadAllResult.point[6]);
        	CharacterStorage.AddDestruction(message.mailReadAllResult.point[7]);
        	// The local list is replaced by the mails the server reports as still remaining.
        	CharacterStorage.PostList.Clear();
        	for (int i = 0; i < message.mailReadAllResult.mail.Count; i++)
        	{
        		CharacterStorage.PostList.Add(new FenneVo.PostInfo(message.mailReadAllResult.mail[i].uid,
                    message.mailReadAllResult.mail[i].mailID,
                    message.mailReadAllResult.mail[i].reward,
                    message.mailReadAllResult.mail[i].leftTime));
        	}

            Pop_CommonWarning popup = (Pop_CommonWarning)PopupMgr.Instance.ShowPopup(E_UI_Index.COMMONWARNING, true);
            popup.Replace(E_Warning_Type.POST_ALL_READ);

            SetMaxMailCount();
			ScrollView.ResetIndex(0);
        }
    }
    private void AllAcceptFunc()
    {
        int count = CharacterStorage.PostList.Count;
        // The request is only sent when at least one mail is listed.
        if (count > 0)
        {
            NetworkScript.Instance.SendAllMailRead();
        }
    }
    /// <summary>
    /// Fills each of the 7 row slots from PostList, or hides the slot when its index falls outside
    /// the list.
    /// </summary>
    public void Replace(int StandIndex)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            int nIndex = StandIndex + i - 1; 
			// Every slot starts hidden and is shown only once a live entry is found for it.
			buttons[i].SetActive(false);
			if (nIndex < 0 || nIndex >= CharacterStorage.PostList.Count)
            {
                buttons[i].SetActive(false);
				continue;
            }

            PostInfo Info = CharacterStorage.PostList[nIndex];
            TimeSpan Time = Info.remainTime;

            // Expired entries are removed, and i-- retries the same slot, which now maps to the
            // next entry. Example: StandIndex 1 with entry 0 expired removes it, and slot 0 then
            // shows the former entry 1.
            if (CharacterStorage.PostList[nIndex].remainTime.TotalSeconds <= 0)
            {
                buttons[i].SetActive(false);
                CharacterStorage.PostList.RemoveAt(nIndex);
                i--;
            }
            else
            {
                buttons[i].SetActive(true);
                string contents = CharacterStorage.PostList[nIndex].Content;

                // The title is centred vertically when there is no body text and raised by 36 when
                // there is.
                if (string.IsNullOrEmpty(contents))
                {
                    TitleText[i].rectTransform.localPosition = new Vector2(52, 0f);
                }
                else
                {
                    TitleText[i].rectTransform.localPosition = new Vector2(52, 36f);
                }
                TitleText[i].text   = CharacterStorage.PostList[nIndex].Title;
                ContentText[i].text = contents;
                // Remaining time is shown in days, hours and minutes; seconds are dropped.
                TimeText[i].text    = string.Format("{0}일{1}시간{2}분", Time.Days, Time.Hours, Time.Minutes);
                postIcon[i].sprite  = cPopupMgr.GetItemImg(CharacterStorage.PostList[nIndex].IconID);
            }
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // Handlers are unregistered by passing null, and only when a NetworkScript instance
        // exists.
        if (NetworkScript.IsInstance)
        {
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.MAIL_READ_RESULT, null);
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.MAIL_READ_ALL_RESULT, null);
        }

        // Dispose is empty in this class.
        Dispose();

        ScrollView = null;
        ItemIcon = null;
        postItem = null;
        // Font and sprite references are cleared before the component references themselves are
        // dropped.
        ResultItemName.font = null;
        ResultItemName = null;
        ResultItemRating.sprite = null;
        ResultItemRating = null;
        ResultItemQuality.sprite = null;
        ResultItemQuality = null;
        effectRay = null;
        effectDraw = null;
        AllBackGroundBtn = null;
        cloneEffectRay = null;
        cloneEffectFirework = null;
    }
    public override void Dispose()
    {

    }
}
