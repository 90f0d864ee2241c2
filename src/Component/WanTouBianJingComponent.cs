/*
 * Builds a reducing elbow. A 91 degree bend sized by the smaller diameter carries a flange disk at
 * its end. A cone section then widens from the smaller to the larger diameter, with a second
 * flange disk at its far end. The parts are combined and the object moved; the child objects are
 * left in place here.
 */
using System;
using UnityEngine;
namespace Bim.Component
{
    public class WanTouBianJingComponent : BaseMultiComponent
    {
        [Range(0, 255)]
        [Header("管径")]
        public float diameter_max = 80;
        [Range(0, 255)]
        [Header("管径")]
        public float diameter_min = 75;

        /// <summary>
        /// Set by Generate: distanceY is the bend's offset, and distanceX adds the larger radius to
        /// it.
        /// </summary>
        public float distanceY;//偏移y
        public float distanceX;//偏移x

        public override void Generate(Vector3 position)
        {
            Init();

            // Each call adds 0.001 to the public field, so repeated calls keep raising it.
            diameter_max += 0.001f;
            //弯头
            {
                //yuanhuang

                ShiXinBanYuanHuanComponent huan = new GameObject().AddComponent<ShiXinBanYuanHuanComponent>();
                huan.transform.SetParent(transform);
                huan.num_pot = 32;
                huan.radius_huan = diameter_min / 2000f;
                huan.radius_gangJing = diameter_min / 2000f;
                huan.angle = 91;
                // Bend radius plus tube radius, which equals diameter_min/1000: 0.075 for the
                // default 75.
                distanceY = huan.radius_gangJing + huan.radius_huan;
                huan.Generate(new Vector3(-distanceY, -distanceY, 0));
                Vector3 huanPosition = huan.transform.localPosition;
                YuanZhuComponent yuandian1 = new GameObject().AddComponent<YuanZhuComponent>();
                yuandian1.transform.SetParent(transform);
                yuandian1.high = diameter_min / 6000f;
                yuandian1.radius = yuandian1.radius1 = diameter_min / 2000f + diameter_min / 20000f;
                yuandian1.Generate(new Vector3(0, huanPosition.y, 0));
                yuandian1.transform.localRotation = Quaternion.Euler(0, 0, 180);

                ZhuiTongComponent zhuiTong = new GameObject().AddComponent<ZhuiTongComponent>();
                zhuiTong.transform.SetParent(transform);
                // Cone heights are 30% and 70% of the larger radius, with walls 0.0001 thick.
                zhuiTong.high = diameter_max / 2000 * 0.3f;
                zhuiTong.highBottom1 = diameter_max / 2000 * 0.7f;
                zhuiTong.radiusTop_N = diameter_min / 2000f;
                zhuiTong.radiusTop_W = zhuiTong.radiusTop_N + 0.0001f;
                zhuiTong.radiusBottom_N = zhuiTong.radiusBottom1_N = diameter_max / 2000f;
                zhuiTong.radiusBottom_W = zhuiTong.radiusBottom1_W = zhuiTong.radiusBottom_N + 0.0001f;
                distanceX = distanceY + diameter_max / 2000f;
                zhuiTong.Generate(new Vector3(-diameter_min / 1000, 0, 0));
                zhuiTong.transform.localRotation = Quaternion.Euler(0, 0, -90);

                YuanZhuComponent yuandian2 = new GameObject().AddComponent<YuanZhuComponent>();
                yuandian2.transform.SetParent(transform);
                yuandian2.high = diameter_max / 6000f;
                yuandian2.radius = yuandian2.radius1 = diameter_max / 2000f + diameter_max / 20000f;
                // The far flange sits at the cone's two heights plus the small pipe diameter: for
                // 80 and 75 this is 0.012 + 0.028 + 0.075 = 0.115 along -x.
                float tmp = zhuiTong.high + zhuiTong.highBottom1 + diameter_min / 1000;
                yuandian2.Generate(new Vector3(-tmp, 0, 0));
                yuandian2.transform.localRotation = Quaternion.Euler(0, 0, 90);
            }

            DoCombine();
            this.transform.localPosition = position;
        }
    }
}
