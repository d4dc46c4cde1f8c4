// Stand-in for Unity's ScrollRect: normalised positions that a drag moves by its distance over the view's size.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IDragHandler
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped
        }

        float m_Horizontal;
        float m_Vertical;

        public MovementType movementType { get; set; } = MovementType.Elastic;
        public bool inertia { get; set; } = true;

        public float horizontalNormalizedPosition
        {
            get { return m_Horizontal; }
            set { m_Horizontal = Limit(value); }
        }

        public float verticalNormalizedPosition
        {
            get { return m_Vertical; }
            set { m_Vertical = Limit(value); }
        }

        float Limit(float value)
        {
            return movementType == MovementType.Unrestricted ? value : Mathf.Clamp01(value);
        }

        // Content follows the pointer: dragging left shows more of the right side, dragging up more of the bottom.
        void IDragHandler.OnDrag(PointerEventData eventData)
        {
            Rect view = ((RectTransform)transform).rect;
            horizontalNormalizedPosition -= eventData.delta.x / System.Math.Max(1f, view.width);
            verticalNormalizedPosition -= eventData.delta.y / System.Math.Max(1f, view.height);
        }
    }
}
