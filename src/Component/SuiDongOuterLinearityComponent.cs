/*
 * Builds a thin shell swept around the arched lining, plus one thickness dimension line. The
 * cross-section is two open chains: the inner chain follows an arc of radius ding_radius +
 * thickness_inner, and the outer chain lies thickness_outer further out. Each chain has a foot
 * point on either side. Generate mirrors the section in x and sweeps it one LinearityBaseComponent
 * per polyline, chaining each segment's end into the next. CreateTriangles, called back by each
 * segment, stitches each chain into a strip and, on capped segments, closes the gap between the
 * chains.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Bim.Component
{
    public class SuiDongOuterLinearityComponent : BaseMultiComponent
    {
        [Header("拐弯半径")]
        [Range(5, 8)]
        public float radiusCorner = 5f;

        [Header("线性坐标")]
        public List<List<Vector3>> lstThreePositions;

        [Header("宽度")]
        public float width = 2.9f;

        [Header("高度")]
        public float height = 3.564f;

        /// <summary>
        /// The shell's inner arc starts at ding_radius + thickness_inner, so this sets how far out
        /// the shell sits.
        /// </summary>
        [Header("内壁厚")]
        public float thickness_inner = 0.3f;

        [Header("外壁厚")]
        public float thickness_outer = 0.08f;

        [Header("排水沟刃宽")]
        public float psg_ren_width = 0.3f;

        [Header("排水沟刃高")]
        public float psg_ren_height = 0.3f;

        public float ding_radius = 1.328f;

        public float ding_angle = 120;

        [Header("圆弧顶点数")]
        public int dingCircleCount = 6;

        private List<Vector3> lstCrossSectionBefore;
        private Vector3 positionBack;

        /// <summary>
        /// Index of the first outer-chain point: dingCircleCount + 2, which is 8 with the defaults,
        /// giving 16 points in all.
        /// </summary>
        private int v_outer_offset;

        private bool close_front_face;
        private bool close_back_face;

        public float angleLine;

        public override void Generate(Vector3 position)
        {
            Init();

            if (lstThreePositions.Count == 0)
            {
                return;
            }

            List<Vector3> crossSection = new List<Vector3>();

            Vector3 p0 = Vector3.zero;

            float start = (180 - ding_angle) * 0.5f;
            float end = start + ding_angle;

            float cw = ding_radius * Mathf.Cos(start * Mathf.Deg2Rad);

            // Each arc is trimmed where it reaches its wall face. With the defaults, end2 =
            // acos(1.450 / 1.628) ≈ 27.0° and end3 = acos(1.530 / 1.708) ≈ 26.4°.
            float end2 = Mathf.Acos((cw + thickness_inner) / (ding_radius + thickness_inner)) * Mathf.Rad2Deg;
            float start2 = 180 - end2;

            float end3 = Mathf.Acos((cw + thickness_inner + thickness_outer) / (ding_radius + thickness_inner + thickness_outer)) * Mathf.Rad2Deg;
            float start3 = 180 - end3;

            float angle2 = 1f * (start2 - end2) / (dingCircleCount - 1);
            float angle3 = 1f * (start3 - end3) / (dingCircleCount - 1);

            List<Vector3> lstXDing_Inner = new List<Vector3>();
            List<Vector3> lstXDing_Outer = new List<Vector3>();

            for (int i = 0; i < dingCircleCount; i++)
            {
                float angle2_ = (end2 + i * angle2) * Mathf.Deg2Rad;
                float angle3_ = (end3 + i * angle3) * Mathf.Deg2Rad;

                Vector3 v_x2 = new Vector3(Mathf.Cos(angle2_), Mathf.Sin(angle2_), 0);
                Vector3 v_x3 = new Vector3(Mathf.Cos(angle3_), Mathf.Sin(angle3_), 0);

                lstXDing_Inner.Add(v_x2 * (ding_radius + thickness_inner));
                lstXDing_Outer.Add(v_x3 * (ding_radius + thickness_inner + thickness_outer));
            }

            // With the defaults the right foot is at (1.45, -1.936). The left foot is raised by
            // psg_ren_height to (-1.45, -1.636), so the two sides end at different heights.
            Vector3 p01 = p0 + new Vector3(width * 0.5f, -(height - ding_radius - thickness_inner), 0);
            Vector3 p02 = p01 + new Vector3(thickness_outer, 0, 0);

            Vector3 p0_1 = p0 + new Vector3(-width * 0.5f, -(height - ding_radius - thickness_inner - psg_ren_height), 0);
            Vector3 p0_2 = p0_1 - new Vector3(thickness_outer, 0, 0);

            // The order must stay as it is: each chain runs foot, arc points, opposite foot, and
            // CreateTriangles relies on v_outer_offset to split the chains.
            crossSection.Add(p01);
            crossSection.AddRange(lstXDing_Inner);
            crossSection.Add(p0_1);

            v_outer_offset = crossSection.Count;

            crossSection.Add(p02);
            crossSection.AddRange(lstXDing_Outer);
            crossSection.Add(p0_2);

            // Mirrored in x; the dimension line below negates x to match.
            for (int i = 0; i < crossSection.Count; i++)
            {
                Vector3 v = crossSection[i];
                v.x = -v.x;
                crossSection[i] = v;
            }

            for (int i = 0; i < lstThreePositions.Count; i++)
            {
                // The first segment caps its front, the last caps its back, and a single segment
                // caps both. The flags are read by CreateTriangles during that segment's
                // generation.
                if (i == 0)
                {
                    close_front_face = true;
                    close_back_face = lstThreePositions.Count == 1;
                }
                else if (i == lstThreePositions.Count - 1)
                {
                    close_front_face = false;
                    close_back_face = true;
                }
                else
                {
                    close_front_face = false;
                    close_back_face = false;
                }

                LinearityBaseComponent jiliu = new GameObject().AddComponent<LinearityBaseComponent>();
                jiliu.OnCreateTriangles = CreateTriangles;
                jiliu.transform.SetParent(transform);
                jiliu.isEnd = false;
                if (i == lstThreePositions.Count - 1)
                {
                    jiliu.isEnd = true;
                }
                jiliu.lstThreePositions = lstThreePositions[i];
                jiliu.lstCrossSection = crossSection;
                jiliu.radius = radiusCorner;
                if (i != 0)
                {
                    jiliu.positionBefore = positionBack;
                    jiliu.lstCrossSectionBefore = lstCrossSectionBefore;
                }
                jiliu.Generate(new Vector3(0, 0, 0));
                // Passed to the next segment so the joints line up.
                lstCrossSectionBefore = jiliu.lstCrossSectionBefore;
                positionBack = jiliu.positionBack;
            }

            DoCombine();

            transform.localPosition = position;

            //尺寸线
            foreach (Transform item in transform)
            {
                // Removes every child present here, including the segment objects; the dimension
                // line is created after this.
                Destroy(item.gameObject);
            }

            Quaternion q = Quaternion.AngleAxis(angleLine, Vector3.up);

            // Spans the right foot's outer thickness, pushed slightly toward -z.
            CreateLineObject(DrawlineStyleEnum.scaleLine, q * new Vector3(-p01.x, p01.y, -0.01f),
               q * new Vector3(-p02.x, p02.y, -0.01f),
               q * new Vector3(0, -0.05f, 0), "壁厚:" + thickness_outer + "m");
        }

        /// <summary>
        /// Vertex k of section i has index i * number_cross + k. The inner and outer chains are
        /// stitched as separate strips and are joined to each other only by the end caps.
        /// </summary>
        void CreateTriangles(List<int> triangles, int number_cross, int number_corner)
        {
            for (int i = 0; i < number_corner - 1; i++)
            {
                for (int j = 0; j < v_outer_offset - 1; j++)
                {
                    int point_s = i * number_cross + j;
                    int point_s1 = i * number_cross + j + 1;
                    int point_e = (i + 1) * number_cross + j;
                    int point_e1 = (i + 1) * number_cross + j + 1;

                    SetTriangle(triangles, point_s, point_s1, point_e, point_e1);
                }

                for (int j = v_outer_offset; j < number_cross - 1; j++)
                {
                    int point_s2 = i * number_cross + j;
                    int point_s3 = i * number_cross + j + 1;
                    int point_e2 = (i + 1) * number_cross + j;
                    int point_e3 = (i + 1) * number_cross + j + 1;
                    SetTriangle(triangles, point_s2, point_s3, point_e2, point_e3, true);
                }
            }

            // Middle segments get no caps.
            if (!close_front_face && !close_back_face)
            {
                return;
            }

            int start = 0;
            int end = number_cross * (number_corner - 1);


            // Index 1 skips the right foot, so the arc caps start at the first arc point.
            int start2 = 1;

            for (int i = 0; i < dingCircleCount - 1; i++)
            {
                int a1 = start2 + i;
                int a2 = start2 + i + v_outer_offset;
                int a3 = a1 + 1;
                int a4 = a2 + 1;

                SetTriangleDouble(triangles, a1, a2, a3, a4, start, end, close_front_face, close_back_face);
            }

            int up_left_1 = start2;
            int up_left_2 = start2 + dingCircleCount - 1;
            int up_left_3 = up_left_1 + v_outer_offset;
            int up_left_4 = up_left_2 + v_outer_offset;

            // The first call caps between the right foot and the first arc point. The second caps
            // from the last arc point to the left foot, which is at index 1 + dingCircleCount (7
            // with the defaults).
            SetTriangleDouble(triangles, 0, 0 + v_outer_offset, up_left_1, up_left_3, start, end, close_front_face, close_back_face);
            SetTriangleDouble(triangles, up_left_2, up_left_4, 1 + dingCircleCount, 1 + dingCircleCount + v_outer_offset, start, end, close_front_face, close_back_face);
        }
    }
}
