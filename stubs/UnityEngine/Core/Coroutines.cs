// Stand-in for Unity's coroutine scheduler and yield instructions (YieldInstruction, WaitForSeconds,
// WaitForEndOfFrame, CustomYieldInstruction, WaitUntil/WaitWhile, Coroutine, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal bool m_EndOfFrame;
        internal float m_ResumeTime = -1f;
        internal Coroutine m_WaitCoroutine;
        internal AsyncOperation m_WaitOperation;
        internal int m_LastStepFrame;

        internal Coroutine()
        {
        }
    }

    /// <summary>An operation that finishes later; yield it in a coroutine to wait for isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;
        /// <summary>
        /// This field is private and has no event accessor, so unlike Unity's
        /// AsyncOperation.completed nothing can subscribe, and Complete raises no callback. Unity's
        /// allowSceneActivation and priority are not defined either.
        /// </summary>
        private Action<AsyncOperation> m_Completed;

        public virtual bool isDone
        {
            get { return m_IsDone; }
        }

        public virtual float progress
        {
            get { return m_Progress; }
        }

        /// <summary>Marks the operation done (progress 1) and raises completed.</summary>
        internal void Complete()
        {
            if (m_IsDone)
            {
                return;
            }
            m_Progress = 1f;
            m_IsDone = true;
            Action<AsyncOperation> c = m_Completed;
            m_Completed = null;
            if (c != null)
            {
                try
                {
                    c(this);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine();
            co.m_Owner = owner;
            co.m_Root = routine;
            co.m_MethodName = methodName;
            co.m_Stack.Push(routine);
            s_Running.Add(co);
            Step(co);
            return co;
        }

        private static void Finish(Coroutine co)
        {
            co.m_Done = true;
            co.m_Stack.Clear();
            s_Running.Remove(co);
        }

        /// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
        private static void Step(Coroutine co)
        {
            co.m_LastStepFrame = Time.frameCount;
            co.m_EndOfFrame = false;
            co.m_ResumeTime = -1f;
            co.m_WaitCoroutine = null;
            co.m_WaitOperation = null;
            while (!co.m_Done)
            {
                if (co.m_Stack.Count == 0)
                {
                    Finish(co);
                    return;
                }
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    co.m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is Coroutine wait)
                {
                    if (wait.m_Done)
                    {
                        continue;
                    }
                    co.m_WaitCoroutine = wait;
                    return;
                }
                if (y is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                if (y is AsyncOperation op)
                {
                    co.m_WaitOperation = op;
                    return;
                }
                if (y is WaitForSeconds w)
                {
                    co.m_ResumeTime = Time.time + w.m_Seconds;
                    return;
                }
                // Unity resumes a yielded WaitForFixedUpdate right after the next physics step,
                // possibly several times in one frame. The fall-through below instead waits for
                // the next Process pass after Update, whether or not a fixed step ran.
                if (y is WaitForEndOfFrame)
                {
                    co.m_EndOfFrame = true;
                    return;
                }
                // null, 0, WaitForFixedUpdate and anything else: the next frame.
                return;
            }
        }

        /// <summary>Resumes the coroutines whose wait is over: endOfFrame false after Update, true at the end of the frame.</summary>
        internal static void Process(bool endOfFrame)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Done)
                {
                    continue;
                }
                if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy)
                {
                    Finish(co);
                    continue;
                }
                if (endOfFrame)
                {
                    if (co.m_EndOfFrame)
                    {
                        Step(co);
                    }
                    continue;
                }
                if (co.m_EndOfFrame || co.m_LastStepFrame == Time.frameCount)
                {
                    continue;
                }
                // A waiting coroutine resumes only when this loop reaches it after the awaited one
                // is done. That is in the same pass if it comes later in s_Running, otherwise a
                // frame later. Unity resumes the caller as soon as the awaited coroutine ends.
                if (co.m_WaitCoroutine != null && !co.m_WaitCoroutine.m_Done)
                {
                    continue;
                }
                if (co.m_WaitOperation != null && !co.m_WaitOperation.isDone)
                {
                    continue;
                }
                if (co.m_ResumeTime >= 0f && Time.time < co.m_ResumeTime)
                {
                    continue;
                }
                Step(co);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Owner == (object)owner)
                {
                    Finish(co);
                }
            }
        }

        internal static void StopAllOn(GameObject go)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Owner.m_GameObject == (object)go)
                {
                    Finish(co);
                }
            }
        }
    }
}
