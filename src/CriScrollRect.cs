using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Drag-scrolled view that clamps content between min and max and mirrors its position onto
/// optional scrollbars, coasting after a quick flick.
/// </summary>
public class CriScrollRect : MonoBehaviour
{
    public bool horizontal;
    public bool vertical;
    public RectTransform content;
    public Scrollbar horizontalScroll;
    public Scrollbar verticalScroll;

    private Vector2 BeginDragPos;
    private Vector2 PrevDragPos;
    //슬라이드 진행 거리
    private Vector2 Gap;
    //박스 제한 최대 위치
    private Vector2 max;
    //박스 제한 최저 위치
    private Vector2 min;
    //드래그 시작 시간
    private float startTime;

    public void Awake()
    {
        //  슬라이드 이벤트 코드
        EventTrigger et = gameObject.AddComponent<EventTrigger>();

        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.callback.AddListener(BeginDrag);
        entry.eventID = EventTriggerType.BeginDrag;
        et.triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.callback.AddListener(Drag);
        entry.eventID = EventTriggerType.Drag;
        et.triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.callback.AddListener(EndDrag);
        entry.eventID = EventTriggerType.EndDrag;
        et.triggers.Add(entry);

        // 스크롤바
        if (horizontalScroll != null)
            horizontalScroll.onValueChanged.AddListener(ScrollChangeX);
        if (verticalScroll != null)
            verticalScroll.onValueChanged.AddListener(ScrollChangeY);

        CalculateContentSize();
    }

    //창크기와 배치되있는 콘텐츠양으로 박스 제한 최대 위치와 박스 제한 최저 위치 구하며 스크롤바 크기 조절
    public void CalculateContentSize()
    {
        // Limit is how far content overhangs the view; with content 1000 wide, view 400 and pivot
        // 0.5, Limit is 600, max is 300 and min is -300.
        Vector2 Limit = content.sizeDelta - ((RectTransform)transform).sizeDelta;
        Vector2 center = new Vector2(Limit.x * content.pivot.x, Limit.y * content.pivot.y);
        // If content is smaller than the view, Limit goes negative, so min and max are ordered
        // explicitly to keep Mathf.Clamp's range valid.
        min = Vector2.Min(center - Limit, center);
        max = Vector2.Max(center - Limit, center);

        //스크롤바 사이즈
        if (horizontalScroll != null)
            horizontalScroll.size = ((RectTransform)transform).sizeDelta.x / content.sizeDelta.x;
        // A content size of zero on an axis divides by zero here.
        if (verticalScroll != null)
            verticalScroll.size = ((RectTransform)transform).sizeDelta.y / content.sizeDelta.y;
    }

    //가로 스크롤바가 변했을때 뷰 위치 조절
    private void ScrollChangeX(float value)
    {
        Vector2 Size = max - min;
        // Horizontal value 0 maps to max.x and 1 to min.x, so the bar runs left to right while
        // content moves the other way.
        float PosX = min.x + (Size.x - Size.x * value);
        content.anchoredPosition = new Vector2(PosX, content.anchoredPosition.y);
    }

    //세로 스크롤바가 변했을때 뷰 위치 조절
    private void ScrollChangeY(float value)
    {
        Vector2 Size = max - min;
        // Vertical value maps straight: 0 is min.y and 1 is max.y.
        float PosY = min.y + Size.y * value;
        content.anchoredPosition = new Vector2(content.anchoredPosition.x, PosY);
    }

    //드래그 시작
    private void BeginDrag(BaseEventData Data)
    {
        // 드래그 시작 포지션이나 끝난 포지션 등을 가르키는 Vector2 PointerEventData.position
        BeginDragPos = ((PointerEventData)Data).position;
        PrevDragPos = BeginDragPos;
        startTime = Time.time;
        // StopCoroutine by name only stops coroutines started by name, which CalculateVelocity is,
        // so a new drag halts coasting.
        StopCoroutine("CalculateVelocity");
    }

    //드래그 핸들러
    private void Drag(BaseEventData Data)
    {
        Vector2 Drag = ((PointerEventData)Data).position;
        // Gap holds the per-event delta, not the total from the drag start, so each Drag moves
        // content by the pointer's movement since the last event.
        Gap = Drag - PrevDragPos;
        ChangeViewPos();

        PrevDragPos = Drag;
    }

    //드래그 끝
    private void EndDrag(BaseEventData Data)
    {
        float Interval = Time.time - startTime;
        Vector2 EndPos = ((PointerEventData)Data).position;
        // Only drags shorter than 0.8 seconds coast.
        if (Interval < 0.8f)
        {
            // Coast speed is the total drag distance scaled down by elapsed time: a 200 pixel drag
            // in 0.2 seconds gives a Gap of 200 * 0.8 / 10 = 16 per frame.
            Gap = (EndPos - BeginDragPos) * ((1 - Interval) / 10);
            if (Gap.magnitude > 5)
                StartCoroutine("CalculateVelocity");
        }
    }

    //뷰 위치 변경
    private void ChangeViewPos()
    {
        if (!horizontal)
            Gap.x = 0;
        if (!vertical)
            Gap.y = 0;

        Vector2 NextPos = content.anchoredPosition + Gap;
        NextPos.x = Mathf.Clamp(NextPos.x, min.x, max.x);
        NextPos.y = Mathf.Clamp(NextPos.y, min.y, max.y);
        content.anchoredPosition = NextPos;

        //스크롤바 변경
        Vector2 Size = max - min;
        // When max equals min on an axis, Size is zero and the scrollbar value becomes NaN or
        // infinite.
        Vector2 Ratio = NextPos - min;
        if (verticalScroll)
            verticalScroll.value = Ratio.y / Size.y;
        if (horizontalScroll)
            horizontalScroll.value = 1 - Ratio.x / Size.x;
    }

    //감속 연산
    private IEnumerator CalculateVelocity()
    {
        while (true)
        {
            // Gap shrinks by a fraction of 2 * deltaTime each frame, so coasting slows
            // exponentially and stops once it falls below 5.
            Gap = Vector2.Lerp(Gap, Vector2.zero, Time.deltaTime * 2);
            ChangeViewPos();
            if (Gap.magnitude < 5f) break;
            yield return new WaitForEndOfFrame();
        }
    }
}
