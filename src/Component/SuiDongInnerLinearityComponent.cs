/*
 * Builds the swept mesh of an arched lining with a drainage trough in its floor, then adds
 * dimension lines. Generate computes one 2D cross-section made of the top arc, two side walls and
 * the trough floor, mirrors it in x, and hands it to one LinearityBaseComponent per polyline in
 * lstThreePositions. Each segment starts from the previous segment's end section and position.
 * Each segment calls back CreateTriangles, which reads v_cq_offset, v_db_offset and the close
 * flags that Generate sets just before that segment is generated. After DoCombine the child
 * objects are destroyed, and the draw_* flags choose both which parts are triangulated and which
 * dimension lines are drawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Bim.Component
{
    public class SuiDongInnerLinearityComponent : BaseMultiComponent
    {
        /// <summary>
        /// Passed to every segment as its radius; the Range attribute only limits the inspector
        /// slider.
        /// </summary>
        [Header("拐弯半径")]
        [Range(5, 8)]
        public float radiusCorner = 5f;

        /// <summary>
        /// Each inner list is one polyline and produces one mesh segment. An empty outer list makes
        /// Generate stop right after Init.
        /// </summary>
        [Header("线性坐标")]
        public List<List<Vector3>> lstThreePositions;

        [Header("宽度")]
        public float width = 2.9f;

        [Header("高度")]
        public float height = 3.564f;

        [Header("壁厚")]
        public float thickness = 0.3f;

        /// <summary>
        /// Only used in maxX = width_l - cw, which places the blade step under the trough floor:
        /// with the defaults 1.3 - 1.150 = 0.150.
        /// </summary>
        public float width_l = 1.3f;

        [Header("排水沟宽")]
        public float psg_width = 0.3f;

        [Header("排水沟高")]
        public float psg_height = 0.3f;

        [Header("排水沟齿宽")]
        public float psg_chi_width = 0.03f;

        [Header("排水沟齿高")]
        public float psg_chi_height = 0.03f;

        [Header("排水沟刃宽")]
        public float psg_ren_width = 0.3f;

        [Header("排水沟刃高")]
        public float psg_ren_height = 0.3f;

        [Header("顶部半径")]
        public float ding_radius = 1.328f;

        /// <summary>
        /// The arc is centred on the section origin and symmetric about the vertical, so 120 spans
        /// 30° to 150°.
        /// </summary>
        [Header("顶部角度")]
        public float ding_angle = 120;

        /// <summary>
        /// Must be at least 2, because the arc steps divide by dingCircleCount - 1.
        /// </summary>
        [Header("圆弧顶点数")]
        public int dingCircleCount = 6;

        /// <summary>
        /// Carried from one segment to the next so that consecutive segments start where the
        /// previous one ended.
        /// </summary>
        private List<Vector3> lstCrossSectionBefore;
        private Vector3 positionBack;

        /// <summary>
        /// Index of the first side-wall point in the section. With 6 arc points this is 12.
        /// </summary>
        private int v_cq_offset;
        /// <summary>
        /// Index of the first trough point. With the defaults this is 20, and the section has 35
        /// points in total.
        /// </summary>
        private int v_db_offset;
        public bool draw_dg = true;
        public bool draw_cq = true;
        public bool draw_db = true;

        /// <summary>
        /// Set per segment in Generate and read by CreateTriangles to decide whether the front and
        /// back end caps are added.
        /// </summary>
        private bool close_front_face;
        private bool close_back_face;

        /// <summary>
        /// Degrees about world up, applied to every dimension line point.
        /// </summary>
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

            // x of the inner arc's end points and the inner face of both walls below them: 1.328 *
            // cos30° ≈ 1.150.
            float cw = ding_radius * Mathf.Cos(start * Mathf.Deg2Rad);

            // Angle at which the outer arc (radius ding_radius + thickness) reaches x = cw +
            // thickness, so the outer arc meets the outer wall face. With the defaults this is
            // acos(1.450 / 1.628) ≈ 27.0°, giving start2 ≈ 153.0°.
            float end2 = Mathf.Acos((cw + thickness) / (ding_radius + thickness)) * Mathf.Rad2Deg;

            float start2 = 180 - end2;

            // With the defaults the inner arc steps 120 / 5 = 24° and the outer arc steps (153.0 -
            // 27.0) / 5 ≈ 25.2°.
            float angle = 1f * ding_angle / (dingCircleCount - 1);
            float angle2 = 1f * (start2 - end2) / (dingCircleCount - 1);

            List<Vector3> lstXDing = new List<Vector3>();
            List<Vector3> lstXDing2 = new List<Vector3>();

            for (int i = 0; i < dingCircleCount; i++)
            {
                float angle1_ = (start + i * angle) * Mathf.Deg2Rad;
                float angle2_ = (end2 + i * angle2) * Mathf.Deg2Rad;

                Vector3 v_x = new Vector3(Mathf.Cos(angle1_), Mathf.Sin(angle1_), 0);
                Vector3 v_x2 = new Vector3(Mathf.Cos(angle2_), Mathf.Sin(angle2_), 0);

                lstXDing.Add(v_x * ding_radius);
                lstXDing2.Add(v_x2 * (ding_radius + thickness));
            }

            // Depth from the arc centre down to the floor line p1: 3.564 - 0.3 - 1.328 - 0.03 -
            // 0.3 - 0.3 = 1.306.
            float y = height - thickness - ding_radius - psg_chi_height - psg_height - thickness;

            Vector3 p0_ = p0 - new Vector3(0, y, 0);

            // p1 to p9 trace the inner floor from the right wall foot, down a tooth, through the
            // trough and back up, then across. p9.x = cw - (width - 2 * thickness), which with the
            // defaults is about -1.150, the opposite wall face.
            Vector3 p1 = p0_ + new Vector3(cw, 0, 0);
            Vector3 p2 = p0_ + new Vector3(cw, -psg_chi_height, 0);

            Vector3 p3 = p2 - new Vector3(psg_chi_width, 0, 0);
            Vector3 p4 = p3 - new Vector3(0, psg_height, 0);
            Vector3 p5 = p4 - new Vector3(psg_width, 0, 0);
            Vector3 p6 = p5 + new Vector3(0, psg_height, 0);
            Vector3 p7 = p6 - new Vector3(psg_chi_width, 0, 0);
            Vector3 p8 = p7 + new Vector3(0, psg_chi_height, 0);
            Vector3 p9 = p8 - new Vector3(width - 2 * thickness - psg_chi_width * 2 - psg_width, 0, 0);

            float maxX = width_l - cw;

            float psg_max_width = psg_ren_width;

            // Distance from p12 to the start of the blade step. With the defaults this is 1.45 -
            // 0.150 - 0.3 = 1.000, and p12.x = 1.450.
            float psg_is_max_width = width * 0.5f - maxX - psg_max_width;

            // p11 and p16 lie one thickness outside the wall feet p1 and p9 and form the outer
            // corners of the floor.
            Vector3 p11 = p1 + new Vector3(thickness, 0, 0);
            Vector3 p12 = p4 + new Vector3(thickness + psg_chi_width, -thickness, 0);
            // With the defaults p13.x = 0.450, p14.x = 0.150 = maxX (raised by psg_ren_height),
            // and p15.x = -1.450, the outer face on the other side.
            Vector3 p13 = p12 - new Vector3(psg_is_max_width, 0, 0);
            Vector3 p14 = p13 + new Vector3(-psg_ren_width, psg_ren_height, 0);
            Vector3 p15 = p14 - new Vector3(maxX + width * 0.5f, 0, 0);
            Vector3 p16 = p9 - new Vector3(thickness, 0, 0);

            // CreateTriangles addresses points only by these offsets, so the order must stay as
            // follows: inner arc 0..n-1, outer arc n..2n-1, then two four-point wall chains, then
            // the 15-point floor loop.
            crossSection.AddRange(lstXDing);
            crossSection.AddRange(lstXDing2);

            v_cq_offset = crossSection.Count;

            // Each wall chain runs inner arc end, outer arc end, outer foot, inner foot. p1, p11,
            // p9 and p16 are repeated later so that the walls and the floor get separate vertices.
            crossSection.AddRange(new Vector3[] {
                lstXDing[0], lstXDing2[0], p11, p1,
                lstXDing[lstXDing.Count - 1], lstXDing2[lstXDing2.Count - 1],p16,p9,
            });

            v_db_offset = crossSection.Count;

            crossSection.AddRange(new Vector3[] {
                //排水沟的横截面
                p1, p2, p3, p4, p5, p6, p7, p8, p9,
                p16, p15, p14, p13, p12, p11,
            });

            // The whole section is mirrored in x; the trough dimension lines below negate x so
            // they land on the mirrored mesh.
            for (int i = 0; i < crossSection.Count; i++)
            {
                Vector3 v = crossSection[i];
                v.x = -v.x;
                crossSection[i] = v;
            }

            for (int i = 0; i < lstThreePositions.Count; i++)
            {
                // The first segment caps its front, the last caps its back, and a single segment
                // caps both.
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

                // One child object per polyline, parented here and later merged by DoCombine.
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
                // Later segments receive the previous segment's end position and section so the
                // joints line up.
                if (i != 0)
                {
                    jiliu.positionBefore = positionBack;
                    jiliu.lstCrossSectionBefore = lstCrossSectionBefore;
                }
                jiliu.Generate(new Vector3(0, 0, 0));
                // Read back after Generate so the next iteration can start from this segment's
                // end.
                lstCrossSectionBefore = jiliu.lstCrossSectionBefore;
                positionBack = jiliu.positionBack;
            }

            DoCombine();

            transform.localPosition = position;

            //尺寸线
            foreach (Transform item in transform)
            {
                // Removes every child present at this point, including the segment objects; the
                // dimension lines are created after this loop.
                Destroy(item.gameObject);
            }

            Quaternion q = Quaternion.AngleAxis(angleLine, Vector3.up);

            if (draw_dg)
            {
                // Spans the inner arc from its start to its end point around the origin. Because
                // the arc is symmetric about x = 0, these unmirrored points match the mirrored
                // mesh with the ends swapped. The last argument is -60 with the defaults.
                CreateLineObject(
                    DrawlineStyleEnum.cricleLine,
                    q * new Vector3(Mathf.Cos(start * Mathf.Deg2Rad) * ding_radius, Mathf.Sin(start * Mathf.Deg2Rad) * ding_radius, 0),
                    q * new Vector3(Mathf.Cos(end * Mathf.Deg2Rad) * ding_radius, Mathf.Sin(end * Mathf.Deg2Rad) * ding_radius, 0),
                    q * new Vector3(0, 0, 0),
                    "r:," + ding_radius + ",α:," + ding_angle,
                    (-ding_angle * 0.5).ToString()
                    );
            }

            if (draw_cq)
            {
                // The walls sit at ±cw after mirroring, so the unmirrored span cw to cw +
                // thickness at y = 0 still lies across a wall.
                CreateLineObject(DrawlineStyleEnum.scaleLine, q * new Vector3(cw, 0, 0),
               q * new Vector3(cw + thickness, 0, 0),
               q * new Vector3(0, -0.05f, 0), "壁厚:" + thickness + "m");
            }

            if (draw_db)
            {
                // The blade dimensions mirror p13/p14 in x, so they are drawn on the same side as
                // the mirrored mesh.
                CreateLineObject(DrawlineStyleEnum.scaleLine, q * new Vector3(-p14.x, p13.y, 0),
                q * new Vector3(-p13.x, p13.y, 0),
                q * new Vector3(0, -0.05f, 0), "刃角宽度:" + psg_ren_width + "m");

                CreateLineObject(DrawlineStyleEnum.scaleLine, q * new Vector3(-p14.x, p14.y, 0), q * new Vector3(-p14.x, p13.y, 0),
                q * new Vector3(-0.05f, 0, 0), "刃角高度:" + psg_ren_height + "m");

                CreateLineObject(DrawlineStyleEnum.scaleLine, q * new Vector3(-p5.x, p5.y, -0.01f), q * new Vector3(-p4.x, p4.y, -0.01f),
                    q * new Vector3(0, -0.05f, 0), "排水沟宽度:" + psg_width + "m");

                CreateLineObject(DrawlineStyleEnum.scaleLine, q * new Vector3(-p6.x, p6.y, -0.01f), q * new Vector3(-p5.x, p5.y, -0.01f),
                    q * new Vector3(-0.05f, 0, 0), "排水沟高度:" + psg_height + "m");
            }
        }

        /// <summary>
        /// Each segment calls this with number_cross points per section and number_corner sections,
        /// and vertex k of section i has index i * number_cross + k. For every pair of adjacent
        /// sections, the enabled parts are stitched with SetTriangle quads. End caps are added only
        /// when Generate has set a close flag.
        /// </summary>
        void CreateTriangles(List<int> triangles, int number_cross, int number_corner)
        {
            for (int i = 0; i < number_corner - 1; i++)
            {
                if (draw_dg)
                {
                    // Strips along the inner arc (0..n-1) and the outer arc (n..2n-1); the four
                    // calls after the loop join the inner and outer arc ends at j = 0 and j = n-1.
                    for (int j = 0; j < dingCircleCount - 1; j++)
                    {
                        int point_s = i * number_cross + j;
                        int point_s1 = i * number_cross + j + 1;
                        int point_e = (i + 1) * number_cross + j;
                        int point_e1 = (i + 1) * number_cross + j + 1;
                        SetTriangle(triangles, point_s, point_s1, point_e, point_e1);

                        int point_s2 = dingCircleCount + i * number_cross + j;
                        int point_s3 = dingCircleCount + i * number_cross + j + 1;
                        int point_e2 = dingCircleCount + (i + 1) * number_cross + j;
                        int point_e3 = dingCircleCount + (i + 1) * number_cross + j + 1;
                        SetTriangle(triangles, point_s2, point_s3, point_e2, point_e3, true);
                    }

                    int v0 = i * number_cross;
                    int v1 = i * number_cross + dingCircleCount - 1;

                    int v2 = i * number_cross + dingCircleCount;
                    int v3 = i * number_cross + dingCircleCount * 2 - 1;

                    int i0 = (i + 1) * number_cross;
                    int i1 = (i + 1) * number_cross + dingCircleCount - 1;

                    int i2 = (i + 1) * number_cross + dingCircleCount;
                    int i3 = (i + 1) * number_cross + dingCircleCount * 2 - 1;

                    SetTriangle(triangles, v0, v2, i0, i2, true);
                    SetTriangle(triangles, v1, v3, i1, i3, false);
                }

                if (draw_cq)
                {
                    // Each wall chain has 4 points, and the second chain starts 4 after
                    // v_cq_offset. v0/v1 and v2/v3 join each chain's first point to its last,
                    // closing the wall into a loop.
                    int number_cq = 4;
                    for (int j = 0; j < number_cq - 1; j++)
                    {
                        int point_s = v_cq_offset + i * number_cross + j;
                        int point_s1 = v_cq_offset + i * number_cross + j + 1;
                        int point_e = v_cq_offset + (i + 1) * number_cross + j;
                        int point_e1 = v_cq_offset + (i + 1) * number_cross + j + 1;
                        SetTriangle(triangles, point_s, point_s1, point_e, point_e1);

                        int point_s2 = number_cq + v_cq_offset + i * number_cross + j;
                        int point_s3 = number_cq + v_cq_offset + i * number_cross + j + 1;
                        int point_e2 = number_cq + v_cq_offset + (i + 1) * number_cross + j;
                        int point_e3 = number_cq + v_cq_offset + (i + 1) * number_cross + j + 1;
                        SetTriangle(triangles, point_s2, point_s3, point_e2, point_e3, true);
                    }

                    int v0 = i * number_cross + v_cq_offset;
                    int v1 = i * number_cross + v_cq_offset + number_cq - 1;

                    int v2 = i * number_cross + number_cq + v_cq_offset;
                    int v3 = i * number_cross + number_cq + v_cq_offset + number_cq - 1;

                    int i0 = (i + 1) * number_cross + v_cq_offset;
                    int i1 = (i + 1) * number_cross + v_cq_offset + number_cq - 1;

                    int i2 = (i + 1) * number_cross + number_cq + v_cq_offset;
                    int i3 = (i + 1) * number_cross + number_cq + v_cq_offset + number_cq - 1;

                    SetTriangle(triangles, v1, v0, i1, i0);
                    SetTriangle(triangles, v3, v2, i3, i2, true);
                }

                if (draw_db)
                {
                    // Strips the floor loop from v_db_offset to the last point; the call after the
                    // loop joins the last point (p11) back to the first (p1).
                    for (int j = v_db_offset; j < number_cross - 1; j++)
                    {
                        int point_s = i * number_cross + j;
                        int point_s1 = i * number_cross + j + 1;
                        int point_e = (i + 1) * number_cross + j;
                        int point_e1 = (i + 1) * number_cross + j + 1;
                        SetTriangle(triangles, point_s, point_s1, point_e, point_e1, true);
                    }

                    int v0 = i * number_cross + v_db_offset;
                    int v1 = i * number_cross + number_cross - 1;

                    int i0 = (i + 1) * number_cross + v_db_offset;
                    int i1 = (i + 1) * number_cross + number_cross - 1;
                    SetTriangle(triangles, v1, v0, i1, i0, true);
                }
            }

            // Middle segments have neither flag set and get no caps.
            if (!close_front_face && !close_back_face)
            {
                return;
            }

            if (draw_dg)
            {
                int start = 0;
                // Base index of the last section; for example, with 35 points and 4 sections it is
                // 105.
                int end = number_cross * (number_corner - 1);

                for (int i = 0; i < dingCircleCount - 1; i++)
                {
                    // Each cap quad joins inner arc point i, outer arc point i and the next pair.
                    int a1 = 0 + i;
                    int a2 = a1 + dingCircleCount;
                    int a3 = a1 + 1;
                    int a4 = a2 + 1;

                    SetTriangleDouble(triangles, a1, a2, a3, a4, start, end, close_front_face, close_back_face);
                }
            }

            if (draw_cq)
            {
                int offset = v_cq_offset;
                int offset2 = v_cq_offset + number_cross * (number_corner - 1);

                // Indices are local to the 8-point wall block: 0..3 are the first wall and 4..7
                // the second.
                SetTriangleDouble(triangles, 1, 0, 2, 3, offset, offset2, close_front_face, close_back_face);
                SetTriangleDouble(triangles, 4, 5, 7, 6, offset, offset2, close_front_face, close_back_face);
            }

            if (draw_db)
            {
                int offset = v_db_offset;
                int offset2 = v_db_offset + number_cross * (number_corner - 1);

                // Indices are local to the 15-point floor loop, where 0 = p1 … 8 = p9, 9 = p16, 10
                // = p15, 11 = p14, 12 = p13, 13 = p12 and 14 = p11. One call uses three indices
                // (p6, p5, p13).
                SetTriangleDouble(triangles, 8, 9, 11, 10, offset, offset2, close_front_face, close_back_face);
                SetTriangleDouble(triangles, 7, 8, 6, 11, offset, offset2, close_front_face, close_back_face);
                SetTriangleDouble(triangles, 5, 6, 12, 11, offset, offset2, close_front_face, close_back_face);
                SetTriangleDouble(triangles, 5, 4, 12, offset, offset2, close_front_face, close_back_face);
                SetTriangleDouble(triangles, 3, 4, 13, 12, offset, offset2, close_front_face, close_back_face);
                SetTriangleDouble(triangles, 1, 2, 13, 3, offset, offset2, close_front_face, close_back_face);
                SetTriangleDouble(triangles, 14, 0, 13, 1, offset, offset2, close_front_face, close_back_face);
            }
        }
    }
}
