/*
 * Every frame, in the editor too, moves the pivot to the sprite's own origin and resizes to native
 * size.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class AutoPivotImage : Image {
    public void LateUpdate() {
        if (sprite != null) {
            rectTransform.pivot = new Vector2(
                (-sprite.bounds.center.x / sprite.bounds.extents.x / 2.0f) + 0.5f,
                (-sprite.bounds.center.y / sprite.bounds.extents.y / 2.0f) + 0.5f
            );
        }

        SetNativeSize();
    }
}
