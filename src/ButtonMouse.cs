using UnityEngine;
using UnityEngine.EventSystems;

namespace Bim
{
    /// <summary>
    /// Put on a side-panel icon button: the pointer over it counts as over the UI, so the camera
    /// ignores drags and the wheel. Leaving the button usually lands on other UI of the same
    /// canvas, so the flag is cleared by the canvas root's UIButtonMouse when the pointer leaves
    /// the UI altogether.
    /// </summary>
    public class ButtonMouse : MonoBehaviour, IPointerEnterHandler
    {
        public void OnPointerEnter(PointerEventData eventData)
        {
            CommonUtils.mouseIsEnterUI = true;
        }
    }
}
