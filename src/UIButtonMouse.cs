using UnityEngine;
using UnityEngine.EventSystems;

namespace Bim
{
    /// <summary>
    /// Put on the UI canvas root: while the pointer is over any of its UI the camera ignores drags and the wheel.
    /// </summary>
    public class UIButtonMouse : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public void OnPointerEnter(PointerEventData eventData)
        {
            CommonUtils.mouseIsEnterUI = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            CommonUtils.mouseIsEnterUI = false;
        }

        /// <summary>
        /// A hidden or destroyed UI gets no exit event, so the flag is released here.
        /// </summary>
        private void OnDisable()
        {
            CommonUtils.mouseIsEnterUI = false;
        }
    }
}
