// Stand-in for Unity's yield instructions: Coroutine, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate,
// AsyncOperation and AssetBundleRequest.
using System.Collections.Generic;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitOn;      // what the routine yielded last
        internal int yieldFrame;     // frame in which it yielded
        internal float until;        // for WaitForSeconds
        internal bool done;
        internal bool failed;        // ended by an exception: as in Unity, a routine yielding it never resumes

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    // Things a coroutine can wait on until they are done (AsyncOperation, WWW).
    internal interface IAwaitable
    {
        bool Done { get; }
    }

    public class AsyncOperation : YieldInstruction, IAwaitable
    {
        internal bool isDone;

        internal AsyncOperation(bool done)
        {
            isDone = done;
        }

        bool IAwaitable.Done => isDone;
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object loaded;

        internal AssetBundleRequest(Object asset) : base(true)
        {
            loaded = asset;
        }

        public Object asset => loaded;
    }
}
