/*
 * Builds a slab pierced by one round hole from a single YuanChuanFangComponent. The slab's width
 * is mapped to the child's high and its thickness to the child's width, and the child is then
 * tilted 90 degrees about x. After combining, placing at position and removing the child, Generate
 * draws four dimension lines. These show the hole diameter, the slab thickness and the hole's two
 * location offsets taken from positionN.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Bim;

namespace Bim.Component
{
    /// <summary>
    /// 顶板全石箱涵
    /// </summary>
    public class DingBanQuanShiComponent : BaseMultiComponent
    {
        [Header("长度")]
        [Range(0,255)]
        public float length = 4.0f;
        [Header("宽度")]
        [Range(0, 255)]
        public float width = 4.0f;
        [Header("厚度")]
        [Range(0, 255)]
        public float thickness = 0.3f;
        [Header("孔径")]
        [Range(0, 255)]
        public float diameter = 0.3f;
        /// <summary>
        /// Hole centre in the slab plane, in metres; the dimension lines below map x to world x and
        /// y to world z.
        /// </summary>
        public Vector2 positionN= new Vector2(0,0);
        public override void Generate(Vector3 position)
        {
            Init();

            YuanChuanFangComponent ss = new GameObject().AddComponent<YuanChuanFangComponent>();
            ss.transform.SetParent(this.transform);
            ss.high = width;
            ss.length = length;
            ss.width = thickness;
            // The child takes a radius, so the diameter is halved; the default 0.3 gives 0.15.
            ss.radius = diameter/2;
            ss.positionPot = positionN;
            ss.Generate(new Vector3(0, 0, 0));
            // The rotation is set after Generate, so the child's geometry is built unrotated and
            // turned before DoCombine runs.
            ss.transform.localRotation = Quaternion.Euler(90, 0, 0);



            
            DoCombine(); 
            this.transform.localPosition = position;
            //如果叶子节点下面挂着节点，需要消除，要不然transform的position会随着组件一起改变。
            foreach (Transform t in this.transform)
            {
                Object.Destroy(t.gameObject);
            }

            //绘制尺寸线
            CreateLineObject(DrawlineStyleEnum.scaleLine,
             new Vector3(positionN.x - diameter / 2, 0f, positionN.y),
             new Vector3(positionN.x + diameter / 2, 0f, positionN.y),
             new Vector3(0, 0.6f, 0),
             "孔径:" + (diameter*1000).ToString() + "mm",
             null);

            CreateLineObject(DrawlineStyleEnum.scaleLine,
             new Vector3(0, 0, 0),
             new Vector3(0f, -thickness, 0f),
             new Vector3(-0.3f, 0, 0),
             "厚度:" + (thickness * 1000).ToString() + "mm",
             null);

            // The two location lines trace an L from the origin edge to the hole centre: first
            // along x at z = positionN.y, then along z at x = positionN.x.
            CreateLineObject(DrawlineStyleEnum.scaleLine,
            new Vector3(0, 0, positionN.y),
            new Vector3(positionN.x, 0, positionN.y),
            new Vector3(0, 0.3f, 0),
            "定位:" + (positionN.x * 1000).ToString() + "mm",
            null);
            CreateLineObject(DrawlineStyleEnum.scaleLine,
            new Vector3(positionN.x,0, 0.0f),
            new Vector3(positionN.x, 0, positionN.y),
            new Vector3(0, 0.3f, 0),
            "定位:" + (positionN.y * 1000).ToString() + "mm",
            null);
        }
        
       
    }
}
