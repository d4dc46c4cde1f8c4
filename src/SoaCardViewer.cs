/*
 * Shows a card: animation states chosen by State, the item through a SoaItemIcon, and rating and
 * quality overlays that appear only for equipment. SetIconMgr and Init must be called before
 * SetIcon, since it reads iconMgr and the rating sprite array.
 */
using UnityEngine;
using UnityEngine.UI;
using static com.zalronix.p2.OneMessage;
using FenneVo;

public class SoaCardViewer : MonoBehaviour
{
    public enum State
    {
        /// <summary>
        /// These names must match animator state names, because SetState plays state.ToString().
        /// </summary>
        Hide,
        Appear,
        Open,
        Show,
    }
    public Image rating;
    public Image quality;
    public SoaItemIcon itemIcon;

    private Sprite[] spriteRating;
    private Animator myAnimator;
    private IconMgr iconMgr;

    #region MonoBehaviour
    public void Awake()
    {
        myAnimator = GetComponent<Animator>();

        // The overlays start fully transparent until SetIcon shows equipment.
        rating.color = Color.clear;
        quality.color = Color.clear;
    }
    #endregion

    public void SetIconMgr(IconMgr iconMgr)
    {
        this.iconMgr = iconMgr;
    }

    public void Init(Font font, Sprite[] rating)
    {
        itemIcon.SetFont(font);
        spriteRating = rating;
    }

    public void SetState(State state)
    {
        myAnimator.Play(state.ToString());
    }

    public void SetIcon(CommenContent content)
    {
        // Null content shows the zero icon in both slots and hides and clears both overlays.
        if (content == null) {
            itemIcon.SetItemIcon(
                iconMgr.GetZeroIcon(),
                iconMgr.GetZeroIcon(), -1,
                E_Rating.None,
                null);
            rating.color = Color.clear;
            quality.color = Color.clear;
            rating.sprite = null;
            quality.sprite = null;
            return;
        }

        itemIcon.SetContent(content, iconMgr, true);
        
        E_Item_Kind eKind = ItemData.GetKind(content.id);
        // This range check depends on the equipment kinds lying next to each other in E_Item_Kind,
        // from Equip_Avatar to Equip_Necklace.
        if (eKind >= E_Item_Kind.Equip_Avatar && eKind <= E_Item_Kind.Equip_Necklace) {
            rating.color = Color.white;
            quality.color = Color.white;
            // content.@class indexes the array passed to Init, so it must be within that array.
            rating.sprite = spriteRating[content.@class];
            quality.sprite = iconMgr.GetQuality((E_Quality)content.quality);
        }
        else {
            // Clearing the sprites as well as the colours keeps an earlier equipment's overlays
            // from showing on a non-equipment item.
            rating.color = Color.clear;
            quality.color = Color.clear;
            rating.sprite = null;
            quality.sprite = null;
        }
    }

    public void OnDestroy()
    {
        rating = null;
        quality = null;
        itemIcon = null;
        spriteRating = null;
        myAnimator = null;
        iconMgr = null;
    }
}
