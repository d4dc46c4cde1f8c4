/*
 * Shows one obtained item on a card, with ray, draw and firework effects. SetReady must come
 * first: it loads the three effect prefabs from asset bundles once, behind the popup blind, and
 * then calls back. SetItem either plays the draw effect, which stays until a tap through
 * OnButtonUp and EffectCheck removes it and then reveals the card with a firework, or goes
 * straight to the firework. A later tap, more than 0.6 seconds after the firework starts, clears
 * the effects and closes the popup, which runs OnCloseCall once.
 */
using System;
using System.Collections;
using com.zalronix.p2;
using FenneVo;
using UnityEngine;
using UnityEngine.UI;

public class Pop_OpenCard : UI_Root
{
	public GameObject cardOne;

	public Text txt_Name;

	public SoaItemIcon itemIcon;

	public Image img_Rating;

	public Image img_Quality;

	public Sprite[] itemRatings;

	public Action OnCloseCall;

	private GameObject effectRay;

	private GameObject effectDraw;

	private GameObject effectFirework;

	private Transform rayEffect;

	private Transform drawEffect;

	private Transform fireworkEffect;

	/// <summary>
	/// Time.time at the moment Firework ran; EffectCheck closes the popup only once 0.6 seconds
	/// have passed since then.
	/// </summary>
	private float buyItemViewTime;

	private bool bActive;

	protected override void Awake()
	{
		base.Awake();
	}

	public override void SetActive(bool bActive)
	{
		// Ignores calls that repeat the current state, so OnCloseCall cannot run twice for one
		// close.
		if (this.bActive != bActive)
		{
			this.bActive = bActive;
			SetActiveObj(bActive);
			if (bActive)
			{
				((RectTransform)(Component)MyTransform).anchoredPosition = Vector2.zero;
				MyTransform.localScale = Vector2.one;
				PopupMgr.Instance.SetSiblingIndex(MyTransform);
			}
			else
			{
				MyTransform.position = basePosition;
				this.OnCloseCall.Call();
				OnCloseCall = null;
			}
		}
	}

	public void SetReady(MonoBehaviour subject, Action EffectLoadCall = null)
	{
		// Loads only when all three prefabs are null; after Clear, the next SetReady loads them
		// again.
		if (effectRay == null && effectDraw == null && effectFirework == null)
		{
			// The coroutine runs on the caller's MonoBehaviour, so the loading is tied to the
			// caller rather than to this popup.
			subject.StartCoroutine(EffectLoad(EffectLoadCall));
		}
		else
		{
			EffectLoadCall.Call();
		}
	}

	public void Clear()
	{
		effectRay = null;
		effectDraw = null;
		effectFirework = null;
	}

	private IEnumerator EffectLoad(Action EffectLoadCall)
	{
		cPopupMgr.OpenBlind();
		BundleMgrInfo bundleInfo = AssetManager.CreateBundle("PrefabSkill/UI/UI_effect_shop_ray");
		// Each bundle is marked in use only for its own asynchronous load and is released once the
		// prefab has been taken.
		bundleInfo.Use();
		AssetBundleRequest request = bundleInfo.assetBundle.LoadAssetAsync("UI_effect_shop_ray", typeof(GameObject));
		yield return request;
		effectRay = request.asset as GameObject;
		bundleInfo.UnUse();
		bundleInfo = AssetManager.CreateBundle("PrefabSkill/UI/UI_effect_draw");
		bundleInfo.Use();
		request = bundleInfo.assetBundle.LoadAssetAsync("UI_effect_draw", typeof(GameObject));
		yield return request;
		effectDraw = request.asset as GameObject;
		bundleInfo.UnUse();
		bundleInfo = AssetManager.CreateBundle("PrefabSkill/UI/UI_effect_upgrade_firework");
		bundleInfo.Use();
		request = bundleInfo.assetBundle.LoadAssetAsync("UI_effect_upgrade_firework", typeof(GameObject));
		yield return request;
		effectFirework = request.asset as GameObject;
		bundleInfo.UnUse();
		cPopupMgr.CloseBlind();
		EffectLoadCall.Call();
	}

	public void SetItem(OneMessage.CommenContent content, bool drawEffect)
	{
		// Here drawEffect is the bool parameter, not the Transform field of the same name; when it
		// is true, the card stays hidden until DrawAnimation finishes.
		cardOne.SetActive(!drawEffect);
		if (drawEffect)
		{
			StartCoroutine("DrawAnimation");
		}
		else
		{
			Firework();
		}
		itemIcon.SetContent(content, cPopupMgr, true);
		if (ItemData.GetData(content.id, out var data))
		{
			txt_Name.text = data.szName;
		}
		else
		{
			txt_Name.text = CardData.GetName(content.id);
		}
		// Rating and quality images show only for item kinds from WEAPON to DEVICE; every other
		// kind gets a clear colour and no sprite.
		if (data.eKind >= E_Item_Kind.WEAPON && data.eKind <= E_Item_Kind.DEVICE)
		{
			((Graphic)img_Rating).color = Color.white;
			((Graphic)img_Quality).color = Color.white;
			img_Rating.sprite = itemRatings[content.@class];
			img_Quality.sprite = cPopupMgr.GetQuality((E_Quality)content.quality);
		}
		else
		{
			((Graphic)img_Rating).color = Color.clear;
			((Graphic)img_Quality).color = Color.clear;
			img_Rating.sprite = null;
			img_Quality.sprite = null;
		}
	}

	private void Firework()
	{
		buyItemViewTime = UnityEngine.Time.time;
		rayEffect = UnityEngine.Object.Instantiate(effectRay).transform;
		rayEffect.SetParent(MyTransform);
		// Puts the ray effect behind the popup's other children.
		rayEffect.SetAsFirstSibling();
		rayEffect.localPosition = Vector2.zero;
		rayEffect.localScale = new Vector3(1f, 1f, 1f);
		fireworkEffect = UnityEngine.Object.Instantiate(effectFirework).transform;
		fireworkEffect.SetParent(MyTransform);
		fireworkEffect.localPosition = Vector2.zero;
		fireworkEffect.localScale = new Vector3(1f, 1f, 1f);
	}

	public bool EffectCheck()
	{
		// On the first tap, removing the draw effect ends the wait loop in DrawAnimation, which
		// then shows the card and starts the firework.
		if (drawEffect != null)
		{
			UnityEngine.Object.Destroy(drawEffect.gameObject);
			drawEffect = null;
			return true;
		}
		if (rayEffect != null && UnityEngine.Time.time - buyItemViewTime > 0.6f)
		{
			UnityEngine.Object.Destroy(rayEffect.gameObject);
			rayEffect = null;
			if (fireworkEffect != null)
			{
				UnityEngine.Object.Destroy(fireworkEffect.gameObject);
				fireworkEffect = null;
			}
			OnBackPressed();
			return true;
		}
		return false;
	}

	private IEnumerator DrawAnimation()
	{
		drawEffect = UnityEngine.Object.Instantiate(effectDraw).transform;
		drawEffect.SetParent(MyTransform);
		drawEffect.SetSiblingIndex(0);
		Vector2 vcSwap = new Vector2(0f, -200f);
		drawEffect.localPosition = vcSwap;
		drawEffect.localScale = new Vector3(100f, 100f, 100f);
		while (drawEffect != null)
		{
			yield return null;
		}
		cardOne.SetActive(value: true);
		Firework();
	}

	public void OnButtonUp()
	{
		EffectCheck();
	}

	public override void OnBackPressed()
	{
		cPopupMgr.ShowPopup(E_UI_Index.OPENCARD, bShow: false);
	}
}
