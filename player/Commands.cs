// The host's part of Unity for this game (the start): the typed commands a person gives the running game
// (screen, click, down, up, drag, press, type, key, wait, quit), through UnityHost.Input as a touch would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityHost;

namespace Player
{
    public static class Commands
    {
        static readonly Assembly Game = typeof(GlobalController).Assembly;
        static readonly List<string> errors = new List<string>();

        // Engine.Log: errors and exceptions logged by scripts are kept until the next TakeErrors.
        public static void Log(string line)
        {
            if (line.StartsWith("Error:") || line.StartsWith("Exception:"))
                lock (errors)
                    errors.Add(line);
        }

        public static string TakeErrors()
        {
            lock (errors)
            {
                string s = string.Concat(errors.Select(e => "! " + e + "\n"));
                errors.Clear();
                return s;
            }
        }

        // Runs one command line and returns what it prints; "wait" is done by the caller (it paces frames).
        public static string Run(string line)
        {
            string[] p = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0)
                return "";
            string arg = p.Length > 1 ? p[1].Trim() : "";
            switch (p[0])
            {
                case "screen":
                    return Screen();
                case "click":
                    return Found(arg, go => UnityHost.Input.Click(go) ? "" : "nothing to press on " + PathOf(go) + "\n");
                case "type":
                {
                    string[] q = arg.Split(new[] { ' ' }, 2);
                    return Found(q[0], go => UnityHost.Input.Type(go, q.Length > 1 ? q[1] : "") ? "" : "no input field at " + PathOf(go) + "\n");
                }
                case "press":
                    return Press(arg);
                case "down":   // a touch held on PATH (the stick, an in-game button), X Y from its centre
                {
                    string[] q = arg.Split(' ');
                    Vector2 at = q.Length > 2 ? new Vector2(float.Parse(q[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(q[2], System.Globalization.CultureInfo.InvariantCulture)) : Vector2.zero;
                    return Found(q[0], go => Touch(() => UnityHost.Input.PointerDown(go, (Vector2)go.transform.position + at)));
                }
                case "up":   // the touch on PATH lifts
                    return Found(arg, go => Touch(() => UnityHost.Input.PointerUp(go, go.transform.position)));
                case "drag":   // a drag from PATH's position by DX DY (a list, a scrollbar)
                {
                    string[] q = arg.Split(' ');
                    System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
                    if (q.Length < 3 || !float.TryParse(q[1], System.Globalization.NumberStyles.Float, inv, out float dx) || !float.TryParse(q[2], System.Globalization.NumberStyles.Float, inv, out float dy))
                        return "drag PATH DX DY\n";
                    return Found(q[0], go => Touch(() => UnityHost.Input.Drag(go, go.transform.position, (Vector2)go.transform.position + new Vector2(dx, dy))));
                }
                case "key":
                    if (!Enum.TryParse(arg, true, out KeyCode key))
                        return "no key " + arg + "\n";
                    UnityHost.Input.KeyUp(key);
                    return "";
                default:
                    return "commands: screen | click PATH | down PATH [X Y] | up PATH | drag PATH DX DY | press Class.Method [ARG] | type PATH TEXT | key escape | wait S | quit\n";
            }
        }

        // The active objects whose path ends with the given path (a full path from a root, or a unique name).
        public static GameObject Find(string path, out string error)
        {
            string[] want = path.Trim('/').Split('/');
            List<GameObject> hits = new List<GameObject>();
            foreach (GameObject root in Engine.AllRoots())
                foreach (Transform t in root.GetComponentsInChildren<Transform>())
                {
                    string[] have = PathOf(t.gameObject).Split('/');
                    if (have.Length >= want.Length && have.Skip(have.Length - want.Length).SequenceEqual(want))
                        hits.Add(t.gameObject);
                }
            error = hits.Count == 1 ? null
                : hits.Count == 0 ? "no active object " + path + "\n"
                : "which one?\n" + string.Concat(hits.Select(h => "  " + PathOf(h) + "\n"));
            return hits.Count == 1 ? hits[0] : null;
        }

        static string Touch(Action touch)
        {
            touch();
            return "";
        }

        static string Found(string path, Func<GameObject, string> act)
        {
            GameObject go = Find(path, out string error);
            return go == null ? error : act(go);
        }

        public static string PathOf(GameObject go)
        {
            string s = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent)
                s = t.name + "/" + s;
            return s;
        }

