// Stand-in for UnityEngine.Events (Unity engine): UnityAction delegates and UnityEvent with runtime listeners only.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners are invoked over a copy, so a listener may add or remove listeners while the event runs.
    // The list is created lazily: a clone made by Instantiate starts with no listeners (as runtime listeners in Unity).
    public abstract class UnityEventBase
    {
        [NonSerialized] private List<Delegate> calls;

        protected void Add(Delegate call)
        {
            if (call != null)
            {
                (calls ??= new List<Delegate>()).Add(call);
            }
        }

        protected void Remove(Delegate call)
        {
            calls?.Remove(call);
        }

        protected Delegate[] Calls()
        {
            return calls == null ? Array.Empty<Delegate>() : calls.ToArray();
        }

        public void RemoveAllListeners()
        {
            calls?.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }

        public void Invoke()
        {
            foreach (UnityAction call in Calls())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Calls())
            {
                call(arg0);
            }
        }
    }
}
