// Stand-in for UnityEngine.UI.Shadow and Outline (text effects: settings kept, nothing drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Shadow : UIBehaviour
    {
    }

    public class Outline : Shadow
    {
    }
}
