/*
 * Builds a three-part stepped body from DuoBianTiXingTaiComponent prisms that share one length. A
 * floor slab has width widthChi, a standing piece of height depth sits at z = widthChi, and an
 * upper slab of width widthDi is raised by depth. After combining the children and moving to
 * position, Generate removes them. It then draws three dimension lines, for thickness, widthChi
 * and depth, each labelled in millimetres.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Bim;

namespace Bim.Component
{
    /// <summary>
    /// 地板全石箱涵
    /// </summary>
    public class DiBanQuanShiComponent : BaseMultiComponent
    {
        [Header("厚度")]
        [Range(0,255)]
        public float thickness = 0.4f;
        [Header("长度")]
        [Range(0, 255)]
        public float length = 1.0f;
        [Header("池宽度")]
        [Range(0, 255)]
        public float widthChi=1.0f;
        [Header("底宽度")]
        [Range(0, 255)]
        public float widthDi = 1.0f;
        [Header("池深度")]
        [Range(0, 255)]
        public float depth= 1.0f;
        [Header("隔空板")]
        [Range(0, 255)]
        public float thicknessKong = 1.0f;
        public override void Generate(Vector3 position)
        {
            Init();

            for (int i = 0; i < 3; i++)
            {
                DuoBianTiXingTaiComponent ss1 = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                ss1.transform.SetParent(this.transform);
                ss1.length = length;
                if (i == 0)
                {
                    ss1.high = thickness;
                    ss1.width = widthChi;
                    ss1.Generate(new Vector3(0, 0, 0)); 
                }
                else if(i == 1)
                {
                    // The middle piece swaps roles: its height is depth and its width is
                    // thickness, so it stands upright where the floor slab's width ends.
                    ss1.high = depth;
                    ss1.width = thickness;
                    ss1.Generate(new Vector3(0, 0, widthChi));

                    // The same child gets a second Generate call only when thicknessKong is
                    // exactly 0, placed 0.001 along z past the start of the standing piece.
                    if(thicknessKong==0)
                    {
                        ss1.width = thicknessKong;
                        ss1.Generate(new Vector3(0, 0, widthChi+0.001f));
                    }
                }
                else
                {
                    ss1.high = thickness;
                    ss1.width = widthDi;
                    ss1.Generate(new Vector3(0, depth, widthChi));
                }
            }
            DoCombine(); 
            this.transform.localPosition = position;
            //如果叶子节点下面挂着节点，需要消除，要不然transform的position会随着组件一起改变。
            foreach (Transform t in this.transform)
            {
                Object.Destroy(t.gameObject);
            }

            //绘制尺寸线
            CreateLineObject(DrawlineStyleEnum .scaleLine,
             new Vector3(0, thickness, 0),
             new Vector3(0, 0, 0),
             new Vector3(0, 0, -0.3f),
             "厚:"+ (thickness * 1000).ToString()+ "mm",
             null);
            // This line spans z from 0 to widthChi along the floor and is pushed 0.3 below it;
            // widthChi 1 reads 1000mm.
            CreateLineObject(DrawlineStyleEnum.scaleLine,
             new Vector3(0, 0, 0),
             new Vector3(0, 0, widthChi),
             new Vector3(0, -0.3f, 0),
             "砂池宽:" + (widthChi * 1000).ToString() +  "mm",
             null);

            // The depth line runs from y = thickness up to depth + thickness at z = widthChi. With
            // thickness 0.4 and depth 1 it spans 0.4 to 1.4 and reads 1000mm.
            CreateLineObject(DrawlineStyleEnum.scaleLine,
            new Vector3(0, depth + thickness, widthChi),
            new Vector3(0, thickness, widthChi),
            new Vector3(0, 0, -0.3f),
            "砂池深:" + (depth * 1000).ToString() + "mm",
            null);
        }
        
       
    }
}
