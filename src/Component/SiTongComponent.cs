/*
 * Builds a four-way fitting from four cone shells generated at the origin, each as long as the
 * pipe diameter in meters. Two are sized from the pipe diameter and turned ±90 about z; two are
 * sized from the plug diameter and turned ±90 about x. The cones are combined, the object is moved
 * to the given position, and the children are destroyed.
 */
using System;
using UnityEngine;
namespace Bim.Component
{
    public class SiTongComponent : BaseMultiComponent
    {
        public float diameter_G = 40;               //管道直径
        public float diameter_Z = 32;               //丝堵直径
        private float length;

        /// <summary>
        /// Each pass overwrites this, so after Generate it holds the fourth cone created.
        /// </summary>
        public ZhuiTongComponent siTong;

        public override void Generate(Vector3 position)
        {
            {
                ComponentType = ComponentType.StandardComponent;
                base.Init();
                // Pipe diameter divided by 1000; the default 40 gives an arm length of 0.04.
                length = (diameter_G / 1000f);//管长度

                //cone
                for (int i = 0; i < 4; i++)
                {
                    GameObject obj = new GameObject();
                    siTong = obj.AddComponent<ZhuiTongComponent>();
                    siTong.transform.parent = transform;
                    if (i == 0 || i == 1)
                    {
                        siTong.high = length;
                        siTong.radiusTop_N = siTong.radiusBottom_N = 0;
                        // Pipe arms have an outer radius of 0.0212 for the default 40. The base
                        // radius is 5% larger, and highBottom2 is a third of the arm length.
                        siTong.radiusTop_W = siTong.radiusBottom_W = diameter_G / 2000f + 0.0012f;
                        siTong.radiusBottom1_N = siTong.radiusBottom2_N = 0;
                        siTong.radiusBottom1_W = siTong.radiusBottom2_W = diameter_G / 2000f + (diameter_G / 2000f) * 0.05f + 0.0012f;
                        siTong.highBottom2 = length / 3;
                        siTong.Generate(new Vector3(0, 0, 0));
                        if (i == 0)
                        {
                            siTong.transform.localRotation = Quaternion.Euler(0, 0, -90);
                        }
                        if (i == 1)
                        {

                            siTong.transform.localRotation = Quaternion.Euler(0, 0, 90);
                        }
                    }
                    else
                    {
                        siTong.high = length;
                        siTong.radiusTop_N = siTong.radiusBottom_N = 0;
                        // Plug arms use diameter_Z: an outer radius of 0.0172 and a base radius of
                        // 0.016 for the default 32.
                        siTong.radiusTop_W = siTong.radiusBottom_W = diameter_Z / 2000f + 0.0012f;
                        siTong.radiusBottom1_N = siTong.radiusBottom2_N = 0;
                        siTong.radiusBottom1_W = siTong.radiusBottom2_W = diameter_Z / 2000f;
                        siTong.highBottom2 = length / 3;
                        siTong.Generate(new Vector3(0, 0, 0));
                        if (i == 2)
                        {
                            siTong.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                        }
                        if (i == 3)
                        {

                            siTong.transform.localRotation = Quaternion.Euler(90, 0, 0);
                        }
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
}
