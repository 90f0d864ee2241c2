/*
 * Builds a gauge model from four instances of the cone-tube prefab, all parented under this
 * object: a dial body, two opposite pipe stubs and a vertical stem, sized from radius and
 * radius_biao. When isYaLiBiao is false, only the body is built. It is laid flat at the origin
 * with two crossed plates from a second prefab under it. Generate then calls DoCombine, moves the
 * object to the given position and destroys the child BaseObject game objects, keeping the first
 * entry found.
 */
namespace Bim.Component
{
    using UnityEngine;
    //==========================压力表============================
    //==> 路径：房间内\设备\水暖电\生活热水系统\设备\压力表；
    public class YaLiBiaoComponent : BaseMultiComponent
    {
        /// <summary>
        /// Pipe-stub radius. Generate adds 0.002 to this field itself, so the stored value grows on
        /// every call.
        /// </summary>
        public float radius = 0.02f;
        public bool isYaLiBiao = true;
        /// <summary>
        /// Dial radius. It also sets the dial's height above the pipe (two radii plus a tenth) and
        /// the stem's height and widths.
        /// </summary>
        float radius_biao = 0.04f;
        /// <summary>
        /// Summed from the dial's four section heights in the first pass (0.031 with the settings
        /// below). The plates read it, so it must be set before they are built.
        /// </summary>
        private float thickness;
        /// <summary>
        /// Stem height plus its base section, set in the last pass.
        /// </summary>
        private float high_liZhu;
        public ZhuiTongComponent zhuiTongPrefabs;
        public DuoBianTiXingTaiComponent duoBianTingXingTaiPrefabs;
        public override void Generate(Vector3 position)
        {
            Init();
            // With the default 0.02, every later use sees 0.022.
            radius += 0.002f;
            // Pass i picks the part: 0 is the dial, 1 and 2 are the stubs, and 3 is the stem.
            for (int i = 0; i < 4; i++)
            {
                ZhuiTongComponent Bang = Instantiate(zhuiTongPrefabs);
                Bang.transform.SetParent(this.transform);
                if (i == 0)
                {
                    Bang.radiusTop_N = Bang.radiusBottom_N = 0.038f;
                    Bang.radiusTop_W = Bang.radiusBottom_W = radius_biao;
                    Bang.high = 0.015f;
                    Bang.radiusBottom1_N = Bang.radiusBottom2_N = 0.038f;
                    Bang.radiusBottom1_W = 0.039f;
                    Bang.highBottom1 = Bang.highBottom2 = 0.0005f;
                    Bang.radiusBottom2_W = Bang.radiusBottom3_W = radius_biao;
                    Bang.highBottom3 = 0.015f;
                    thickness = Bang.high + Bang.highBottom1 + Bang.highBottom2 + Bang.highBottom3;
                    // The y offset is radius + 0.08 + 0.004 (0.106 with radius 0.022), and z is
                    // shifted back by half the thickness (-0.0155), before the -90 degree X
                    // rotation.
                    Bang.Generate(new Vector3(0, radius + radius_biao * 2 + radius_biao / 10, -thickness / 2));
                    Bang.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                    if (!isYaLiBiao)
                    {
                        // Generate runs again on the same instance at the origin, and the rotation
                        // is reset to zero.
                        Bang.Generate(new Vector3(0, 0, 0));
                        Bang.transform.localRotation = Quaternion.Euler(0, 0, 0);
                        for (int j = 0; j < 2; j++)
                        {
                            DuoBianTiXingTaiComponent DBTXTComponent = Instantiate(duoBianTingXingTaiPrefabs);
                            DBTXTComponent.transform.SetParent(Bang.transform);
                            DBTXTComponent.highMiddle = 0.02f;
                            // 0.031 - 0.02 - 0.005 = 0.006 with the dial sizes above.
                            DBTXTComponent.high = thickness - DBTXTComponent.highMiddle - 0.005f;
                            DBTXTComponent.length = 0.002f;
                            // Dial diameter plus 0.004, giving 0.084.
                            DBTXTComponent.width = radius_biao * 2 + 0.004f;
                            DBTXTComponent.angle1 = DBTXTComponent.angle2 = 60;
                            DBTXTComponent.Generate(new Vector3(0, -thickness, -DBTXTComponent.width / 2));
                            // The second plate is regenerated with its offset moved from z to x
                            // and turned 90 degrees about Y, so the two plates cross.
                            if (j == 1)
                            {
                                DBTXTComponent.Generate(new Vector3(-DBTXTComponent.width / 2, -thickness, 0));
                                DBTXTComponent.transform.localRotation = Quaternion.Euler(0, 90, 0);
                            }
                        }
                        // Leaving the loop here skips the stubs and the stem entirely.
                        break;
                    }
                }
                if (i == 1 || i == 2)
                {
                    // Length follows radius but is never below 0.03; with radius 0.022 it is 0.03.
                    Bang.high = radius;
                    if (radius < 0.03f)
                    {
                        Bang.high = 0.03f;
                    }
                    Bang.radiusTop_N = Bang.radiusBottom_N = radius;
                    Bang.radiusTop_W = Bang.radiusBottom_W = radius;
                    Bang.radiusBottom1_N = Bang.radiusBottom2_N = 0;
                    // The base flange is one eighth wider than the pipe (0.02475) and one eighth
                    // of radius tall (0.00275).
                    Bang.radiusBottom1_W = Bang.radiusBottom2_W = radius + radius / 8;
                    Bang.highBottom2 = radius / 8;
                    Bang.Generate(new Vector3(0, 0, 0));
                    // Pass 2 keeps -90, and pass 1 overrides it with 90 about Z, so the two stubs
                    // point opposite ways.
                    Bang.transform.localRotation = Quaternion.Euler(0, 0, -90);
                    if (i == 1)
                    {
                        Bang.transform.localRotation = Quaternion.Euler(0, 0, 90);
                    }
                }
                else if (i == 3)
                {
                    Bang.high = radius_biao;
                    Bang.radiusTop_N = Bang.radiusBottom_N = 0;
                    // Tapering stem: the top is 0.006 wide, the base section is 0.04/3 ≈ 0.0133
                    // wide and 0.004 tall, and high_liZhu totals 0.044.
                    Bang.radiusTop_W = Bang.radiusBottom_W = radius_biao / 10 + 0.002f;
                    Bang.radiusBottom1_N = Bang.radiusBottom2_N = 0;
                    Bang.radiusBottom1_W = Bang.radiusBottom2_W = radius_biao / 3;
                    Bang.highBottom2 = radius_biao / 10;
                    high_liZhu = Bang.high + Bang.highBottom2;
                    // Placed at radius + 0.044 - 0.001, which is 0.065 with radius 0.022.
                    Bang.Generate(new Vector3(0, radius + high_liZhu - 0.001f, 0));
                }
            }
            DoCombine();
            this.transform.localPosition = position;
            // Index 0 is kept, because GetComponentsInChildren lists this object's own component
            // before its descendants' when it has one. Destroying the other game objects also
            // removes their children.
            var Bar = this.GetComponentsInChildren<BaseObject>();
            if (Bar.Length > 1)
            {
                for (int i = 1; i < Bar.Length; i++)
                {
                     Destroy(Bar[i].gameObject);
                }
            }
        }
    }
}
