/*
 * Builds a slab with a main hole and two side holes from one DuiChenYuanChuanYuanComponent. Each
 * diameter is passed as half its value for the child's radius, and thickness is passed as the
 * child's height. Generate then combines the child, moves to position and removes the child.
 * Finally it draws a single thickness line at x = diameter / 2, labelled in metres rather than
 * millimetres.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Bim;

namespace Bim.Component
{
    /// <summary>
    /// 顶板蓄水箱涵
    /// </summary>
    public class DingBanXuShuiChiComponent : BaseMultiComponent
    {
        /// <summary>
        /// All sizes here are in metres; the default diameter 4 gives the child radius 2.
        /// </summary>
        public float thickness = 0.2f;
        public float diameter = 4f;
        public float diameterL= 0.2f;
        public float diameterR= 0.5f;
        public Vector2 positionL= new Vector2(0,0);
        public Vector2 positionR = new Vector2(0, 0);
        public override void Generate(Vector3 position)
        {
            Init();

            DuiChenYuanChuanYuanComponent ss = new GameObject().AddComponent<DuiChenYuanChuanYuanComponent>();
            ss.transform.SetParent(this.transform);
            //孔径
            ss.radius = diameter / 2;
              //左侧孔径
            ss.radius2 = diameterL / 2;
        //右侧孔径
            ss.radius1 = diameterR/2;
              //厚度赋值
            ss.high = thickness;
            
            //左侧孔径定位
            ss.position2 = positionL;
            //右侧孔径定位
            ss.position1= positionR;
            // Every radius, height and hole position is assigned before this call, since Generate
            // reads them when building the child.
            ss.Generate(new Vector3(0, 0, 0));




            
            DoCombine(); 
            this.transform.localPosition = position;
            //如果叶子节点下面挂着节点，需要消除，要不然transform的position会随着组件一起改变。
            foreach (Transform t in this.transform)
            {
                Object.Destroy(t.gameObject);
            }

            //绘制尺寸线
             CreateLineObject(DrawlineStyleEnum.scaleLine,
             new Vector3(diameter / 2, 0f, 0f),
             new Vector3(diameter / 2, -thickness, 0f),
             new Vector3(0.3f, 0, 0),
             "厚d:" + thickness.ToString()+"m",
             null);
        }
        
       
    }
}
