/*
 * Places rings of short radial tubes through the arched lining at spacing along the route.
 * Generate builds one tube template with ZhuiTongLowComponent and copies it into two hidden row
 * objects laid along the top arc: go1 with generateCount1 tubes and go2 with generateCount2. It
 * then passes the polylines to a LinearityPlacementComponent, whose OnCreateModel callback clones
 * go1 or go2 at each place depending on whether its index is odd or even.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Bim.Component
{
    public class SuiDongShenGuanLinearityComponent : BaseMultiComponent
    {
        [Header("拐弯半径")]
        [Range(5, 8)]
        public float radiusCorner = 5f;

        [Header("线性坐标")]
        public List<List<Vector3>> lstThreePositions;

        [Header("生成间距")]
        public float generateStep = 4f;

        [Header("奇数渗管个数")]
        public int generateCount1 = 2;

        [Header("偶数渗管个数")]
        public int generateCount2 = 3;

        [Header("起始偏移")]
        public float generateOffset;

        [Header("宽度")]
        public float width = 2.9f;

        [Header("高度")]
        public float height = 3.564f;

        [Header("内壁厚")]
        public float thickness_inner = 0.3f;

        [Header("外壁厚")]
        public float thickness_outer = 0.08f;

        [Header("顶部半径")]
        public float ding_radius = 1.328f;

        [Header("顶部角度")]
        public float ding_angle = 120;

        [Header("渗管半径")]
        public float shenGuanRadius = 0.04f;

        [Header("圆弧顶点数")]
        public int dingCircleCount = 6;

        /// <summary>
        /// Inactive row templates; each place gets an activated copy of one of them.
        /// </summary>
        GameObject go1;
        GameObject go2;

        public override void Generate(Vector3 position)
        {
            float start = (180 - ding_angle) * 0.5f;
            float end = start + ding_angle;

            Vector3 p1 = new Vector3(Mathf.Cos(start * Mathf.Deg2Rad), Mathf.Sin(start * Mathf.Deg2Rad), 0);
            Vector3 p2 = new Vector3(Mathf.Cos(end * Mathf.Deg2Rad), Mathf.Sin(end * Mathf.Deg2Rad), 0);

            Vector3 p3 = p1;
            Vector3 p4 = Vector3.Slerp(p1, p2, 1f / (dingCircleCount - 1));

            // r is the distance to the midpoint of the chord between the first two arc points, and
            // h is the wall thickness measured at that midpoint. With the defaults the step is
            // 24°, cos12° ≈ 0.978, r ≈ 1.299 and h ≈ 0.293.
            float r = ((p3 * ding_radius + p4 * ding_radius) * 0.5f).magnitude;

            float h = ((p3 * (ding_radius + thickness_inner) + p4 * (ding_radius + thickness_inner)) * 0.5f).magnitude - r;


            GameObject template = new GameObject("template");
            ZhuiTongLowComponent tube = template.AddComponent<ZhuiTongLowComponent>();
            tube.transform.SetParent(transform);
            tube.radius_t = shenGuanRadius;
            tube.radius_b = shenGuanRadius;
            tube.high = h;
            tube.high_offset = tube.high * 0.5f;
            tube.material = material;
            tube.Generate(Vector3.zero);

            // Tubes divide the arc into count + 1 equal parts, so the arc ends get none. Two tubes
            // sit at 1/3 and 2/3 (70° and 110°), and three sit at 60°, 90° and 120°.
            float numberStep1 = 1 / (generateCount1 + 1f);
            float numberStep2 = 1 / (generateCount2 + 1f);

            go1 = new GameObject("go_1_template");
            go1.transform.SetParent(transform);
            go1.transform.localPosition = Vector3.zero;
            go1.SetActive(false);

            for (int i = 1; i <= generateCount1; i++)
            {
                float factor = i * numberStep1;

                Vector3 p5 = Vector3.Slerp(p1, p2, factor);
                // The tube centre is at radius r + h / 2, mid-wall. The rotation below turns its
                // up axis to the radial direction p5.
                Vector3 p6 = p5 * (r + h * 0.5f);

                GameObject clone = Instantiate(template);
                clone.transform.SetParent(go1.transform);
                // The position is set relative to the row template, whatever this object's world pose.
                clone.transform.localPosition = p6;

                Quaternion q = Quaternion.FromToRotation(Vector3.up, p5);
                clone.transform.localRotation = q;
            }

            go2 = new GameObject("go_2_template");
            go2.transform.SetParent(transform);
            go2.transform.localPosition = Vector3.zero;
            go2.SetActive(false);

            for (int i = 1; i <= generateCount2; i++)
            {
                float factor = i * numberStep2;

                Vector3 p5 = Vector3.Slerp(p1, p2, factor);
                Vector3 p6 = p5 * (r + h * 0.5f);

                GameObject clone = Instantiate(template);
                clone.transform.SetParent(go2.transform);
                clone.transform.localPosition = p6;

                Quaternion q = Quaternion.FromToRotation(Vector3.up, p5);
                clone.transform.localRotation = q;
            }

            // Hidden only after every copy is made. The copies stay hidden anyway because go1 and
            // go2 are inactive.
            template.gameObject.SetActive(false);

            // The placement component decides where the places are along the polylines and calls
            // OnCreateModel for each one.
            GameObject placement = new GameObject("Placement");
            placement.transform.SetParent(transform);
            LinearityPlacementComponent placementp = placement.AddComponent<LinearityPlacementComponent>();
            placementp.lstThreePositions = lstThreePositions;
            placementp.radiusCorner = radiusCorner;
            placementp.generateStep = generateStep;
            placementp.generateOffset = generateOffset;
            placementp.OnCreateModel = OnCreateModel;
            placementp.Generate(position);
        }

        private void OnCreateModel(LinearityPlacementComponent.Place place, int index, int count)
        {
            // A place that already has a target is skipped, so no second copy is created there.
            if (place.target != null)
            {
                return;
            }

            // Even indices get the generateCount2 row and odd indices the generateCount1 row, so
            // the two rows alternate along the route.
            if (index % 2 == 0)
            {
                OnCreateModel2(place, index, count);
                return;
            }

            OnCreateModel1(place, index, count);
        }

        private void OnCreateModel1(LinearityPlacementComponent.Place place, int index, int count)
        {
            GameObject clone = Instantiate(go1);
            clone.name = "go_1_" + index;
            clone.transform.SetParent(transform);
            clone.transform.position = place.position;

            // The row lies in its local XY plane, so turning local forward onto place.direction
            // sets the ring across the route.
            Quaternion q = Quaternion.FromToRotation(Vector3.forward, place.direction);
            clone.transform.rotation = q;

            clone.SetActive(true);
            place.target = clone;
        }

        private void OnCreateModel2(LinearityPlacementComponent.Place place, int index, int count)
        {
            GameObject clone = Instantiate(go2);
            clone.name = "go_2_" + index;
            clone.transform.SetParent(transform);
            clone.transform.position = place.position;

            Quaternion q = Quaternion.FromToRotation(Vector3.forward, place.direction);
            clone.transform.rotation = q;

            clone.SetActive(true);
            // Recorded so that a later call for the same place is skipped.
            place.target = clone;
        }
    }
}
