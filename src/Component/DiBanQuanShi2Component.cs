/*
 * Builds a two-part slab body from two DuoBianTiXingTaiComponent prisms that share one length and
 * one thickness. The first prism sits at the origin with width widthChi. The second is raised by
 * depth, shifted along z by widthChi and has width widthDi. Generate creates the pieces as
 * children and calls DoCombine. It then moves this object to position, removes the children and
 * adds one thickness dimension line labelled in millimetres.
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
    public class DiBanQuanShi2Component : BaseMultiComponent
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
       
        public override void Generate(Vector3 position)
        {
            Init();

            // Pass i == 0 makes the lower piece and pass i == 1 the upper one. For example,
            // widthChi 1 and depth 1 put the second piece's origin at (0, 1, 1).
            for (int i = 0; i < 2; i++)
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
                // Object.Destroy is deferred to the end of the frame, so removing children while
                // iterating this.transform does not change the loop.
                Object.Destroy(t.gameObject);
            }

            //绘制尺寸线
            CreateLineObject(DrawlineStyleEnum .scaleLine,
             new Vector3(0, thickness, 0),
             new Vector3(0, 0, 0),
             new Vector3(0, 0, -0.3f),
             "厚:"+ thickness* 1000+ "mm",
             null);
        }
        
       
    }
}
