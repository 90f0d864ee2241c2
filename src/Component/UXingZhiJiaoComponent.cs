/*
 * Builds a profile extruded from z = 0 to width: a block from x = 0 to length and y = 0 to high,
 * whose corner at (0, high) is cut by an arc of the given radius. When copy is set, CreateVertices
 * appends a copy mirrored in x = 0 after the first 22 points, and CreateTriangles repeats the
 * faces offset by count, so the two halves meet at x = 0 along their arcs. Both methods hard-code
 * indices for amount = 8.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component
{
    public class UXingZhiJiaoComponent : BaseSingleComponent
    {
        /// <summary>
        /// Arc points. Each face has 2 + amount + 1 = 11 points, which the index constants 0–21 in
        /// CreateTriangles assume.
        /// </summary>
        private int amount = 8;
        public float radius = 0.5f;
        public float angle = 90;
        public float length = 1;
        public float high = 1;
        public float width = 1;
        /// <summary>
        /// When true, a mirrored second half is added to both the vertices and the triangles.
        /// </summary>
        public bool copy = false;
        /// <summary>
        /// Number of first-half vertices (22); the mirrored half's indices are offset by it.
        /// </summary>
        private int count;
        /// <summary>
        /// Copy of every first-half point with x negated, filled alongside the originals.
        /// </summary>
        private List<Vector3> copyPosition;

        protected override void CreateVertices()
        {

            vertices.Clear();
            // Uses amount - 1 steps so the last point lands exactly on angle: with 90° and 8
            // points, each step is 90/7 ≈ 12.86°.
            float angle_offset = angle / (amount - 1);
            angle_offset = angle_offset * CommonUtils.DEGREE;
            copyPosition = new List<Vector3>();
            count = 0;

            // high and length are raised to at least radius, written back into the public fields,
            // so the arc's lowest point (0, high - radius) is not below y = 0.
            if (high < radius)
            {
                high = radius;
            }

            if (length < radius)
            {
                length = radius;
            }

            SetVertice(length, 0, 0);
            copyPosition.Add(new Vector3(-length, 0, 0));
            count++;
            SetVertice(0, 0, 0);
            copyPosition.Add(new Vector3(0, 0, 0));
            count++;
            for (int i = 0; i < amount; i++)
            {
                // The arc is centred at (0, high) and starts at its lowest point, turning
                // counter-clockwise. With angle = 90 it ends at (radius, high).
                SetVertice(radius * Mathf.Cos(i * angle_offset + 270 * CommonUtils.DEGREE), high + radius * Mathf.Sin(i * angle_offset + 270 * CommonUtils.DEGREE), 0);
                copyPosition.Add(new Vector3(-radius * Mathf.Cos(i * angle_offset + 270 * CommonUtils.DEGREE), high + radius * Mathf.Sin(i * angle_offset + 270 * CommonUtils.DEGREE), 0));
                count++;
            }

            SetVertice(length, high, 0);
            copyPosition.Add(new Vector3(-length, high, 0));
            count++;

            // The back face (11–21) repeats 0–10 at z = width.
            SetVertice(length, 0, width);
            copyPosition.Add(new Vector3(-length, 0, width));
            count++;
            SetVertice(0, 0, width);
            copyPosition.Add(new Vector3(0, 0, width));
            count++;
            for (int i = 0; i < amount; i++)
            {
                SetVertice(radius * Mathf.Cos(i * angle_offset + 270 * CommonUtils.DEGREE), high + radius * Mathf.Sin(i * angle_offset + 270 * CommonUtils.DEGREE), width);
                copyPosition.Add(new Vector3(-radius * Mathf.Cos(i * angle_offset + 270 * CommonUtils.DEGREE), high + radius * Mathf.Sin(i * angle_offset + 270 * CommonUtils.DEGREE), width));
                count++;
            }

            SetVertice(length, high, width);
            copyPosition.Add(new Vector3(-length, high, width));
            count++;

            // Without copy, the mesh has only the 22 first-half points.
            if (!copy)
            {
                return;
            }

            for (int i = 0; i < copyPosition.Count; i++)
            {
                SetVertice(copyPosition[i].x,copyPosition[i].y,copyPosition[i].z);
            }
        }

        protected override void CreateTriangles()
        {
            triangles.Clear();
            // Side walls joining front 0–10 to back 11–21: the bottom edge, the x = 0 edge up to
            // the arc, the arc end to the top, and the x = length edge. The loop below covers the
            // arc.
            SetTriangle(0, 1, 11, 12, false);
            SetTriangle(2, 13, 1, 12, false);
            SetTriangle(9, 10, 20, 21, false);
            SetTriangle(0, 11, 10, 21, false);

            int j = 13;
            for (int i = 2; i < 9; i++)
            {
                SetTriangle(i, i + 1, j, j + 1, false);
                j++;
            }

            // The front and back faces fan from points 0 and 11 over each consecutive profile
            // pair.
            for (int i = 1; i < 10; i++)
            {
                SetTriangle(0, i, i + 1, 0, false);
            }

            for (int i = 12; i < 21; i++)
            {
                SetTriangle(11, i, i + 1, 11, false);
            }

            if (!copy)
            {
                return;
            }

            // Mirrored half: the same faces offset by count, except that the side walls list their
            // front and back pairs in the other order.
            SetTriangle(11 + count, 12 + count, 0 + count, 1 + count, false);
            SetTriangle(20 + count, 21 + count, 9 + count, 10 + count, false);
            SetTriangle(10 + count, 21 + count, 0 + count, 11 + count, false);

            j = 13;
            for (int i = 2; i < 9; i++)
            {
                SetTriangle(j + count, j + 1 + count, i + count, i + 1 + count, false);
                j++;
            }

            for (int i = 1; i < 10; i++)
            {
                SetTriangle(0 + count, i + count, i + 1 + count, 0 + count, false);
            }

            for (int i = 12; i < 21; i++)
            {
                SetTriangle(11 + count, i + count, i + 1 + count, 11 + count, false);
            }
        }
    }
}
