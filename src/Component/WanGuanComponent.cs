/*
 * Builds a bent pipe run from up to three 90 degree bends, whose bend and tube radii are both half
 * the diameter in meters (0.04 for 80). The bends are placed by length1/length2 and high1/high2.
 * The parts are then combined, moved, and the children destroyed.
 */
using System;
using UnityEngine;
namespace Bim.Component
{
    public class WanGuanComponent : BaseMultiComponent
    {
        [Range(0, 255)]
        [Header("管径")]
        public float diameter = 80;
        public float length1 = 1f; //长度
        public float length2 = 0.3f;
        public float high1 = 0.3f; //高度
        public float high2 = 0.3f;
        public override void Generate(Vector3 position)
        {
            base.Init();
            for (int i = 0; i < 3; i++)
            {
                ShiXinBanYuanHuanComponent huan = new GameObject().AddComponent<ShiXinBanYuanHuanComponent>();
                huan.transform.SetParent(transform);
                huan.radius_huan = diameter / 2000f;
                huan.radius_gangJing = diameter / 2000;
                huan.angle = 90;
                huan.num_pot = 32;
                if (i == 0)
                {
                    float q = high1 / 2;
                    // If either second dimension is zero, one bend takes the full high1, and
                    // setting i to 3 ends the loop after this pass.
                    if (length2 == 0 || high2 == 0)
                    {
                        q = high1;
                        i = 3;
                    }
                    huan.length = length1;
                    huan.high = q;
                    huan.Generate(new Vector3(length1 - diameter / 1000, -q, 0));
                }
                else if (i == 1)//一条线
                {
                    float q = length2 / 2;
                    // With high2 zero, the middle bend uses the whole of length2 and stops the
                    // loop.
                    if (high2 == 0)
                    {
                        q = length2;
                        i = 3;
                    }
                    // Half of length2 plus 0.0015; the default 0.3 gives 0.1515.
                    huan.length = q + 0.0015f;
                    huan.high = high1 / 2;
                    huan.Generate(new Vector3(length1 + diameter / 1000, -high1 / 2, 0));
                    huan.transform.localRotation = Quaternion.Euler(0, 0, 180);
                }
                else if (i == 2)
                {
                    huan.length = length2 / 2 + 0.0015f;
                    huan.high = high2;
                    // The last bend sits high1 + high2 below the start (0.6 by default), shifted
                    // back along x by the diameter in meters.
                    huan.Generate(new Vector3(length1 + length2 - diameter / 1000, -high1 - high2, 0));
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
