// Part of the Unity engine stand-in: messages found by name on a script's class and its bases (private or
// not), coroutines and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityHost
{
    internal static class Messages
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        // The methods of that name on the most derived class that declares one.
        static MethodInfo[] Methods(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo[] found))
                return found;
            found = Array.Empty<MethodInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                MethodInfo[] list = Array.FindAll(t.GetMethods(Declared), m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1);
                if (list.Length > 0)
                {
                    found = list;
                    break;
                }
            }
            cache[(type, name)] = found;
            return found;
        }

        internal static bool Has(Type type, string name) => Methods(type, name).Length > 0;

        static MethodInfo Pick(Type type, string name, object value, out object[] args)
        {
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in Methods(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                    none = none ?? m;
                else if (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value) || value.GetType().IsPrimitive && ps[0].ParameterType.IsPrimitive)
                    one = one ?? m;
            }
            if (one != null && (value != null || none == null))
            {
                // A number given for a parameter of another number type (StartCoroutine("X", 0) for a float) is converted.
                args = new[] { value == null || one.GetParameters()[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, one.GetParameters()[0].ParameterType) };
                return one;
            }
            args = Array.Empty<object>();
            return none;
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Engine.Report(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
            return null;
        }

        // A life cycle message or an Invoke target; does nothing when the class has no such method.
        internal static void Call(Component c, string name, object value = null)
        {
            MethodInfo m = Pick(c.GetType(), name, value, out object[] args);
            if (m != null)
                Invoke(c, m, args);
        }

        // A persistent event call: the method of that name on the target, with the wired argument.
        internal static void CallOn(Object target, string name, object value)
        {
            MethodInfo m = Pick(target.GetType(), name, value, out object[] args);
            if (m == null)
                Debug.LogError("No method " + name + " on " + target.GetType().Name);
            else
                Invoke(target, m, args);
        }

        // SendMessage: every component of an active object that has the method; true if one had it.
        internal static bool Send(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy)
                return false;
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed)
                    continue;
                MethodInfo m = Pick(c.GetType(), name, value, out object[] args);
                if (m == null)
                    continue;
                any = true;
                Invoke(c, m, args);
            }
            return any;
        }

        internal static IEnumerator CallForRoutine(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Pick(mb.GetType(), name, value, out object[] args);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            return Invoke(mb, m, args) as IEnumerator;
        }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> all = new List<Coroutine>();

        internal static void Clear() => all.Clear();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            // A null routine gives null here with no error, whereas Unity's StartCoroutine throws
            // for a null routine.
            if (routine == null)
                return null;
            if (!owner.go.activeInHierarchy || owner.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            all.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in all.ToArray())
                if (co.owner == (object)owner && (methodName == null || co.methodName == methodName))
                    Finish(co);
        }

        static void Finish(Coroutine co)
        {
            if (co.done)
                return;
            co.done = true;
            all.Remove(co);
            foreach (Coroutine other in all.ToArray())
                if (other.waitOn == co && !other.done && !co.failed)
                    Advance(other);
        }

        // Runs the routine until it yields something to wait for.
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy)
                {
                    Finish(co);
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                    co.failed = true;
                    Finish(co);
                    return;
                }
                if (co.done)
                    return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                        Finish(co);
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitOn = y;   // a routine that has already ended is waited on until the next frame, as in Unity
                co.yieldFrame = Time.frame;
                if (y is WaitForSeconds w)
                    co.until = Time.time + w.seconds;
                return;
            }
        }

        internal enum Phase
        {
            Fixed,
            Update,
            EndOfFrame
        }

        static bool Ready(Coroutine co, Phase phase)
        {
            object y = co.waitOn;
            switch (phase)
            {
                case Phase.Fixed:
                    return y is WaitForFixedUpdate && Time.frame > co.yieldFrame;
                case Phase.EndOfFrame:
                    return y is WaitForEndOfFrame;
                default:
                    if (y is WaitForFixedUpdate || y is WaitForEndOfFrame)
                        return false;
                    if (y is Coroutine other)
                        return other.done && !other.failed && Time.frame > co.yieldFrame;
                    if (Time.frame <= co.yieldFrame)
                        return false;
                    if (y is WaitForSeconds)
                        return Time.time >= co.until;
                    if (y is IAwaitable a)
                        return a.Done;
                    return true;
            }
        }

        internal static void Resume(Phase phase)
        {
            foreach (Coroutine co in all.ToArray())
                if (!co.done && Ready(co, phase))
                    Advance(co);
        }
    }

    internal static class Invokes
    {
        sealed class Entry
        {
            public MonoBehaviour owner;
            public string name;
            public float time;
            public float rate;
        }

        static readonly List<Entry> all = new List<Entry>();

        internal static void Clear() => all.Clear();

        internal static void Add(MonoBehaviour owner, string name, float delay, float rate)
        {
            all.Add(new Entry { owner = owner, name = name, time = Time.time + delay, rate = rate });
        }

        internal static void Cancel(MonoBehaviour owner, string name)
        {
            all.RemoveAll(e => e.owner == (object)owner && (name == null || e.name == name));
        }

        internal static void Run()
        {
            foreach (Entry e in all.ToArray())
            {
                if (!all.Contains(e) || e.time > Time.time)
                    continue;
                if (e.rate > 0f)
                    e.time += e.rate;
                else
                    all.Remove(e);
                if (e.owner.destroyed)
                    continue;
                if (Messages.Has(e.owner.GetType(), e.name))
                    Messages.Call(e.owner, e.name);
                else
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
            }
        }
    }
}
