/*
 * Moves a RectTransform view in item-sized steps and reports the first visible item's index
 * through Replace, so a fixed set of slots can be refilled instead of scrolled. Awake wires one of
 * three inputs: a Scrollbar's value, free dragging with an inertia coroutine, or one-step
 * horizontal paging with a snapping coroutine. All three share ViewPos, _standIndex, cutSize and
 * nInvert. When the view offset passes one item, it is pulled back by one item and _standIndex
 * moves instead. SetMaxItemCount must be called to set the item total that every clipping check
 * reads.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(EventTrigger))]
/* 
 * SoaScrollView.cs
 * 
 * 주어진 아이템을 하나씩 넘기며 정렬시켜준다, 리스트 출력에 용이함.
 * 
 * [인스펙터 옵션]
 * - ScrollBar : 스크롤 요소 UI.Scrollbar
 * - VeiwSize : ScrollView 에 비춰지고 있는 사이즈
 * - ItemSize : 나열될 아이템의 크기를 입력(아이템의 가로 or 세로 크기)
 * - Horizontal : ScrollView 의 가로 세로를 판별 Check = 가로 , UnCheck = 세로
 * - bInvert : 나열될 아이템의 순서를 뒤집음 
 * 
 * [사용 방법]
 * public SoaScrollView.Replace (System.Action<int>) : 스크롤 이동시 Take Call 로 들어오는 인덱스로 아이템 리스트 갱신
 * public void SetMaxItemCount (int nMaxCount) : 전체 아이템의 수를 지정
 *
 */
public class SoaScrollView : MonoBehaviour
{
    [Tooltip("스크롤 바")]
    public Scrollbar ScrollBar = null;
    [Tooltip("보여지는 뷰 사이즈")]
    public float ViewSize;
    [Tooltip("아이템 가로 or 세로 사이즈")]
    public float ItemSize;
    [Tooltip("□ : 가로, ▣ : 세로")]
    public bool Horizontal;
    [Tooltip("기본값 : 세로 => ↓정렬, 가로 => →정렬")]
    public bool bInvert = false;

    /// <summary>
    /// Read only in Awake, and only when ScrollBar is null: true wires the one-step paging
    /// handlers, which move the view on x alone, instead of free dragging.
    /// </summary>
    public bool oneStep = false;

    /// <summary>
    /// Receives the first visible index after scrolling moves it, on every SortSlot run, and on
    /// every SetMaxItemCount and ResetIndex call; the receiver refills its slots from that index.
    /// </summary>
    public Action<int> Replace;

    private int _standIndex = 0;        // 현재 뷰의 가장 첫번째 아이템 인덱스 
    private Vector2 BeginDragPos;       // 드래깅 시작 위치
    private Vector2 PrevDragPos;        // 드래깅 갱신 위치
    private Vector2 ViewPos;              // 뷰 의 위치
    private Vector2 Gap;                    // 드래깅 속도
    private float GapTime;                  // = 드래깅 이동시간 
    private float cutSize;                 // 마지막 위치 가상의 클리핑 사이즈

    private int _viewItemCount;          // 뷰에서 비춰지는 아이템 개수 
    private int _maxItemCount = 0;     // 전체 아이템 개수

    private RectTransform View;     // 실제 드래깅 대상 뷰
    /// <summary>
    /// Sign applied to offsets so one set of checks serves both axes: +1 for vertical and -1 for
    /// horizontal, each flipped by bInvert. MaxClipping compares against it and CalculateMove steps
    /// the index by it.
    /// </summary>
    private int nInvert = 1;            //인버트 플레그

    public int StandIndex
    {
        get { return _standIndex; }
        set { _standIndex = value; }
    }
    public int MaxCount
    {
        get { return _maxItemCount; }
    }
    public int ViewItemCount
    {
        get { return _viewItemCount; }
    }