        // press Class.Method [ARG]: the public handler on the active instance, as a persistent listener calls it.
        static string Press(string arg)
        {
            string[] q = arg.Split(new[] { ' ' }, 2);
            int dot = q[0].LastIndexOf('.');
            Type type = dot > 0 ? Game.GetTypes().FirstOrDefault(t => t.Name == q[0].Substring(0, dot)) : null;
            if (type == null)
                return "no script " + q[0] + "\n";
            string name = q[0].Substring(dot + 1);
            MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (q.Length > 1 ? 1 : 0));
            if (method == null)
                return "no public " + type.Name + "." + name + (q.Length > 1 ? "(ARG)" : "()") + "\n";
            Behaviour target = Engine.AllRoots().SelectMany(r => r.GetComponentsInChildren<Behaviour>())
                .LastOrDefault(b => type.IsInstanceOfType(b) && b.isActiveAndEnabled);
            if (target == null)
                return "no active " + type.Name + "\n";
            if (EventSystem.current != null && !EventSystem.current.isActiveAndEnabled)
                return "input is blocked (the event system is off)\n";
            object[] args = new object[0];
            if (q.Length > 1)
            {
                Type pt = method.GetParameters()[0].ParameterType;
                try
                {
                    args = new[] { pt.IsEnum ? Enum.Parse(pt, q[1], true) : Convert.ChangeType(q[1], pt, System.Globalization.CultureInfo.InvariantCulture) };
                }
                catch (Exception)
                {
                    return "can't make a " + pt.Name + " of " + q[1] + "\n";
                }
            }
            try
            {
                object result = method.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb)
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                return "! Exception: " + e.InnerException + "\n";
            }
            return "";
        }

        // The active UI: objects that carry or contain a text, button, toggle or input field, with the game's scripts on them.
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("scenes: ").Append(string.Join(", ", Scenes.Loaded)).Append('\n');
            // The lobby keeps its windows active where the camera doesn't look: only the open ones are shown.
            HashSet<GameObject> closed = new HashSet<GameObject>();
            if (PopupMgr.IsInstance)
            {
                PopupMgr mgr = PopupMgr.Instance;
                List<string> open = new List<string>();
                foreach (FenneVo.E_UI_Index i in Enum.GetValues(typeof(FenneVo.E_UI_Index)))
                {
                    bool isOpen = (int)i >= 100 ? mgr.IsOpenWindow(i) : mgr.IsOpenPopup(i) && i != FenneVo.E_UI_Index.None;
                    if (isOpen)
                        open.Add(i.ToString());
                    else if ((int)i >= 100)
                        try
                        {
                            UI_Root ui = mgr.GetUI<UI_Root>(i);
                            if (ui != null)
                                closed.Add(ui.gameObject);
                        }
                        catch (KeyNotFoundException)
                        {
                        }
                }
                sb.Append("open windows and popups: ").Append(string.Join(", ", open)).Append('\n');
            }
            foreach (GameObject root in Engine.AllRoots())
                if (root.activeSelf)
                    Print(root.transform, 0, sb, closed);
            return sb.ToString();
        }

        // A control, a touch target, or a text that shows something, here or below.
        static bool HasUI(Transform t)
        {
            return t.GetComponentsInChildren<Selectable>().Length > 0 || t.GetComponentsInChildren<EventTrigger>().Length > 0 || t.GetComponentsInChildren<Text>().Any(x => !string.IsNullOrEmpty(x.text));
        }

        static void Print(Transform t, int depth, StringBuilder sb, HashSet<GameObject> closed)
        {
            if (!t.gameObject.activeSelf || !HasUI(t) || closed.Contains(t.gameObject))
                return;
            sb.Append(' ', depth * 2).Append(t.name);
            foreach (Behaviour b in On(t))
            {
                if (!b.enabled)
                    continue;
                if (b.GetType().Assembly == Game)
                    sb.Append(" <").Append(b.GetType().Name).Append('>');
                else if (b is Button button)   // a button whose image is off can't be touched
                    sb.Append(button.image != null && !button.image.enabled ? " [button hidden]" : button.interactable ? " [button]" : " [button off]");
                else if (b is Toggle toggle)
                    sb.Append(toggle.isOn ? " [toggle on]" : " [toggle off]");
                else if (b is EventTrigger)   // a touch target whose listeners the code adds (radio buttons, drag views)
                    sb.Append(" [touch]");
                else if (b is InputField field)
                    sb.Append(" [input \"").Append(field.text).Append("\"]");
                else if (b is Text text && !string.IsNullOrEmpty(text.text))
                    sb.Append(" \"").Append(Short(text.text)).Append('"');
            }
            sb.Append('\n');
            foreach (Transform c in t)
                Print(c, depth + 1, sb, closed);
        }

        // The behaviours on this object itself (GetComponent would add missing ones to prefab copies).
        static IEnumerable<Behaviour> On(Transform t)
        {
            return t.GetComponentsInChildren<Behaviour>(true).Where(b => b.transform == t);
        }

        static string Short(string s)
        {
            s = s.Replace("\r\n", " / ").Replace("\n", " / ");
            return s.Length > 100 ? s.Substring(0, 100) + "..." : s;
        }
    }
}
