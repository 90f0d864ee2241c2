/*
 * Builds one wall body from three generated child pieces and then draws its dimension lines. Two
 * DuoBianTiXingTaiComponent side blocks sit at x = ±length3/2, and a JuXingComponent centre block
 * between them can leave an opening of width width_kong. Generate fills each child's fields and
 * generates it. It then calls DoCombine while the children still exist, and only afterwards sets
 * the position and destroys the children.
 */
using UnityEngine;

//导流墙体
namespace Bim.Component
{
    public class DaoLiuQiangComponent
        :BaseMultiComponent
    {
        [Header("厚度"), Range(0, 255)]
        public float thickness = 0.3f;
        [Header("孔宽"), Range(0, 255)]
        public float width_kong = 0.1f;

        [Header("长度1"),Range(0, 255)]
        public float length1 = 0.3f;
        [Header("长度2"), Range(0, 255)]
        public float length2 = 0.3f;
        [Header("长度3"), Range(0, 255)]
        public float length3 = 2.0f;
        [Header("长度4"), Range(0, 255)]
        public float length4 = 0.3f;
        [Header("长度5"), Range(0, 255)]
        public float length5 = 0.3f;


        [Header("高度1"), Range(0, 255)]
        public float high1 = 0.2f;
        [Header("高度2"), Range(0, 255)]
        public float high2 = 2.0f;
        [Header("高度3"), Range(0, 255)]
        public float high3 = 0.2f;
        [Header("高度4"), Range(0, 255)]
        public float high4 = 0.2f;

        /// <summary>
        /// Sum of the five length fields, recomputed on every Generate. With the defaults,
        /// 0.3+0.3+2.0+0.3+0.3 = 3.2, which the width line labels as 3200mm.
        /// </summary>
        float length;

        public override void Generate(Vector3 position)
        {
            Init();
            length = length1 + length2 + length3 + length4 + length5;

            DuoBianTiXingTaiComponent component1 = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
            component1.transform.SetParent(transform);
            component1.width = thickness;
            component1.highMiddle = length2;
            component1.high = length1;
            component1.length = high1 + high2 + high3;
            // Edge angles come from the side block's length over the top and bottom heights. With
            // length1 0.3 and high3 0.2, Atan(1.5) ≈ 0.983 before scaling by CommonUtils.DU.
            component1.angle3 = Mathf.Atan(length1 / high3) * CommonUtils.DU;
            component1.angle4 = Mathf.Atan(length1 / high1) * CommonUtils.DU;
            component1.Generate(new Vector3(-length3 / 2, high4, -thickness / 2));
            component1.transform.localRotation = Quaternion.Euler(0, 0, 90);

            DuoBianTiXingTaiComponent component2 = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
            component2.transform.SetParent(transform);
            component2.width = thickness;
            component2.highMiddle = length4;
            component2.high = length5;
            component2.length = high1 + high2 + high3;
            component2.angle3 = Mathf.Atan(length5 / high3) * CommonUtils.DU;
            component2.angle4 = Mathf.Atan(length5 / high1) * CommonUtils.DU;
            component2.Generate(new Vector3(length3 / 2, high4, -thickness / 2));
            component2.transform.localRotation = Quaternion.Euler(0, 0, 90);
            // The negative y scale mirrors the second side block relative to the first, which is
            // built with the same rotation.
            component2.transform.localScale = new Vector3(1, -1, 1);

            JuXingComponent component3 = new GameObject().AddComponent<JuXingComponent>();
            // A centre span under 1.2 drops the opening by writing zero into the field itself.
            // That zero carries into later Generate calls, and the opening dimension below is
            // skipped.
            if (length3 < 1.2f)
            {
                width_kong = 0;
            }
            component3.transform.SetParent(transform);
            component3.width = thickness;
            // The two solid flanks split what is left of length3 evenly. With length3 2.0 and
            // width_kong 0.1, each flank is 0.95.
            component3.length3 = component3.length1 = (length3 - width_kong) / 2;
            component3.length2 = width_kong;
            component3.high3 = component3.high1 = high1 + high2 + high3 + high4;
            // The flanks take the full height high1+high2+high3+high4 (2.6 with the defaults), and
            // the middle strip is width_kong shorter (2.5).
            component3.high2 = component3.high1 - width_kong;
            component3.Generate(new Vector3(-length3 / 2, component3.high1, -thickness / 2));
            component3.transform.localScale = new Vector3(1, -1, 1);

            DoCombine();

            // Destroy is deferred to the end of the frame in Unity, so removing children while
            // iterating transform does not disturb the loop.
            transform.localPosition = position;
            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }

            //高
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, component3.high3, 0), new Vector3(0, 0, 0.5f), "高:" + (component3.high3 * 1000).ToString() + "mm");
            //宽
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-length / 2, component3.high3, 0), new Vector3(length / 2, component3.high3, 0), new Vector3(0, 0.5f, 0), "宽:" + (length * 1000).ToString() + "mm");
            // Only an opening of exactly zero width skips its dimension line.
            if (width_kong == 0)
            {
                return;
            }
            //孔宽
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-width_kong / 2, 0, 0), new Vector3(width_kong / 2, 0, 0), new Vector3(0.5f, 0, 0), "孔宽" + (width_kong * 1000).ToString() + "mm");
        }
    }
}
