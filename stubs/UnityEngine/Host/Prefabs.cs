// Part of the Unity engine stand-in: prefabs, Object.Instantiate and serialised fields, standing in for the
// prefab and scene content that Unity deserialises.
//
// A prefab `Resources/<path>` is the list `<ResourcesRoot>/<path>.prefab` if it exists, one entry a line:
//   Type                        a component of the prefab's root (the simple or full type name, looked up in
//                               every loaded assembly)
//   Child/Path: Type            a component of a child (`Child/Path:` alone makes the child); children are made
//                               in the order of their first line, so that line order is child index order
//   Child/Name[n]: Type         n children Name0 .. Name(n-1) under Child, each with that component (or blank);
//                               `Row[n]/Icon: Image` gives each of Row0 .. Row(n-1) an Icon child
//   Field = Child/Path          fields named Field (of any component in the prefab) refer to that child (its
//                               component of the field's type, added if missing) instead of a child of their own;
//                               `Field = ./Path` is a child at Path under each object whose component has the field;
//                               `Field =` leaves them unassigned (null), as an inspector slot left empty
//   Field[n]                    the length of the arrays and lists named Field (see below)
//   ... Type {name=value ...}   the component's properties or fields set so (a number, true/false, an enum name,
//                               `x,y` for a vector, a name for an art field: a blank placeholder of that name), and
//                               `layer=N` / `tag=T` / `active=false` of its object
//   Child/Path.event -> Type.Method(arg)   a persistent call (see Wire): arg a number, true/false or text;
//                               `-> Type.Method` without parentheses passes the event's own value (dynamic)
//   blank and `#` lines are ignored.
// Otherwise it is a blank GameObject named after the last path segment. Prefabs are cached per path. Asking a
// prefab, a copy of it or a child made for a field for a component it lacks adds that component (to a copy's
// prefab too, so that the copies made later carry it); asking it for a child index it lacks
// (transform.GetChild(i)) makes blank children Child<k> up to i, which add what they are asked for too;
// childCount counts only the children there are.
//
// Serialised fields: when a component is added to a prefab, to an object that a scene builder made (after the
// builder returns) or to a child made for a field, each of its null public or [SerializeField] fields (not
// [HideInInspector], not static) of type GameObject or a Component type gets a child object named after the
// field carrying that component (GameObject: the child itself, Transform/RectTransform: its transform); a
// child of that name that is already there (made by a builder or a `Child:` line) is used. A type that can't
// stand alone gets a concrete one (Runtime.Concrete: Graphic -> Image, Collider2D -> BoxCollider2D, a trigger
// when the script has OnTriggerEnter2D, Renderer -> SpriteRenderer, Selectable -> Button).
// Arrays and lists of them: null elements get children named field + index (Btn_Tab0, Btn_Tab1 ...); a null
// array or list gets the length the prefab list gives (`Btn_Tab[4]`), else it is empty. Arrays and lists of
// assets (Sprite, AudioClip, Material, RuntimeAnimatorController ...) get that length of blank placeholders;
// a null Material field gets a blank material (a prefab names its materials; other single art fields stay null).
// An array of [Serializable] records gets new ones where the prefab list says how many.
// Children made for fields have their own fields filled down to MaxDepth levels. As Unity never leaves a
// serialised string, array, list, event or [Serializable] class null, null ones become "", empty or new
// (HideInInspector too).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace UnityHost
{
    internal static class Prefabs
    {
        internal const int MaxDepth = 3;
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // What a prefab list says about fields: array lengths, and the objects that fields named so refer to.
        internal sealed class Sizes : Dictionary<string, int>
        {
            internal readonly Dictionary<string, string> refs = new Dictionary<string, string>();
        }

        internal struct Place
        {
            public Vector3 position;
            public Quaternion rotation;
        }

        static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static void Clear() => cache.Clear();

        internal static GameObject Load(string path)
        {
            if (cache.TryGetValue(path, out GameObject go) && !go.destroyed)
                return go;
            go = Runtime.NewObject(Path.GetFileName(path), true);
            go.autoAdd = true;
            go.fill = true;
            go.sizes = new Sizes();
            cache[path] = go;
            string file = Path.Combine(Engine.ResourcesRoot, path + ".prefab");
            if (!File.Exists(file))
                return go;
            List<(GameObject, Type, string)> list = new List<(GameObject, Type, string)>();
            List<string> wires = new List<string>();
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (line.Contains("->"))
                {
                    wires.Add(line);
                    continue;
                }
                int brace = line.IndexOf('{');
                string set = brace < 0 ? "" : line.Substring(brace + 1).TrimEnd('}');
                line = brace < 0 ? line : line.Substring(0, brace).Trim();
                int colon = line.IndexOf(':'), eq = line.IndexOf('=');
                if (eq > 0 && colon < 0)
                {
                    string at = go.sizes.refs[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                    if (at.Length > 0 && !at.StartsWith("./"))
                        Child(go, at);
                    continue;
                }
                string left = colon < 0 ? line : line.Substring(0, colon).Trim(), type = line.Substring(colon + 1).Trim();
                int b = left.IndexOf('['), e = left.IndexOf(']'), n = 1;
                bool counted = b > 0 && e > b && int.TryParse(left.Substring(b + 1, e - b - 1), out n);
                if (counted && colon < 0)
                {
                    go.sizes[left.Substring(0, b)] = n;
                    continue;
                }
                Type t = type.Length > 0 ? FindType(type) : null;
                if (type.Length > 0 && t == null)
                    Debug.LogError("Prefab " + path + ": no component type " + type);
                for (int i = 0; i < n; i++)
                {
                    GameObject owner = colon < 0 ? go : Child(go, counted ? left.Substring(0, b) + i + left.Substring(e + 1) : left);
                    if (t != null)
                        list.Add((owner, t, set));
                }
            }
            foreach (var (owner, t, _) in list)
                if (owner.Find(t) == null)
                    Runtime.AddComponent(owner, t);
            foreach (var (owner, t, set) in list)
                Set(owner, owner.Find(t), set);
            foreach (string line in wires)
                if (!Wire(go, line))
                    Debug.LogError("Prefab " + path + ": cannot wire " + line);
            return go;
        }

        // `Child/Path.onClick -> Type.Method(arg)`: a persistent call of the event onClick of a component on
        // that child to Method of the Type component nearest above that child (else the first in the prefab); arg is
        // a number, true/false or text.
        // Without parentheses the call is dynamic: Method gets the event's value (a toggle's bool, a field's text).
        static bool Wire(GameObject go, string line)
        {
            string[] sides = line.Split(new[] { "->" }, 2, StringSplitOptions.None);
            string left = sides[0].Trim(), right = sides[1].Trim();
            int dot = left.LastIndexOf('.'), rdot = right.IndexOf('.'), paren = right.IndexOf('(');
            if (dot < 0 || rdot < 0)
                return false;
            GameObject owner = dot == 0 ? go : Child(go, left.Substring(0, dot));
            string member = left.Substring(dot + 1);
            IUnityEvent ev = null;
            foreach (Component c in owner.components)
            {
                Type t = c.GetType();
                object v = t.GetProperty(member)?.GetValue(c) ?? t.GetField(member)?.GetValue(c);
                if ((ev = v as IUnityEvent) != null)
                    break;
            }
            Type type = FindType(right.Substring(0, rdot));
            List<Component> targets = new List<Component>();
            if (type != null)
                Runtime.AllInChildren(go, targets, true);
            Component target = targets.Find(c => type.IsInstanceOfType(c));
            for (Transform up = owner.tr; up != null && type != null; up = up.parentTr)   // the nearest one above the event wins
                if (up.go.components.Find(type.IsInstanceOfType) is Component near)
                {
                    target = near;
                    break;
                }
            if (ev == null || target == null)
                return false;
            string method = paren < 0 ? right.Substring(rdot + 1) : right.Substring(rdot + 1, paren - rdot - 1);
            string arg = paren < 0 ? null : right.Substring(paren + 1).TrimEnd(')').Trim().Trim('"');
            object value = arg == null || arg.Length == 0 ? null
                : int.TryParse(arg, out int i) ? i
                : float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f
                : bool.TryParse(arg, out bool b) ? b : (object)arg;
            ev.Persistent.Add(new PersistentCall { target = target, method = method.Trim(), argument = value, dynamic = paren < 0 });
            return true;
        }

        // `{name=value ...}` of a component line.
        static void Set(GameObject owner, Component c, string settings)
        {
            foreach (string pair in settings.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=');
                PropertyInfo p = c.GetType().GetProperty(kv[0]);
                FieldInfo f = c.GetType().GetField(kv[0]);
                Type vt = kv[0] == "layer" ? typeof(int) : kv[0] == "tag" ? typeof(string) : kv[0] == "active" ? typeof(bool) : p?.PropertyType ?? f?.FieldType;
                if (vt == null)
                {
                    Debug.LogError("Prefab " + owner.name + ": no " + kv[0] + " on " + c.GetType().Name);
                    continue;
                }
                string[] xy = kv[1].Split(',');
                object v = vt == typeof(Vector2) ? new Vector2(Parse(xy[0]), Parse(xy[1])) : vt.IsEnum ? Enum.Parse(vt, kv[1])
                    : IsAsset(vt) ? Resources.LoadOf(kv[1], vt)
                    : Convert.ChangeType(kv[1], vt, System.Globalization.CultureInfo.InvariantCulture);
                if (kv[0] == "layer")
                    owner.layer = (int)v;
                else if (kv[0] == "tag")
                    owner.tag = (string)v;
                else if (kv[0] == "active")
                    owner.active = (bool)v;
                else if (p != null)
                    p.SetValue(c, v);
                else
                    f.SetValue(c, v);
            }
        }

        static float Parse(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

        // The child at that path under a prefab, made blank where missing.
        static GameObject Child(GameObject go, string path)
        {
            foreach (string part in path.Split('/'))
                go = go.tr.Find(part)?.go ?? NewChild(go, part, 0);
            return go;
        }

        // The top of the prefab (or copy) that go belongs to.
        static GameObject Root(GameObject go)
        {
            while (go.tr.parentTr != null && go.tr.parentTr.go.sizes == go.sizes)
                go = go.tr.parentTr.go;
            return go;
        }

        // A blank child that adds what it is asked for, in its owner's scene (or asset).
        internal static GameObject NewChild(GameObject owner, string name, int depth)
        {
            GameObject child = Runtime.NewObject(name, owner.asset);
            child.autoAdd = true;
            child.fill = true;
            child.depth = depth;
            child.sizes = owner.sizes;
            child.layerIndex = owner.layerIndex;
            child.tr.parentTr = owner.tr;
            owner.tr.children.Add(child.tr);
            if (!owner.asset)
                Runtime.MoveToScene(child, owner.scene);
            return child;
        }

        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found))
                return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try
                {
                    all = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    all = e.Types;
                }
                foreach (Type t in all)
                    if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))
                        found = t;
                if (found != null)
                    break;
            }
            return types[name] = found;
        }

        static bool IsObjectType(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);

        static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

        static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly;

        // A class Unity serialises by value (an event, a [Serializable] class): never null in a loaded object.
        static bool IsSerializedClass(Type t) =>
            t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsArray && !t.IsGenericType
            && (typeof(IUnityEvent).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false))
            && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;

        internal static void FillFields(Component c)
        {
            GameObject go = c.go;
            List<Type> chain = new List<Type>();
            for (Type t = c.GetType(); t != null && !IsEngineType(t); t = t.BaseType)
                chain.Insert(0, t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (!IsSerialized(f))
                        continue;
                    Type ft = f.FieldType;
                    bool make = go.depth < MaxDepth && !f.IsDefined(typeof(HideInInspector), false);
                    int n = go.sizes != null && go.sizes.TryGetValue(f.Name, out int size) ? size : 0;
                    object v = f.GetValue(c);
                    if (ft == typeof(string))
                        f.SetValue(c, v ?? "");
                    else if (v == null && IsSerializedClass(ft))
                        f.SetValue(c, Activator.CreateInstance(ft, true));
                    else if (v == null && ft == typeof(Material))
                        f.SetValue(c, Resources.LoadOf(f.Name, ft));
                    else if (IsObjectType(ft))
                    {
                        if (v == null && make)
                        {
                            object made = MakeChild(go, f.Name, ft);
                            if (made is Collider2D col && ft == typeof(Collider2D) && Messages.Has(c.GetType(), "OnTriggerEnter2D"))
                                col.isTrigger = true;   // the script takes its hits as triggers
                            f.SetValue(c, made);
                        }
                    }
                    else if (ft.IsArray && ft.GetArrayRank() == 1)
                    {
                        Type et = ft.GetElementType();
                        Array a = (Array)v ?? Array.CreateInstance(et, 0);
                        bool fills = make && (IsObjectType(et) || IsAsset(et) || n > 0 && IsSerializedClass(et));
                        if (fills && a.Length < n)
                        {
                            Array longer = Array.CreateInstance(et, n);
                            a.CopyTo(longer, 0);
                            a = longer;
                        }
                        for (int i = 0; fills && i < a.Length; i++)
                            if (a.GetValue(i) == null)
                                a.SetValue(Element(go, f.Name + i, et), i);
                        f.SetValue(c, a);
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        Type et = ft.GetGenericArguments()[0];
                        IList list = (IList)v ?? (IList)Activator.CreateInstance(ft);
                        for (int i = 0; make && (IsObjectType(et) || IsAsset(et)) && i < Math.Max(n, list.Count); i++)
                            if (i == list.Count)
                                list.Add(Element(go, f.Name + i, et));
                            else if (list[i] == null)
                                list[i] = Element(go, f.Name + i, et);
                        f.SetValue(c, list);
                    }
                }
        }

        // Art and other assets (Sprite, AudioClip, Material ...): an array element is a blank placeholder.
        static bool IsAsset(Type t) => typeof(Object).IsAssignableFrom(t) && t != typeof(Object) && !IsObjectType(t);

        static object Element(GameObject owner, string name, Type type) =>
            IsAsset(type) ? Resources.LoadOf(name, type) : IsSerializedClass(type) ? Activator.CreateInstance(type, true) : MakeChild(owner, name, type);

        // A child named for a field, carrying the field's component; null for abstract types.
        static object MakeChild(GameObject owner, string name, Type type)
        {
            type = Runtime.Concrete(type);
            if (type != typeof(GameObject) && (type.IsAbstract || type.IsInterface))
                return null;
            if (owner.sizes != null && owner.sizes.refs.TryGetValue(name, out string none) && none.Length == 0)
                return null;
            Transform made = owner.sizes != null && owner.sizes.refs.TryGetValue(name, out string at) ? (at.StartsWith("./") ? Child(owner, at.Substring(2)) : Child(Root(owner), at)).tr : owner.tr.Find(name);
            if (made != null && !name.Contains("/"))
                return type == typeof(GameObject) ? made.go : made.go.Find(type) ?? Runtime.AddComponent(made.go, type, true);
            GameObject child = NewChild(owner, name, owner.depth + 1);
            if (type == typeof(GameObject))
                return child;
            if (typeof(Transform).IsAssignableFrom(type))
                return child.tr;
            return Runtime.AddComponent(child, type, true);
        }

        internal static Object Instantiate(Object original, Place? place)
        {
            if (original is null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.id = Object.NextId();
                copy.objName = original.objName + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<(Component from, Component to)> pairs = new List<(Component, Component)>();
            GameObject root = Copy(src, map, pairs);
            foreach (var (from, to) in pairs)
                CopyFields(from, to, map);
            root.objName = src.objName + "(Clone)";
            root.tr.localRot = place?.rotation ?? src.tr.rotation;
            root.tr.position = place?.position ?? src.tr.position;
            Runtime.AddCopy(root);
            return map[original];
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject dst = Runtime.NewObject(src.objName, true);
            map[src] = dst;
            map[src.tr] = dst.tr;
            dst.active = src.active;
            dst.tagName = src.tagName;
            dst.layerIndex = src.layerIndex;
            dst.autoAdd = src.autoAdd;
            dst.fill = src.fill;
            dst.depth = src.depth;
            dst.sizes = src.sizes;
            dst.prefab = src.asset ? src : src.prefab;
            Transform s = src.tr, d = dst.tr;
            d.anchoredPos = s.anchoredPos;
            d.posZ = s.posZ;
            d.localRot = s.localRot;
            d.scale = s.scale;
            d.anchorMinV = s.anchorMinV;
            d.anchorMaxV = s.anchorMaxV;
            d.pivotV = s.pivotV;
            d.size = s.size;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = dst;
                if (c is Behaviour b)
                    ((Behaviour)n).enabledFlag = b.enabledFlag;
                dst.components.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in src.tr.children)
            {
                if (child.go.destroyed)
                    continue;
                GameObject cc = Copy(child.go, map, pairs);
                cc.tr.parentTr = d;
                d.children.Add(cc.tr);
            }
            return dst;
        }

        static readonly Dictionary<Type, FieldInfo[]> copyFields = new Dictionary<Type, FieldInfo[]>();

        // The fields Instantiate copies: Unity's serialised fields of a script; all fields of an engine class
        // below Component/Behaviour/MonoBehaviour; never readonly or [NonSerialized] ones.
        static FieldInfo[] CopiedFields(Type type)
        {
            if (copyFields.TryGetValue(type, out FieldInfo[] found))
                return found;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (IsEngineType(t) ? !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsStatic : IsSerialized(f))
                        list.Add(f);
            return copyFields[type] = list.ToArray();
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo f in CopiedFields(from.GetType()))
            {
                object v = f.GetValue(from);
                if (CopyValue(v, f.FieldType, map, depth, out object copy))
                    f.SetValue(to, copy);
            }
        }

        // The copy of a field's value; false when the field keeps the value the new object was made with.
        static bool CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = v;
            if (v == null)
                return typeof(Object).IsAssignableFrom(type) || type == typeof(string);
            Type vt = v.GetType();
            if (v is Object o)
            {
                if (map.TryGetValue(o, out Object m))
                    copy = m;
                return true;
            }
            if (vt.IsPrimitive || vt.IsEnum || v is string)
                return true;
            if (vt.IsValueType)
                return true;
            if (v is IUnityEvent ev)
            {
                IUnityEvent ne = (IUnityEvent)Activator.CreateInstance(vt, true);
                foreach (PersistentCall call in ev.Persistent)
                    ne.Persistent.Add(new PersistentCall { target = call.target != null && map.TryGetValue(call.target, out Object t) ? t : call.target, method = call.method, argument = call.argument, dynamic = call.dynamic });
                copy = ne;
                return true;
            }
            if (v is Array a && a.Rank == 1)
            {
                Array na = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    if (CopyValue(a.GetValue(i), vt.GetElementType(), map, depth + 1, out object e))
                        na.SetValue(e, i);
                copy = na;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v, nl = (IList)Activator.CreateInstance(vt);
                Type et = vt.GetGenericArguments()[0];
                foreach (object item in l)
                    nl.Add(CopyValue(item, et, map, depth + 1, out object e) ? e : null);
                copy = nl;
                return true;
            }
            if (vt.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(vt) && depth < 7)
            {
                object n = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(vt, true)
                    : RuntimeHelpers.GetUninitializedObject(vt);
                CopyFields(v, n, map, depth + 1);
                copy = n;
                return true;
            }
            return false;
        }
    }
}
