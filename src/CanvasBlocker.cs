/*
 * Provides a UI blocker that is shown with a callback. The first pointer click or Invoke call
 * hides it and runs the queued callbacks once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Bim
{
    public class CanvasBlocker : MonoBehaviour, IPointerClickHandler
    {
        public System.Action OnClick;

        public void Active(bool b)
        {
            gameObject.SetActive(b);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Active(false);
            if (OnClick != null)
            {
                System.Action callback = OnClick;
                // The delegate is cleared before the callback runs, so a callback that calls Open
                // again keeps its new listener. Later clicks do not repeat the old callback.
                OnClick = null;
                callback.Invoke();
            }
        }

        void AddListener(System.Action action)
        {
            if (OnClick == null)
                OnClick = action;
            else
                OnClick += action;
        }

        /// <summary>
        /// If Open is called several times before a click, the callbacks build up and all of them
        /// run on that one click.
        /// </summary>
        public void Open(System.Action action)
        {
            AddListener(action);
            Active(true);
        }

        public void Invoke()
        {
            Active(false);
            if (OnClick != null)
            {
                System.Action callback = OnClick;
                OnClick = null;
                callback.Invoke();
            }
        }
    }
}
