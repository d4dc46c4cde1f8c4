// Stand-in for Unity's UnityEngine.Object: names, ids, Instantiate/Destroy and the destroyed-is-null comparison.
using UnityHost;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;

        internal int id = ++lastId;
        internal string objName = "";
        internal bool destroyed;

        public string name
        {
            get { Component c = this as Component; return c != null && c.go != null ? c.go.objName : objName; }
            set { Component c = this as Component; if (c != null && c.go != null) c.go.objName = value; else objName = value; }
        }

        internal static int NextId() => ++lastId;

        public int GetInstanceID() => id;

        internal static bool IsNull(Object o) => (object)o == null || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other)
        {
            if (other == null)
                return destroyed;
            return ReferenceEquals(this, other) || (other is Object o && this == o);
        }

        public override int GetHashCode() => id;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original) => Prefabs.Instantiate(original, null);

        public static T Instantiate<T>(T original) where T : Object => (T)Prefabs.Instantiate(original, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Prefabs.Instantiate(original, new Prefabs.Place { position = position, rotation = rotation });

        public static void Destroy(Object obj) => Runtime.Destroy(obj);

        public static void DontDestroyOnLoad(Object target) => Runtime.DontDestroyOnLoad(target);

        /// <summary>
        /// This stub looks only at the components of active GameObjects, so a T that is not a
        /// Component finds nothing here, while Unity also returns loaded objects such as
        /// ScriptableObjects.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Runtime.LiveObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                    if (c is T t && !c.destroyed)
                        return t;
            }
            return null;
        }
    }
}
