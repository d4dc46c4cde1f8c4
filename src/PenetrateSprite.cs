using UnityEngine;

/// <summary>
/// 스프라이트를 Top/DownCheck 가 할때 반투명 시키기
/// </summary>
public class PenetrateSprite : MonoBehaviour
{
    private SpriteRenderer render;
    private int enterCount;
	// Use this for initialization
	void Awake () 
    {
        render = GetComponent<SpriteRenderer>();
	}

    void OnTriggerEnter2D(Collider2D Col)
    {
        // Counts overlapping colliders so the sprite stays see-through until the last one leaves.
        enterCount++;
        if (enterCount > 0)
            render.color = new Color(1, 1, 1, 0.5f);
    }

    void OnTriggerExit2D(Collider2D Col)
    {
        enterCount--;
        if (enterCount <= 0)
            render.color = Color.white;
    }
}
