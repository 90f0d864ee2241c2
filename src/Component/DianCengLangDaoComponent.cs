/*
 * Builds a flat layer from a single FangChuanFangComponent split into three strips each way, with
 * a middle cell of lengthKong by widthKong placed by positionN. The layer is combined, the child
 * destroyed, and thickness and width lines drawn.
 */
using UnityEngine;
//垫层廊道
namespace Bim.Component
{
    public class DianCengLangDaoComponent
        : BaseMultiComponent
    {
        [Header("厚度")]
        [Range(0, 255)]
        public float thickness = 0.5f;
        [Header("孔长")]
        [Range(0, 255)]
        public float lengthKong = 0.5f;
        [Header("孔宽")]
        [Range(0, 255)]
        public float widthKong = 1;
        [Header("垫层长")]
        [Range(0, 255)]
        public float length = 5;
        [Header("垫层宽")]
        [Range(0, 255)]
        public float width = 2;
        [Header("左角")]
        [Range(0, 255)]
        public float angleL = 90;
        [Header("右角")]
        [Range(0, 255)]
        public float angleR = 90;
        /// <summary>
        /// positionN places the middle cell: x is measured along the length and y across the width.
        /// </summary>
        public Vector2 positionN = new Vector2(0, 0);
        public override void Generate(Vector3 position)
        {
            Init();
            FangChuanFangComponent component = new GameObject().AddComponent<FangChuanFangComponent>();
            component.transform.SetParent(transform);
            component.high = thickness;
            component.angle6 = angleL;
            component.angle5 = angleR;
            component.length1 = positionN.y;
            component.length2 = widthKong;
            // Strips on each side of the cell take what remains. The defaults give 0, 1 and 2 - 0
            // - 1 = 1 across the width, and 5 - 0 - 0.5 = 4.5, 0.5 and 0 along the length.
            component.length3 = width - positionN.y-widthKong;
            component.width1 = length - positionN.x-lengthKong;
            component.width2 = lengthKong;
            component.width3 = positionN.x;

            component.Generate(new Vector3(length, 0, 0));
            component.transform.localRotation = Quaternion.Euler(0, -90, 0);

            DoCombine();

            transform.localPosition = position;
            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }

            // Labels show metres times 1000, so a thickness of 0.5 reads 500mm.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, 0, 0), new Vector3(length / 2, thickness, 0), new Vector3(0, 0, -0.5f), "厚:" + (thickness*1000)+ "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, thickness, width), new Vector3(length / 2, thickness, 0), new Vector3(0, 1, 0), "宽:" + (width*1000) + "mm");
        }
    }
}
