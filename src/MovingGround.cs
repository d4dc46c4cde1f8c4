using UnityEngine;
/**
 * 이동하는 땅,발판용
 * */
public class MovingGround : MonoBehaviour
{
    /**
     * 이전 지점
     * */
    public Vector2 TempPos;
    /**
     * 현 지점
     * */
    private Transform MyTransform;
    /**
     * 변화량
     * */
    private Vector2 Gap = Vector2.zero;
    public void Awake()
    {

        MyTransform = transform;
        TempPos = MyTransform.position;
    }
    /**
     * 인식된 오브젝트를 이동시킨다.
     * */
    public void OnTriggerStay2D(Collider2D other)
    {
        other.transform.Translate(Gap);
    }
    /**
     * 한프레임 전 이동하는 양을 측정
     * */
    public void FixedUpdate()
    {
        // Gap is how far the platform moved since the last physics step.
        Gap = (Vector2)MyTransform.position - TempPos;
        // Past a squared distance of 0.02 the sideways push is dropped, and a downward move is
        // never passed on, so riders are only lifted.
        if (Gap.sqrMagnitude > 0.02f)
            Gap.x = 0f;
        if (Gap.y < 0)
            Gap.y = 0f;
        TempPos = MyTransform.position;
    }
}
