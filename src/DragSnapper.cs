using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Paged scroll that snaps to the nearest page after a drag, moving at most one page per drag.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class DragSnapper : UIBehaviour, IBeginDragHandler, IEndDragHandler
{
    public enum SnapDirection
    {
        Horizontal,
        Vertical
    }

    private ScrollRect scrollRect;
    public SnapDirection direction = SnapDirection.Horizontal;
    public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
    //타일 갯수
    public int itemCount;
    //슬라이드 최소 임계값
    [Range(0.01f, 1.0f), Tooltip("슬라이드가 동작하는 최소 Normal사이즈")]
    public float dragNormal;
    //슬라이드 속도
    public float speed;
    //슬라이드 시작시 스크롤 Normal위치
    private float startNormal;
    //현재 타일 인덱스
    [SerializeField]
    private int index;
    //슬라이드 시작 시간
    private float startTime;

    protected override void Awake()
    {
        scrollRect = GetComponent<ScrollRect>();
        // Clamped movement and no inertia leave positioning to SnapRect once the drag ends.
        scrollRect.movementType = ScrollRect.MovementType.Clamped;
        scrollRect.inertia = false;
    }
    protected override void Start()
    {
        if (direction == SnapDirection.Horizontal)
            scrollRect.horizontalNormalizedPosition = 0f;
        else
            scrollRect.verticalNormalizedPosition = 0f;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        //어디로 드래그할지 모르니 현재 코루틴을 멈춤
        StopCoroutine("SnapRect");
        //슬라이드 시작시 스크롤 생 위치 
        startNormal = (direction == SnapDirection.Horizontal) ? 
            scrollRect.horizontalNormalizedPosition : scrollRect.verticalNormalizedPosition;
        startTime = Time.time;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        // 드래그한 포지션으로 코루틴 이동
        if (itemCount == 0)
            return;
        // With itemCount 0 there are no pages; with itemCount 1 the target is position 0.
        StartCoroutine("SnapRect");
    }

    private IEnumerator SnapRect()
    {
        //현재 스크롤 위치
        float EndNormal = (direction == SnapDirection.Horizontal) ?
            scrollRect.horizontalNormalizedPosition : scrollRect.verticalNormalizedPosition;
        //처음 위치와 끝 위치 차
        float gap = EndNormal - startNormal;
        // 드래그 했을 경우 현재박스에서 index값 이동
        if (Mathf.Abs(gap) > dragNormal)
        {
            // Normalized distance beyond dragNormal moves one page in the drag direction, however
            // far the drag went.
            index += gap > 0 ? 1 : -1;
        }
        // 빠르게 드래그했을 경우도 적용
        else if (Time.time - startTime < 0.5f && gap != 0)
        {
            index += gap > 0 ? 1 : -1;
        }
        //타일 갯수 밖으로 나가지 않도록 보정
        index = Mathf.Clamp(index, 0, itemCount - 1);

        //정지해야할 좌표
        float targetNormal = itemCount > 1 ? (1f / (itemCount - 1f)) * index : 0f;
        //정지까지 걸리는 시간
        float duration = Mathf.Abs((EndNormal - targetNormal) / speed);
        float timer = 0f;

        //정지까지 루프
        while (timer < 1f)
        {
            timer = Mathf.Min(1f, timer + Time.deltaTime / duration);
            //계산할 딜레이를 받아와서 곡선을 부드럽게 넘김
            float value = Mathf.Lerp(EndNormal, targetNormal, curve.Evaluate(timer));

            if (direction == SnapDirection.Horizontal)
                scrollRect.horizontalNormalizedPosition = value;
            else
                scrollRect.verticalNormalizedPosition = value;

            yield return new WaitForEndOfFrame();
        }
    }
    // index 원하는 위치 이동함수 1페이지 부터 n페이지 이동, ItemCount - 1(실제 배열인덱스값)
    public void SetVeiwPos(float pos)
    {
        int pageVal;
        if (direction == SnapDirection.Horizontal)
        {
            // The offset is floored to a whole page by the view's width or height; the index is
            // not clamped here.
            pageVal = (int)(pos / ((RectTransform)scrollRect.transform).rect.width);
        }
        else
        {
            pageVal = (int)(pos / ((RectTransform)scrollRect.transform).rect.height);
        }
        // 해당 위치 이동 코루틴 동작
        StartCoroutine(SetIndex(pageVal));
    }

    public IEnumerator SetIndex(int index)
    {
        this.index = index;
        float targetNormal = itemCount > 1 ? (1f / (itemCount - 1f)) * index : 0f;
        // Waiting one frame lets layout settle before the position is set.
        yield return new WaitForEndOfFrame();
        if (direction == SnapDirection.Horizontal)
            scrollRect.horizontalNormalizedPosition = targetNormal;
        else
            scrollRect.verticalNormalizedPosition = targetNormal;
    }
}
