// Stand-in for UnityEngine.Events (UnityAction delegates and UnityEvent with runtime listeners).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Keeps the listeners in the order they were added; Invoke calls a snapshot, so a listener
    /// may add or remove listeners while the event runs. An exception from a listener goes to the
    /// caller (ExecuteEvents logs it for clicks).
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        // Runtime listeners are not serialized: Instantiate gives the copy an event without them, as in Unity.
        [NonSerialized] private List<Delegate> m_Listeners;

        private List<Delegate> listeners
        {
            get { return m_Listeners ?? (m_Listeners = new List<Delegate>()); }
        }

        protected void AddDelegate(Delegate call)
        {
            if (call != null)
            {
                listeners.Add(call);
            }
        }

        protected void InvokeAll(Action<Delegate> call)
        {
            Delegate[] snapshot = listeners.ToArray();
            foreach (Delegate d in snapshot)
            {
                call(d);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddDelegate(call);
        }

        public void Invoke()
        {
            InvokeAll(d => ((UnityAction)d)());
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddDelegate(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokeAll(d => ((UnityAction<T0>)d)(arg0));
        }
    }
}
