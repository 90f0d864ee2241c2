/*
 * InputField subclass whose lifecycle overrides only call the base. DestroyAsset destroys the
 * field's m_Mesh immediately when present and clears the reference, so later null checks see no
 * mesh.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Bim
{
    public class InputFieldEx : InputField
    {
        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        public void DestroyAsset()
        {
            if (m_Mesh != null)
            {
                DestroyImmediate(m_Mesh);
            }

            m_Mesh = null;
        }
    }
}
