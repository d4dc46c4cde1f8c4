/*
 * Shows an item slot made of a rating frame, an icon and a level text, taken from its first three
 * children. The slot can be dragged: it moves with the pointer, comes to the front, and on release
 * snaps back to the local position it had in Awake. The listener added through AddDragListener
 * gets the pointer position and slot index at drag start and end, and decides what the drop means.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Text;
using FenneVo;

public class SUB_ItemIcon : MonoBehaviour
{
    private Image Img_Rating;
    private Image Img_Icon;
    private Text Txt_Level;

    private Button button;
    private RectTransform rectTransfrom;

    private Vector2 initPos;
    private int index;

    private Action<Vector2, int, EventTriggerType> onDrag;

    #region EventHandle
    private void Awake()
    {
        rectTransfrom = GetComponent<RectTransform>();

        // The child order is fixed: 0 is the rating Image, 1 the icon Image and 2 the level Text.
        Img_Rating = transform.GetChild(0).GetComponent<Image>();
        Img_Icon = transform.GetChild(1).GetComponent<Image>();
        Txt_Level = transform.GetChild(2).GetComponent<Text>();
        button = GetComponent<Button>();
        // The home position is captured only once. If the icon is moved later, a drag still
        // returns it to where it was at Awake.
        initPos = rectTransfrom.localPosition;
        DrageEnable(true);
    }
    #endregion
    
    /// <summary>
    /// This behaves the same as the by-value overload below; ref changes only how the sprites are
    /// passed.
    /// </summary>
    public void SetItemIcon(ref Sprite _Rating, ref Sprite _Icon, int Level = -1)
    {
        // This returns without change if Awake has not yet cached the children.
        if (Img_Rating == null) {
            return;
        }
        Img_Rating.sprite = _Rating;
        Img_Icon.sprite = _Icon;
        SetLevel(Level);
    }

    public void SetItemIcon(Sprite _Rating, Sprite _Icon, int Level = -1)
    {
        if (Img_Rating == null) {
            return;
        }
        Img_Rating.sprite = _Rating;
        Img_Icon.sprite = _Icon;
        SetLevel(Level);
    }
    public void SetLevel(int Level)
    {
        StringBuilder builder = new StringBuilder(string.Empty);
        // Level 5 shows "MAX", 0 to 4 show "+n", and any negative value, the default -1, shows
        // nothing. A level above 5, such as 7, shows "+7".
        if (Level == 5)
        {
            builder.Append("MAX");
        }
        else if (Level >= 0)
        {
            builder.AppendFormat("+{0}", Level);
        }
        Txt_Level.text = builder.ToString();
    }

    public void ButtonEnable(bool Enable)
    {
        button.interactable = Enable;
    }

    public void AddDragListener(Action<Vector2, int, EventTriggerType> onDrag, int index)
    {
        // The delegate is combined with +=, so repeated calls stack listeners, while index keeps
        // only the last value passed.
        this.onDrag += onDrag;
        this.index = index;
    }

    public void DrageEnable(bool enable)
    {
        EventTrigger trigger = GetComponent<EventTrigger>();
        if (trigger)
        {
            // Clearing first means enabling twice does not add duplicate entries, and disabling
            // removes every entry on this EventTrigger.
            trigger.triggers.Clear();
            if (enable)
            {
                EventTrigger.Entry _entry = new EventTrigger.Entry();
                _entry.callback.AddListener(OnBeginDrag);
                _entry.eventID = EventTriggerType.BeginDrag;
                trigger.triggers.Add(_entry);

                _entry = new EventTrigger.Entry();
                _entry.callback.AddListener(OnDrag);
                _entry.eventID = EventTriggerType.Drag;
                trigger.triggers.Add(_entry);

                _entry = new EventTrigger.Entry();
                _entry.callback.AddListener(OnEndDrag);
                _entry.eventID = EventTriggerType.EndDrag;
                trigger.triggers.Add(_entry);
            }
        }
    }

    private void OnBeginDrag(BaseEventData Data)
    {
        // The Button component is off for the whole drag and is turned back on in OnEndDrag.
        button.enabled = false;
        // Moving to last sibling draws the dragged icon above the other slots under the same
        // parent.
        rectTransfrom.SetAsLastSibling();
        onDrag.Call(((PointerEventData)Data).position, index, EventTriggerType.BeginDrag);
    }

    private void OnDrag(BaseEventData Data)
    {
        // The icon follows the pointer by adding each frame's pointer delta to its anchored
        // position.
        rectTransfrom.anchoredPosition += ((PointerEventData)Data).delta;
    }

    private void OnEndDrag(BaseEventData Data)
    {
        button.enabled = true;

        // The icon always returns home. Any move to a new slot is left to the listener, which gets
        // the drop position.
        rectTransfrom.localPosition = initPos;
        onDrag.Call(((PointerEventData)Data).position, index, EventTriggerType.EndDrag);
    }

    public void OnDestroy()
    {
        if (Img_Rating != null) {
            Img_Rating.sprite = null;
            Img_Rating = null;
        }
        if (Img_Icon != null) {
            Img_Icon.sprite = null;
            Img_Icon = null;
        }
        if (Txt_Level) {
            Txt_Level.font = null;
            Txt_Level = null;
        }

        rectTransfrom = null;
        onDrag = null;

        if (button != null) {
            button.image = null;
            button = null;
        }
    }
}
