// Stand-in for Unity's UI controls (UnityEngine.UI Selectable, Button, Toggle, ToggleGroup, Scrollbar, InputField):
// state and events; UnityHost.Input presses them and drags the scrollbar.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        Graphic m_TargetGraphic;

        public bool interactable { get; set; } = true;
        public SpriteState spriteState { get; set; }

        // Unset, it is the graphic on the same object, as the inspector wires it when the control is made.
        public Graphic targetGraphic
        {
            get
            {
                if (m_TargetGraphic == null)
                    m_TargetGraphic = GetComponent<Graphic>();
                return m_TargetGraphic;
            }
            set { m_TargetGraphic = value; }
        }

        public Image image
        {
            get { return targetGraphic as Image; }
            set { m_TargetGraphic = value; }
        }
    }

    public class Button : Selectable
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();

        // The others in the group go off when one goes on.
        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in toggles.ToArray())
            {
                if (other != toggle)
                    other.isOn = false;
            }
        }
    }

    public class Toggle : Selectable
    {
        [System.Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        bool m_IsOn;
        ToggleGroup m_Group;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null)
                    m_Group.toggles.Remove(this);
                m_Group = value;
                if (m_Group != null)
                {
                    m_Group.toggles.Add(this);
                    if (m_IsOn)
                        m_Group.NotifyToggleOn(this);
                }
            }
        }

        // As in Unity, the last toggle on in a group stays on.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                if (m_Group != null && isActiveAndEnabled && (m_IsOn || !m_Group.toggles.Exists(t => t.m_IsOn)))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
                if (m_IsOn == value)
                    onValueChanged.Invoke(m_IsOn);
            }
        }
    }

    public class Scrollbar : Selectable, IDragHandler
    {
        [System.Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        float m_Value = 1f;   // the bars the scenes and prefabs have stand at the top, where their lists start
        float m_Size = 0.2f;
        ScrollEvent m_OnValueChanged = new ScrollEvent();

        public float value
        {
            get { return m_Value; }
            set
            {
                value = Mathf.Clamp01(value);
                if (m_Value == value)
                    return;
                m_Value = value;
                m_OnValueChanged.Invoke(value);
            }
        }

        public float size
        {
            get { return m_Size; }
            set { m_Size = Mathf.Clamp01(value); }
        }

        public ScrollEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        // As Unity's, while interactable: the handle's centre follows the pointer along the bar's length (a drag
        // from off the handle), the value running over the length less the handle's (size). The bar runs bottom to
        // top (value 1 at the top, as the lists read it) unless it is wider than tall, then left to right.
        void IDragHandler.OnDrag(PointerEventData eventData)
        {
            Rect bar = ((RectTransform)transform).rect;
            Vector2 at = eventData.position - (Vector2)transform.position;
            bool vertical = bar.height >= bar.width;
            float length = vertical ? bar.height : bar.width;
            float remaining = length * (1 - size);
            if (interactable && remaining > 0)
                value = ((vertical ? at.y - bar.y : at.x - bar.x) - length * size / 2) / remaining;
        }
    }

    public class InputField : Selectable
    {
        [System.Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [System.Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        string m_Text = string.Empty;
        OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        SubmitEvent m_OnEndEdit = new SubmitEvent();

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? string.Empty;
                if (m_Text == value)
                    return;
                m_Text = value;
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }
    }
}
