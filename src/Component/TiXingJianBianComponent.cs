/*
 * Builds a channel-like section that tapers from a front profile at z = 0 to a back profile at z =
 * length. It consists of a floor of thickness thickness_diBan and a sloped side wall of thickness
 * thicknessBianQiang. CreateVertices writes 134 vertices in four fixed groups: front inner 0 to
 * 32, front outer 33 to 66, back inner 67 to 99, back outer 100 to 133. CreateTriangles addresses
 * them by those numbers.
 */
using UnityEngine;

namespace Bim.Component {
    public class TiXingJianBianComponent : BaseSingleComponent {
        public float highBefore = 1.5f;
        public float highBack = 1f;
        public float thickness_diBan = 0.5f;
        public float length = 2.0f;
        public float angleBefore = 135;
        public float angleBack = 135;
        public float widthBefore = 3f;
        public float widthBack = 2f;
        public float thicknessBianQiang = 0.5f;

        public float offset = 0;

        protected override void CreateVertices()
        {
            vertices.Clear();
            // The wall height above the floor is split into 31 steps, giving 32 points per wall
            // line.
            float beforeChangetion = (highBefore - thickness_diBan) / 31;
            float backChangetion = (highBack - thickness_diBan) / 31;

            SetVertice(0, 0, 0);

			// k sets the wall slope. With angleBefore 135, k = Tan(45°) = 1, so each point moves
			// toward -x as far as it rises. With highBefore 1.5, thickness_diBan 0.5 and
			// widthBefore 3, the top point lands at (-4, 1).
			float k = Mathf.Tan((180 - this.angleBefore) * CommonUtils.DEGREE);
            for (int i = 0; i < 32; i++)
            {
                SetVertice(-this.widthBefore - beforeChangetion * i / k, beforeChangetion * i, 0);
            }

            SetVertice(0, -this.thickness_diBan, 0);

            SetVertice(-this.widthBefore - this.thicknessBianQiang, -this.thickness_diBan, 0);
            for (int i = 0; i < 32; i++)
            {
                SetVertice(-this.widthBefore - this.thicknessBianQiang - beforeChangetion * i / k, beforeChangetion * i, 0);
            }

            // The back profile repeats the front groups with the back sizes, shifted in x by
            // offset.
            SetVertice(this.offset, 0, this.length);
            k = Mathf.Tan((180 - this.angleBack) * CommonUtils.DEGREE);
            for (int i = 0; i < 32; i++)
            {
                SetVertice(-this.widthBack - backChangetion * i / k + this.offset, backChangetion * i, this.length);
            }

            SetVertice(this.offset, -this.thickness_diBan, this.length);

            SetVertice(-this.widthBack + this.offset - this.thicknessBianQiang, -this.thickness_diBan, this.length);
            for (int i = 0; i < 32; i++)
            {
                SetVertice(-this.widthBack - this.thicknessBianQiang - backChangetion * i / k + this.offset, backChangetion * i, this.length);
            }
        }

        protected override void CreateTriangles()
        {
            triangles.Clear();

            // Fixed faces, in order: front floor end, front wall end, the x = 0 end of the floor,
            // the wall top, then the back floor end and back wall end.
            SetTriangle(34, 33, 35, 0);
            SetTriangle(1, 32, 35, 66);
            SetTriangle(0, 33, 67, 100);
            SetTriangle(99, 133, 32, 66);
            SetTriangle(100, 101, 67, 102);
            SetTriangle(102, 133, 68, 99);

            // Joins back 67 to 99 with front 0 to 32: the floor top from the origin to the wall
            // foot, then the inner wall.
            int target = 67;
            for (int i = 0; i < 32; i++)
            {
                SetTriangle(target, target + 1, i, i + 1);
                target++;
            }

            // Joins front 33 to 66 with back 100 to 133: the floor underside, the outer foot and
            // the outer wall.
            target = 100;
            for (int i = 33; i < 66; i++)
            {
                SetTriangle(i, i + 1, target, target + 1);
                target++;
            }
        }
    }
}
