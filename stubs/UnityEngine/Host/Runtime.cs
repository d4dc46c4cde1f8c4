// Part of the Unity engine stand-in: the object registry, scenes and the life cycle (Awake, OnEnable, Start,
// OnDisable, OnDestroy) as Unity runs them.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityHost
{
    internal static class Runtime
    {
        internal sealed class SceneInfo
        {
            public string name;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();       // live scene objects, in creation order
        internal static readonly List<Component> components = new List<Component>();     // their components, in creation order
        internal static readonly List<SceneInfo> scenes = new List<SceneInfo>();          // loaded scenes, first = active
        internal static readonly SceneInfo kept = new SceneInfo { name = "DontDestroyOnLoad" };
        internal static SceneInfo building;       // the scene whose builder runs: its Awake calls wait until it is built
        internal static bool makingAsset;         // new objects are parts of a prefab asset
        static readonly List<Component> deferred = new List<Component>();
        static readonly List<Object> toDestroy = new List<Object>();

        internal static void Clear()
        {
            objects.Clear();
            components.Clear();
            scenes.Clear();
            building = null;
            makingAsset = false;
            deferred.Clear();
            toDestroy.Clear();
        }

        internal static SceneInfo ActiveScene
        {
            get
            {
                if (scenes.Count == 0)
                    scenes.Add(new SceneInfo { name = "" });
                return scenes[0];
            }
        }

        internal static void Register(GameObject go)
        {
            if (makingAsset)
            {
                go.asset = true;
                return;
            }
            go.scene = building ?? ActiveScene;
            go.fill = building != null;
            objects.Add(go);
        }

        // A new object for a field or a prefab: part of an asset when the owner is one.
        internal static GameObject NewObject(string name, bool asset)
        {
            bool was = makingAsset;
            makingAsset = asset;
            try
            {
                return new GameObject(name);
            }
            finally
            {
                makingAsset = was;
            }
        }

        internal static IEnumerable<GameObject> LiveObjects() => objects.ToArray();

        internal static void MoveToScene(GameObject go, SceneInfo scene)
        {
            if (scene == null || go.asset)
                return;
            go.scene = scene;
            foreach (Transform c in go.tr.children)
                MoveToScene(c.go, scene);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.go;
            // Unity keeps only a root object, or a component on one, and warns for a child; here a
            // child's whole root hierarchy is moved to the kept scene.
            if (go != null && !go.destroyed)
                MoveToScene(go.tr.root.go, kept);
        }

        // What is added when a type that can't stand alone is asked for: a Graphic is an Image, a Collider2D a
        // BoxCollider2D, a Renderer a SpriteRenderer, a Selectable a Button.
        internal static Type Concrete(Type type) =>
            type.IsAbstract && typeof(UnityEngine.UI.Graphic).IsAssignableFrom(type) ? typeof(UnityEngine.UI.Image)
            : type == typeof(Collider2D) ? typeof(BoxCollider2D)
            : type == typeof(Renderer) ? typeof(SpriteRenderer)
            : type == typeof(UnityEngine.UI.Selectable) ? typeof(UnityEngine.UI.Button) : type;

        internal static bool CanAdd(Type type) =>
            typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !typeof(Transform).IsAssignableFrom(type);

        // fill: fill the component's serialised fields (a prefab's or field child's content, not a script's
        // own AddComponent call); a prefab asset's and a scene builder's components are always filled.
        internal static Component AddComponent(GameObject go, Type type, bool fill = false)
        {
            if (go.destroyed)
                return null;
            if (typeof(Transform).IsAssignableFrom(type))
                return go.tr;
            // Only m_Type0 and m_Type1 are added here, while Unity's RequireComponent can name a
            // third type as well.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { r.m_Type0, r.m_Type1 })
                    if (t != null && go.Find(t) == null)
                        AddComponent(go, t, fill);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            if (go.asset)
            {
                if (go.fill)
                    Prefabs.FillFields(c);
                return c;
            }
            components.Add(c);
            if (building != null && go.scene == building)
            {
                deferred.Add(c);
                return c;
            }
            if (fill)
                Prefabs.FillFields(c);
            if (go.activeInHierarchy)
                Wake(c);
            return c;
        }

        static bool IsEnabled(Component c) => !(c is Behaviour b) || b.enabledFlag;

        static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Messages.Call(c, "Awake");
            }
            if (IsEnabled(c) && !c.destroyed && c.go.activeInHierarchy)
                Messages.Call(c, "OnEnable");
        }

        // Runs Awake/OnEnable for what a finished scene build or a new copy brings in.
        internal static void WakeAll(List<Component> list)
        {
            foreach (Component c in list)
                if (!c.destroyed && !c.awoken && c.go.activeInHierarchy)
                    Wake(c);
        }

        internal static void BuildScene(SceneInfo scene, Action<string> build)
        {
            SceneInfo outer = building;
            building = scene;
            int start = deferred.Count;
            try
            {
                build(scene.name);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            for (int i = start; i < deferred.Count; i++)
                if (!deferred[i].destroyed && deferred[i].go.fill)
                    Prefabs.FillFields(deferred[i]);
            List<Component> list = deferred.GetRange(start, deferred.Count - start);
            deferred.RemoveRange(start, deferred.Count - start);
            building = outer;
            if (outer == null)
                WakeAll(list);
            else
                deferred.AddRange(list);
        }

        // Adds the objects of a new copy (made as an asset, so that nothing ran yet) to the scene.
        internal static void AddCopy(GameObject root)
        {
            List<Component> list = new List<Component>();
            AddCopy(root, building ?? ActiveScene, list);
            if (building != null)
                deferred.AddRange(list);
            else
                WakeAll(list);
        }

        // Unity leaves the order of Awake within a copy open; the scripts rely on children first (a Radio_Group
        // reads its buttons, a list its rows, in their Awake).
        static void AddCopy(GameObject go, SceneInfo scene, List<Component> list)
        {
            go.asset = false;
            go.scene = scene;
            objects.Add(go);
            foreach (Transform t in go.tr.children)
                AddCopy(t.go, scene, list);
            foreach (Component c in go.components)
            {
                components.Add(c);
                list.Add(c);
            }
        }

        // go.SetActive or a new parent changed whether go is active in the hierarchy.
        internal static void ActivityChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now || (building != null && go.scene == building))
                return;
            if (now)
                Activate(go);
            else
                Deactivate(go, true);
        }

        static void Activate(GameObject go)
        {
            if (!go.active)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                    return;
                if (!c.destroyed)
                    Wake(c);
            }
            foreach (Transform t in go.tr.children.ToArray())
                if (go.activeInHierarchy)
                    Activate(t.go);
        }

        static void Deactivate(GameObject go, bool top = false)
        {
            if (!go.active && !top)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken && IsEnabled(c) && !c.destroyed)
                    Messages.Call(c, "OnDisable");
                if (c is MonoBehaviour mb)
                    Coroutines.Stop(mb, null);
            }
            foreach (Transform t in go.tr.children.ToArray())
                Deactivate(t.go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || b.destroyed || !b.go.activeInHierarchy)
                return;
            Messages.Call(b, b.enabledFlag ? "OnEnable" : "OnDisable");
        }

        // Start for each enabled, active component that has not started, before its first Update.
        internal static void StartPending()
        {
            for (int pass = 0; pass < 8; pass++)
            {
                bool any = false;
                foreach (Component c in components.ToArray())
                    if (!c.started && c.awoken && !c.destroyed && IsEnabled(c) && c.go.activeInHierarchy)
                    {
                        c.started = true;
                        any = true;
                        Messages.Call(c, "Start");
                    }
                if (!any)
                    return;
            }
        }

        // Update, LateUpdate, FixedUpdate: each started, enabled component in an active object.
        internal static void Broadcast(string message)
        {
            foreach (Component c in components.ToArray())
                if (c.started && !c.destroyed && IsEnabled(c) && Messages.Has(c.GetType(), message) && c.go.activeInHierarchy)
                    Messages.Call(c, message);
        }

        // A message to every active component, e.g. OnApplicationPause.
        internal static void SendToAll(string message, object value)
        {
            foreach (GameObject go in LiveObjects())
                if (!go.destroyed)
                    Messages.Send(go, message, value);
        }

        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed || toDestroy.Contains(obj))
                return;
            GameObject go = obj as GameObject ?? (obj as Component)?.go;
            if (go != null && go.asset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
                return;
            }
            // No RequireComponent dependency is checked here; Unity refuses to destroy a component
            // that another component on the same object requires.
            toDestroy.Add(obj);
        }

        internal static void DestroyPending()
        {
            while (toDestroy.Count > 0)
            {
                Object[] list = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in list)
                    DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    Deactivate(go);
                SayDestroy(go);
                if (go.tr.parentTr != null)
                    go.tr.parentTr.children.Remove(go.tr);
                go.tr.parentTr = null;
                Forget(go);
            }
            else if (obj is Component c)
            {
                if (c.awoken && IsEnabled(c) && c.go.activeInHierarchy)
                    Messages.Call(c, "OnDisable");
                if (c.awoken)
                    Messages.Call(c, "OnDestroy");
                c.go.components.Remove(c);
                Forget(c);
            }
            else
                obj.destroyed = true;
        }

        static void SayDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c.awoken && !c.destroyed)
                    Messages.Call(c, "OnDestroy");
            foreach (Transform t in go.tr.children.ToArray())
                SayDestroy(t.go);
        }

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
                Forget(c);
            foreach (Transform t in go.tr.children)
                Forget(t.go);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            components.Remove(c);
            if (c is MonoBehaviour mb)
            {
                Coroutines.Stop(mb, null);
                Invokes.Cancel(mb, null);
            }
        }

        internal static GameObject FindByName(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in objects)
            {
                if (go.objName != parts[0] || (rooted && go.tr.parentTr != null) || !go.activeInHierarchy)
                    continue;
                GameObject found = parts.Length == 1 ? go : go.tr.Find(parts[1])?.go;
                if (found != null && found.activeInHierarchy)
                    return found;
            }
            return null;
        }

        internal static Component InChildren(GameObject go, Type type)
        {
            if (!go.ActiveChain)
                return null;
            Component c = go.Find(type);
            if (c != null)
                return c;
            foreach (Transform t in go.tr.children)
            {
                c = InChildren(t.go, type);
                if (c != null)
                    return c;
            }
            return null;
        }

        internal static void AllInChildren<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.ActiveChain)
                return;
            foreach (Component c in go.components)
                if (c is T t && !c.destroyed)
                    list.Add(t);
            foreach (Transform t in go.tr.children)
                AllInChildren(t.go, list, includeInactive);
        }
    }
}
