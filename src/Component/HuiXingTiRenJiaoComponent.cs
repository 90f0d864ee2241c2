/*
 * Builds a rectangular ring of four wall segments, one DuoBianTiXingTaiComponent per side, around
 * a length by width footprint, then combines them and adds dimension labels. angleW and angleN,
 * together with highBase, give horizontal offsets that widen every segment. Length and height
 * labels are drawn whenever anything is built; the width labels are skipped for a square
 * footprint.
 */
using UnityEngine;

namespace Bim.Component
{
    public class HuiXingTiRenJiaoComponent : BaseMultiComponent
    {
        [Header("长度")]
        [Range(0, 255)]
        public float length=4;
        [Header("宽度")]
        [Range(0, 255)]
        public float width=4;
        [Header("高度")]
        [Range(0, 255)]
        public float high=0.3f;
        [Header("厚度")]
        [Range(0, 255)]
        public float thickness=0.4f;
        [Header("基础高度")]
        [Range(0, 255)]
        public float highBase;
        [Header("内角")]
        [Range(0, 255)]

        public float angleN=90;
        #region 外倾角度
        [Header("外角")]
        [Range(0, 255)]
        public float angleW=90;

        
        #endregion


        public override void Generate(Vector3 position)
        {
            Init();
            // With both heights zero nothing is built: Init has run, but no child, DoCombine,
            // position change or label follows.
            if (high == 0 && highBase == 0)
            {
                return;
            }
//外倾水平偏移量
            float offset1 = 0;
            // At exactly 90 the offset stays 0 instead of coming from Tan. Otherwise offset =
            // highBase / tan(angle), with the angle scaled by CommonUtils.DEGREE because Mathf.Tan
            // takes radians; highBase 1 at 45 gives 1.
            if (angleW != 90)
            {
                offset1 = highBase / Mathf.Tan(angleW * CommonUtils.DEGREE);
            }

// 内倾水平偏移量
            float offset2 = 0;
            if (angleN != 90)
            {
                offset2 = highBase / Mathf.Tan(angleN * CommonUtils.DEGREE);
            }




             

            for (int i = 0; i < 4; i++)
            {
                GameObject o = new GameObject();
                o.transform.SetParent(this.transform);
                DuoBianTiXingTaiComponent duoBianTiXingTaiComponent = o.AddComponent<DuoBianTiXingTaiComponent>();
                // All four segments share one cross-section length, thickness plus both offsets,
                // e.g. 0.4 + 1 + 0 = 1.4 for highBase 1, angleW 45 and angleN 90.
                duoBianTiXingTaiComponent.length = offset1 + offset2 + thickness;
                    duoBianTiXingTaiComponent.high = highBase;
                    duoBianTiXingTaiComponent.highTop = high;
                    duoBianTiXingTaiComponent.angle3 = angleW;
                    duoBianTiXingTaiComponent.angle4 = angleN;
                    duoBianTiXingTaiComponent.angle6 = 45;
                    duoBianTiXingTaiComponent.angle5 = 45;

                // Sides 0 and 1 span length and are rotated 90 about y, at z = 0 and z = width.
                // Sides 2 and 3 span width, at x = 0 and x = length. Sides 0 and 3 also get an x
                // scale of -1.
                if (i == 0)
                {
                    duoBianTiXingTaiComponent.width = length;
                    duoBianTiXingTaiComponent.Generate(new Vector3(0, 0, 0));
                    
                    duoBianTiXingTaiComponent.transform.localRotation = Quaternion.Euler(0, 90, 0);
                    
                    duoBianTiXingTaiComponent.transform.localScale=new Vector3(-1,1,1);
                }
                else if (i == 1)
                {
                    duoBianTiXingTaiComponent.width = length;
                    duoBianTiXingTaiComponent.Generate(new Vector3(0, 0, width));
                    duoBianTiXingTaiComponent.transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                else if (i == 2)
                {
                    duoBianTiXingTaiComponent.width = width;
                    duoBianTiXingTaiComponent.Generate(new Vector3(0, 0, 0)); 
                }
                else if (i == 3)
                {
                    duoBianTiXingTaiComponent.width = width;
                    duoBianTiXingTaiComponent.Generate(new Vector3(length, 0, 0)); 
                    duoBianTiXingTaiComponent.transform.localScale=new Vector3(-1,1,1);
                }
            }

            DoCombine();
            base.transform.localPosition = position;
            foreach (Transform child in base.transform)
            {
                GameObject.Destroy(child.gameObject);
            }

            // Label spacing is 0.5, or a tenth of the dimension once it exceeds 3, so length 5
            // gives 0.5 and length 8 gives 0.8.
            float scaleOffset = 0.5f;
            if (length > 3)
            {
                scaleOffset = length * 0.1f;
            }

            // Length labels sit at the top, y = high + highBase, shifted by offset1. The inner
            // length subtracts thickness at both ends, e.g. 4 - 2 × 0.4 = 3.2, labelled 3200mm.
            this.CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(offset1, high + highBase, offset1),
                new Vector3(offset1 + length, high + highBase, offset1),
                new Vector3(0, scaleOffset, 0), "外长l1:" + (length * 1000).ToString() + "mm");
            
            this.CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(offset1+thickness, high + highBase, offset1),
                new Vector3(offset1 + length-thickness, high + highBase, offset1),
                new Vector3(0, scaleOffset/2, 0), "内长l2:" + ((length-thickness*2) * 1000).ToString() + "mm");




            scaleOffset = 0.5f;
            if (high > 3)
            {
                scaleOffset = high * 0.1f;
            }

            // h1 spans the full height, high + highBase, and h2 only highBase; h2 is drawn at half
            // the spacing.
            this.CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(0, 0f, 0f),
                new Vector3(0, high + highBase, 0),
                new Vector3( -scaleOffset, 0,0), "高h1:" + ((high + highBase) * 1000).ToString() + "mm");
            
            this.CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(0, 0f, 0f),
                new Vector3(0, highBase, 0),
                new Vector3( -scaleOffset/2, 0,0), "刃脚高h2:" + ((highBase) * 1000).ToString() + "mm");


            // A square footprint gets only the length and height labels.
            if (length == width)
            {
                return;
            }
scaleOffset = 0.5f;
            if (width > 3)
            {
                scaleOffset = width * 0.1f;
            }

            // The width labels match the length labels but are shifted by offset2 and run along z.
            this.CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(offset2, high + highBase, offset2),
                new Vector3(offset2, high + highBase, offset2 + width),
                new Vector3(0, scaleOffset, 0), "外宽d1:" + (width * 1000).ToString() + "mm");
            
            this.CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(offset2, high + highBase, offset2+thickness),
                new Vector3(offset2, high + highBase, offset2 + width-thickness),
                new Vector3(0, scaleOffset/2, 0), "内宽d2:" + ((width-thickness*2) * 1000).ToString() + "mm");
        }
    }
}
