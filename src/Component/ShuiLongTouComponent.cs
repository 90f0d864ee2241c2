/*
 * Builds a faucet from a 90 degree bent spout, two eight-sided rings at its ends, and four
 * cylinders forming a stem and a sideways handle. Everything is sized from the bore diameter
 * (divided by 2000 to give a radius in meters) and the fixed bend radius radius_huan. The parts
 * are then combined, the object is moved to the given position, and the child objects are
 * destroyed.
 */
using System;
using UnityEngine;
namespace Bim.Component
{
    public class ShuiLongTouComponent : BaseMultiComponent
    {
        [Range(0, 255)]
        [Header("内径")]
        public float diameter = 25;//公称直径

        /// <summary>
        /// Fixed bend radius of 0.02; most offsets below are multiples of it.
        /// </summary>
        private float radius_huan = 0.020f;
        public Material mat;

        public override void Generate(Vector3 position)
        {
            ComponentType = ComponentType.StandardComponent;
            base.Init();

            //管
            {
                GameObject objMat = new GameObject();
                ShiXinBanYuanHuanComponent guan = objMat.AddComponent<ShiXinBanYuanHuanComponent>();
                guan.transform.SetParent(transform);
                guan.material = mat;
                guan.name = "管";
                guan.angle = 90;
                guan.radius_huan = radius_huan;
                guan.length = radius_huan * 2;
                guan.radius_gangJing = diameter / 2000;
                // With the default 25 the bore radius is 0.0125, so the bend is placed at (0.04,
                // -0.0325, 0).
                guan.Generate(new Vector3(radius_huan * 2, -radius_huan - diameter / 2000, 0));
            }
            //头尾
            for (int i = 0; i < 2; i++)
            {
                // End rings are 10% wider than the bore and 0.006 long. Ring 0 sits at the origin
                // turned onto x; ring 1 sits at the spout's far end, 0.0725 along x for the
                // default size.
                float radius = diameter / 2000 * 1.1f;
                GameObject objMat = new GameObject();
                YuanZhuComponent duo = objMat.AddComponent<YuanZhuComponent>();
                objMat.transform.SetParent(transform);
                duo.material = mat;
                duo.name = "头尾";
                duo.number_pot = 8;
                duo.high = radius_huan / 10 * 3;
                duo.radius1 = duo.radius = radius;
                if (i == 0)
                {
                    duo.Generate(new Vector3(0, 0, 0));
                    duo.transform.localRotation = Quaternion.Euler(0, 0, -90);
                }
                else
                {
                    float r = diameter / 2000 * 1f;
                    duo.Generate(new Vector3(radius_huan * 3 + r, -radius_huan - r, 0));
                }
            }
            //圆柱体
            {
                //轴
                for (int i = 0; i < 4; i++)
                {
                    GameObject objMat = new GameObject();
                    YuanZhuComponent yz = objMat.AddComponent<YuanZhuComponent>();
                    objMat.transform.SetParent(transform);
                    objMat.name = "轴";
                    yz.material = mat;
                    yz.number_pot = 8;
                    if (i == 0)
                    {
                        float r = diameter / 2000 * 1.1f;
                        yz.high = (radius_huan / 10) * 1.1f;
                        yz.radius1 = yz.radius = r;
                        yz.Generate(new Vector3(radius_huan * 2, r - yz.high, 0));
                    }
                    else if (i == 1)
                    {
                        float r = diameter / 2000 * 1f;
                        yz.high = (radius_huan / 10) * 2.2f;
                        yz.radius1 = yz.radius = r;
                        yz.Generate(new Vector3(radius_huan * 2, r, 0));
                    }
                    else if (i == 2)
                    {
                        float r = diameter / 2000 * 0.2f;
                        yz.high = radius_huan * 2;
                        yz.radius1 = yz.radius = r;
                        yz.Generate(new Vector3(radius_huan * 2, r, 0));
                    }
                    else
                    {
                        float r = diameter / 2000 * 0.1f;
                        yz.high = radius_huan * 2;
                        yz.radius1 = yz.radius = r * 2;
                        yz.Generate(new Vector3(radius_huan * 2 + radius_huan, r * 2 + radius_huan * 2, 0));
                        yz.transform.localRotation = Quaternion.Euler(0, 0, 90);
                    }
                }
            }
            isCombineMaterial = false;
            DoCombine();
            this.transform.localPosition = position;
            foreach (Transform child in this.transform)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }
    }
}