    void Awake()
    {
        View = GetComponent<RectTransform>();
        ViewPos = View.anchoredPosition;
        SetViewSize(ViewSize);
        if (ScrollBar == null)
        {
            EventTrigger trigger = GetComponent<EventTrigger>();
            EventTrigger.Entry eventType = new EventTrigger.Entry();
            if (oneStep)
            {
                eventType.callback.AddListener(BeginDrag_OneStep);
                eventType.eventID = EventTriggerType.BeginDrag;
                trigger.triggers.Add(eventType);

                eventType = new EventTrigger.Entry();
                eventType.callback.AddListener(Drag_OneStep);
                eventType.eventID = EventTriggerType.Drag;
                trigger.triggers.Add(eventType);

                eventType = new EventTrigger.Entry();
                eventType.callback.AddListener(EndDrag_OneStep);
                eventType.eventID = EventTriggerType.EndDrag;
                trigger.triggers.Add(eventType);
            }
            else
            {
                eventType.callback.AddListener(BeginDrag);
                eventType.eventID = EventTriggerType.BeginDrag;
                trigger.triggers.Add(eventType);

                eventType = new EventTrigger.Entry();
                eventType.callback.AddListener(Drag);
                eventType.eventID = EventTriggerType.Drag;
                trigger.triggers.Add(eventType);

                eventType = new EventTrigger.Entry();
                eventType.callback.AddListener(EndDrag);
                eventType.eventID = EventTriggerType.EndDrag;
                trigger.triggers.Add(eventType);
            }
        }
        else
        {
            ScrollBar.onValueChanged.AddListener(OnScrollChange);
            ScrollBar.interactable = false;
        }

        if (Horizontal)
        {
            if (bInvert)
            {
                nInvert = 1;
            }
            else
            {
                nInvert = -1;
            }
        }
        else
        {
            if (bInvert)
            {
                nInvert = -1;
            }
            else
            {
                nInvert = 1;
            }
        }
    }
    public void SetViewSize (float viewSize)
    {
        ViewSize = viewSize;
        // Example: ViewSize 500 and ItemSize 120 leave a remainder of 20, so cutSize becomes 100
        // and _viewItemCount becomes ceil(4.17) = 5. The fifth item is only partly visible, and
        // MaxClipping lets the view shift up to 100 at the end to bring it fully in. An exact
        // multiple gives cutSize 0.
        cutSize = ViewSize % ItemSize;
        cutSize = cutSize == 0 ? 0 : ItemSize - cutSize;
        _viewItemCount = Mathf.CeilToInt(ViewSize / ItemSize);        
    }

    #region 1.제어 스크롤바가 있는 경우 적용
    // 스크롤바 이동 제어
    void OnScrollChange(float Value)
    {
        int nStandIndex = _standIndex;
        // Value 1 maps to offset 0 and Value 0 to the last full page. Example: 20 items, 5 in
        // view, ItemSize 100 and Value 0.5 give 750, so _standIndex is 7 with a leftover offset of
        // 50 signed by nInvert. Only y is set, so this path suits vertical views.
        ViewPos.y = (_maxItemCount - _viewItemCount) * ItemSize * (1 - Value);
        _standIndex = (int)(ViewPos.y / ItemSize);        
        ViewPos.y = (ViewPos.y % ItemSize) * nInvert;
        View.anchoredPosition = ViewPos;

        if (Replace != null && nStandIndex != _standIndex)
        {
            Replace(_standIndex);
        }
    }
    #endregion

    #region 2.스크롤뷰 간의 슬로딩
    // 드래그 시작
    void BeginDrag(BaseEventData Data)
    {
        BeginDragPos = ((PointerEventData)Data).position;
        PrevDragPos = BeginDragPos;
        GapTime = Time.time;
        // A new drag stops inertia left from the last fling so it cannot fight the finger; the
        // string form matches how the coroutine is started.
        StopCoroutine("CalculateVelocity");
    }
    // 드래그 갱신
    void Drag(BaseEventData Data)
	{        
        Vector2 DragPos = ((PointerEventData)Data).position;
        Gap = DragPos - PrevDragPos;
             
		ViewPos += Gap;
        ChangeViewPos(ref ViewPos);

        PrevDragPos = DragPos;
	}
    // 드래그 종료
    void EndDrag(BaseEventData Data)
    {
        GapTime = Time.time - GapTime;
        Vector2 EndDragPos = ((PointerEventData)Data).position;

        if (GapTime < 0.8f)
        {
            // Shorter drags fling harder: 200 pixels in 0.3 s gives 200 × 0.7 / 10 = 14, above 5,
            // so inertia starts. Drags of 0.8 s or more never fling, and 5 is also where
            // CalculateVelocity stops.
            Gap = (EndDragPos - BeginDragPos) * ((1 - GapTime) / 10.0f);
            if (Gap.magnitude > 5)
            {
                StartCoroutine("CalculateVelocity");
            }
        }
    }


