/*
 * Turns UI pointer events into a movement direction that other code reads from Dir. Horizontal
 * touches on the pad set Dir.x to -1, 0 or 1 and slide the knob sprite. A quick downward swipe
 * sets Dir.y to -1 for one frame. Releasing, leaving or ending a drag recenters the knob and
 * zeroes Dir.x.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour {
	
	public Image	touchRect;
	public Image	CockRenderer;
	public Sprite	CockNormal;
	public Sprite	CockHighLight;
	[HideInInspector]
	public Vector2	Dir;
	public int		CockRange = 70;
	
	private Vector2		MyPos;
	private Vector2     SlideDownPos;
	private Transform	CockTransform;
	private GameObject	MyGameObject;
	
	void Awake () {
		MyPos = ((RectTransform)transform).anchoredPosition;
		CockTransform = CockRenderer.transform;
		MyGameObject = gameObject;
		Init();
	}
	
	public void SetEnable (bool enable)
	{
		touchRect.enabled = enable;
	}
	
	public void SetActive (bool Active) {
		MyGameObject.SetActive(Active);
	}
	public void TouchDown (BaseEventData Data) {
		Vector2 TouchPos = ((PointerEventData)Data).position;
		TochnDown(TouchPos);
	}
	public void TouchDrag (BaseEventData Data) {
		Vector2 TouchPos = ((PointerEventData)Data).position;
		TochnDown(TouchPos);
	}
	public void TouchEndDrag (BaseEventData Data) {
		Init();
	}
	/// <summary>
	/// Measures the pointer's x against the position stored in Awake and clamps it to CockRange so
	/// the knob stays on the pad, then keeps only the sign. With CockRange 70, a pointer 100 units
	/// to the right puts the knob at (70,0) and sets Dir.x to 1. An offset of exactly zero
	/// recenters.
	/// </summary>
	private void TochnDown (Vector2 TouchPos) {
		Dir.x = ( TouchPos.x - MyPos.x );
		Dir.x = Mathf.Clamp( Dir.x, -CockRange, CockRange );
		if(Dir.x > 0){
			CockRenderer.sprite = CockHighLight;
			CockTransform.localPosition = new Vector2(Dir.x,0);
			Dir.x = 1;
		}else if(Dir.x < 0){
			CockRenderer.sprite = CockHighLight;
			CockTransform.localPosition = new Vector2(Dir.x,0);
			Dir.x = -1;
		}else{
			Init();
		}
	}
	public void TouchUp (BaseEventData Data) {
		Init();
	}
	public void TouchExit (BaseEventData Data) {
		Init();
	}
	private void Init () {
		Dir.x = 0;
		CockRenderer.sprite = CockNormal;
		CockTransform.localPosition = Vector2.zero;
	}

	public void SlideBeginDrag (BaseEventData Data) {
		Vector2 TouchPos = ((PointerEventData)Data).position;
		SlideDownPos = TouchPos;
	}
	
	public void SlideDrag (BaseEventData Data) {
		Vector2 TouchPos = ((PointerEventData)Data).position;
		// Needs a begin-drag position and less than 80 units of sideways drift. Moving the stored
		// position to the current one after a hit means each further 30 units down fires again.
		if(SlideDownPos != Vector2.zero && Mathf.Abs(SlideDownPos.x - TouchPos.x) < 80)
		{
			if(SlideDownPos.y - TouchPos.y > 30)
			{
				Dir.y = -1;
				SlideDownPos = TouchPos;
				StartCoroutine(InitDir_y());
			}
		}
	}

	/// <summary>
	/// Dir.y stays -1 only until the end of the frame, so readers see each swipe once.
	/// </summary>
	private IEnumerator InitDir_y()
	{
		yield return new WaitForEndOfFrame();
		Dir.y = 0;
	}

	public void OnDestroy()
	{
		CockRenderer.sprite = null;
		CockRenderer = null;
		CockNormal = null;
		CockHighLight = null;
		CockTransform = null;
	}
}
