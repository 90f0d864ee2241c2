// Stand-in for UnityEngine.EventSystems: UIBehaviour, event data, pointer/select handler interfaces and ExecuteEvents.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of every UI component: the lifecycle methods are protected virtual so that
    /// subclasses (InputFieldEx in the project) can override them.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        /// <summary>Enabled and on an active object.</summary>
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    /// <summary>
    /// This stub only stores the event system and offers nothing else, unlike Unity's
    /// BaseEventData, which also gives used, Use(), currentInputModule and selectedObject.
    /// </summary>
    public class BaseEventData
    {
        private readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            m_EventSystem = eventSystem;
        }

    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            /// <summary>
            /// Left is the only button in this stub, unlike Unity, whose InputButton also has Right
            /// and Middle.
            /// </summary>
            Left = 0,
        }

        /// <summary>
        /// This stub has only these six pointer fields and fills none of them itself, unlike
        /// Unity's PointerEventData, which also carries delta, scroll, raycast results and drag
        /// state that the event system updates.
        /// </summary>
        public Vector2 position;
        public Vector2 pressPosition;
        public InputButton button;
        public int clickCount;
        public GameObject pointerEnter;
        public GameObject pointerPress;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IDeselectHandler : IEventSystemHandler
    {
        void OnDeselect(BaseEventData eventData);
    }

    /// <summary>
    /// Sends an event to the handlers on a GameObject, as Unity's ExecuteEvents does: only enabled
    /// components on an active object receive it, and an exception in one handler is logged
    /// without stopping the others.
    /// </summary>
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler =
            (h, e) => h.OnPointerEnter((PointerEventData)e);
        public static readonly EventFunction<IPointerExitHandler> pointerExitHandler =
            (h, e) => h.OnPointerExit((PointerEventData)e);
        public static readonly EventFunction<IPointerDownHandler> pointerDownHandler =
            (h, e) => h.OnPointerDown((PointerEventData)e);
        public static readonly EventFunction<IPointerUpHandler> pointerUpHandler =
            (h, e) => h.OnPointerUp((PointerEventData)e);
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler =
            (h, e) => h.OnPointerClick((PointerEventData)e);
        public static readonly EventFunction<ISelectHandler> selectHandler =
            (h, e) => h.OnSelect(e);
        public static readonly EventFunction<IDeselectHandler> deselectHandler =
            (h, e) => h.OnDeselect(e);

        private static List<T> GetHandlers<T>(GameObject target) where T : IEventSystemHandler
        {
            List<T> list = new List<T>();
            if (target == null || !target.activeInHierarchy)
            {
                return list;
            }
            foreach (Component c in target.GetComponents<Component>())
            {
                if (c is T)
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && !b.isActiveAndEnabled)
                    {
                        continue;
                    }
                    list.Add((T)(object)c);
                }
            }
            return list;
        }

        /// <summary>Runs the handlers of type T on target; true when there was at least one.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> handlers = GetHandlers<T>(target);
            foreach (T handler in handlers)
            {
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
            return handlers.Count > 0;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
        {
            return GetHandlers<T>(go).Count > 0;
        }

        /// <summary>The object itself or its nearest ancestor that handles T.</summary>
        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            if (root == null)
            {
                return null;
            }
            Transform t = root.transform;
            while (t != null)
            {
                if (CanHandleEvent<T>(t.gameObject))
                {
                    return t.gameObject;
                }
                t = t.parent;
            }
            return null;
        }

        /// <summary>Sends the event to the nearest object from root upwards that handles it; returns that object.</summary>
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            GameObject handler = GetEventHandler<T>(root);
            if (handler != null)
            {
                Execute(handler, eventData, callbackFunction);
            }
            return handler;
        }
    }
}
