/*
 * Builds a profile extruded along x: a downward circular arc, a rectangle below it and a tapered
 * footing under that, with the left end raised and the right end lowered to form a slope.
 * CreateVertices lays down the left profile, then the right profile, then four footing corners.
 * CreateTriangles joins them by fixed indices that assume five arc points per end.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component {
    //消能井-倒喇叭式 ZhiDun1
    public class ZhiDunSingleComponent : BaseSingleComponent {
        [Header("管径"), Range(0, 10000)]
        public float diameter = 1000;
        [Header("宽度"), Range(0, 255)]
        public float width = 3;
        [Header("长度"), Range(0, 255)]
        public float length = 3;
        [Header("高度"), Range(0, 255)]
        public float high = 1;
        [Header("坡比"), Range(0, 255)]
        public float ratio = 0;
        [Header("拱角"), Range(0, 255)]
        public float angle = 120;
        [Header("底部立脚高"), Range(0, 255)]
        public float highDiRen;
        [Header("立脚底部宽"), Range(0, 255)]
        public float widthDiRen;

        private List<Vector3> lstCrossSection = new List<Vector3>();
        /// <summary>
        /// Arc point count, set by GetCrossSections from angle.
        /// </summary>
        private int num = 0;
        /// <summary>
        /// y of each end's first arc point; the rectangle and footing hang from this height.
        /// </summary>
        public float topJKY = 0;
        public float topCKY = 0;
        protected override void CreateVertices() {
           
            vertices.Clear();
            // Radius is diameter / 2000, so 1000 gives 0.5.
            float r = diameter / 2000;
            float dx = 0;
            // With ratio 0 the division is skipped and both ends stay level. Otherwise the left
            // end rises and the right end falls by dx, a total drop of 2dx over length, or
            // 1/ratio; length 3 with ratio 2 gives dx 0.75.
            if (ratio != 0) {
                dx = (length / 2) / ratio;
            }
            lstCrossSection = GetCrossSections(r);

            
            #region 弧形面
            for (int i = 0; i < num; i++) {
                Vector3 item = lstCrossSection[i] + new Vector3(-length / 2, dx, 0);
                SetVertice(item.x, item.y, item.z);
                if (i == 0) {
                    topJKY = item.y;
                }
            }

            // Rectangle high deep and width wide under the left arc. With num = 5 these vertices
            // are indices 5–8, and the right end's are 14–17.
            SetVertice(-length / 2, topJKY, width / 2);
            SetVertice(-length / 2, topJKY - high, width / 2);
            SetVertice(-length / 2, topJKY - high, -width / 2);
            SetVertice(-length / 2, topJKY, -width / 2);

            for (int i = 0; i < num; i++) {
                Vector3 item = lstCrossSection[i] + new Vector3(length / 2, -dx, 0);
                SetVertice(item.x, item.y, item.z);
                if (i == 0) {
                    topCKY = item.y;
                }
            }

            SetVertice(length / 2, topCKY, width / 2);
            SetVertice(length / 2, topCKY - high, width / 2);
            SetVertice(length / 2, topCKY - high, -width / 2);
            SetVertice(length / 2, topCKY, -width / 2);

            // Inset on each side so the footing base is widthDiRen wide: width 3 and widthDiRen 2
            // give cha 0.5 and a base from z = -1 to 1. The default widthDiRen 0 collapses the
            // base to z = 0.
            float cha = (width - widthDiRen) / 2;
            SetVertice(-length / 2, topJKY - high - highDiRen, width / 2 - cha);
            SetVertice(-length / 2, topJKY - high - highDiRen, -width / 2 + cha);

            SetVertice(length / 2, topCKY - high - highDiRen, width / 2 - cha);
            SetVertice(length / 2, topCKY - high - highDiRen, -width / 2 + cha);
            #endregion
        }




        protected override void CreateTriangles() {
            triangles.Clear();

            // Joins left vertices 0–8 to right 9–17 in order, which needs exactly nine per end
            // (num = 5). The next call closes the loop back to index 0.
            int T = 9;
            for (int i = 0; i < 8; i++) {
                SetTriangle(i, i + 1, T, T + 1, true);
                T++;
            }
            SetTriangle(0, 8, 9, 17, false);
            // End caps fill the arc-and-rectangle outline, first at the left end and then at the
            // right.
            SetTriangle(8, 7, 0, 1, true);
            SetTriangle(7, 1, 2, 7, false);
            SetTriangle(2, 6, 7, 2, false);
            SetTriangle(6, 2, 3, 6, false);
            SetTriangle(4, 5, 3, 6, false);

            SetTriangle(17, 16, 9, 10, false);
            SetTriangle(16, 10, 11, 16, false);
            SetTriangle(11, 15, 16, 11, false);
            SetTriangle(15, 11, 12, 15, false);
            SetTriangle(13, 14, 12, 15, true);

            
            #region 加
            
            // Footing: an end face at each end, the +z and -z side faces, and the base (20, 21,
            // 18, 19).
            SetTriangle(6, 18, 7, 19, false);
            SetTriangle(15, 16, 20, 21, false);
            SetTriangle(15, 6, 20, 18, true);
            SetTriangle(7, 16, 19, 21, true);

            SetTriangle(20, 21, 18, 19, false);
            #endregion
        }


        private List<Vector3> GetCrossSections(float radius) {

            // The arc is centred on 270°, straight down, and spans angle: 120 gives d1 = 210 and
            // num = 5, so points fall at 210, 240, 270, 300 and 330. num truncates, so an angle
            // that is not a multiple of 30 stops the arc short of its far end. Only angles from
            // 120 up to under 150 give the five points CreateTriangles uses.
            float sliceRadian = 30;
            float d1 = 180 + (180 - angle) / 2;
            num = (int)(angle / sliceRadian) + 1;
            lstCrossSection.Clear();
            for (int i = 0; i < num; i++) {
                lstCrossSection.Add(new Vector3(0, radius * Mathf.Sin((d1+i * sliceRadian) * CommonUtils.DEGREE), radius * Mathf.Cos((d1 + i * sliceRadian) * CommonUtils.DEGREE)));
            }
            return lstCrossSection;
        }
    }
}
