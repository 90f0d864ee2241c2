/*
 * Builds a solid tee fitting from three ZhuiTongComponent pieces sized from two millimetre
 * diameters. Two pieces of diameter_G are turned opposite ways about z, and one of diameter_Z is
 * turned about x. The pieces go through DoCombine, then the helper children are destroyed.
 */
using UnityEngine;

namespace Bim.Component
{
    public class SanTongComponent : BaseMultiComponent
    {
        public ZhuiTongComponent sanTong;
        public float diameter_G = 40;
        public float diameter_Z = 40;
        private float length;
        public override void Generate(Vector3 position)
        {
            this.ComponentType = ComponentType.StandardComponent;
            Init();
            // Every piece's length comes from diameter_G, including the branch, e.g. 40 gives
            // 0.04.
            length = diameter_G / 1000;

            for (int i = 0; i < 3; i++)
            {
                GameObject obj = new GameObject();
                sanTong = obj.AddComponent<ZhuiTongComponent>();
                sanTong.transform.parent = this.transform;
                if (i != 2)
                {
                    // Arms run 7/8 of the length plus a collar of 1/8, and inner radii of 0 make
                    // them solid. The radius is half the diameter plus 1.2 mm, and the collar is
                    // 5% wider, e.g. 40 gives 0.0212 and 0.0222.
                    sanTong.high = length - length / 8;
                    sanTong.radiusTop_N = sanTong.radiusBottom_N = 0;
                    sanTong.radiusTop_W = sanTong.radiusBottom_W = (diameter_G / 2000) + 0.0012f;
                    sanTong.radiusBottom1_N = sanTong.radiusBottom2_N = 0;
                    sanTong.radiusBottom1_W = sanTong.radiusBottom2_W = diameter_G / 2000 + (diameter_G / 2000) * 0.05f + 0.0012f;
                    sanTong.highBottom2 = length / 8;
                    sanTong.Generate(new Vector3(0, 0, 0));
                    sanTong.transform.localRotation = Quaternion.Euler(0, 0, -90);
                    if (i == 1)
                        sanTong.transform.localRotation = Quaternion.Euler(0, 0, 90);                 
                }
                else
                {
                    sanTong.high = length;
                    sanTong.radiusTop_N = sanTong.radiusBottom_N = 0;
                    sanTong.radiusTop_W = sanTong.radiusBottom_W = (diameter_Z / 2000) + 0.0012f;
                    sanTong.radiusBottom1_N = sanTong.radiusBottom2_N = 0;
                    sanTong.radiusBottom1_W = sanTong.radiusBottom2_W = diameter_Z / 2000 + (diameter_Z / 2000) * 0.05f + 0.0012f;
                    // The branch collar is a fifth of the length instead of an eighth.
                    sanTong.highBottom2 = length / 5;
                    sanTong.Generate(new Vector3(0, 0, 0));
                    sanTong.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                }
            }

            this.DoCombine();
            this.transform.localPosition = position;

            foreach (Transform item in this.transform)
            {
                GameObject.Destroy(item.gameObject);
            }
        }

    }
}
