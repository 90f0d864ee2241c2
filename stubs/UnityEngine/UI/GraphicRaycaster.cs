// Stand-in for UnityEngine.UI.GraphicRaycaster (present on canvases; hits come from UIDriver paths, not raycasts).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
    }
}