    #endregion

    #region 3.원스탭 슬로딩
    #region ■ 가로형 뷰 전용 조건 ■
    // 드래그 시작
    void BeginDrag_OneStep(BaseEventData Data)
    {
        BeginDragPos = ((PointerEventData)Data).position;
        PrevDragPos = BeginDragPos;
        GapTime = Time.time;

        StopCoroutine("SortSlot");
    }

    // 드래그 갱신
    void Drag_OneStep(BaseEventData Data)
    {
        if (_maxItemCount <= _viewItemCount)
        {
            _standIndex = 0;
            View.anchoredPosition = Vector2.zero;
        }
        else
        {
            Vector2 DragPos = ((PointerEventData)Data).position;
            Gap = DragPos - PrevDragPos;

            // Only x moves, and _standIndex is left alone here; the page changes only in SortSlot
            // after the drag ends.
            float nextX = ViewPos.x + Gap.x;
            MaxClipping(ref nextX);
            ViewPos.x = nextX;
            View.anchoredPosition = ViewPos;

            PrevDragPos = DragPos;
        }
    }
    // 드래그 종료
    void EndDrag_OneStep(BaseEventData Data)
    {
        GapTime = Time.time - GapTime;

        Vector2 EndDragPos = ((PointerEventData)Data).position;
        float offsetX = EndDragPos.x - BeginDragPos.x;
        // 터치 시간이 0.5초 미만 일때
        if ( GapTime < 0.5f )
        {
            Slide(offsetX < 0 ? -1 : 1);
        }
        //터치 시간이 0.5초 초과한 경우
        else
        {
            if (ItemSize / 3 < Mathf.Abs(offsetX))
            {
                Slide(offsetX < 0 ? -1 : 1);
            }
            else
            {
                Slide(0);
            }
        }
    }
    /// <summary>
    /// 스크롤뷰에 임의의 움직임을 적용할 경우 사용
    /// (-1 : 뒤로, 0 : 그대로, 1 : 앞으로)
    /// </summary>
    /// <param name="nDir"></param>
    void Slide(int nDir)
    {
        // A positive direction (dragged right) moves to earlier items and is refused at index 0. A
        // negative one is refused once the last item is in view. Slide(0) always passes and snaps
        // back to offset 0.
        if(((nDir > 0) && (_standIndex <= 0))
            || ((nDir < 0) && (_standIndex + _viewItemCount >= _maxItemCount)))
        {
            return;
        }
        ViewPos.x = nDir * ItemSize;
        StartCoroutine("SortSlot", nDir);
    }

