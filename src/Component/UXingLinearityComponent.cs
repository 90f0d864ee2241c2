using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// U-shaped channel swept along the route. The inside is a bottom arc of radius radius (mm)
    /// whose lowest point is at y = 0, running into straight sides that lean out by angleBianPo
    /// degrees from the vertical up to the channel top at y = high. The shell is thickness thick.
    /// At the top each side carries a shoulder of width widthQuJian measured from the inner edge,
    /// its underside chamfered down to the outer wall over highQuJianDaoJiao. The two ends of the
    /// route are cut at angleInput and angleOutput degrees to the route (90 is square).
    /// </summary>
    public class UXingLinearityComponent : BaseMultiComponent
    {
        [Header("拐弯半径"), Range(5, 8)]
        public float radiusCorner = 5;

        [Header("线性坐标")]
        public List<List<Vector3>> lstThreePositions;

        [Header("渠深")]
        public float high = 0.6f;

        [Header("底弧半径(mm)")]
        public float radius = 500;

        [Header("厚度")]
        public float thickness = 0.06f;

        [Header("边坡仰角")]
        public float angleBianPo = 14f;

        [Header("渠肩宽度")]
        public float widthQuJian = 0.12f;

        [Header("渠肩倒角高")]
        public float highQuJianDaoJiao = 0.02f;

        [Header("入口角度")]
        public float angleInput = 90;

        [Header("出口角度")]
        public float angleOutput = 90;

        public float angleLine = 0;

        // Points on each half of the bottom arc.
        private int amountArc = 8;

        List<Vector3> lstCrossSectionBefore;
        Vector3 positionBack;

        public override void Generate(Vector3 position)
        {
            Init();
            if (lstThreePositions.Count == 0)
            {
                return;
            }

            float r = radius / 1000f;
            float a = angleBianPo * CommonUtils.DEGREE;
            float sinA = Mathf.Sin(a);
            float cosA = Mathf.Cos(a);
            float tanA = Mathf.Tan(a);
            // Arc centre at (0, r); the sides touch the arc where its tangent leans by angleBianPo.
            float yTangentIn = r - r * sinA;
            float yTangentOut = r - (r + thickness) * sinA;
            float xInTop = r * cosA + (high - yTangentIn) * tanA;
            float xOutTop = (r + thickness) * cosA + (high - yTangentOut) * tanA;
            float xShoulder = Mathf.Max(xInTop + widthQuJian, xOutTop);
            float yChamfer = high - highQuJianDaoJiao;
            float xOutChamfer = (r + thickness) * cosA + (yChamfer - yTangentOut) * tanA;

            // Right half from the inner bottom up and round the shoulder down to the outer
            // bottom; the left half is its mirror.
            var inner = new List<Vector3>();
            for (int i = 0; i <= amountArc; i++)
            {
                float t = (-90f + (90f - angleBianPo) * i / amountArc) * CommonUtils.DEGREE;
                inner.Add(new Vector3(r * Mathf.Cos(t), r + r * Mathf.Sin(t), 0));
            }
            inner.Add(new Vector3(xInTop, high, 0));
            var shoulder = new List<Vector3>();
            shoulder.Add(new Vector3(xShoulder, high, 0));
            if (highQuJianDaoJiao > 0 && xShoulder > xOutChamfer)
            {
                shoulder.Add(new Vector3(xOutChamfer, yChamfer, 0));
            }
            var outer = new List<Vector3>();
            for (int i = amountArc; i >= 0; i--)
            {
                float t = (-90f + (90f - angleBianPo) * i / amountArc) * CommonUtils.DEGREE;
                outer.Add(new Vector3((r + thickness) * Mathf.Cos(t), r + (r + thickness) * Mathf.Sin(t), 0));
            }

            // Clockwise outline: inner face left to right, right shoulder, outer face right to
            // left, left shoulder.
            var lstCrossSection = new List<Vector3>();
            for (int i = inner.Count - 1; i >= 1; i--)
            {
                lstCrossSection.Add(new Vector3(-inner[i].x, inner[i].y, 0));
            }
            lstCrossSection.AddRange(inner);
            lstCrossSection.AddRange(shoulder);
            lstCrossSection.AddRange(outer);
            for (int i = outer.Count - 2; i >= 0; i--)
            {
                lstCrossSection.Add(new Vector3(-outer[i].x, outer[i].y, 0));
            }
            for (int i = shoulder.Count - 1; i >= 0; i--)
            {
                lstCrossSection.Add(new Vector3(-shoulder[i].x, shoulder[i].y, 0));
            }

            List<LinearityBaseComponent> pieces = new List<LinearityBaseComponent>();
            for (int i = 0; i < lstThreePositions.Count; i++)
            {
                var comp = new GameObject().AddComponent<LinearityBaseComponent>();
                comp.transform.SetParent(transform);
                comp.isEnd = false;
                if (i == lstThreePositions.Count - 1)
                {
                    comp.isEnd = true;
                }
                comp.lstThreePositions = lstThreePositions[i];
                comp.lstCrossSection = lstCrossSection;
                comp.radius = radiusCorner;
                if (i != 0)
                {
                    comp.positionBefore = this.positionBack;
                    comp.lstCrossSectionBefore = this.lstCrossSectionBefore;
                }
                comp.Generate(new Vector3(0, 0, 0));
                pieces.Add(comp);

                lstCrossSectionBefore = comp.lstCrossSectionBefore;
                positionBack = comp.positionBack;
            }

            // Oblique ends: the end faces are sheared along the route so they meet it at the
            // entry and exit angles.
            List<Vector3> first = lstThreePositions[0];
            List<Vector3> last = lstThreePositions[lstThreePositions.Count - 1];
            CutEnd(pieces[0], first[0], first[1] - first[0], angleInput);
            CutEnd(pieces[pieces.Count - 1], last[2], last[2] - last[1], angleOutput);

            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in this.transform)
            {
                Destroy(item.gameObject);
            }

            float dx = Mathf.Cos(angleLine * CommonUtils.DEGREE);
            float dz = Mathf.Sin(angleLine * CommonUtils.DEGREE);
            var lineNameArr = new string[] { "渠深h", "厚度d", "底弧半径r", "渠肩宽b" };
            if (lineNames != "")
            {
                lineNameArr = lineNames.Split(',');
            }
            if (lineNameArr.Length > 0 && lineNameArr[0] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, high, 0), new Vector3(0, 0, -0.01f), lineNameArr[0] + ":" + (high * 1000).ToString() + "mm");
            }
            if (lineNameArr.Length > 1 && lineNameArr[1] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, -thickness, 0), new Vector3(0.3f * dx, 0, 0.3f * dz), lineNameArr[1] + ":" + (thickness * 1000).ToString() + "mm");
            }
            if (lineNameArr.Length > 2 && lineNameArr[2] != "")
            {
                float tr = (-90f + (90f - angleBianPo) * 0.5f) * CommonUtils.DEGREE;
                float px = r * Mathf.Cos(tr);
                float py = r + r * Mathf.Sin(tr);
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, r, 0), new Vector3(px * dx, py, px * dz), new Vector3(0, 0, -0.01f), lineNameArr[2] + ":" + radius + "mm");
            }
            if (lineNameArr.Length > 3 && lineNameArr[3] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(xInTop * dx, high, xInTop * dz), new Vector3(xShoulder * dx, high, xShoulder * dz), new Vector3(0, 0.3f, 0), lineNameArr[3] + ":" + (widthQuJian * 1000).ToString() + "mm");
            }
        }

        /// <summary>
        /// Shifts the vertices lying in the square end face at endPoint along the route by their
        /// distance across it times cot(angle), so the face meets the route at angle degrees.
        /// </summary>
        private void CutEnd(LinearityBaseComponent piece, Vector3 endPoint, Vector3 direction, float angle)
        {
            Vector3 flat = new Vector3(direction.x, 0, direction.z);
            if (flat.sqrMagnitude < 1e-10f || Mathf.Abs(angle - 90) < 1e-3f)
            {
                return;
            }
            flat.Normalize();
            Vector3 across = Vector3.Cross(flat, Vector3.up).normalized;
            float cot = 1 / Mathf.Tan(angle * CommonUtils.DEGREE);
            Mesh mesh = piece.meshFilter.sharedMesh;
            Vector3[] vertices = mesh.vertices;
            for (int i = 0; i < vertices.Length; i++)
            {
                Vector3 d = vertices[i] - endPoint;
                if (Mathf.Abs(Vector3.Dot(d, flat)) < 1e-4f)
                {
                    vertices[i] += flat * (Vector3.Dot(d, across) * cot);
                }
            }
            mesh.vertices = vertices;
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
        }
    }
}
