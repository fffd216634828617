// Stand-in for UnityEngine (the engine host): MonoBehaviour - coroutines (yield null, WaitForSeconds on scaled time,
// WaitForSecondsRealtime, WaitForEndOfFrame, nested IEnumerator, Coroutine handles, AsyncOperation) and Invoke timers.
// The lifecycle messages (Awake, OnEnable, Start, Update ...) are sent by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_awoken, m_started, m_enabledCalled;

        public bool useGUILayout { get; set; } = true;
        public static void print(object message) => Debug.Log(message);

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var mi = EngineHost.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (mi == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = mi.Invoke(this, value == null ? null : new[] { value }) as IEnumerator;
            return Coroutines.Start(this, routine, methodName);
        }
        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, c => c.m_root == routine);
        public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, c => c == routine);
        // As Unity: stops only the coroutines that were started by this name.
        public void StopCoroutine(string methodName) => Coroutines.Stop(this, c => c.m_methodName == methodName);
        public void StopAllCoroutines() => Coroutines.Stop(this, c => true);

        // ---- Invoke timers (scaled time) ----
        public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time, -1f);
        /// <summary>
        /// A negative repeatRate gives a single call here, unlike Unity, which throws for a repeat
        /// rate that is not 0 and not above 0.00001. A rate of 0 gives a single call in both.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Invokes.Add(this, methodName, time, repeatRate);
        public void CancelInvoke() => Invokes.Cancel(this, null);
        public void CancelInvoke(string methodName) => Invokes.Cancel(this, methodName);
        public bool IsInvoking() => Invokes.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Invokes.IsInvoking(this, methodName);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_root;
        internal string m_methodName;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_done;
        internal Func<bool> m_ready;     // null: not waiting
        internal Coroutine m_waitOn;     // yield return <Coroutine>: resumed as soon as that one ends
        internal int m_endOfFrame = -1;  // frame whose end-of-frame phase resumes it (WaitForEndOfFrame)
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSecondsRealtime(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_all = new List<Coroutine>();

        internal static void Clear() { foreach (var c in s_all) c.m_done = true; s_all.Clear(); }

        internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_owner = mb, m_root = routine, m_methodName = name };
            co.m_stack.Push(routine);
            s_all.Add(co);
            Step(co); // runs at once up to its first yield, as Unity
            return co;
        }

        internal static void Stop(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var c in s_all)
                if (c.m_owner == (object)mb && !c.m_done && which(c)) c.m_done = true;
        }

        internal static void StopAll(MonoBehaviour mb) => Stop(mb, c => true);

        // Advance until the routine waits or ends.
        static void Step(Coroutine co)
        {
            co.m_ready = null;
            co.m_waitOn = null;
            co.m_endOfFrame = -1;
            while (!co.m_done)
            {
                var top = co.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { co.m_done = true; Debug.LogException(e); return; }
                if (co.m_done) return;
                if (!more)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0) Finish(co);
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.m_stack.Push(nested); continue; }
                Wait(co, y);
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.m_done = true;
            foreach (var waiter in s_all.ToArray())
                if (waiter.m_waitOn == co && !waiter.m_done && OwnerAlive(waiter)) Step(waiter);
        }

        static void Wait(Coroutine co, object y)
        {
            int frame = Time.frameCount;
            switch (y)
            {
                case WaitForSeconds w:
                    float until = Time.time + w.m_Seconds;
                    co.m_ready = () => Time.frameCount > frame && Time.time >= until;
                    break;
                case WaitForSecondsRealtime r:
                    float untilReal = Time.unscaledTime + r.m_Seconds;
                    co.m_ready = () => Time.frameCount > frame && Time.unscaledTime >= untilReal;
                    break;
                case WaitForEndOfFrame _:
                    co.m_endOfFrame = EngineHost.InEndOfFrame ? frame + 1 : frame;
                    co.m_ready = () => false;
                    break;
                case Coroutine other:
                    co.m_waitOn = other;
                    co.m_ready = () => other.m_done;
                    break;
                case AsyncOperation op:
                    co.m_ready = () => op.isDone;
                    break;
                default: // null and anything else: next frame
                    co.m_ready = () => Time.frameCount > frame;
                    break;
            }
        }

        static bool OwnerAlive(Coroutine c) => !Object.IsNull(c.m_owner) && c.m_owner.gameObject.activeInHierarchy;

        // The coroutine phase of a frame (after Update).
        internal static void Resume()
        {
            foreach (var co in s_all.ToArray())
            {
                if (co.m_done) continue;
                if (!OwnerAlive(co)) { co.m_done = true; continue; }
                if (co.m_endOfFrame < 0 && co.m_ready != null && co.m_ready()) Step(co);
            }
            s_all.RemoveAll(c => c.m_done);
        }

        // After LateUpdate: the WaitForEndOfFrame waiters of this frame.
        internal static void ResumeEndOfFrame()
        {
            foreach (var co in s_all.ToArray())
            {
                if (co.m_done || co.m_endOfFrame < 0 || co.m_endOfFrame > Time.frameCount) continue;
                if (!OwnerAlive(co)) { co.m_done = true; continue; }
                Step(co);
            }
            s_all.RemoveAll(c => c.m_done);
        }
    }

    internal static class Invokes
    {
        sealed class Entry { public MonoBehaviour mb; public string name; public float due, repeat; public bool dead; }
        static readonly List<Entry> s_entries = new List<Entry>();

        internal static void Clear() => s_entries.Clear();

        internal static void Add(MonoBehaviour mb, string name, float time, float repeat) =>
            s_entries.Add(new Entry { mb = mb, name = name, due = Time.time + time, repeat = repeat });

        internal static void Cancel(MonoBehaviour mb, string name)
        {
            foreach (var e in s_entries)
                if (e.mb == (object)mb && (name == null || e.name == name)) e.dead = true;
        }

        internal static bool IsInvoking(MonoBehaviour mb, string name) =>
            s_entries.Any(e => !e.dead && e.mb == (object)mb && (name == null || e.name == name));

        internal static void Fire()
        {
            foreach (var e in s_entries.ToArray())
            {
                if (e.dead) continue;
                if (Object.IsNull(e.mb)) { e.dead = true; continue; }
                if (Time.time < e.due) continue;
                if (e.repeat > 0) e.due += e.repeat; else e.dead = true;
                if (!EngineHost.CallMessage(e.mb, e.name, null))
                    Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.name + " couldn't be called.");
            }
            s_entries.RemoveAll(e => e.dead);
        }
    }
}