    IEnumerator SortSlot(int nDir)
    {
        float speed = 6;
        float gap = 0;

        // The index moves first and Replace refills the slots, then the view is shifted back one
        // item so the content stays where the finger left it, and is eased to zero. Example:
        // ItemSize 300, view at x = 120, nDir 1: _standIndex drops by one, and the view jumps to
        // -180 and slides to 0.
        _standIndex -= nDir;
        if (Replace != null)
        {
            Replace(_standIndex);
        }
        ViewPos = View.anchoredPosition;
        ViewPos.x -= nDir * ItemSize;
        View.anchoredPosition = ViewPos;
        ViewPos = Vector2.zero;
        yield return new WaitForEndOfFrame();
        while (true)
        {
            gap = Mathf.Abs(View.anchoredPosition.x - ViewPos.x);
            // Speed rises as the gap shrinks: 6 at a gap of 512, 10 at 0. Within 10 units the view
            // is set exactly to zero and the loop ends.
            speed = 6 + (512 - gap) / 128;
            View.anchoredPosition = Vector2.Lerp(View.anchoredPosition, ViewPos, Time.deltaTime * speed);
            if (gap < 10)
            {
                View.anchoredPosition = ViewPos;
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }
    #endregion
    #endregion
    void PointDown(BaseEventData Data)
    {
        Vector2 pos = ((PointerEventData)Data).position;
        Debug.Log(pos);
    }

    // 드래그에 따른 뷰의 이동 (하지만 현재 뷰의 _standIndex 는 수정 되지 않음 => 스크롤 이동량이 Item 사이즈 이상일경우 _standIndex 수정)
    void ChangeViewPos(ref Vector2 Pos)
    {
        // Clipping is checked first. Only an unclipped value may wrap and move _standIndex, and
        // Replace runs only if the index changed.
        int nStandIndex = _standIndex;
        if (Horizontal) //가로
        {
            if (!MaxClipping(ref Pos.x))
            {
                CalculateMove(ref Pos.x);
                if (nStandIndex != _standIndex)
                {
                    Replace.Call(_standIndex);
                }
            }
            Pos.y = 0;
        }
        else //세로
        {
            if (!MaxClipping(ref Pos.y))
            {
                CalculateMove(ref Pos.y);
                if (nStandIndex != _standIndex)
                {
                    Replace.Call(_standIndex);
                }
            }
            Pos.x = 0;
        }
        View.anchoredPosition = Pos;
    }

    // 가장 첫번째 / 마지막 인덱스의 경우 뷰 이동을 제한
    bool MaxClipping(ref float Value)
    {
        //첫 인덱스
        if ((_standIndex == 0) && ((Value * nInvert) < 0))
        {
            Value = 0;
            return true; 
        }
        //마지막 인덱스
        if (_standIndex + _viewItemCount >= _maxItemCount)
        {
            // Once the last item is in view: with fewer items than slots, the view is pinned at 0.
            // Otherwise the offset stops at cutSize, so 130 becomes 100 when cutSize is 100 and
            // nInvert is 1. Exactly as many items as slots falls to the cutSize rule.
            if (_maxItemCount < _viewItemCount)
            {
                Value = 0; 
                return true;
            }
            else if (Value * nInvert > cutSize)
            {
                Value = cutSize * nInvert; 
                return true;
            }
        }        
        return false;
    }  

    // _standIndex를 맞춰주기 (현재 뷰의 가장 첫번째 아이템 인덱스)
    void CalculateMove(ref float Value)
    {
        // ItemSize 100, nInvert 1 and Value 130 give Value 30 and _standIndex + 1. At most one
        // step is taken per call, and exactly ±ItemSize does not wrap.
        if (Value > ItemSize)
        {
            Value = Value - ItemSize;
            _standIndex += nInvert;
        }
        else if (Value < -ItemSize)
        {
            Value = Value + ItemSize;
            _standIndex -= nInvert;
        }
    }  

    // 드래그 종료 후 Update 진행
    IEnumerator CalculateVelocity()
    {
        while(true)
        {
            // Gap decays by a factor of deltaTime × 2 each frame and goes through the same
            // clipping and wrapping as a drag, until it falls below 5.
            Gap = Vector2.Lerp(Gap , Vector2.zero, Time.deltaTime * 2);
            ViewPos += Gap;            
            ChangeViewPos(ref ViewPos);
            if (Gap.magnitude < 5)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public void SetMaxItemCount(int nMaxCount)
    {
        _maxItemCount = nMaxCount;

        //최대 카운트에 맞춰서 화면 설정이 변경되면 밀려나지 않게
        int nEnd = _standIndex + _viewItemCount;
        // Keeps the list from running past its new end: index 8 with 5 slots and a new count of 10
        // gives nEnd 13, so the index becomes 5. With fewer items than slots, it resets to 0.
        if (nEnd > _maxItemCount)
        {
            if (_maxItemCount >= _viewItemCount)
            {
                _standIndex -= nEnd - _maxItemCount;
            }
            else
            {
                _standIndex = 0;
                View.anchoredPosition = Vector2.zero;
            }
        }

        if (ScrollBar != null)
        {
            if (_maxItemCount > _viewItemCount)
            {
                ScrollBar.interactable = true;
            }
            else
            {
                ScrollBar.interactable = false;
                ScrollBar.value = 1;
            }
        }
        
        Replace.Call(_standIndex);
    }
    public void ResetIndex(int index = 0)
    {
        _standIndex = index;
        View.anchoredPosition = Vector2.zero;
        ViewPos = Vector2.zero;
        StopCoroutine("CalculateVelocity");
        Replace.Call(_standIndex);
    }
    public void AutoScroll(int pos)
    {
        if (_maxItemCount <= _viewItemCount)
        {
            ResetIndex(0);
        }
        else
        {
            int endPos = _maxItemCount - _viewItemCount;
            // Keeps the last page full: 20 items and 5 slots give endPos 15, so a request for 18
            // lands on 15.
            if (pos > endPos)
            {
                pos = endPos;
            }
            ResetIndex(pos);
        }
    }

    public void OnDestroy()
    {
        ScrollBar = null;
        View = null;
        Replace = null;
    }

    public void AutoSort(int line, float interval)
    {
        // Every child must be a RectTransform. Children go in groups of line across the cross
        // axis, spaced by interval and centered, and each group steps by ItemSize along the scroll
        // axis from the anchored edge. line must be at least 1 because % and / use it.
        RectTransform[] childRects = new RectTransform[this.transform.childCount];
        for (int i = 0; i < childRects.Length; ++i)
        {
            childRects[i] = (RectTransform)this.transform.GetChild(i);
        }

        for (int i = 0; i < childRects.Length; ++i)
        {
            float itemSizeValue = this.ItemSize;
            float offsetX = 0.0f;
            float offsetY = 0.0f;
            if (this.Horizontal)
            {
                if (this.bInvert)
                {
                    childRects[i].anchorMin = new Vector2(1.0f, 0.5f);
                    childRects[i].anchorMax = new Vector2(1.0f, 0.5f);
                }
                else
                {
                    itemSizeValue = -itemSizeValue;
                    childRects[i].anchorMin = new Vector2(0.0f, 0.5f);
                    childRects[i].anchorMax = new Vector2(0.0f, 0.5f);
                }

                offsetY = (interval * (line - 1) * 0.5f) - ((i % line) * interval);
                offsetX = itemSizeValue * 0.5f - itemSizeValue * (i / line);
                childRects[i].anchoredPosition = new Vector3(offsetX, offsetY);
            }
            else
            {
                if (this.bInvert)
                {
                    itemSizeValue = -itemSizeValue;
                    childRects[i].anchorMin = new Vector2(0.5f, 0.0f);
                    childRects[i].anchorMax = new Vector2(0.5f, 0.0f);
                }
                else
                {
                    childRects[i].anchorMin = new Vector2(0.5f, 1.0f);
                    childRects[i].anchorMax = new Vector2(0.5f, 1.0f);
                }
                offsetX = -(interval * (line - 1) * 0.5f) + ((i % line) * interval);
                offsetY = itemSizeValue * 0.5f - itemSizeValue * (i / line);
                childRects[i].anchoredPosition = new Vector3(offsetX, offsetY);
            }
        }

    }
}
/// <summary>
/// Concrete serializable event types give the inspector a non-generic type to store; SoaToggle's
/// onToggle is a SoaBoolEvent.
/// </summary>
[Serializable]
public class SoaEvent : UnityEvent { }

[Serializable]
public class SoaBoolEvent : UnityEvent<bool> { }

[Serializable]
public class SoaIntEvent : UnityEvent<int> { }

[Serializable]
public class SoaAudioEvent : UnityEvent<AudioClip> { }
