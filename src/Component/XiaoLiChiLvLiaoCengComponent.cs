/*
 * Builds one LXingComponent child from the inspector values, passing thickness as both length1 and
 * high2 and angle_po as both side angles. It then calls DoCombine, moves itself to the given
 * position, destroys its children and adds a single thickness dimension line.
 */
using UnityEngine;

namespace Bim.Component
{
    public class XiaoLiChiLvLiaoCengComponent : BaseMultiComponent
    {
        [Header("厚"), Range(0f, 255)] public float thickness = 0.4f;
        [Header("高"), Range(0f, 255)] public float high = 0.4f;
        [Header("长"), Range(0f, 255)] public float length = 0.4f;
        [Header("宽"), Range(0f, 255)] public float width = 0.4f;
        [Header("坡角"), Range(0f, 255)] public float angle_po = 110f;
        [Header("底角"), Range(0f, 255)] public float angle_di = 45f;
        private LXingComponent lvLiao;

        public override void Generate(Vector3 position)
        {
            Init();

            GameObject go1 = new GameObject();
            lvLiao = go1.AddComponent<LXingComponent>();
            lvLiao.transform.SetParent(this.transform);
            lvLiao.length1 = thickness;
            lvLiao.length2 = length;
            lvLiao.width = width;
            lvLiao.high1 = high;
            lvLiao.high2 = thickness;
            lvLiao.angleL = angle_po;
            lvLiao.angleR = angle_po;
            lvLiao.angleBottom = angle_di;
            lvLiao.Generate(new Vector3(0, 0, 0));
            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }

            // The dimension runs upward from y 0 to y thickness at x = length/2, offset -0.5 in z.
            // The label multiplies thickness by 1000, so the default 0.4 reads 400mm.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, 0, 0),
                new Vector3(length / 2, thickness, 0),
                new Vector3(0f, 0f, -0.5f), "厚:" + (thickness * 1000f).ToString() + "mm");
        }
    }

}
