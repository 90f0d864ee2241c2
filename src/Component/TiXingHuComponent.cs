/*
 * Builds a slab whose two upper corners are rounded by arcs: radius2 on the right, starting at x =
 * 0, and radius1 on the left, starting at x = -length. The shape is extruded from z = 0 to z =
 * width. CreateVertices writes four blocks of nine vertices, each a base corner followed by eight
 * arc points, in the order right front, left front, right back, left back (indices 0, 9, 18, 27).
 * CreateTriangles refers to those fixed indices.
 */
using UnityEngine;

namespace Bim.Component {
    public class TiXingHuComponent : BaseSingleComponent {
        [Header("弧形高度")]
        [Range(0, 255)]
        public float high = 1.5f;
        [Header("左半径")]
        [Range(0, 255)]
        public float radius1 = 1.5f;
        [Header("右半径")]
        [Range(0, 255)]
        public float radius2 = 1;
        [Header("左角度")]
        [Range(0, 90)]
        public float angle1 = 90;
        [Header("右角度")]
        [Range(0, 90)]
        public float angle2 = 90;
        [Header("两圆间距")]
        [Range(0, 255)]
        public float length = 1;
        [Header("宽度")]
        [Range(0, 255)]
        public float width = 1;

        private float y1;
        private float y2;

        protected override void CreateVertices()
        {
            vertices.Clear();
            // The stretched angle is split into eight steps. With angle 90, (90/8 + 90)/8 =
            // 12.65625 degrees, so the eighth point sits at 88.59375 degrees.
            float changetion1 = (this.angle1 / 8 + this.angle1) / 8;
            changetion1 = changetion1 * CommonUtils.DEGREE;
            float changetion2 = (this.angle2 / 8 + this.angle2) / 8;
            changetion2 = changetion2 * CommonUtils.DEGREE;

            // y1 and y2 reduce to radius - radius * Sin(angle), which makes each arc reach height
            // high at the set angle. Example: with high 1.5, radius2 1 and angle2 90, y2 = 0, so
            // the right arc runs from (0, 0.5) to about (0.975, 1.5).
            y1 = this.radius1 * Mathf.Sin((this.angle1 * CommonUtils.DEGREE)) + this.high - this.radius1;
            y1 = this.high - y1;
            y2 = this.radius2 * Mathf.Sin((this.angle2 * CommonUtils.DEGREE)) + this.high - this.radius2;
            y2 = this.high - y2;

            // Right front block (indices 0 to 8): the base corner, then the arc bending toward +x.
            SetVertice(0, 0, 0);
            for (int i = 0; i < 8; i++)
            {
                SetVertice(-this.radius2 * Mathf.Cos(i * changetion2) + this.radius2, this.radius2 * Mathf.Sin(i * changetion2) + this.high - this.radius2 + y2, 0);
            }

            // Left front block (indices 9 to 17): the arc mirrored toward -x, away from the right
            // one.
            SetVertice(-length, 0, 0);
            for (int i = 0; i < 8; i++)
            {
                SetVertice(-length - this.radius1 + this.radius1 * Mathf.Cos(i * changetion1), this.radius1 * Mathf.Sin(i * changetion1) + this.high - this.radius1 + y1, 0);
            }

            // Back copies at z = width: right block at 18 to 26, left block at 27 to 35.
            SetVertice(0, 0, width);
            for (int i = 0; i < 8; i++)
            {
                SetVertice(this.radius2 - this.radius2 * Mathf.Cos(i * changetion2), this.radius2 * Mathf.Sin(i * changetion2) + this.high - this.radius2 + y2, width);
            }

            SetVertice(-length, 0, width);
            for (int i = 0; i < 8; i++)
            {
                SetVertice(-length - this.radius1 + this.radius1 * Mathf.Cos(i * changetion1), this.radius1 * Mathf.Sin(i * changetion1) + this.high - this.radius1 + y1, width);
            }
        }

        protected override void CreateTriangles()
        {
            triangles.Clear();

            // Front face: the right block (0 to 8) is joined point by point with the left block (9
            // to 17).
            int target = 9;
            for (int i = 0; i < 8; i++)
            {
                SetTriangle(i, i + 1, target, target + 1);
                target++;
            }

            // Back face: the same pairing with the argument order reversed.
            target = 27;
            for (int i = 18; i < 26; i++)
            {
                SetTriangle(target, target + 1, i, i + 1);
                target++;
            }

			// The first call is the top strip between the last arc points (8 and 17 at the front,
			// 26 and 35 at the back). The second is the bottom strip between the base corners.
			SetTriangle(8, 26, 17, 35);
			SetTriangle(9, 27, 0, 18);

            // Right curved side, from the front block to the back block; the next loop builds the
            // left side the same way.
            target = 18;
            for (int i = 0; i < 8; i++)
            {
                SetTriangle(target, target + 1, i, i + 1);
                target++;
            }

            target = 27;
            for (int i = 9; i < 17; i++)
            {
                SetTriangle(i, i + 1, target, target + 1);
                target++;
            }
        }
    }
}
