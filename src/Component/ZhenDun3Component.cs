/*
 * Builds the mesh of a rectangular well whose floor has a raised middle section with sloped ends,
 * crossed by a straight round pipe that runs along x from one end wall to the other.
 * CreateVertices writes sixteen outline vertices for the two side walls, then two twelve-point
 * rings at the wall openings. CreateTriangles joins these by fixed indices, so the two methods
 * must keep the same layout. GetCrossSections refills the shared lstCrossSection on each call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component {
    //消能井-矩形槽式 ZhenDun3
    public class ZhenDun3Component : BaseSingleComponent {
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
        [Header("齿墙长"), Range(0, 255)]
        public float length_chiQiang = 0.6f;
        [Header("齿墙高"), Range(0, 255)]
        public float high_chiQiang = 0.3f;
        [Header("齿墙坡比"), Range(0, 255)]
        public float ratio_chiQiang = 1;

        private List<Vector3> lstCrossSection = new List<Vector3>();
        protected override void CreateVertices() {
            vertices.Clear();
            // diameter / 1000, so the default 1000 gives 1.
            float dp = diameter / 1000;

            // Horizontal run of each sloped flank, height times ratio: 0.3 × 1 = 0.3 with
            // defaults.
            float dx = high_chiQiang * ratio_chiQiang;
            // Depth of the lowest floor. Because it includes high_chiQiang, the raised section's
            // top lands at -(dp/2 + distanceBottom + depth); defaults give 3.4 and 3.1.
            float dy = dp / 2 + distanceBottom + depth + high_chiQiang;
            #region 矩形面

            // Near wall 0–7 in outline order: top-left, bottom-left, the end strip of length
            // length_chiQiang, up the flank, across the raised top, down the other flank,
            // bottom-right, top-right; 8–15 repeat it at +width/2. With defaults the x values are
            // -1.5, -0.9, -0.6, 0.6, 0.9 and 1.5. The raised top keeps a positive length only
            // while length > 2 × (length_chiQiang + dx).
            SetVertice(-length / 2, dp / 2 + distanceTop, -width / 2);
            SetVertice(-length / 2, -dy, -width / 2);

            SetVertice(-(length / 2) + length_chiQiang, -dy, -width / 2);
            SetVertice(-(length / 2) + length_chiQiang + dx, -dy + high_chiQiang, -width / 2);

            SetVertice(length / 2 - length_chiQiang - dx, -dy + high_chiQiang, -width / 2);
            SetVertice(length / 2 - length_chiQiang, -dy, -width / 2);

            SetVertice(length / 2, -dy, -width / 2);
            SetVertice(length / 2, dp / 2 + distanceTop, -width / 2);

            SetVertice(-length / 2, dp / 2 + distanceTop, width / 2);
            SetVertice(-length / 2, -dy, width / 2);

            SetVertice(-(length / 2) + length_chiQiang, -dy, width / 2);
            SetVertice(-(length / 2) + length_chiQiang + dx, -dy + high_chiQiang, width / 2);

            SetVertice(length / 2 - length_chiQiang - dx, -dy + high_chiQiang, width / 2);
            SetVertice(length / 2 - length_chiQiang, -dy, width / 2);

            SetVertice(length / 2, -dy, width / 2);
            SetVertice(length / 2, dp / 2 + distanceTop, width / 2);

            #endregion

            #region 圆形面
            // Ring points lie in the YZ plane: index 0 at +z, 3 at the top, 6 at -z and 9 at the
            // bottom. The left ring takes indices 16–27 and the right ring 28–39, both centred at
            // height 0.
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
            // Each side wall is built as three faces. Then come the five floor strips (1,2,9,10)
            // through (5,6,13,14) and the top.
            SetTriangle(0, 1, 3, 2, false);
            SetTriangle(0, 3, 7, 4, false);
            SetTriangle(4, 5, 7, 6, false);

            SetTriangle(8, 9, 11, 10, true);
            SetTriangle(8, 11, 15, 12, true);
            SetTriangle(12, 13, 15, 14, true);

            int T = 9;
            for (int i = 1; i < 6; i++) {
                SetTriangle(i, i + 1, T, T + 1, true);
                T++;
            }
            SetTriangle(0, 7, 8, 15, false);

            // Pipe wall: each left-ring point joins the matching right-ring point. The call after
            // the loop closes the seam between 27/16 and 39/28.
            T = 28;
            for (int i = 16; i < 27; i++) {
                SetTriangle(i, i + 1, T, T + 1, true);
                T++;
            }
            SetTriangle(16, 27, 28, 39, false);


            // The left end wall is filled around its opening. These four triangles bridge corners
            // across ring points 16 (+z), 19 (top), 22 (-z) and 25 (bottom), and the fans below
            // cover each quarter from the nearest corner.
            SetTriangle(16, 9, 8, 16, false);
            SetTriangle(19, 0, 8, 19, false);
            SetTriangle(22, 0, 1, 22, false);
            SetTriangle(25, 1, 9, 25, false);

            #region 圆形面
            SetTriangle(8, 16, 17, 8, false);
            SetTriangle(8, 17, 18, 8, false);
            SetTriangle(8, 18, 19, 8, false);

            SetTriangle(0, 19, 20, 0, false);
            SetTriangle(0, 20, 21, 0, false);
            SetTriangle(0, 21, 22, 0, false);

            SetTriangle(1, 22, 23, 1, false);
            SetTriangle(1, 23, 24, 1, false);
            SetTriangle(1, 24, 25, 1, false);

            SetTriangle(9, 25, 26, 9, false);
            SetTriangle(9, 26, 27, 9, false);
            SetTriangle(9, 27, 16, 9, false);

            // Same layout on the right wall, with ring points 28, 31, 34 and 37 and corners 15, 7,
            // 6 and 14.
            SetTriangle(28, 14, 15, 28, false);
            SetTriangle(31, 7, 15, 31, false);
            SetTriangle(34, 7, 6, 34, false);
            SetTriangle(37, 6, 14, 37, false);

            SetTriangle(15, 28, 29, 15, false);
            SetTriangle(15, 29, 30, 15, false);
            SetTriangle(15, 30, 31, 15, false);

            SetTriangle(7, 31, 32, 7, false);
            SetTriangle(7, 32, 33, 7, false);
            SetTriangle(7, 33, 34, 7, false);

            SetTriangle(6, 34, 35, 6, false);
            SetTriangle(6, 35, 36, 6, false);
            SetTriangle(6, 36, 37, 6, false);

            SetTriangle(14, 37, 38, 14, false);
            SetTriangle(14, 38, 39, 14, false);
            SetTriangle(14, 39, 28, 14, false);
            #endregion
        }


        /// <summary>
        /// 横截面点集计算
        /// </summary>
        /// <param name="radius">半径</param>
        /// <returns></returns>
        private List<Vector3> GetCrossSections(float radius) {
            // Twelve fixed points at 30° steps. The list is cleared first, so each call replaces
            // the ring, and the shared list itself is returned.
            float sliceRadian = 30 * CommonUtils.DEGREE;
            lstCrossSection.Clear();
            for (int i = 0; i < 12; i++) {
                lstCrossSection.Add(new Vector3(0, radius * Mathf.Sin(i * sliceRadian), radius * Mathf.Cos(i * sliceRadian)));
            }
            return lstCrossSection;
        }
    }
}
