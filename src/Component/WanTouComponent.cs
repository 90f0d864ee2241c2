/*
 * Builds a 92 degree elbow whose bend and tube radii are both half the diameter in meters, with a
 * flange disk at each end placed from the bend's resulting position. The parts are combined,
 * moved, and the children destroyed.
 */
using System;
using UnityEngine;
namespace Bim.Component
{
    public class WanTouComponent : BaseMultiComponent
    {
        [Range(0, 255)]
        [Header("管径")]
        public float diameter = 300f;
        public override void Generate(Vector3 position)
        {
            Init();

            //弯头
            {
                //yuanhuang
                diameter += 0.001f;
                ShiXinBanYuanHuanComponent huan = new GameObject().AddComponent<ShiXinBanYuanHuanComponent>();
                huan.transform.SetParent(transform);
                huan.radius_huan = diameter / 2000;
                huan.radius_gangJing = diameter / 2000;
                huan.angle = 92;
                huan.Generate(new Vector3(-diameter / 1000, -diameter / 1000, 0));
                Vector3 huanPosition = huan.transform.localPosition;
                //添加
                {
                    YuanZhuComponent yc = new GameObject().AddComponent<YuanZhuComponent>();
                    yc.transform.SetParent(transform);
                    // Flanges are a third of the radius thick and 10% wider than the tube: 0.05
                    // and 0.165 for 300.
                    yc.high = diameter / 6000;
                    yc.radius = yc.radius1 = diameter / 2000 + diameter / 20000;
                    // The two flanges use the bend's x and y separately, one turned 90 and the
                    // other 180 degrees about z.
                    yc.Generate(new Vector3(huanPosition.x, 0, 0));
                    yc.transform.localRotation = Quaternion.Euler(0, 0, 90);

                    YuanZhuComponent uy = new GameObject().AddComponent<YuanZhuComponent>();
                    uy.transform.SetParent(transform);
                    uy.high = diameter / 6000;
                    uy.radius = uy.radius1 = diameter / 2000 + diameter / 20000;
                    uy.Generate(new Vector3(0, huanPosition.y, 0));
                    uy.transform.localRotation = Quaternion.Euler(0, 0, 180);
                }
            }
            DoCombine();
            this.transform.localPosition = position;
            foreach (Transform child in this.transform)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }
    }
}
