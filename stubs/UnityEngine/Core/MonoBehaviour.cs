// Stand-in for Unity's MonoBehaviour: coroutines and Invoke. The life cycle messages (Awake, Start, Update,
// OnDestroy ...) are found by name on the script (see Host/Messages.cs), so this class declares none of them.
using System.Collections;
using UnityHost;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Messages.CallForRoutine(this, methodName, value);
            return routine == null ? null : Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) => Coroutines.Stop(this, methodName);

        public void StopAllCoroutines() => Coroutines.Stop(this, null);

        public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Invokes.Add(this, methodName, time, repeatRate);

        public void CancelInvoke(string methodName) => Invokes.Cancel(this, methodName);
    }
}
