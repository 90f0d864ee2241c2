/*
 * Builds a stepped drop wall from one DuoBianTiXingTaiComponent child, merges it with DoCombine,
 * destroys the child objects and then adds up to six dimension labels. The profile goes into the
 * child sideways: its height parameters take the three horizontal lengths and its length takes
 * high_poHou. The child is then rotated 90 degrees about Z so those heights lie along X. Labels on
 * the X axis are split at length_pingXing1 and at length - length_pingXing2, the two ends of the
 * sloped run.
 */
using UnityEngine;
namespace Bim.Component
{
    /// <summary>
    /// 挡潜墙跌水
    /// </summary>
    public class DangQiangDieShuiComponent : BaseMultiComponent
    {
        public float thickness = 0.2f;
        public float length_xiePo = 2;
        public float length_pingXing1 = 1;
        public float length_pingXing2 = 2;
        public float high_poQian = 1f;
        public float high_poHou = 0.4f;

        private DuoBianTiXingTaiComponent dangQiang;
        private float angle;
        private float length;

        public override void Generate(Vector3 position)
        {
            Init();
            // Total run along X. It is also the position handed to the child and the anchor of the
            // far-end labels.
            length = length_xiePo + length_pingXing1 + length_pingXing2;
            GameObject dangQiangGo = new GameObject();
            dangQiangGo.transform.SetParent(transform);
            dangQiang = dangQiangGo.AddComponent<DuoBianTiXingTaiComponent>();
            // Slope angle from the height drop over the sloped run, plus 90, with length_xiePo as
            // the divisor. The defaults give atan(0.6 / 2) ≈ 16.7, so angle ≈ 106.7.
            angle = 90 + Mathf.Atan((high_poQian - high_poHou) / length_xiePo) * CommonUtils.DU;
            dangQiang.highTop = length_pingXing1;
            dangQiang.high = length_xiePo;
            dangQiang.highMiddle = length_pingXing2;
            dangQiang.length = high_poHou;
            dangQiang.angle4 = angle;
            dangQiang.width = thickness;
            dangQiang.Generate(new Vector3(length, 0, 0));
            // Euler(0, 0, 90) turns the child's local +Y toward -X, so heights stacked from x =
            // length run back toward x = 0.
            dangQiang.transform.localRotation = Quaternion.Euler(0, 0, 90);
            DoCombine();
            transform.localPosition = position;

            //删除子对象
            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }

            //创建标注线
            string[] names = { "厚e", "高h1", "高h2", "长11", "长l2", "长l3" };
            // A custom lineNames list needs at least six comma-separated entries. Each label is
            // also skipped when its own dimension is zero.
            if (lineNames != "")
            {
                names = lineNames.Split(',');
            }
            if (names[0] != "" && thickness != 0)
            {
                Vector3 p1 = new Vector3(0, high_poQian, 0);
                Vector3 p2 = new Vector3(0, high_poQian, thickness);
                Vector3 returnP = new Vector3(0, 0.5f, 0);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[0] + ":" + (thickness * 1000) + "mm");
            }

            if (names[1] != "" && high_poQian != 0)
            {
                Vector3 p1 = new Vector3(length_pingXing1, 0, 0);
                Vector3 p2 = new Vector3(length_pingXing1, high_poQian, 0);
                Vector3 returnP = new Vector3(0, 0, -1);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[1] + ":" + (high_poQian * 1000) + "mm");
            }

            if (names[2] != "" && high_poHou != 0)
            {
                // h2 is drawn where the sloped part ends, length - length_pingXing2, which is 5 -
                // 2 = 3 with the defaults.
                Vector3 p1 = new Vector3(length - length_pingXing2, 0, 0);
                Vector3 p2 = new Vector3(length - length_pingXing2, high_poHou, 0);
                Vector3 returnP = new Vector3(0, 0, -1);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[2] + ":" + (high_poHou * 1000) + "mm");
            }

            if (names[3] != "" && length_pingXing1 != 0)
            {
                Vector3 p1 = new Vector3(0, 0, 0);
                Vector3 p2 = new Vector3(length_pingXing1, 0, 0);
                Vector3 returnP = new Vector3(0, -1, 0);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[3] + ":" + (length_pingXing1 * 1000) + "mm");
            }

            if (names[4] != "" && length_xiePo != 0)
            {
                Vector3 p1 = new Vector3(length_pingXing1, 0, 0);
                Vector3 p2 = new Vector3(length_pingXing1 + length_xiePo, 0, 0);
                Vector3 returnP = new Vector3(0, -1, 0);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[4] + ":" + (length_xiePo * 1000) + "mm");
            }

            if (names[5] != "" && length_pingXing2 != 0)
            {
                // This label runs from the far end back toward the slope.
                Vector3 p1 = new Vector3(length, 0, 0);
                Vector3 p2 = new Vector3(length - length_pingXing2, 0, 0);
                Vector3 returnP = new Vector3(0, -1, 0);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[5] + ":" + (length_pingXing2 * 1000) + "mm");
            }
        }
    }
}
