// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (lifecycle state, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Component also has tag, CompareTag, GetComponents and GetComponent(Type). This one
    /// has none of them, only the generic lookups below.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;
        // Lifecycle state kept by the engine's player loop.
        internal bool m_Awoken;
        internal bool m_EnableCalled;
        internal bool m_Started;
        internal bool m_StartQueued;

        public Component()
        {
            m_GameObject = GameObject.s_Constructing;
        }

        public GameObject gameObject
        {
            get { CheckAlive(); return m_GameObject; }
        }

        public Transform transform
        {
            get { CheckAlive(); return m_GameObject.m_Transform; }
        }

        public override string name
        {
            get { CheckAlive(); return m_GameObject.name; }
            set { CheckAlive(); m_GameObject.name = value; }
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;

        public bool enabled
        {
            get { CheckAlive(); return m_Enabled; }
            set
            {
                CheckAlive();
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                Engine.OnBehaviourEnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return !m_Destroyed && m_Enabled && m_GameObject.activeInHierarchy; }
        }
    }

    /// <summary>
    /// Only StartCoroutine(IEnumerator) and Invoke exist here. Unity's StopCoroutine,
    /// StopAllCoroutines, InvokeRepeating, CancelInvoke and StartCoroutine(string) are absent.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        // ---------------- coroutines ----------------

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            CheckAlive();
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("StartCoroutine on '" + m_GameObject.RawName + "', which is inactive: the coroutine does not run");
                return null;
            }
            return Coroutines.Start(this, routine, null);
        }

        // ---------------- Invoke ----------------

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, -1f);
        }
    }
}
