/*
 * Builds three stacked hollow rings from diameter and thickness_jingGai, merges them with
 * DoCombine, moves the result to the given position and then destroys the separate rings.
 */
using UnityEngine;

namespace Bim.Component
{
    public class ZhiZuoJingTongComponent : BaseMultiComponent
    {
        #region 井筒宽度

        [Header("直径")]
        [Range(0, 2000)]
        public float diameter = 600f;                           //直径

        #endregion

        #region 井筒壁厚
        /// <summary>
        /// Range only bounds the inspector slider; this value is used directly as a length, while
        /// diameter is divided by 2000 to get a radius.
        /// </summary>
        [Header("壁厚")]
        [Range(0, 2000)]
        public float thickness_jingGai = 0.05f;   //井盖厚度
        #endregion

        [Header("材质")]
        public Material mat;

        public override void Generate(Vector3 position)
        {
            
            this.ComponentType = ComponentType.StandardComponent;
            Init();
            for (int i = 0; i < 3; i++)
            {
                ZhuiTongComponent jinGai = new GameObject().AddComponent<ZhuiTongComponent>();

                jinGai.transform.SetParent(this.transform);

                jinGai.material = mat;

                // Each ring is thickness_jingGai high, placed at y = 0, -t and -2t; with the
                // defaults (600, 0.05) the radii run 0.3 to 0.35, then 0.25 to 0.35, then 0.3 to
                // 0.45.
                if (i == 0)
                {
                    // diameter / 1000 / 2 equals the diameter / 2000 used by the other rings;
                    // diameter is a float, so neither is integer division.
                    jinGai.radiusTop_N = jinGai.radiusBottom_N = diameter / 1000 / 2;
                    jinGai.radiusTop_W = jinGai.radiusBottom_W = diameter / 1000 / 2 + thickness_jingGai;
                    jinGai.high = thickness_jingGai;
                    jinGai.Generate(new Vector3(0, 0, 0));
                }
                else if (i == 1)
                {
                    jinGai.radiusTop_N = jinGai.radiusBottom_N = diameter / 2000 - thickness_jingGai;
                    jinGai.radiusTop_W = jinGai.radiusBottom_W = diameter / 2000 + thickness_jingGai;
                    jinGai.high = thickness_jingGai ;
                    jinGai.Generate(new Vector3(0, -thickness_jingGai , 0));
                }
                else
                {
                    jinGai.radiusTop_N = jinGai.radiusBottom_N = diameter / 2000 ;
                    jinGai.radiusTop_W = jinGai.radiusBottom_W = diameter / 2000 + thickness_jingGai * 3f;
                    jinGai.high = thickness_jingGai;
                    jinGai.Generate(new Vector3(0, -thickness_jingGai * 2, 0));
                }

            }

            

            this.isCombineMaterial = false;

            DoCombine();

            this.transform.localPosition = position;

            foreach (Transform go in this.transform)
            {
                Destroy(go.gameObject);
            }

        }
    }
}
