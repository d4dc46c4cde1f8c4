// Stand-in for Unity's Component and Behaviour: the parts of a GameObject.
using UnityHost;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject => go;

        public Transform transform => go.tr;

        public string tag
        {
            get => go.tag;
            set => go.tag = value;
        }

        /// <summary>
        /// Goes through GameObject.GetComponent, so on an autoAdd object a missing component is
        /// added and returned, where Unity returns null.
        /// </summary>
        public T GetComponent<T>() => go.GetComponent<T>();

        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = go.tr; t != null; t = t.parentTr)
                if (t.go.ActiveChain)
                {
                    Component c = t.go.Find(typeof(T));
                    if (c != null)
                        return (T)(object)c;
                }
            return default;
        }

        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);

        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            for (Transform t = go.tr; t != null; t = t.parentTr)
                any |= Messages.Send(t.go, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value)
                    return;
                enabledFlag = value;
                Runtime.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => enabledFlag && go.activeInHierarchy;
    }
}
