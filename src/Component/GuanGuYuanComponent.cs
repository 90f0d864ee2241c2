/*
 * Builds a ring mesh from two ShiXinBanYuanHuan children that share one material and one size, the
 * second mirrored across Y. DoCombine then runs, the result is moved to position and the helper
 * children are destroyed.
 */
using Vectrosity;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.UI;

namespace Bim.Component
{
    public class GuanGuYuanComponent : BaseMultiComponent
    {
        [Range(0f, 255f)]
        [Header("半径")]
        public float radius_huan = 0.5f;
        [Range(0f, 10000f)]
        [Header("直径")]
        public float diameter_guan = 500f;
        [Header("管箍")]
        public Material mat;

        public override void Generate(Vector3 position)
        {
            this.ComponentType = ComponentType.StandardComponent;
            Init();
            for (int i = 0; i < 2; i++)
            {
                var shiXinBanYuanHuanComponent = new GameObject().AddComponent<ShiXinBanYuanHuanComponent>();
                shiXinBanYuanHuanComponent.transform.SetParent(transform);
                shiXinBanYuanHuanComponent.material = this.mat;
                shiXinBanYuanHuanComponent.radius_huan = this.radius_huan;
                // Halves diameter_guan and divides it by 1000, so the default 500 gives 0.25;
                // radius_huan is passed through unchanged.
                shiXinBanYuanHuanComponent.radius_gangJing = this.diameter_guan / 2000;
                shiXinBanYuanHuanComponent.Generate(new Vector3(0,0,0));
                if (i == 1)
                {
                    // Scale (1,-1,1) flips the second copy about the XZ plane so it mirrors the
                    // first one.
                    shiXinBanYuanHuanComponent.transform.localScale = new Vector3(1f,-1f,1f);
                }
            }
            isCombineMaterial = false;
            DoCombine();
            transform.localPosition = position;
            foreach (Transform tmp in transform)
            {
                Destroy(tmp.gameObject);
            }

        }
    }
}
