/*
 * Builds one polygonal prism part from top length, bottom length, height, slope ratio and cover
 * thickness, combines it into this object, then destroys the children and draws four dimension
 * labels. Generate calls Init first and derives the slope angle before configuring the child part.
 * Label geometry reuses the child's computed length, so it must follow the child setup.
 */
using UnityEngine;
using Bim.Component;
using System;

namespace Bim.Model
{ 
    public class FangChongCaoComponent : BaseMultiComponent
    {
        [Header("防冲槽顶长"), Range(0, 255)]
        public float length_caoDing = 2;               //防冲槽顶长
        [Header("防冲槽宽"), Range(0, 255)]
        public float width = 2;                        //防冲槽宽
        [Header("防冲槽坡比"), Range(0, 25)]
        public float ratio_cao = 1;                     //防冲槽坡比
        [Header("防冲槽高"), Range(0, 255)]
        public float high_cao = 0.8f;                  //防冲槽高

        [Header("防冲槽底长"), Range(0, 10)]
        public float length_caoDi = 0.5f;                //防冲槽底长

        [Header("铺盖厚"), Range(0, 10)]
        public float thickness_puGai = 0.5f;                      //铺盖厚

        float angle;                                     //坡角
        public override void Generate(Vector3 position)
        {
            Init();
            // Every ratio_cao, including 0, is used unclamped here.
            angle = Mathf.Atan(ratio_cao / 1) * CommonUtils.DU;
            //计算衔接段结构尺寸

            DuoBianTiXingTaiComponent duoDong = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
            duoDong.transform.SetParent(transform);
            // Defaults give 2 - 0.5 * 1 = 1.5 for the part length and, below, 0.8 - 0.5 = 0.3 for
            // highBottom1.
            duoDong.length = length_caoDing - thickness_puGai * ratio_cao;
            duoDong.width = width;
            duoDong.high = thickness_puGai;
            duoDong.highBottom1 = high_cao - thickness_puGai;
            duoDong.angle3 = 90 + angle;
            duoDong.angle1_3 = 90 - angle;
            // Defaults give 0.3 * 1 = 0.3, then 1.5 - 0.3 - 0.5 = 0.7, so angle1_4 comes from
            // Atan(0.3/0.7).
            float distance = duoDong.highBottom1 * ratio_cao;
            distance = duoDong.length - distance - length_caoDi;
            duoDong.angle1_4 = Mathf.Atan(duoDong.highBottom1 / distance) * CommonUtils.DU;

            duoDong.Generate(new Vector3(-duoDong.length, 0, 0));

            DoCombine();
            transform.localPosition = position;

            //清除旧的标注线
            foreach (Transform transform1 in transform)
            {
                Destroy(transform1.gameObject);
            }

            //绘制标注线
            string[] labelNames = new string[] { "顶长", "底长", "高", "坡比" };
            // Four entries are read, with no empty-entry checks, so every label is always drawn
            // apart from the ratio line.
            if (lineNames != "")
            {
                //获取标签数组
                labelNames = lineNames.Split(',');
            }
            // The label offset is 0.5 unless the dimension exceeds 3, then it is 20% of it; a top
            // length of 5 gives 1.
            float a = 0.5f;
            if(length_caoDing > 3)
            {
                a = length_caoDing * 0.2f;
            }
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, thickness_puGai, 0), new Vector3(-length_caoDing, thickness_puGai, 0), new Vector3(0, a, 0), labelNames[0] + ":" + (length_caoDing * 1000) + "mm");
            a = 0.5f;
            if (length_caoDi > 3)
            {
                a = length_caoDi * 0.2f;
            }
            // Defaults give -1.5 + 0.3 * 1 = -1.2, so the bottom label spans x from -1.2 to -0.7.
            float posX = -duoDong.length + (high_cao - thickness_puGai) * ratio_cao ;

            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(posX, -high_cao + thickness_puGai, 0), new Vector3(posX + length_caoDi, -high_cao + thickness_puGai, 0), new Vector3(0, -a, 0), labelNames[1] + ":" + (length_caoDi * 1000) + "mm");
            a = 0.5f;
            if (high_cao > 3)
            {
                a = high_cao * 0.2f;
            }
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(posX + length_caoDi, thickness_puGai - 0.002f, 0.01f), new Vector3(posX + length_caoDi, -high_cao + thickness_puGai, 0.01f), new Vector3(-posX-length_caoDi + a, 0, 0), labelNames[2] + ":" + (high_cao * 1000) + "mm");

            // A zero ratio skips only the ratio marker; the three length labels are already drawn.
            if (ratio_cao == 0)
            {
                return;
            }
            CreateLineObject(DrawlineStyleEnum.ratioLine, new Vector3(-length_caoDing - 0.5f, -thickness_puGai, 0), new Vector3(-length_caoDing + thickness_puGai * ratio_cao, 0, 0), new Vector3(-length_caoDing, -thickness_puGai, 0), labelNames[3] + ":" + ratio_cao);

        }











    }
}
