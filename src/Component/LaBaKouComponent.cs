/*
 * Builds a flared pipe mouth as a single tapered shell. A temporary ZhuiTongComponent child is
 * sized from the millimetre diameter and the length, then generated. DoCombine runs while that
 * child still exists, and afterwards every direct child is destroyed.
 */
using System;
using UnityEngine;

namespace Bim.Component
{
    public class LaBaKouComponent : BaseMultiComponent
    {
        [Header("管径")]
        [Range(0, 10000)]
        public float diameter = 300;
        [Header("长度")]
        [Range(0, 255)]
        public float length = 0.3f;

        public override void Generate(Vector3 position)
        {
            this.ComponentType = ComponentType.StandardComponent;
            Init();

            ZhuiTongComponent comonent_ZhuiTong = new GameObject().AddComponent<ZhuiTongComponent>();
            comonent_ZhuiTong.transform.SetParent(this.transform);

            // The inner top radius is half the diameter in metres, and each outer radius adds a 5
            // mm wall. The bottom radius grows by half the length, e.g. diameter 300 and length
            // 0.3 give 0.15 at the top and 0.3 at the bottom.
            comonent_ZhuiTong.radiusTop_N = this.diameter* 0.5f / 1000;
            comonent_ZhuiTong.radiusTop_W = this.diameter * 0.5f / 1000 + 0.005f;
            comonent_ZhuiTong.radiusBottom_N = (this.diameter* 0.5f + length* 500f) / 1000;
            comonent_ZhuiTong.radiusBottom_W = comonent_ZhuiTong.radiusBottom_N + 0.005f;
            comonent_ZhuiTong.high = length;


            comonent_ZhuiTong.Generate(new Vector3(0, 0, 0));

            this.DoCombine();
            this.transform.localPosition = position;

            foreach (Transform item in this.transform)
            {
                GameObject.Destroy(item.gameObject);
            }
        }
    }
}
