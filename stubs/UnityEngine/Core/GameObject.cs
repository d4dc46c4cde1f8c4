// Stand-in for Unity's GameObject: components, activity, tags, layers, Find and SendMessage.
using System;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool active = true;
        internal string tagName = "Untagged";
        internal int layerIndex;
        internal Runtime.SceneInfo scene;  // null for prefab assets
        internal bool asset;               // a prefab asset (or part of one): runs no messages, is not found
        internal bool autoAdd;             // made from a prefab or for a field: asking for a missing component adds it
        internal bool fill;                // components added for the asking get their serialised fields filled
        internal int depth;                // how many field children deep this object sits
        internal Prefabs.Sizes sizes;      // array lengths from the prefab list
        internal GameObject prefab;        // the prefab object a copy was made from

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            objName = name;
            Runtime.Register(this);
            tr = new RectTransform();
            tr.go = this;
            components.Add(tr);
        }

        public GameObject gameObject => this;

        public Transform transform => tr;

        public bool activeSelf => active;

        /// <summary>
        /// Internal in this stub, so scripts cannot read it, unlike Unity, where activeInHierarchy
        /// is public.
        /// </summary>
        internal bool activeInHierarchy => !asset && !destroyed && ActiveChain;

        internal bool ActiveChain => active && (tr.parentTr == null || tr.parentTr.go.ActiveChain);

        public string tag
        {
            get => tagName;
            // Any string is stored in this stub, unlike Unity, which throws when the tag is not
            // defined.
            set => tagName = value;
        }

        public int layer
        {
            get => layerIndex;
            set => layerIndex = value;
        }

        public bool CompareTag(string tag) => tagName == tag;

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            Runtime.ActivityChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType) => Runtime.AddComponent(this, componentType);

        internal Component Find(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        internal Component FindOrAdd(Type type)
        {
            Component c = Find(type);
            if (c == null && autoAdd && !destroyed && Runtime.CanAdd(Runtime.Concrete(type)))
            {
                c = Runtime.AddComponent(this, Runtime.Concrete(type), fill);
                if (prefab != null && !prefab.destroyed && prefab.Find(type) == null)   // the prefab holds it, so later copies carry it
                    Runtime.AddComponent(prefab, Runtime.Concrete(type), prefab.fill);
            }
            return c;
        }

        /// <summary>
        /// On an autoAdd object a missing component is added and returned, and is also added to its
        /// prefab, where Unity returns null.
        /// </summary>
        public T GetComponent<T>() => (T)(object)FindOrAdd(typeof(T));

        public T GetComponentInChildren<T>()
        {
            Component c = Runtime.InChildren(this, typeof(T));
            if (c == null && autoAdd && ActiveChain)
                c = FindOrAdd(typeof(T));
            return (T)(object)c;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Runtime.AllInChildren(this, list, includeInactive);
            return list.ToArray();
        }

        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) => Runtime.FindByName(name);

        /// <summary>
        /// A tag that is not defined just finds nothing in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Runtime.LiveObjects())
                if (go.tagName == tag && go.activeInHierarchy)
                    return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Runtime.LiveObjects())
                if (go.tagName == tag && go.activeInHierarchy)
                    list.Add(go);
            return list.ToArray();
        }
    }
}
