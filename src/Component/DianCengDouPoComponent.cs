/*
 * Builds a sloped layer from three DuoBianTiXingTaiComponent segments of equal thickness, each
 * starting at an origin stepped up the slope by ratio_po. The segments are combined, the whole is
 * turned -90 about z, and the thickness dimension is drawn. The first two segments use the main
 * slope angle and the last uses the terrace angle.
 */
using UnityEngine;

// 垫层陡坡
namespace Bim.Component
{
    public class DianCengDouPoComponent
        : BaseMultiComponent
    {
        [Header("陡坡底厚")]
        [Range(0, 255)]
        public float thickness = 0.5f;
        [Header("陡坡宽")]
        [Range(0, 255)]
        public float width = 10;
        [Header("台阶3坡比i1")]
        [Range(0,10)]
        public float ratio_taiJie3 = 2;
        [Header("斜坡比")]
        [Range(0,10)]
        public float ratio_po = 4;

        [Header("长1")]
        [Range(0,255)]
        public float length1 = 1;
        [Header("长2")]
        [Range(0,255)]
        public float length2 = 1.5f;
        [Header("长3")]
        [Range(0,255)]
        public float length3 = 0.5f;
        [Header("长4")]
        [Range(0,255)]
        public float length4 = 1;
        [Header("长5")]
        [Range(0,255)]
        public float length5 = 1.5f;
        [Header("长6")]
        [Range(0,255)]
        public float length6 = 0.5f;


        float x;
        float y;
        float z;

        float angle_taiJie;
        float angle_po;
        public override void Generate(Vector3 position)
        {
            Init();
            // Zero is replaced by 0.0001 in the field itself, keeping 1/ratio finite, and the
            // replacement persists into later calls.
            if (ratio_taiJie3 == 0) {
                ratio_taiJie3 = 0.0001f;
            }
            angle_taiJie = Mathf.Atan(1/ratio_taiJie3) * CommonUtils.DU;

            // ratio_po is guarded the same way.
            if (ratio_po == 0) {
                ratio_po = 0.0001f;
            }
            angle_po = Mathf.Atan(1 / ratio_po) * CommonUtils.DU;
            for (int i = 0; i < 3; i++)
            {
                DuoBianTiXingTaiComponent component = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                component.transform.SetParent(transform);
                component.width = width;
                component.length = thickness;
                if (i == 0)
                {
                    component.high = length2;
                    component.highBottom1 = length1;
                    component.angle3 = 90 - angle_po;
                    component.angle4 = 90 + angle_po;
                    // The first segment starts at height length1 with no horizontal offset.
                    component.Generate(new Vector3(0, length1, -width / 2));
                }
                else if (i == 1)
                {
                    component.high = length4;
                    component.highBottom1 = length3;
                    component.angle3 = 90 - angle_po;
                    component.angle4 = 90 + angle_po;
                   
                    // Origins add up the lengths below them. With the defaults, the second segment
                    // starts at y = 1 + 1.5 + 0.5 = 3 and x = (1.5 + 0.5)/4 = 0.5. Because length1
                    // is left out of x, the slope offset counts from the top of length1.
                    component.Generate(new Vector3((length2+length3)/ratio_po, length1+length2+length3, -width / 2));
                }
                else
                {
                    component.high = length5;
                    component.highTop = length6;
                    component.angle3 = 90 - angle_taiJie;
                    component.angle4 = 90 +angle_taiJie;

                    // With the defaults the third origin is at y = 4 and x = 3/4 = 0.75.
                    component.Generate(new Vector3((length2 + length3+length4 )/ ratio_po, length1+length2 + length3+length4, -width / 2));
                }
                // Children stay unrotated, and the assembly is turned after combining.
                component.transform.localRotation = Quaternion.Euler(0, 0, 0);

            }
            DoCombine();

            transform.localPosition = position;
            transform.localRotation = Quaternion.Euler(0, 0, -90);
            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, -width / 2), new Vector3(thickness, 0, -width / 2), new Vector3(0, -0.3f, 0), "厚d:" + (thickness * 1000).ToString() + "mm");
        }
    }
}
