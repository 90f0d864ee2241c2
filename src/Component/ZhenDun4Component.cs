/*
 * Builds the mesh of a rectangular well whose floor drops by a single step midway, crossed by a
 * straight round pipe that runs along x between openings in the two end walls. CreateVertices
 * writes twelve outline vertices for the side walls and two twelve-point rings. CreateTriangles
 * refers to them by fixed indices, so the two layouts must stay in step. GetCrossSections replaces
 * the shared ring on each call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component {
    //消能井-侧堰式矩形 ZhenDun4
    public class ZhenDun4Component : BaseSingleComponent {
        [Header("管径"), Range(0, 10000)]
        public float diameter = 1000;
        [Header("宽度"), Range(0, 255)]
        public float width = 3;
        [Header("长度"), Range(0, 255)]
        public float length = 3;
        [Header("管底与地距"), Range(0, 255)]
        public float distanceBottom = 0.6f;
        [Header("管顶与地距"), Range(0, 255)]
        public float distanceTop = 0.8f;
        [Header("埋深"), Range(0, 255)]
        public float depth = 2;
        [Header("基础落差"), Range(0, 255)]
        public float drop = 0.6f;

        private List<Vector3> lstCrossSection = new List<Vector3>();
        protected override void CreateVertices() {
            vertices.Clear();
            float dp = diameter / 1000;

            // Depth of the upper floor below the pipe axis: 0.5 + 0.6 + 2 = 3.1 with defaults.
            float y = dp / 2 + distanceBottom + depth;
            #region 矩形面

            // Near wall 0–5: top-left, bottom-left, step top at x = -drop/2, step foot at x =
            // drop/2 and drop lower, bottom-right, top-right; 6–11 repeat these at +width/2.
            // Because the run equals drop, the step slopes at 45°; defaults go from (-0.3, -3.1)
            // to (0.3, -3.7).
            SetVertice(-length / 2, dp / 2 + distanceTop, -width / 2);
            SetVertice(-length / 2, -y, -width / 2);
            SetVertice(-drop / 2, -y, -width / 2);
            SetVertice(drop / 2, -y - drop, -width / 2);
            SetVertice(length / 2, -y - drop, -width / 2);
            SetVertice(length / 2, dp / 2 + distanceTop, -width / 2);


            SetVertice(-length / 2, dp / 2 + distanceTop, width / 2);
            SetVertice(-length / 2, -y, width / 2);
            SetVertice(-drop / 2, -y, width / 2);
            SetVertice(drop / 2, -y-drop, width / 2);
            SetVertice(length / 2, -y - drop, width / 2);
            SetVertice(length / 2, dp / 2 + distanceTop, width / 2);

            #endregion

            #region 圆形面
            // Rings lie in the YZ plane at y = 0: left ring 12–23, right ring 24–35. Index 0 is at
            // +z, 3 at the top, 6 at -z and 9 at the bottom.
            lstCrossSection = GetCrossSections(dp / 2);
            for (int i = 0; i < 12; i++) {
                Vector3 item = lstCrossSection[i] + new Vector3(-length / 2, 0, 0);
                SetVertice(item.x, item.y, item.z);
            }
            for (int i = 0; i < 12; i++) {
                Vector3 item = lstCrossSection[i] + new Vector3(length / 2, 0, 0);
                SetVertice(item.x, item.y, item.z);
            }
            #endregion
        }


        protected override void CreateTriangles() {
            triangles.Clear();
            SetTriangle(0, 1, 5, 2, false);
            SetTriangle(2, 5, 3, 4, true);

            SetTriangle(6, 7, 11, 8, true);
            SetTriangle(8, 11, 9, 10, false);

            // Floor strips (1,2,7,8), (2,3,8,9) and (3,4,9,10), including the step.
            int T = 7;
            for (int i = 1; i < 4; i++) {
                SetTriangle(i, i + 1, T, T + 1, true);
                T++;
            }
            SetTriangle(0, 6, 5, 11, true);

            // Pipe wall between matching points of the two rings, with the seam closed after the
            // loop.
            T = 24;
            for (int i = 12; i < 23; i++) {
                SetTriangle(i, i + 1, T, T + 1, true);
                T++;
            }
            SetTriangle(12, 23, 24, 35, false);


            // Left wall around its opening: corners 6, 0, 1 and 7 bridge across ring points 12
            // (+z), 15 (top), 18 (-z) and 21 (bottom), and the fans below fill the quarters.
            SetTriangle(12, 6, 7, 12, false);
            SetTriangle(15, 6, 0, 15, false);
            SetTriangle(18, 0, 1, 18, false);
            SetTriangle(21, 1, 7, 21, false);

            #region 圆形面
            SetTriangle(6, 12, 13, 6, false);
            SetTriangle(6, 13, 14, 6, false);
            SetTriangle(6, 14, 15, 6, false);

            SetTriangle(0, 15, 16, 0, false);
            SetTriangle(0, 16, 17, 0, false);
            SetTriangle(0, 17, 18, 0, false);

            SetTriangle(1, 18, 19, 1, false);
            SetTriangle(1, 19, 20, 1, false);
            SetTriangle(1, 20, 21, 1, false);

            SetTriangle(7, 21, 22, 7, false);
            SetTriangle(7, 22, 23, 6, false);
            SetTriangle(7, 23, 12, 7, false);

            // Right wall, with ring points 24, 27, 30 and 33 and corners 11, 5, 4 and 10.
            SetTriangle(24, 10, 11, 24, false);
            SetTriangle(27, 11, 5, 27, false);
            SetTriangle(30, 5, 4, 30, false);
            SetTriangle(33, 4, 10, 33, false);

            SetTriangle(11, 24, 25, 11, false);
            SetTriangle(11, 25, 26, 11, false);
            SetTriangle(11, 26, 27, 11, false);

            SetTriangle(5, 27, 28, 5, false);
            SetTriangle(5, 28, 29, 5, false);
            SetTriangle(5, 29, 30, 5, false);

            SetTriangle(4, 30, 31, 4, false);
            SetTriangle(4, 31, 32, 4, false);
            SetTriangle(4, 32, 33, 4, false);

            SetTriangle(10, 33, 34, 10, false);
            SetTriangle(10, 34, 35, 10, false);
            SetTriangle(10, 35, 24, 10, false);
            #endregion
        }


        /// <summary>
        /// 横截面点集计算
        /// </summary>
        /// <param name="radius">半径</param>
        /// <returns></returns>
        private List<Vector3> GetCrossSections(float radius) {
            // The list is cleared before points are added, so each call replaces the ring; the
            // shared list itself is returned.
            lstCrossSection.Clear();
            float sliceRadian = 30 * CommonUtils.DEGREE;
            for (int i = 0; i < 12; i++) {
                lstCrossSection.Add(new Vector3(0, radius * Mathf.Sin(i * sliceRadian), radius * Mathf.Cos(i * sliceRadian)));
            }
            return lstCrossSection;
        }
    }
}
