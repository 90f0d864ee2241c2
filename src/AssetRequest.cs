using System;
using UnityEngine;

namespace Bim
{
    /// <summary>
    /// A running asset step, polled once a frame. When its operation has finished, the first
    /// IsDone read only marks the end (Progress 1), so the caller shows it for a frame; the next
    /// runs the step's completion (error check, bundle hand-over) and reports done. A step that
    /// could not start has no operation and ends the same way.
    /// </summary>
    public class AssetRequest
    {
        private AsyncOperation operation;
        private Action onDone;
        private bool finished;
        private bool ended;

        public AssetRequest(AsyncOperation operation, Action onDone)
        {
            this.operation = operation;
            this.onDone = onDone;
        }

        public bool IsDone
        {
            get
            {
                if (finished)
                    return true;
                if (operation != null && !operation.isDone)
                    return false;
                if (!ended)
                {
                    ended = true;
                    return false;
                }
                finished = true;
                if (onDone != null)
                {
                    try
                    {
                        onDone();
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.Message);
                    }
                }
                return true;
            }
        }

        public float Progress
        {
            get
            {
                if (finished || ended || operation == null)
                    return 1f;
                return operation.progress;
            }
        }
    }
}
