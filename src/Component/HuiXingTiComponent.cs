/*
 * Builds a walled body from one FangChuanFangComponent around an inner length by width span, with
 * equal outer slopes on all four angles. When thickness_di is non-zero, a
 * DuoBianTiXingTaiComponent adds a floor slab underneath. After combining, placing at position and
 * removing the children, Generate draws dimension lines. Their captions come from lineNames when
 * it is set, and any caption left empty is skipped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Bim;

namespace Bim.Component
{
    /// <summary>
    /// 砌石过流段
    /// </summary>
    public class HuiXingTiComponent : BaseMultiComponent
    {

        [Header("长度")]
        [Range(0,255)]
        public float length =4.0f;
        [Header("宽度")]
        [Range(0, 255)]
        public float width = 4.0f;
        [Header("高度")]
        [Range(0, 255)]
        public float high = 0.3f;
        [Header("基础高度")]
        [Range(0, 255)]
        public float highBase;
        [Header("厚度")]
        [Range(0, 255)]
        public float thickness_bian = 0.4f;
        [Header("底厚")]
        [Range(0, 255)]
        public float thickness_di = 0.2f;
        [Header("坡比")]
        [Range(0, 255)]
        public float ratio;
        [Header("内坡比")]
        [Range(0, 255)]
        public float ratioN;
        public override void Generate(Vector3 position)
        {
            Init();

            {
                FangChuanFangComponent ss = new GameObject().AddComponent<FangChuanFangComponent>();
                ss.transform.SetParent(this.transform);

              
                ss.high = high;
                // Each outer segment is thickness_bian plus the horizontal spread of the outer
                // slope over the wall height; thickness 0.4, height 0.3 and ratio 1 give 0.7.
                ss.width3 = ss.width1= ss.length3 = ss.length1= thickness_bian + high * ratio;
                ss.length2 = length;
                ss.width2 = width;
                // A ratio of 0 becomes 0.0001 so atan(1/ratio) stays finite, near 90. The segment
                // widths above already used the value before this change, while the field keeps
                // the new value for the lines below and for later calls.
                if (ratio == 0)
                {
                    ratio = 0.0001f;
                }
                ss.high1 = highBase;
                ss.angle1 = ss.angle2 = ss.angle3 = ss.angle4 = Mathf.Atan(1 / ratio) * CommonUtils.DU;

                ss.Generate(new Vector3(0, 0, 0));

                // The floor slab is left out when thickness_di is zero. Otherwise it covers the
                // opening plus one thickness_bian on each side and sits below y = 0 by its own
                // thickness.
                if (thickness_di!=0)
                {
                    DuoBianTiXingTaiComponent ss1 = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                    ss1.transform.SetParent(this.transform);
                    ss1.length = length + thickness_bian * 2;
                    ss1.width = width + thickness_bian * 2;
                    ss1.high = thickness_di;
                    ss1.Generate(new Vector3(0, -thickness_di, 0));
                }
            }
            DoCombine(); 
            this.transform.localPosition = position;
            //如果叶子节点下面挂着节点，需要消除，要不然transform的position会随着组件一起改变。
            foreach (Transform t in this.transform)
            {
                Object.Destroy(t.gameObject);
            }

            // There are six captions by position, matching the six lines below. Entries 0 to 3 are
            // read when high is non-zero and entries 4 and 5 when highBase is non-zero, so a
            // comma-separated lineNames needs as many entries.
            string[] _lineNames = new string[] { "高", "厚", "长", "宽", "高", "坡比" };
            if (lineNames!="")
            {
                _lineNames = lineNames.Split(',');
            }
            
            
            // _bianPo is the spread of the outer slope over the base height; lines drawn at y =
            // highBase are moved out by it. For example, highBase 0.5 and ratio 1 give 0.5.
            float _bianPo = highBase * ratio;
            if (high!=0)
            {
                //绘制高度尺寸线
                if (_lineNames[0] != "")
                {
                    CreateLineObject(DrawlineStyleEnum.scaleLine,
                    new Vector3(_bianPo, highBase, -_bianPo),
                    new Vector3(_bianPo, high + highBase, -_bianPo),
                    new Vector3(-0.5f, 0, 0),
                    _lineNames[0] + ":" + (high * 1000).ToString() + "mm",
                    null);
                }

                //绘制厚度尺寸线
                if (_lineNames[1] != "")
                {
                    CreateLineObject(DrawlineStyleEnum.scaleLine,
                     new Vector3(_bianPo, high + highBase, -_bianPo),
                     new Vector3(thickness_bian+_bianPo, high + highBase, -_bianPo),
                     new Vector3(0, 0.3f, 0),
                       _lineNames[1] + ":" + (thickness_bian * 1000).ToString() + "mm",
                      null);
                }

                //绘制长度尺寸线
                if (_lineNames[2] != "")
                {
                    CreateLineObject(DrawlineStyleEnum.scaleLine,
                         new Vector3(thickness_bian+_bianPo, high + highBase, thickness_bian -_bianPo),
                         new Vector3(thickness_bian+length+_bianPo, high + highBase, thickness_bian-_bianPo),
                         new Vector3(0, 0.5f, 0),
                           _lineNames[2] + ":" + (length * 1000).ToString() + "mm",
                          null);
                }

                //绘制宽度尺寸线
                if (_lineNames[3] != "")
                {
                    CreateLineObject(DrawlineStyleEnum.scaleLine,
                         new Vector3(thickness_bian+_bianPo, high + highBase,thickness_bian ),
                         new Vector3(thickness_bian+_bianPo, high + highBase, thickness_bian+width),
                         new Vector3(0, 0.5f, 0),
                           _lineNames[3] + ":" + (width * 1000).ToString() + "mm",
                          null);
                }

               
            }
            // With no base height, Generate returns here, so the base-height and slope lines are
            // not drawn.
            if (highBase == 0) return;
            //绘制基础高度尺寸线
            if (_lineNames[4] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine,
                     new Vector3(_bianPo, highBase, -_bianPo),
                     new Vector3(_bianPo, 0, -_bianPo),
                     new Vector3(-_bianPo-0.3f, 0, 0),
                       _lineNames[4] + ":" + (highBase * 1000).ToString() + "mm",
                      null);
            }

            //绘制边坡尺寸线
            {
                if (_lineNames[5] != "")
                {
                    // The slope marker points at mid-height of the base on the outer face, x =
                    // -highBase * ratio / 2, at z = length / 2.
                    CreateLineObject(DrawlineStyleEnum.ratioLine,
                   new Vector3(-highBase * ratio * 0.6f - 0.3f, highBase * 0.6f, length / 2),
                   new Vector3(-highBase * ratio / 2, highBase / 2, length / 2),
                  new Vector3(-highBase * ratio * 0.6f, highBase * 0.6f, length / 2),
                   _lineNames[5] + ":" + ratio.ToString(),
                   null);
                }

            }
        }
       
    }
}
