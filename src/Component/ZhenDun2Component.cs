/*
 * Builds the mesh of a rectangular well with a sloped top corner and a stepped floor, plus a round
 * tube that enters through one end wall, curves through a bend and leaves through the other.
 * CreateVertices writes fourteen box corners, then rings of twelve points: one at the left-wall
 * opening, one for each bend point from CommonUtils, and one at the right-wall opening.
 * CreateTriangles joins those vertices by fixed indices, so it must run against the layout
 * CreateVertices has just produced. GetCrossSections fills the shared lstCrossSection ring, and
 * GetCrossPot returns a rotated copy of it, which is then offset to each ring centre.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component {
    //消能井-斜槽式矩形 ZhenDun2
    public class ZhenDun2Component : BaseSingleComponent {
        [Header("管径"), Range (0, 255000)]
        public float diameter = 1000;
        [Header("宽度"), Range(0, 255)]
        public float width = 3;
        [Header("长度"), Range(0, 255)]
        public float length = 3;
        [Header("斜坡角"), Range(0, 255)]
        public float angle = 30;
        [Header("管底与地距"), Range(0, 255)]
        public float distanceBottom = 0.6f;
        [Header("管顶与地距"), Range(0, 255)]
        public float distanceTop = 0.8f;
        [Header("埋深"), Range(0, 255)]
        public float depth = 2;
        [Header("地基落差"), Range(0, 255)]
        public float dropBottom = 0.6f;

        /// <summary>
        /// Points per ring. The hard-coded indices in CreateTriangles and the 30° spacing in
        /// GetCrossSections both depend on this being 12, which divides 360 evenly.
        /// </summary>
        private int amount = 12;
        /// <summary>
        /// Unrotated ring in the XZ plane. It is built first with the inlet radius and later with
        /// the outlet radius.
        /// </summary>
        private List<Vector3> lstCrossSection = new List<Vector3>();
        private List<Vector3> lstCornerPot = new List<Vector3>();
        /// <summary>
        /// Bend data from CommonUtils.GetCircleCornerParameter; only PositionStart and PositionEnd
        /// are read directly here.
        /// </summary>
        private CornerBase cornerBase = new CornerBase();

        /// <summary>
        /// Bend radius, three times dp: diameter 1000 gives 3.
        /// </summary>
        private float radius;
        /// <summary>
        /// dropTop through topMX are derived values and are overwritten on every CreateVertices
        /// call.
        /// </summary>
        public float dropTop;
        public float depthInport;
        public float dSlop;
        public float topRY;
        public float topMX;
        protected override void CreateVertices() {
            vertices.Clear();
            // diameter is divided by 1000, so the default 1000 becomes 1 unit.
            float dp = diameter / 1000;
            radius = dp * 3;
            float ap = Mathf.Tan(angle * Mathf.Deg2Rad);
            // Rise of the slope across half the length: with length 3 and angle 30, 1.5 × tan 30°
            // ≈ 0.866.
            dropTop = (length / 2) * ap;
            // With defaults this is 0.866 + 2 - 0.6 ≈ 2.266, which puts the upper floor at -0.5 -
            // 0.6 - 2.266 ≈ -3.366.
            depthInport = dropTop + depth - dropBottom;
            // dp / cos(angle), about 1.155 for the defaults. It sets both the right wall's top and
            // the outlet ring's diameter.
            dSlop = dp / Mathf.Cos(angle * Mathf.Deg2Rad);
            // Top of the right wall: -0.5 - 0.866 + 1.155 + 0.8 ≈ 0.589 with defaults.
            topRY = -dp / 2 - dropTop + dSlop + distanceTop;
            // x where the sloped top meets the flat top at y = dp/2 + distanceTop, found by
            // running back from the right wall at slope tan(angle): 1.5 + (0.589 - 1.3) / 0.577 ≈
            // 0.268. At angle 0 both the numerator and ap are 0, giving NaN.
            topMX = length / 2 + (topRY - (dp / 2 + distanceTop)) / ap;

            #region 矩形面
            // Vertices 0–6 run around the near side wall at z = -width/2: top-left, bottom-left,
            // the two ends of the floor step, bottom-right, the right wall's top and the start of
            // the slope. Vertices 7–13 repeat them at +width/2.
            SetVertice(-length / 2, dp / 2 + distanceTop, -width / 2);
            SetVertice(-length / 2, -dp / 2 - distanceBottom - depthInport, -width / 2);
            // The step drops by dropBottom over a horizontal run of dropBottom, centred on x = 0,
            // so it slopes at 45°.
            SetVertice(-dropBottom / 2, -dp / 2 - distanceBottom - depthInport, -width / 2);
            SetVertice(dropBottom / 2, -dp / 2 - distanceBottom - depthInport - dropBottom, -width / 2);
            SetVertice(length / 2, -dp / 2 - distanceBottom - depthInport - dropBottom, -width / 2);
            SetVertice(length / 2, topRY, -width / 2);
            SetVertice(topMX, dp / 2 + distanceTop, -width / 2);
            SetVertice(-length / 2, dp / 2 + distanceTop, width / 2);
            SetVertice(-length / 2, -dp / 2 - distanceBottom - depthInport, width / 2);
            SetVertice(-dropBottom / 2, -dp / 2 - distanceBottom - depthInport, width / 2);
            SetVertice(dropBottom / 2, -dp / 2 - distanceBottom - depthInport - dropBottom, width / 2);
            SetVertice(length / 2, -dp / 2 - distanceBottom - depthInport - dropBottom, width / 2);
            SetVertice(length / 2, topRY, width / 2);
            SetVertice(topMX, dp / 2 + distanceTop, width / 2);
            #endregion

            // GetCrossSections appends to lstCrossSection, so it is cleared first here; the later
            // call clears it first.
            lstCrossSection.Clear();
            lstCrossSection = GetCrossSections(dp / 2);

            #region 管拐弯处截面

            Vector3 circlePot = new Vector3(-length/2,0,0);
            // Outlet ring centre on the right wall: -0.5 - 0.866 + 0.577 ≈ -0.789 with defaults.
            // This is midway up a dSlop-tall opening whose bottom is at -dp/2 - dropTop.
            Vector3 circlePot2 = new Vector3(length / 2, -dp / 2 - dropTop + dSlop/2, 0);
            // Bend corner at the origin, between the two wall centres.
            Vector3 circleCenter = Vector3.zero;

            cornerBase = CommonUtils.GetCircleCornerParameter(circlePot, circleCenter, circlePot2, radius);

            // CreateTriangles expects eleven rings (inlet, nine bend rings, outlet). That holds
            // only when this list has ten points; its element 0 is not used below.
            lstCornerPot = CommonUtils.GetCornerPot(cornerBase);
            List<Vector3> lstTemp = new List<Vector3>();
            // A 90° turn about -Z maps each ring point (x, 0, z) to (0, -x, z), so the ring stands
            // in the YZ plane. Point 0 lands at +z, 3 at the bottom, 6 at -z and 9 at the top.
            lstTemp = GetCrossPot(90);
            for (int i = 0; i < amount; i++) {
                Vector3 item = lstTemp[i] + circlePot;
                SetVertice(item.x, item.y, item.z);
            }
            // Unsigned angle in degrees, 0 to 180, between the corner's start and end vectors.
            float angle1 = Vector3.Angle(cornerBase.PositionStart, cornerBase.PositionEnd);

            for (int i = 1; i < lstCornerPot.Count; i++) {
                // The local name shadows the field, hence this.angle. The tilt grows by angle/8
                // per ring, so with angle 30 the nine rings run from angle1 - 60 to angle1 - 30 in
                // 3.75° steps.
                float angle = angle1 + this.angle + this.angle/8 * (i-1) - 90;
                lstTemp = GetCrossPot(angle);
                for (int j = 0; j < amount; j++) {
                    Vector3 item = lstTemp[j] + lstCornerPot[i];
                    SetVertice(item.x, item.y, item.z);
                }
            }
            lstCrossSection.Clear();
            // The outlet ring is a circle of diameter dSlop, which is larger than the inlet's dp
            // whenever angle is non-zero.
            lstCrossSection = GetCrossSections(dSlop / 2);
            lstTemp = GetCrossPot(90);
            // The outlet ring takes indices 134–145, that is 14 + 12 × 10 onward.
            for (int i = 0; i < amount; i++) {
                Vector3 item = lstTemp[i] + circlePot2;
                SetVertice(item.x, item.y, item.z);
            }
            #endregion
        }


        /// <summary>
        /// Index layout from CreateVertices: 0–13 box corners, 14–25 inlet ring, 26–133 bend rings,
        /// 134–145 outlet ring.
        /// </summary>
        protected override void CreateTriangles() {
            triangles.Clear();
            // Near side wall from corners 0–6. The next three calls build the far wall from 7–13,
            // with the flag swapped on the first two.
            SetTriangle(3, 2, 4, 5, true);
            SetTriangle(2, 5, 1, 6, false);
            SetTriangle(0, 1, 6, 0, false);

            SetTriangle(10, 9, 11, 12, false);
            SetTriangle(9, 12, 8, 13, true);
            SetTriangle(7, 8, 13, 7, false);

            // Floor strips between matching corners of the two walls: (1,2,8,9), (2,3,9,10) and
            // (3,4,10,11).
            int T = 8;
            for (int i = 1; i < 4; i++) {
                SetTriangle(i, i + 1, T, T + 1, true);
                T++;
            }
            // Flat top and sloped top. The end walls are not single quads because they carry the
            // pipe openings, which the fans below fill.
            SetTriangle(0, 6, 7, 13, false);
            SetTriangle(6, 5, 13, 12, false);


            #region
            // Joins ring j to ring j + 1 across all eleven rings. The call after the inner loop
            // closes the seam between point 11 and point 0.
            for (int j = 0; j < 10; j++) {
                for (int i = 0; i < amount - 1; i++) {
                    int T1 = 14 + amount * j + i;
                    int T2 = 14 + amount * j + i + 1;
                    int T3 = 14 + amount * (j + 1) + i;
                    int T4 = 14 + amount * (j + 1) + i + 1;
                    SetTriangle(T1, T2, T3, T4, false);
                }
                SetTriangle(14 + amount * j, 14 + amount * j + amount - 1, 14 + amount * (j + 1), 14 + amount * (j + 1) + amount - 1, true);
            }
            #endregion

            // Bridges the left wall's corners across the inlet ring's top (23), +z (14), -z (20)
            // and bottom (17) points. The fans after that cover each quarter of the ring from one
            // corner.
            SetTriangle(23, 0, 7, 23, false);
            SetTriangle(14, 8, 7, 14, false);
            SetTriangle(20, 0, 1, 20, false);
            SetTriangle(17, 8, 1, 17, false);
            //管出口截面
            SetTriangle(7, 23, 24, 7, false);
            SetTriangle(7, 24, 25, 7, false);
            SetTriangle(7, 25, 14, 7, false);
            SetTriangle(8, 14, 15, 8, false);
            SetTriangle(8, 15, 16, 8, false);
            SetTriangle(8, 16, 17, 8, false);
            SetTriangle(1, 17, 18, 1, false);
            SetTriangle(1, 18, 19, 1, false);
            SetTriangle(1, 19, 20, 1, false);
            SetTriangle(0, 20, 21, 0, false);
            SetTriangle(0, 21, 22, 0, false);
            SetTriangle(0, 22, 23, 0, false);
            //管拐弯处截面
            SetTriangle(137, 4, 11, 137, false);
            SetTriangle(143, 5, 12, 143, false);
            SetTriangle(140, 5, 4, 140, false);
            SetTriangle(134, 12, 11, 134, false);
            SetTriangle(11, 134, 135, 11, false);
            SetTriangle(11, 135, 136, 11, false);
            SetTriangle(11, 136, 137, 11, false);
            SetTriangle(4, 137, 138, 4, false);
            SetTriangle(4, 138, 139, 4, false);
            SetTriangle(4, 139, 140, 4, false);
            SetTriangle(5, 140, 141, 5, false);
            SetTriangle(5, 141, 142, 5, false);
            SetTriangle(5, 142, 143, 5, false);
            SetTriangle(12, 143, 144, 12, false);
            SetTriangle(12, 144, 145, 12, false);
            SetTriangle(12, 145, 134, 12, false);
        }


        /// <summary>
        /// Adds amount points (r·sin, 0, r·cos) and returns the shared list itself, not a copy.
        /// 360/amount is integer division, which is exact for 12 and gives 30°.
        /// </summary>
        private List<Vector3> GetCrossSections(float radius) {
            float sliceRadian = (360 / amount) * CommonUtils.DEGREE;
            for (int i = 0; i < amount; i++) {
                lstCrossSection.Add(new Vector3(radius * Mathf.Sin(i * sliceRadian), 0, radius * Mathf.Cos(i * sliceRadian)));
            }
            return lstCrossSection;
        }

        /// <summary>
        /// 绕世界坐标Z轴的旋转
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <returns></returns>
        private List<Vector3> GetCrossPot(float angle) {
            List<Vector3> lstNewPot = new List<Vector3>();
            List<Vector3> lstPot = new List<Vector3>();
            for (int i = 0; i < lstCrossSection.Count; i++) {
                lstPot.Add(lstCrossSection[i]);
            }
            for (int i = 0; i < amount; i++) {
                // Rotates a copy of the first amount ring points about -Z by angle degrees,
                // leaving lstCrossSection untouched. The caller adds the ring centre.
                lstNewPot.Add(Quaternion.AngleAxis(angle, Vector3.back) * lstPot[i]);
            }
            return lstNewPot;
        }
    }
}
