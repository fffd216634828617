// Stand-in for UnityEngine.Events (UnityAction / UnityEvent): listeners kept in a list and called in the order added.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>What the typed events share: the runtime listener list.</summary>
    public abstract class UnityEventBase
    {
        private readonly List<System.Delegate> _calls = new List<System.Delegate>();

        protected void AddCall(System.Delegate call)
        {
            if (call != null) _calls.Add(call);
        }

        // Removes every registration of that listener (same target and method).
        protected void RemoveCall(System.Delegate call)
        {
            if (call == null) return;
            _calls.RemoveAll(c => c.Target == call.Target && c.Method == call.Method);
        }

        public void RemoveAllListeners()
        {
            _calls.Clear();
        }

        // A copy, so listeners added or removed while the event runs take effect next time; as in Unity,
        // a listener whose target object has been destroyed is not called.
        protected System.Delegate[] Calls()
        {
            return _calls.FindAll(c => !(c.Target is Object o) || o).ToArray();
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke()
        {
            foreach (System.Delegate d in Calls()) ((UnityAction)d)();
        }
    }

    // Abstract in Unity 5; concrete here because the game also creates UnityEvent<string> directly.
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        public void Invoke(T0 arg0)
        {
            foreach (System.Delegate d in Calls()) ((UnityAction<T0>)d)(arg0);
        }
    }

    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { RemoveCall(call); }
        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (System.Delegate d in Calls()) ((UnityAction<T0, T1>)d)(arg0, arg1);
        }
    }

    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0, T1, T2> call) { RemoveCall(call); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            foreach (System.Delegate d in Calls()) ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2);
        }
    }
}
