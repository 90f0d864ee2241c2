/*
 * Builds a pool wall from two child parts and merges them into one mesh. The upper part is a
 * FangChuanFangComponent frame whose wall widens by high*ratio to follow the slope. The lower part
 * is a JuXingComponent rotated 90° about X. Generate sets up both children, calls DoCombine, moves
 * this object to the given position and destroys the children. It then draws dimension lines and a
 * slope label at coordinates derived from the same fields.
 */
using UnityEngine;

namespace Bim.Component
{
    public class ChiBiQuanShiComponent : BaseMultiComponent
    {
        [Header("长度")]
        [Range(0f, 255f)]
        public float length = 4;
        [Header("宽度")]
        [Range(0f,255f)]
        public float width = 4;
        [Header("高度")]
        [Range(0f, 255f)]
        public float high = 0.3f;
        [Header("厚度")]
        [Range(0f, 255f)]
        public float thickness = 0.4f;
        [Header("基础高度")]
        [Range(0f, 255f)]
        public float highBaseQ;
        [Header("坑高度")]
        [Range(0f, 255f)]
        public float highbaseH = 0.5f;
        [Header("坑长")]
        [Range(0f, 255f)]
        public float lengthKeng = 2.72f;
        /// <summary>
        /// The default of 0 is replaced with 0.0001 inside Generate, so the field no longer reads 0
        /// after the first call.
        /// </summary>
        [Header("坡比")]
        [Range(0f, 255f)]
        public float ratio;

        public override void Generate(Vector3 position)
        {
            Init();

            FangChuanFangComponent bangComponent = new GameObject().AddComponent<FangChuanFangComponent>();
            bangComponent.transform.SetParent(transform);
            bangComponent.high = high;
            // Wall width at the base is the top width plus the slope's horizontal run: with
            // thickness 0.4, high 0.3 and ratio 1 it is 0.4 + 0.3 = 0.7. The zero guard comes only
            // after this line, so with ratio 0 the width is just thickness.
            bangComponent.width3 = bangComponent.width1 = bangComponent.length3 = bangComponent.length1=thickness + high * ratio;
            bangComponent.length2 = length;
            bangComponent.width2 = width;
            // Without this guard, 1 / ratio below would divide by zero. With 0.0001, atan(10000)
            // is just under a right angle, so the walls come out almost vertical. Because the
            // field itself is overwritten, the slope label at the end shows 0.0001.
            if (ratio==0)
            {
                ratio = 0.0001f;
            }
            bangComponent.high1 = highBaseQ;
             
            // Mathf.Atan returns radians, and the result is scaled by CommonUtils.DU before it
            // goes into the four side angles. With ratio 1 the raw value is atan(1) = π/4.
            bangComponent.angle4 = bangComponent.angle3=bangComponent.angle2=bangComponent.angle1= 
                Mathf.Atan(1 / ratio)* CommonUtils.DU;
            
            bangComponent.Generate(new Vector3(0, 0, 0));

            JuXingComponent juXingComponent = new GameObject().AddComponent<JuXingComponent>();
            juXingComponent.transform.SetParent(transform);
            // The two long sides span the pit length plus the base wall width: with the defaults
            // and ratio 1 that is 2.72 + 0.4 + 0.3 = 3.42.
            juXingComponent.high3 = juXingComponent.high1 = lengthKeng + thickness +high*ratio;
            juXingComponent.high2 = thickness + high * ratio;
            juXingComponent.length3 = juXingComponent.length1= thickness+high*ratio;
            juXingComponent.length2 = width;
            // The extrusion depth is the gap between the two base heights: 0.5 − 0 = 0.5 with the
            // defaults.
            juXingComponent.width = highbaseH- highBaseQ;
            juXingComponent.Generate(new Vector3(0, 0, 0));
            // The rotation is applied after Generate, so the part's own geometry is built
            // unrotated and then stood on its side.
            juXingComponent.transform.localRotation = Quaternion.Euler(90, 0, 0);

            // The children are destroyed only after this combine, and the dimension lines that
            // follow are placed on the merged result.
            DoCombine();
            this.transform.localPosition = position;

            foreach (Transform tr in transform)
            {
                Destroy(tr.gameObject);
            }

            // temp is the horizontal run of the sloped face, and it shifts every label start point
            // inward from the outer edge.
            float temp = high * ratio;
            CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(temp, highBaseQ, temp), new Vector3(temp, high + highBaseQ, temp), new Vector3(-temp - 2, 0, 0), "池深:" + (high * 1000).ToString() + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(temp, high + highBaseQ, temp), new Vector3(thickness + temp, high + highBaseQ, temp), new Vector3(0, 0.8f, 0), "顶宽:" + (thickness * 1000).ToString() + "mm");
           
                        CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(thickness + temp, high + highBaseQ, thickness + temp), new Vector3(thickness + length + temp, high + highBaseQ, thickness + temp), new Vector3(0, 2, 0), "池长:" + (length * 1000).ToString() + "mm");
            // A square pool gets only the length label; the width label is drawn only when the two
            // values differ.
            if (width != length)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(thickness + temp, high + highBaseQ, thickness + temp), new Vector3(thickness + temp, high + highBaseQ, thickness + width + temp), new Vector3(0, 1.5f, 0), "池宽:" + (width * 1000).ToString() + "mm");
            }


            // The overall outer span is width + 2·thickness + 2·temp: with width 4, thickness 0.4,
            // high 0.3 and ratio 1 it is 4 + 0.8 + 0.6 = 5.4. The h1 label and the slope label sit
            // at this x.
            float chang = width + thickness * 2 + temp * 2;
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(chang, highBaseQ, width)
                , new Vector3(chang, 0, width), new Vector3(1, 0, 0), "基础高h1:" + (highBaseQ * 1000).ToString() + "mm");
            // The h2 line runs from highBaseQ down to −(highbaseH − highBaseQ), but its text
            // prints the full highbaseH.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, highBaseQ, 0.001f)
                , new Vector3(0, -(highbaseH - highBaseQ), 0.001f), new Vector3(-1, 0, 0), "基础高h2:" + (highbaseH * 1000).ToString() + "mm");

            float temp1 = high*ratio;
            float temp2 = highBaseQ;
            // The slope label points at mid-height of the sloped face, half its run in from the
            // outer span, at half the length along z.
            CreateLineObject(DrawlineStyleEnum.ratioLine, new Vector3(chang - temp1 / 2+2, temp2 + high / 2+0.5f, length / 2)
                , new Vector3(chang - temp1 / 2, temp2 + high / 2, length / 2), new Vector3(chang - temp1 / 2+1, temp2 + high / 2 + 0.5f, length / 2), "坡比:" +ratio.ToString());
        }
    }
}
