/*
 * Builds a round pit from two ZhuiTongComponent solids. One is a ring of depth thickness_di
 * between diameterN and diameterW at the top. The other, placed below it, is a wall with a wider
 * top band and a full-disc bottom band. Both are combined, the children destroyed, and height,
 * thickness and diameter lines drawn.
 */
using UnityEngine;

//垫层蓄水池
namespace Bim.Component
{
    public class DianCengXuShuiChiComponent
        :BaseMultiComponent
    {
        [Header("内径")]
        [Range(0,255)]
        public float diameterN = 1;

        [Header("外径")]
        [Range(0, 255)]
        public float diameterW = 4;

        [Header("壁厚")]
        [Range(0,255)]
        public float thickness_bi = 0.4f;

        [Header("底厚")]
        [Range(0,255)]
        public float thickness_di = 0.4f;
        [Header("高度")]
        [Range(0,255)]
        public float high = 1;

        [Header("刃脚高")]
        [Range(0,255)]
        public float high_foot = 0.3f;

        public Vector2 positionN = new Vector2(0, 0);
        public override void Generate(Vector3 position)
        {
            Init();


            ZhuiTongComponent component1 = new GameObject().AddComponent<ZhuiTongComponent>();
            component1.transform.SetParent(transform);
            component1.radiusBottom_N = component1.radiusTop_N = diameterN / 2;
            component1.radiusBottom_W = component1.radiusTop_W = diameterW / 2;
            component1.positionPot = positionN;
            component1.high = thickness_di;
            component1.Generate(new Vector3(0, 0, 0));

           

            ZhuiTongComponent component3 = new GameObject().AddComponent<ZhuiTongComponent>();
            component3.transform.SetParent(transform);
            component3.radiusBottom1_N=component3.radiusBottom_N=component3.radiusTop_N = diameterN / 2;
            // With the defaults, the wall's outer radius is 0.5 + 0.4 = 0.9, and it widens to 1.2
            // over the high_foot band.
            component3.radiusTop_W = diameterN / 2 + thickness_bi+high_foot;
            component3.high = high_foot;
            component3.radiusBottom1_W = component3.radiusBottom_W = diameterN / 2 + thickness_bi;
            component3.positionPot = positionN;
            // The three bands add up to high: 0.3 foot, (1 - 0.3 - 0.4) = 0.3 middle and 0.4 base.
            // The wall therefore ends at -thickness_di - high, where the height line ends.
            component3.highBottom1 = high-high_foot- thickness_di;
            // A zero inner radius makes the lower bands full discs.
            component3.radiusBottom3_N=component3.radiusBottom2_N = 0;
            component3.radiusBottom3_W = component3.radiusBottom2_W = diameterN / 2 + thickness_bi;
            component3.highBottom3 = thickness_di;
            // positionPot is reset to zero, overriding the assignment above. The offset is applied
            // instead through the Generate position, with positionN.y mapped to z.
            component3.positionPot = new Vector2(0, 0);
            component3.Generate(new Vector3(positionN.x, -thickness_di, positionN.y));
            DoCombine();
            // Position is set after combining, and the children are destroyed only after that.
            transform.localPosition = position;
            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }
            //绘制图纸
            //高
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionN.x + diameterN / 2, -thickness_di, positionN.y), new Vector3(positionN.x + diameterN / 2, -thickness_di-high, positionN.y), new Vector3(thickness_bi+high_foot+0.3f, 0, 0), "高:" + (high * 1000).ToString() + "mm");
            //厚
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameterW/2,0,0), new Vector3(diameterW / 2, -thickness_di, 0), new Vector3(0.5f, 0, 0), "厚:" + (thickness_di * 1000).ToString() + "mm");
            //直径
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameterW / 2, 0, 0), new Vector3(-diameterW / 2, 0, 0), new Vector3(0, -high-thickness_di-0.5f, 0), "直径:" + (diameterW * 1000).ToString() + "mm");
        }
    }
}
