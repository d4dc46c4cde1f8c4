/*
 * Shows a modal in-game prompt whose text and cost depend on nType, and reports the player's
 * choice to the callback given to CommonPopupOpen. Opening activates the object, stores the type
 * and callback, and then lets Replace lay out the contents. OK, Cancel and a finished rewarded
 * video each pass their E_MB value to the callback and hide the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

public class PopupIngameCommon : CWindowSound {
	/*------------------------------------------------------------------
	Member Variable Implementation
	------------------------------------------------------------------*/
	public Text szText;
	public Text szMoneyText;
    public Button BtnOk;
	public Button BtnCancel;
    public GameObject MoneyBG;
    public RectTransform rtBtnOk;
	[HideInInspector]
	public FenneVo.E_IngameCommon_Type nType;
	public Action<FenneVo.E_MB> IngameCommonFunc;
	/*------------------------------------------------------------------
	Custom Function Implementation
	------------------------------------------------------------------*/
	#region Custom Function Implementation
	public void CommonPopupOpen(FenneVo.E_IngameCommon_Type _nType,Action<FenneVo.E_MB> Func) {
		gameObject.SetActive(true);
		nType = _nType;
		IngameCommonFunc = Func;
		Replace();
	}
	
	/// <summary>
	/// Hides the popup without invoking the callback, unlike the Ok and Cancel path.
	/// </summary>
	public void CommonPopupClose() {
		gameObject.SetActive(false);
		IngameCommonFunc = null;
	}
	
	public bool IsOpen() {
		return gameObject.activeSelf;
	}
	
	/// <summary>
	/// nBtn arrives as an int and is cast to E_MB. Values other than Ok, Cancel and Ads do nothing.
	/// </summary>
	public void OnButtonUp(int nBtn) {
		switch((FenneVo.E_MB)nBtn) {
		case FenneVo.E_MB.Ok:
		case FenneVo.E_MB.Cancel:
			// The callback is cleared only when Call returns true. Otherwise it stays set even
			// though the popup hides.
			if(IngameCommonFunc.Call((FenneVo.E_MB)nBtn)) {
				IngameCommonFunc = null;
			}
			gameObject.SetActive(false);
			break;
		case FenneVo.E_MB.Ads :
			// A video that is not ready, is skipped or fails only opens an info popup. This prompt
			// stays open and the callback is not invoked.
			if (Advertisement.IsReady("rewardedVideo"))
			{
				var options = new ShowOptions { resultCallback = (ShowResult result)=>
		               	{
		                   	switch (result)
		                    {
		                    	case ShowResult.Finished:
                                    if(IngameCommonFunc.Call(FenneVo.E_MB.Ads)) {
                                        IngameCommonFunc = null;
                                    }
		                            gameObject.SetActive(false);
		                            break;
		                        case ShowResult.Skipped:
		                        case ShowResult.Failed:
		                            GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Info,"광고가 정상적으로 처리되지 않았습니다.", null);
		                            break;
		                    }
		                }
				};
				Advertisement.Show("rewardedVideo", options);
			}
			else
			{
				GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Info,"광고가 정상적으로 처리되지 않았습니다.", null);
			}
		    break;
		}
	}
	
	/// <summary>
	/// NONE : 아무것도 아님
	/// REVIVAL : 부활
	/// </summary>
	private void Replace() {
		// Only REVIVAL is handled. Any other type leaves the text, images and buttons as the last
		// REVIVAL open set them.
		switch(nType) {
		case FenneVo.E_IngameCommon_Type.REVIVAL :
			MoneyBG.SetActive(true);
			var cacheImage = MoneyBG.transform.GetChild(0).GetComponent<Image>();
            var coinImage = MoneyBG.transform.GetChild(1).GetComponent<Image>();
			BtnOk.targetGraphic.enabled = true;
			BtnOk.interactable = true;
			BtnCancel.targetGraphic.enabled = true;

            // A revival ticket takes priority over gems. With one or more tickets the cost reads 1
            // and the second child image shows. Otherwise the cost is 30 gems and the first child
            // image shows.
            if(CharacterStorage.CharacRevival > 0){
                string str = string.Format("보유한 부활권 : {0}",CharacterStorage.CharacRevival);
                szText.text = "부활권을 이용해 즉시 부활 하시겠습니까?\r\n<color=yellow>(부활은 1회만 가능합니다.)</color>\r\n" + str;
                szMoneyText.text = 1.ToString();
                cacheImage.enabled = false;
                coinImage.enabled = true;
            }else{
    			string str = string.Format("보유한 보석 : {0}",CharacterStorage.CharacCache);
    			szText.text = "보석을 이용해 즉시 부활 하시겠습니까?\r\n<color=yellow>(부활은 1회만 가능합니다.)</color>\r\n" +str;
    			// With 25 gems the prompt still shows a cost of 30, but the check below makes OK
    			// unusable. With 30 or more gems, OK stays usable.
    			szMoneyText.text = 30.ToString();
                cacheImage.enabled = true;
                coinImage.enabled = false;
    			// Too few gems disables OK; each open resets it to interactable first.
    			if(CharacterStorage.CharacCache < 30)
    			{
    				BtnOk.interactable = false;
    			}
            }
			break;
		}
	}

	public void OnDestroy()
	{
		szText.font = null;
		szText = null;
		szMoneyText.font = null;
		szMoneyText = null;
		BtnOk = null;
		BtnCancel = null;
		rtBtnOk = null;
	    MoneyBG = null;
		IngameCommonFunc = null;
	}
	#endregion
}
