/*
 * An image button driven by EventTrigger pointer events that swaps among normal, pressed and
 * inactive sprites. It also keeps press flags that game code polls. Awake registers the listeners,
 * so OnButtonDown and OnButtonUp set the flags, and IsClickDown and IsClickUP each report a flag
 * once and then clear it. SetCoolTime blocks both handlers and shows the inactive sprite until
 * cooldown is turned off. IsRaycastLocationValid limits hits to a circle around the button's
 * screen position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

[RequireComponent(typeof(Image), typeof(EventTrigger))]
public class InGameBtn : MonoBehaviour, ICanvasRaycastFilter {

	/// <summary>
	/// These sprites may be set in the inspector or replaced later through SetBtnImg.
	/// </summary>
	public Sprite BtnNomal = null;
	public Sprite BtnInActive = null;
	public Sprite BtnClick = null;
	/// <summary>
	/// bDown and bUp are one-shot flags that are cleared when read; bDrag stays true while the
	/// pointer holds the button.
	/// </summary>
	private bool bUp = false, bDrag = false, bDown = false;
	private bool bInActive = false;
	private Image BtnImg;
	private EventTrigger _trigger;
	private GameObject myObject;
	/// <summary>
	/// The squared pixel radius for the hit test; zero means Awake fills it in from the width.
	/// </summary>
	public float sqrHalfSize = 0;
	Vector2 global;

	void Awake () {
		BtnImg = GetComponent<Image> ();

		_trigger = GetComponent<EventTrigger> ();
		SetActive (true);
		BtnImg.sprite = BtnNomal;
		myObject = gameObject;

		// With a width of 100 this gives 10000, so any point within 100 pixels of the button
		// centre counts as a hit.
		if (sqrHalfSize == 0) {
			sqrHalfSize = GetComponent<RectTransform>().sizeDelta.x * GetComponent<RectTransform>().sizeDelta.x;
		}

		// The screen position is taken once, from the first camera, so the hit test uses where the
		// button was during Awake.
		global = Camera.allCameras [0].WorldToScreenPoint (transform.position);
	}

	public bool IsRaycastLocationValid(Vector2 screenPosition, Camera raycastEventCamera) {
		// Comparing squared distances avoids a square root.
		return (global - screenPosition).sqrMagnitude < sqrHalfSize;
	}

	IEnumerator Check() {	//이상하게 오작동하는 버튼을 위해
		while (true) {
			yield return new WaitForEndOfFrame ();
			bDown = false;
		}
	}
	/// <summary>
	/// PointerUp and PointerExit share this handler, so sliding off the button counts as a release.
	/// </summary>
	public void OnButtonUp(BaseEventData Data){
		if (bInActive) {
          return;
		}
		BtnImg.sprite = BtnNomal;
		bUp = true;
		bDrag = false;
		bDown = false;
	}
	
	/// <summary>
	/// PointerDown and PointerEnter share this handler, so moving the pointer onto the button
	/// counts as a press.
	/// </summary>
	public void OnButtonDown(BaseEventData Data){
		if (bInActive) {
			return;
		}
		BtnImg.sprite = BtnClick;
		bUp = false;
		bDrag = true;
		bDown = true;
	}
	/// <summary>
	/// Entering cooldown clears all press flags, so a press made before it is not reported
	/// afterwards.
	/// </summary>
	public void SetCoolTime(bool bInActive) {
		if (bInActive) {
            this.bInActive = bInActive;
			BtnImg.sprite = BtnInActive;
			bUp = false;
			bDrag = false;
			bDown = false;
		} else {
            this.bInActive = bInActive;
			BtnImg.sprite = BtnNomal;
		}
	}
	public bool IsCoolTime() {
       return bInActive;
	}
	/// <summary>
	/// Each call with true appends four more entries; false removes every trigger entry, including
	/// any set in the inspector.
	/// </summary>
	public void SetActive(bool active)
	{
		if(active)
		{
			EventTrigger.Entry pointerUp = new EventTrigger.Entry();
			pointerUp.callback.AddListener((data) => {OnButtonUp(data);});
			pointerUp.eventID = EventTriggerType.PointerUp;
			_trigger.triggers.Add( pointerUp );

            pointerUp = new EventTrigger.Entry();
            pointerUp.callback.AddListener((data) => { OnButtonUp(data); });
            pointerUp.eventID = EventTriggerType.PointerExit;
            _trigger.triggers.Add(pointerUp);


            EventTrigger.Entry pointerDown = new EventTrigger.Entry();
			pointerDown.callback.AddListener((data) => {OnButtonDown(data);});
			pointerDown.eventID = EventTriggerType.PointerDown;
			_trigger.triggers.Add( pointerDown );

            pointerDown = new EventTrigger.Entry();
            pointerDown.callback.AddListener((data) => { OnButtonDown(data); });
            pointerDown.eventID = EventTriggerType.PointerEnter;
            _trigger.triggers.Add(pointerDown);
        }
		else
		{
			_trigger.triggers.Clear();
		}
	}
	
	public void SetActiveObj(bool active){
		myObject.SetActive(active);
	}
	public void ObjectSetActive(bool bActive)
	{
		gameObject.SetActive (bActive);
    }
	public bool IsActiveObj()
	{
		return myObject.activeSelf;
	}
	/// <summary>
	/// Returns true once per release, then clears the flag.
	/// </summary>
	public bool IsClickUP()
	{
		if (bUp) {
			bUp = false;
			return true;
		}
		return false;
	}
	
	public bool IsClick()
	{
		return bDrag;
	}
	public bool IsHighLight(){
		return BtnImg.sprite == BtnClick;
	}
	/// <summary>
	/// Returns true once per press; SetButtonDown can also raise the flag from code.
	/// </summary>
	public bool IsClickDown()
	{
		if (bDown) {
			bDown = false;
			return true;
		}
		return false;
	}
	public void SetButtonDown()
	{
		bDown = true;
	}
	/// <summary>
	/// Shows the new normal sprite at once, even during cooldown.
	/// </summary>
	public void SetBtnImg(Sprite _BtnNomal, Sprite _BtnClick, Sprite _BtnInActive)
	{
		BtnImg.sprite = _BtnNomal;
		BtnNomal = _BtnNomal;
		BtnClick = _BtnClick;
		BtnInActive = _BtnInActive;
	}

	public void OnDestroy()
	{
		BtnNomal = null;
		BtnInActive = null;
		BtnClick = null;
        BtnImg.sprite = null;
		BtnImg = null;
	}
}
