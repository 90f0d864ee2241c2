/*
 * Builds a single polygonal prism part from slab dimensions, combines it into this object, then
 * draws labelled dimension lines over the result. Generate first resets state with Init and
 * derives one slope angle from ratio and four side angles from how the widths narrow or widen
 * along lengthQ and lengthH. It hands these to a DuoBianTiXingTaiComponent child, generates and
 * rotates it, calls DoCombine and applies the requested position. Every child object present after
 * that is destroyed before the labels are created, so the labels are built last.
 */
using UnityEngine;
using Bim.Component;
using System;

namespace Bim.Model
{
    public class DiBanPuGaiComponent : BaseMultiComponent
    {
        [Header("上游长"), Range(0, 255)]
        public float lengthQ = 5;                               //上游长
        [Header("下游长"), Range(0, 255)]
        public float lengthH = 11;                              //下游长
        [Header("厚度"), Range(0, 255)]
        public float thicknessDi = 1;                           //厚度
        [Header("上游宽"), Range(0, 255)]
        public float widthQ = 5;                                //上游宽        
        [Header("中间宽"), Range(0, 255)]
        public float widthM = 7;                                //中间宽
        [Header("下游宽"), Range(0, 255)]
        public float widthH = 12;                               //下游宽
        [Header("坡度i3"), Range(0, 20f)]
        public float ratio = 4;                                 //坡度
        [Header("上游中心偏移量"), Range(-255, 255)]
        public float offsetQ = 1;                               //上游中心偏移量
        [Header("下游中心偏移量"), Range(-255, 255)]
        public float offsetH = 2;                               //下游中心偏移量
        float angle1;                                           //计算出来的坡俯角1
        float angle2;                                           //计算出来的坡俯角2
        float angle3;                                           //计算出来的坡俯角3
        public float angle_qian1;                                       //上游前角1
        public float angle_hou1;                                       //上游后角1

