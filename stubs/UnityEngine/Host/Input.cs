// Stand-in for the input a person gives Unity's event system (host side, UnityHost.Input): key releases,
// presses, typing and drags sent to the UI components and pointer handlers as a touch would send them.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityHost
{
    public static class Input
    {
        // Input.GetKeyUp(key) is true during the next frame.
        public static void KeyUp(KeyCode key) => UnityEngine.Input.PressKeyUp(key);

        // A touch on the target and its release: Button.onClick, Toggle, pointer handlers, EventTrigger entries.
        public static bool Click(GameObject target)
        {
            GameObject press = Reachable(target) ? Pressed(target) : null;
            Selectable control = press == null ? null : Handler<Selectable>(press);
            if (press == null || (control != null && !control.interactable))
                return false;
            Vector2 pos = target.transform.position;
            PointerDown(target, pos);
            PointerUp(target, pos);
            return true;
        }

        // InputField: sets the text (onValueChanged) and ends the edit (onEndEdit).
        public static bool Type(GameObject target, string text)
        {
            InputField field = Reachable(target) ? Handler<InputField>(target) : null;
            if (field == null || !field.interactable)
                return false;
            Guard(() =>
            {
                field.text = text;
                field.onEndEdit.Invoke(field.text);
            });
            return true;
        }

        public static void PointerDown(GameObject target, Vector2 pos)
        {
            if (!Reachable(target))
                return;
            PointerEventData data = new PointerEventData { position = pos };
            EnterExit(target, EventTriggerType.PointerEnter, data);
            GameObject press = Pressed(target);
            if (press != null)
                Execute(press, EventTriggerType.PointerDown, data, c => (c as IPointerDownHandler)?.OnPointerDown(data));
        }

        // The release: pointer-up handlers, then the click if the same object takes both, then the touch leaves.
        public static void PointerUp(GameObject target, Vector2 pos)
        {
            if (!Reachable(target))
                return;
            PointerEventData data = new PointerEventData { position = pos };
            GameObject press = Pressed(target);
            if (press != null)
            {
                Execute(press, EventTriggerType.PointerUp, data, c => (c as IPointerUpHandler)?.OnPointerUp(data));
                Selectable control = Handler<Selectable>(press);
                if (press == Find(target, c => c is Button || c is Toggle) && (control == null || control.interactable))
                {
                    if (control is Button button)
                        Guard(button.onClick.Invoke);
                    else if (control is Toggle toggle)
                        Guard(() => toggle.isOn = !toggle.isOn);
                }
            }
            EnterExit(target, EventTriggerType.PointerExit, data);
        }

        // Begin, drag and end go to the first object up from the target that takes drags.
        public static void Drag(GameObject target, Vector2 from, Vector2 to)
        {
            GameObject drag = Reachable(target) ? Find(target, c => c is IDragHandler || c is EventTrigger) : null;
            if (drag == null)
                return;
            PointerEventData data = new PointerEventData { position = from };
            Execute(drag, EventTriggerType.BeginDrag, data, c => (c as IBeginDragHandler)?.OnBeginDrag(data));
            data = new PointerEventData { position = to, delta = to - from };
            Execute(drag, EventTriggerType.Drag, data, c => (c as IDragHandler)?.OnDrag(data));
            Execute(drag, EventTriggerType.EndDrag, data, c => (c as IEndDragHandler)?.OnEndDrag(data));
        }

        // Active, and neither the event system nor the canvas's raycaster switched off.
        static bool Reachable(GameObject target)
        {
            if (target == null || !target.activeInHierarchy || (EventSystem.current != null && !EventSystem.current.isActiveAndEnabled))
                return false;
            GraphicRaycaster raycaster = target.transform.GetComponentInParent<GraphicRaycaster>();
            return raycaster == null || raycaster.enabled;
        }

        static bool Takes(Component c)
        {
            return !c.destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled);
        }

        static T Handler<T>(GameObject go) where T : class
        {
            foreach (Component c in go.components)
            {
                if (c is T t && Takes(c))
                    return t;
            }
            return null;
        }

        // The first object from the target up whose live components have one that matches.
        static GameObject Find(GameObject target, Func<Component, bool> match)
        {
            for (Transform t = target.transform; t != null; t = t.parentTr)
            {
                foreach (Component c in t.go.components)
                {
                    if (Takes(c) && match(c))
                        return t.go;
                }
            }
            return null;
        }

        // The object that takes a press: pointer-down handlers, EventTriggers and controls do.
        static GameObject Pressed(GameObject target)
        {
            return Find(target, c => c is IPointerDownHandler || c is EventTrigger || c is Selectable);
        }

        // A handler's exception is logged and the rest go on, as in Unity.
        static void Guard(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
        }

        // Each live component of the object hears the event, and EventTriggers run their entries for it.
        static void Execute(GameObject go, EventTriggerType id, PointerEventData data, Action<Component> call)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (Takes(c))
                    Guard(() =>
                    {
                        call(c);
                        if (c is EventTrigger trigger)
                            trigger.Execute(id, data);
                    });
            }
        }

        // Enter and exit reach every object from the target up.
        static void EnterExit(GameObject target, EventTriggerType id, PointerEventData data)
        {
            for (Transform t = target.transform; t != null; t = t.parentTr)
                Execute(t.go, id, data, c => { if (id == EventTriggerType.PointerExit) (c as IPointerExitHandler)?.OnPointerExit(data); });
        }
    }
}
