/*
 * Fills any of the mesh collider, mesh filter, mesh renderer and highlight fields that are still
 * null before a model group builds its parts.
 */
using Bim;

namespace ModelGroup
{
    /// <summary>
    /// 水闸模组
    /// </summary>
    public abstract class BaseModelGroup : BaseObject
    {
        /// <summary>
        /// The three mesh fields are looked up on this object; the highlight component is instead
        /// added as a new component when its field is null.
        /// </summary>
        protected void Init()
        {
            if (meshCollider == null)
            {
                meshCollider = GetComponent<UnityEngine.MeshCollider>();
            }
            if (meshFilter == null)
            {
                meshFilter = GetComponent<UnityEngine.MeshFilter>();
            }
            if (meshRenderer == null)
            {
                meshRenderer = GetComponent<UnityEngine.MeshRenderer>();
            }
            if (highlightableObject == null)
            {
                highlightableObject = gameObject.AddComponent<HighlightableObject>();
            }
        }
    }
}
