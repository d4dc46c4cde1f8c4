/*
 * An Image-based radio button that switches between on, off and touch sprites. Awake attaches its
 * own pointer-down and pointer-up entries to the required EventTrigger. On release it hands its
 * index to the Radio_Group set by SetGroup, and that group decides which button is shown on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using FenneVo;

[RequireComponent(typeof(Image))]
[RequireComponent(typeof(EventTrigger))]
public class Radio_Button : CWindowSound
{
    /// <summary>
    /// 9999999 means no click sound: SoundPlay is skipped when the value is left at that number.
    /// </summary>
    public int ClickSound = 9999999;
    private Image RadioImg;

    // SetImg Button
    public Sprite Image_On;
    public Sprite Image_Off;
    public Sprite Image_Touch;
    /// <summary>
    /// When autoSize is set, the image is resized to the sprite's native size after every sprite
    /// swap.
    /// </summary>
    public bool autoSize;
    // call
    private Radio_Group group;
    private int myIndex;

    #region MonoBehaviour
    void Awake()
    {
        RadioImg = GetComponent<Image>();

        // The entries are added in code, so the EventTrigger needs no listeners set up in the
        // inspector.
        EventTrigger Trigger = GetComponent<EventTrigger>();
        EventTrigger.Entry _entry = new EventTrigger.Entry();
        _entry.callback.AddListener(OnButtonUp);
        _entry.eventID = EventTriggerType.PointerUp;
        Trigger.triggers.Add(_entry);

        _entry = new EventTrigger.Entry();
        _entry.callback.AddListener(OnButtonDown);
        _entry.eventID = EventTriggerType.PointerDown;
        Trigger.triggers.Add(_entry);
    }
    #endregion

    public void SetGroup(Radio_Group group, int myIndex)
    {
        this.group = group;
        this.myIndex = myIndex;
    }

    public void SetButton(bool On)
    {
        // The group may select before this button's Awake has run.
        if (RadioImg == null)
            RadioImg = GetComponent<Image>();
        if (On) {
            RadioImg.sprite = Image_On;
        }
        else {
            RadioImg.sprite = Image_Off;
        }
        if (autoSize) {
            RadioImg.SetNativeSize();
        }
    }

    #region EventHandle
    private void OnButtonUp(BaseEventData Data)
    {
        // SetGroup must have run before the first release, otherwise group is null here. The group
        // then resets every button, which replaces the touch sprite.
        group.RadioButtonUp(myIndex);
        if (ClickSound != 9999999) {
            SoundPlay(ClickSound);
        }
    }

    private void OnButtonDown(BaseEventData Data)
    {
        // The pressed sprite is shown at once. It stays until the group calls SetButton on
        // release.
        RadioImg.sprite = Image_Touch;
        if (autoSize) {
            RadioImg.SetNativeSize();
        }
    }
    #endregion

    public void OnDestroy()
    {
        RadioImg.sprite = null;
        RadioImg = null;

        group = null;

        Image_On = null;
        Image_Off = null;
        Image_Touch = null;
    }
}
