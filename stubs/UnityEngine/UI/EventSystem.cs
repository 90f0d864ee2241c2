// Stand-in for UnityEngine.EventSystems.EventSystem, its input modules and raycasters (selection and pointer state; input comes from UIDriver).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_Systems = new List<EventSystem>();

        private GameObject m_CurrentSelected;
        // True while the deselect and select handlers run.
        private bool m_Switching;

        /// <summary>The object the pointer is over; set by UIDriver while it clicks.</summary>
        internal GameObject pointerOver;

        public static EventSystem current
        {
            get { return s_Systems.Count > 0 ? s_Systems[0] : null; }
            set
            {
                int index = s_Systems.IndexOf(value);
                if (index > 0)
                {
                    s_Systems.RemoveAt(index);
                    s_Systems.Insert(0, value);
                }
            }
        }

        public GameObject currentSelectedGameObject
        {
            get { return m_CurrentSelected; }
        }

        /// <summary>
        /// Sends OnDeselect to the old selection and OnSelect to the new one. A handler that asks
        /// for yet another selection while these run is refused (ExecuteEvents logs what they throw).
        /// </summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (selected == m_CurrentSelected)
            {
                return;
            }
            if (m_Switching)
            {
                Debug.LogError("selecting " + selected + " refused: the selection is changing already");
                return;
            }
            m_Switching = true;
            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
            m_CurrentSelected = selected;
            ExecuteEvents.Execute(selected, pointer, ExecuteEvents.selectHandler);
            m_Switching = false;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            s_Systems.Add(this);
        }

        protected override void OnDisable()
        {
            s_Systems.Remove(this);
            base.OnDisable();
        }
    }

    /// <summary>Input modules do nothing here: the host feeds UI input through UIDriver.</summary>
    public abstract class BaseInputModule : UIBehaviour
    {
    }

    public class StandaloneInputModule : BaseInputModule
    {
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
