/*
 * Builds a solid bent bar: a small circle of radius radius_gangJing, centred radius_huan +
 * radius_gangJing from the z axis, is swept around that axis through angle degrees. CreateVertices
 * stores number1 circle sections of number2 sweep points each, section by section, followed by two
 * cap centres. CreateTriangles relies on that exact layout to fan both end caps and stitch
 * neighbouring sections into the tube wall. Non-zero high and length raise the swept part and
 * shift its last ring.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component {
    public class ShiXinBanYuanHuanComponent : BaseSingleComponent {
        public float radius_huan;
        public float radius_gangJing = 0.1f;
        public float angle = 180;
        public int num_pot = 0;
        public float high = 0;
        public float length = 0;

        /// <summary>
        /// Points on the cross-section circle. A non-zero num_pot overwrites this value, and the
        /// new count stays even if num_pot later returns to 0.
        /// </summary>
        private int number1 = CommonUtils.GANGJIN_AMOUNT;

        /// <summary>
        /// Running index for the wall loops in CreateTriangles.
        /// </summary>
        private int index;
        /// <summary>
        /// Points along the sweep. CreateVertices chooses the value from angle and CreateTriangles
        /// reuses it, so CreateVertices must run first.
        /// </summary>
        private int number2;

        private List<float> X;
        private List<float> Z;

        protected override void CreateVertices()
        {
            vertices.Clear();
            if (num_pot != 0)
            {
                this.number1 = num_pot;
            }
            X = new List<float>();
            Z = new List<float>();

            // The cross-section circle lies in the x-z plane. With number1 = 12 the step is 360 /
            // 12 = 30 degrees.
            float mit = 360 / number1;
            float jiao = CommonUtils.DEGREE * mit;

            for (int i = 0; i < number1; i++)
            {
                float data = i * jiao;
                float x = Mathf.Cos(data);
                float z = Mathf.Sin(data);
                float value_x = radius_huan + radius_gangJing + radius_gangJing * x;
                float value_z = radius_gangJing * z;

                X.Add(value_x);
                Z.Add(value_z);
            }

            // Sweep resolution by angle: below 90 degrees gives 5 points, 90 up to 180 gives 10,
            // and 180 or more gives 20.
            if (this.angle < 90)
            {
                this.number2 = 5;
            }
            else if (this.angle >= 90 && this.angle < 180)
            {
                this.number2 = 10;
            }
            else
            {
                this.number2 = 20;
            }

            // This uses the same stretched step as the other arc components. With angle 180 and
            // number2 20, (9 + 180) / 20 = 9.45 degrees, so the last ring (j = 19) sits at 179.55
            // degrees.
            float changetion1 = (this.angle / this.number2 + this.angle) / this.number2;
            changetion1 = changetion1 * CommonUtils.DEGREE;

            // high and length are overall sizes: twice radius_huan is taken off each to get the
            // extra offset, and 0 means no offset.
            float high1 = 0;
            if (this.high != 0)
            {
                high1 = this.high - this.radius_huan * 2;
            }

            float length1 = 0;
            if (this.length != 0)
            {
                length1 = this.length - this.radius_huan * 2;
            }
            for (int i = 0; i < number1; i++)
            {
                // Each section starts with its unrotated point at y = 0. Only the rings after it
                // are raised by high1, so the first ring stays on the base.
                SetVertice(X[i], 0, Z[i]);
                for (int j = 1; j < number2 - 1; j++)
                {
                    SetVertice(X[i] * Mathf.Cos(j * changetion1), high1 + X[i] * Mathf.Sin(j * changetion1), Z[i]);
                }

                // The length offset applies to the last ring only when angle is exactly 90.
                if (this.angle == 90)
                {
                    SetVertice(-length1 + X[i] * Mathf.Cos((number2 - 1) * changetion1), high1 + X[i] * Mathf.Sin((number2 - 1) * changetion1), Z[i]);
                }
                else
                {
                    SetVertice(X[i] * Mathf.Cos((number2 - 1) * changetion1), high1 + X[i] * Mathf.Sin((number2 - 1) * changetion1), Z[i]);
                }
            }
            // Cap centres: index number1 * number2 is the start cap and number1 * number2 + 1 the
            // end cap, which gets the same rotation and offsets as the last ring.
            SetVertice(radius_huan + radius_gangJing, 0, 0);
            SetVertice((this.angle == 90 ? -length1 : 0) + (radius_huan + radius_gangJing) * Mathf.Cos((number2 - 1) * changetion1), high1 + (radius_huan + radius_gangJing) * Mathf.Sin((number2 - 1) * changetion1), 0);
        }

        protected override void CreateTriangles()
        {
            triangles.Clear();
            // Start cap: a fan from the start centre to the first point of each section, closed
            // back to section 0. The centre is passed twice, so each call names three distinct
            // vertices.
            for (int i = 0; i < number1 - 1; i++)
            {
                SetTriangle(number1 * number2, number2 * i, number2 * (i + 1), number1 * number2);
            }
            SetTriangle(number1 * number2, number2 * (number1 - 1), 0, number1 * number2);

            // (number2 - 1) * i + (i - 1) simplifies to number2 * i - 1, the last point of section
            // i - 1. So each end-cap call joins the last points of two neighbouring sections to
            // the end centre.
            for (int i = 1; i < number1; i++)
            {
                SetTriangle(number1 * number2 + 1, ((number2 - 1) * i + (i - 1)), ((number2 - 1) * (i + 1) + (i)), number1 * number2 + 1);
            }
            SetTriangle(number1 * number2 + 1, number2 - 1, ((number2 - 1) * number1 + (number1 - 1)), number1 * number2 + 1);

            // Tube wall: section i (index, from number2 * i) is stitched to section i - 1 (j), one
            // call per step along the sweep.
            for (int i = 1; i < number1; i++)
            {
                index = number2 * i;
                for (int j = number2 * (i - 1); j < number2 * i - 1; j++)
                {
                    SetTriangle(index, index + 1, j, j + 1);
                    index++;
                }
            }

            // Closes the tube by stitching section 0 to the last section.
            index = 0;
            for (int i = number2 * (number1 - 1); i < number2 * number1 - 1; i++)
            {
                SetTriangle(index, index + 1, i, i + 1);
                index++;
            }
        }
    }
}
