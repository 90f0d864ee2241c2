/*
 * Wraps one YuanZhuComponent whose radius1 comes from diameter and whose radius comes from
 * diameterDi, falling back to diameter when diameterDi is 0. It then combines, repositions,
 * destroys the child and draws diameter and height dimensions.
 */
using UnityEngine;

namespace Bim.Component
{
    public class YuanZhuTiComponent : BaseMultiComponent
    {
        [Header("底径"), Range(0f, 255)] public float diameterDi;
        [Header("直径"), Range(0f, 255)] public float diameter = 4f;
        [Header("高度"), Range(0f, 255)] public float high = 0.3f;

        public override void Generate(Vector3 position)
        {
            Init();

            var yuanZhu = new GameObject().AddComponent<YuanZhuComponent>();
            yuanZhu.transform.SetParent(this.transform);
            yuanZhu.high = high;
            yuanZhu.radius1 = diameter / 2;
            if (diameterDi == 0)
            {
                yuanZhu.radius = diameter / 2;
            }
            else
            {
                yuanZhu.radius = diameterDi / 2;
            }
            yuanZhu.Generate(new Vector3(0, 0, 0));

            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }

            // A non-empty lineNames replaces these labels after splitting on commas and must hold
            // two entries. Both lines are drawn whatever the values are.
            string[] lineName = { "直径", "高" };
            if (this.lineNames != "")
            {
                lineName = this.lineNames.Split(',');
            }

            // The diameter line spans the top at y = high from -diameter/2 to +diameter/2; with
            // the defaults it reads 4000mm.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-diameter / 2, high, 0),
                new Vector3(diameter / 2, high, 0),
                new Vector3(0f, 0.5f, 0f), lineName[0] + ":" + (diameter * 1000f).ToString() + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameter / 2, 0, 0),
                new Vector3(diameter / 2, high, 0),
                new Vector3(0.5f, 0f, 0f), lineName[1] + ":" + (high * 1000f).ToString() + "mm");
        }
    }

}