        public float angle_qian2;                                       //上游前角2
        public float angle_hou2;                                       //上游后角2
        float position1;
        float position2;
        float position3;
        public override void Generate(Vector3 position)
        {
            //先恢复默认数据
            Init();
  
            // Ratio is clamped before use: any ratio below 2 gets the same angle as ratio 2, and
            // zero or negative ratio sets exactly 90.
            angle3 = Mathf.Atan(ratio / 1) * CommonUtils.DU;
            if (ratio < 2)
            {
                angle3 = Mathf.Atan(2) * CommonUtils.DU;
                if (ratio <= 0)
                {
                    angle3 = 90;
                }
            }
  

            //计算坡角1俯角 以及前角、后角
            float differ = widthQ / 2 - offsetQ - widthM / 2;//差值
            float tangent = 0;//正切
            // With lengthQ zero the tangent stays 0, so angle_qian1 becomes Atan(0) = 0.
            if (lengthQ != 0)
            {
                tangent = differ / lengthQ;
            }
            angle_qian1 = Mathf.Atan(tangent) * CommonUtils.DU;

            // With the defaults, 2.5 + 1 - 3.5 = 0, so angle_qian2 is 0.
            differ = widthQ / 2 + offsetQ - widthM / 2;//差值
            tangent = differ / lengthQ;
            angle_qian2 = Mathf.Atan(tangent) * CommonUtils.DU;

            //后坡
            differ = widthH / 2 + offsetH - widthM / 2;//差值
            // When lengthH is zero the tangent keeps the value computed for angle_qian2 above.
            if (lengthH != 0)
            {
                tangent = differ / lengthH;
            }
            angle_hou1 = Mathf.Atan(tangent) * CommonUtils.DU;

            // Defaults give 6 - 2 - 3.5 = 0.5, so tangent is 0.5/11, about 0.045.
            differ = widthH / 2 - offsetH - widthM / 2;//差值
            tangent = differ / lengthH;
            angle_hou2 = Mathf.Atan(tangent) * CommonUtils.DU;
            // position1 feeds the z component of the generation position below.
            position1 = lengthQ / Mathf.Tan((90 + angle_qian1) * CommonUtils.DEGREE);
            position2 = lengthH / Mathf.Tan((90 + angle_qian2) * CommonUtils.DEGREE);

            // The child takes the middle width as its width and the slab thickness as its length.
            // The two lengths go to high and highBottom1. Side angles are offset by 90, and
            // angle1_3 and angle1_4 add up to 180.
            DuoBianTiXingTaiComponent duoTi = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
            duoTi.transform.SetParent(transform);
            duoTi.width = widthM;
            duoTi.length = thicknessDi;
            duoTi.high = lengthQ;
            duoTi.highBottom1 = lengthH;
            duoTi.angle1 = 90 + angle_qian1;
            duoTi.angle2 = 90 + angle_qian2;
            duoTi.angle1_1 = 90 + angle_hou1;
            duoTi.angle1_2 = 90 + angle_hou2;
            duoTi.angle1_3 = 180 - angle3;
            duoTi.angle1_4 = angle3;
            duoTi.Generate(new Vector3(lengthQ, -thicknessDi, -widthQ / 2 - position1));

            // The rotation is applied after Generate, so the part is built in its own axes and
            // then turned 90 degrees about z.
            duoTi.transform.localRotation = Quaternion.Euler(0, 0, 90);
            DoCombine();
            transform.localPosition = position;

            //清除旧的标注线
            foreach (Transform transform1 in transform)
            {
                Destroy(transform1.gameObject);
            }

            //绘制标注线
            string[] labelNames = new string[] { "厚d", "长l1", "中心偏移△x1", "上游宽", "下游宽", "长l2", "出口宽", "中心偏移△x2", "坡比" };
            // A non-empty lineNames replaces the defaults. It is split on commas, and an empty
            // entry suppresses that label. Up to nine entries are read, the last only when lengthH
            // and ratio are both non-zero.
            if (lineNames != "")
            {
                //获取标签数组
                labelNames = lineNames.Split(',');
            }
            if (labelNames[0] != "")
            {
                // Values are shown multiplied by 1000 with an mm suffix, so thicknessDi 1 shows as
                // 1000mm.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, -thicknessDi, 0), new Vector3(-1, 0, 0), labelNames[0] + ":" + (thicknessDi * 1000) + "mm");
            }
            if (labelNames[1] != "" && lengthQ != 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(lengthQ, 0, 0), new Vector3(0, lengthQ * 0.1f, 0), labelNames[1] + ":" + (lengthQ * 1000) + "mm");
                if (labelNames[2] != "" && offsetQ != 0)
                {
                    CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(lengthQ, 0, 0), new Vector3(lengthQ, 0, -offsetQ), new Vector3(0, lengthQ * 0.1f, 0), labelNames[2] + ":" + (offsetQ * 1000) + "mm");
                }
            }
            if (labelNames[3] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, -widthQ / 2), new Vector3(0, 0, widthQ / 2), new Vector3(0, widthQ * 0.4f, 0), labelNames[3] + ":" + (widthQ * 1000) + "mm");
            }
            if(labelNames[4] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(lengthQ, 0, -widthM / 2 - offsetQ), new Vector3(lengthQ, 0, widthM / 2 - offsetQ), new Vector3(0, widthM * 0.4f, 0), labelNames[4] + ":" + (widthM * 1000) + "mm");
            }
            // A zero downstream length ends here, so the last four labels are never drawn.
            if (lengthH == 0)
            {
                return;
            }
            // highDH is the drop over the downstream length: defaults give 11/4 = 2.75, and ratio
            // 0 leaves it flat at 0.
            float highDH = 0;
            if(ratio != 0)
            {
                highDH = lengthH / ratio;

            }
            if (labelNames[5] != "")
            {
                CreateLineObject(DrawlineStyleEnum.slopeLine, new Vector3(lengthQ, 0, -offsetQ), new Vector3(lengthQ + lengthH, -highDH, -offsetQ), new Vector3(0, lengthH * 0.1f, 0), labelNames[5] + ":" + (lengthH * 1000) + "mm");
            }
            if(labelNames[6] != "")
            {
                // The exit width is centred at z = -offsetH - offsetQ, so the downstream offset is
                // measured from the already shifted upstream centre.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(lengthQ + lengthH, -highDH, -widthH / 2 - offsetH - offsetQ), new Vector3(lengthQ + lengthH, -highDH, widthH / 2 - offsetH - offsetQ), new Vector3(0, widthH * 0.3f, 0), labelNames[6] + ":" + (widthH * 1000) + "mm");
            }
            if(labelNames[7] != "" && offsetH != 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(lengthQ + lengthH, -highDH, -offsetQ), new Vector3(lengthQ + lengthH, -highDH, -offsetQ - offsetH), new Vector3(0, widthH * 0.2f, 0), labelNames[7] + ":" + (offsetH * 1000) + "mm");
            }
            if (ratio == 0)
            {
                return;
            }
            // The ratio marker sits on the slope between 0.5 and 0.6 of lengthH and shows the raw
            // ratio, not a millimetre value.
            CreateLineObject(DrawlineStyleEnum.ratioLine, new Vector3(lengthQ + lengthH * 0.6f + 0.5f, -lengthH / ratio * 0.4f, 0), new Vector3(lengthQ + lengthH / 2f, -lengthH / 2 / ratio, 0), new Vector3(lengthQ + lengthH * 0.6f, -lengthH / ratio * 0.4f, 0), labelNames[8] + ":" + ratio);
          

        }

    }
}
