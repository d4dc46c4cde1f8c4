// Stand-in for Unity's UnityEngine.Events: UnityAction and UnityEvent with runtime listeners, and the persistent
// calls that a prefab list wires (see Host/Prefabs.cs) as Unity's inspector would.
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // A call wired in the prefab: target.method(argument), or target.method(the event's value) when dynamic.
    internal sealed class PersistentCall
    {
        public Object target;
        public string method;
        public object argument;
        public bool dynamic;

        public void Invoke(object value)
        {
            if (target != null)
                Messages.CallOn(target, method, dynamic ? value : argument);
        }
    }

    // The event types: Object.Instantiate gives a copy a new event with the persistent calls only.
    internal interface IUnityEvent
    {
        List<PersistentCall> Persistent { get; }
    }

    [System.Serializable]
    public class UnityEvent : IUnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        readonly List<PersistentCall> persistent = new List<PersistentCall>();

        List<PersistentCall> IUnityEvent.Persistent => persistent;

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }

        public void Invoke()
        {
            foreach (PersistentCall call in persistent.ToArray())
                call.Invoke(null);
            foreach (UnityAction call in calls.ToArray())
                call();
        }
    }

    [System.Serializable]
    public class UnityEvent<T0> : IUnityEvent
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        readonly List<PersistentCall> persistent = new List<PersistentCall>();

        List<PersistentCall> IUnityEvent.Persistent => persistent;

        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (PersistentCall call in persistent.ToArray())
                call.Invoke(arg0);
            foreach (UnityAction<T0> call in calls.ToArray())
                call(arg0);
        }
    }
}
