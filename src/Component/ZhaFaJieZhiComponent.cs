/*
 * Builds a valve model from generated primitive meshes, all sized from the integer diameter: two
 * pipe pieces, a ring wheel, five spokes and a stacked shaft. Generate fixes length first and then
 * calls the four builders in an order that matters. The wheel builder stores radius_lun and
 * positionLun, which the spoke and shaft builders read. After isCombineMaterial is cleared and
 * DoCombine runs, the object is moved to the given position and every direct child game object is
 * destroyed.
 */
namespace Bim.Component
{
    using UnityEngine;
    public class ZhaFaJieZhiComponent : BaseMultiComponent
    {
        /// <summary>
        /// 直径
        /// </summary>
        public int diameter = 40;
        /// <summary>
        /// Generate overwrites this with twice the diameter over 1000 (0.08 for the default 40), so
        /// a value set before Generate is lost.
        /// </summary>
        public float length;
        /// <summary>
        /// Wheel height, written by SetToZhuanPan and read by SetToFuTiao and SetToZhuanBin.
        /// </summary>
        float positionLun;
        /// <summary>
        /// Wheel radius, with the same writer and readers as positionLun.
        /// </summary>
        float radius_lun;
        //材质，转盘
        [Header("转盘")]
        public Material mat1;
        //材质，水管
        [Header("水管")]
        public Material mat2;
        //水管
        void SetToShuiGuan()
        {
            for (int i = 0; i < 2; i++)
            {
                GameObject GuanZi = new GameObject();
                ShenGuanComponent g = GuanZi.AddComponent<ShenGuanComponent>();
                g.transform.SetParent(this.transform);
                // The float literal keeps the int division from truncating; a diameter of 40 gives
                // 0.02.
                g.radius = diameter / 2000.0f;
                g.thickness = 0.003f;
                GuanZi.name = "水管";
                g.material = mat2;
                {
                    if (i == 0)
                    {
                        g.length = length;
                        // The full-length piece is offset by -length/2 on x (-0.04 for diameter
                        // 40).
                        g.Generate(new Vector3(-length / 2, 0, 0));
                    }
                    else
                    {
                        // The half-length branch starts at the origin and is turned 90 degrees
                        // about Z.
                        g.length = length / 2;
                        g.Generate(new Vector3(0, 0, 0));
                        g.transform.localRotation = Quaternion.Euler(0, 0, 90);
                    }
                }
            }

        }
        //转盘
        void SetToZhuanPan()
        {
            // There are three bands. Below 50 the radius is diameter/2000 (40 gives 0.02), from 50
            // to 79 it is diameter/1000 (60 gives 0.06), and from 80 up it is fixed at 0.05.
            if (diameter < 50)
            {
                radius_lun = diameter / 2000.0f;
            }
            else if (diameter < 80)
            {
                radius_lun = diameter / 1000.0f;
            }
            else
            {
                radius_lun = 0.05f;
            }
            GameObject GuanZi = new GameObject();
            ShiXinBanYuanHuanComponent g = GuanZi.AddComponent<ShiXinBanYuanHuanComponent>();
            g.transform.SetParent(this.transform);
            g.material = mat1;
            GuanZi.name = "转盘";
            g.radius_huan = radius_lun;
            // The ring tube radius is 12% of the pipe radius, 0.0024 for diameter 40, the same as
            // the first shaft segment.
            g.radius_gangJing = diameter / 2000.0f * 0.12f;
            g.angle = 360;
            // Same value as length: 0.08 for diameter 40.
            positionLun = diameter / 1000.0f * 2;
            g.Generate(new Vector3(0, positionLun, 0));
            g.transform.localRotation = Quaternion.Euler(90, 0, 0);
        }
        //辐条
        void SetToFuTiao()
        {
            // Five spokes, 72 degrees apart about Y, covering the full turn.
            for (int y = 0; y < 5; y++)
            {
                GameObject GuanZi = new GameObject();
                YuanZhuComponent g = GuanZi.AddComponent<YuanZhuComponent>();
                g.transform.SetParent(this.transform);
                g.number_pot = 32;
                g.radius1 = 0;
                g.material = mat1;
                g.name = "辐条";
                g.radius = diameter / 2000.0f * 0.1f;
                // A height of r/sin75 at a 75 degree tilt gives a horizontal reach of r and a rise
                // of r/tan75. The start y subtracts that rise from positionLun. For r = 0.02, the
                // height is about 0.0207 and the start is about 0.08 - 0.0054 = 0.0746.
                g.high = radius_lun / Mathf.Sin(75 * Bim.CommonUtils.DEGREE);
                g.Generate(new Vector3(0, positionLun - radius_lun / Mathf.Tan(75 * Bim.CommonUtils.DEGREE), 0));
                g.transform.localRotation = Quaternion.Euler(75, 72 * y, 0);
                g.transform.localScale = new Vector3(1.5f, 1.05f, 0.6f);
            }
        }
        //转盘轴
        void SetToZhuanBin()
        {
            // Equal to positionLun, so the central stem reaches the wheel height.
            float high = diameter / 1000.0f * 2;
            for (int y = 0; y < 5; y++)
            {
                GameObject GuanZi = new GameObject();
                YuanZhuComponent g = GuanZi.AddComponent<YuanZhuComponent>();
                g.transform.SetParent(this.transform);
                g.number_pot = 32;
                g.radius1 = 0;
                g.material = mat2;
                g.name = "轴";

                if (y == 0)
                {
                    g.radius = diameter / 2000.0f * 0.12f;
                    g.high = high;
                    g.Generate(new Vector3(0, 0, 0));
                }
                else if (y == 1)
                {
                    // Six-sided hub at the spokes' base height, with radius 0.0048 and height
                    // 0.0036 for diameter 40.
                    g.number_pot = 6;
                    g.radius = diameter / 2000.0f * 0.24f;
                    g.high = diameter / 2000.0f * 0.18f;
                    g.Generate(new Vector3(0, positionLun - radius_lun / Mathf.Tan(75 * Bim.CommonUtils.DEGREE), 0));
                }
                else if (y == 2)
                {
                    // Segments 4, 3 and 2 stack upward from diameter/1000 in steps of g.high. For
                    // diameter 40 they start at 0.04, 0.0464 and 0.0528, with radii 0.02, 0.014
                    // and 0.01.
                    g.radius = diameter / 2000.0f * 0.5f;
                    g.high = high * 0.08f;
                    // g.high is assigned just above, so the offset uses this segment's own height.
                    g.Generate(new Vector3(0, diameter / 1000.0f + g.high * 2, 0));
                }
                else if (y == 3)
                {
                    g.radius = diameter / 2000.0f * 0.7f;
                    g.high = high * 0.08f;
                    g.Generate(new Vector3(0, diameter / 1000.0f + g.high, 0));
                }
                else if (y == 4)
                {
                    g.radius = diameter / 2000.0f;
                    g.high = high * 0.08f;
                    g.Generate(new Vector3(0, diameter / 1000.0f, 0));
                }
            }

        }

        public override void Generate(Vector3 position)
        {
            ComponentType = ComponentType.StandardComponent;
            Init();
            length = diameter / 1000.0f * 2;
            // Must run before the spoke and shaft builders, which read the wheel fields it sets.
            SetToZhuanPan();
            SetToShuiGuan();
            SetToFuTiao();
            SetToZhuanBin();
            isCombineMaterial = false;
            DoCombine();
            this.transform.localPosition = position;
            // Unity's Destroy is deferred to the end of the frame, so removing children while
            // enumerating the transform does not disturb the loop.
            foreach (Transform tran in this.transform)
            {
                Destroy(tran.gameObject);
            }
        }
    }
}
