/*
 * Builds a tapered DuoBianTiXingTaiComponent beam centred on the origin, with a
 * FangChuanFangComponent slab under it split into three strips each way. The slab's middle strips
 * match the beam's footprint. Both pieces are combined and then the children are destroyed.
 */
using UnityEngine;
//垫层池墙帐墩
namespace Bim.Component
{
    public class DianCengChiQiangZhenDunComponent
        : BaseMultiComponent
    {
        public float width = 3;
        public float length = 3;
        public float length_liangDi = 1.8f;
        public float high_liang = 0.3f;
        public float width_liang = 2f;
        public float ratio_liang = 1;
        public float thickness = 0.3f;
        public override void Generate(Vector3 position)
        {
            Init();

            DuoBianTiXingTaiComponent component_liang = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
            component_liang.transform.SetParent(transform);
            component_liang.length=length_liangDi;
            component_liang.width = width_liang;
            component_liang.high = high_liang;
            component_liang.highBottom1 = thickness;
            float angle = Mathf.Atan(ratio_liang) * Mathf.Rad2Deg;
            // With ratio_liang 1 the slope is 45°, so both side angles are 90 - 45 = 45.
            component_liang.angle3=component_liang.angle4 = 90-angle;
            component_liang.Generate(new Vector3(-length_liangDi/2,-high_liang,-width_liang/2));

            FangChuanFangComponent component = new GameObject().AddComponent<FangChuanFangComponent>();
            component.transform.SetParent(transform);
            component.high = thickness;
            // Outer strips share the leftover evenly. The defaults give (3 - 1.8)/2 = 0.6 along
            // the length and (3 - 2)/2 = 0.5 across the width.
            component.length1=component.length3=(length-length_liangDi)/2;
            component.length2=length_liangDi;
            component.width2=width_liang;
            component.width1=component.width3=(width-width_liang)/2;
            // The slab top meets the beam base: with the defaults the slab starts at y = -(0.3 +
            // 0.3) = -0.6 and the beam at -0.3.
            component.Generate(new Vector3(-length/2,-thickness-high_liang,-width/2));
            DoCombine();
            transform.localPosition = position;
            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }
        }
    }
}
