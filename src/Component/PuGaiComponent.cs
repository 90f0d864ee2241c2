/*
 * Builds a flat tapering blanket slab from a single DuoBianTiXingTaiComponent child and annotates
 * it. Generate computes the left and right end angles from how far each side narrows over the
 * length, given the centre offset. It then generates the slab with its top at y = 0, calls
 * DoCombine, positions this object and destroys the child. Length, offset, both widths and
 * thickness labels follow, each controlled by an entry in the names array.
 */
using System;
using Bim;
using UnityEngine;
namespace Bim.Component
{
    public class PuGaiComponent : BaseMultiComponent
    {
        public DuoBianTiXingTaiComponent puGai;

        [Header("铺盖长")]
        [Range(0, 255)]
        public float length = 50;

        [Header("铺盖上游宽度")]
        [Range(0, 255)]
        public float width_puGaiQian = 22;

        [Header("铺盖下游宽度")]
        [Range(0, 255)]
        public float width_puGaiHou = 18;

        [Header("铺盖厚度")]
        [Range(0, 255)]
        public float thickness = 0.3f;

        [Header("铺盖宽度中心偏移量")]
        [Range(-255, 255)]
        public float offset = 2;

        /// <summary>
        /// angle1 to angle3 are never assigned in Generate.
        /// </summary>
        private float angle1;
        private float angle2;
        private float angle3;

        public float angle_left;
        public float angle_right;

        public override void Generate(Vector3 position)
        {
            Init();
            // Each side's inward shift is half the upstream width, minus or plus the offset, minus
            // half the downstream width. With the defaults, the left shift is 11 − 2 − 9 = 0,
            // giving 90°. The right shift is 11 + 2 − 9 = 4, giving 90 − atan(4/50) scaled by
            // CommonUtils.DU.
            float anglef = width_puGaiQian / 2 - offset - width_puGaiHou / 2;
            angle_left = 90 - Mathf.Atan(anglef / length) * CommonUtils.DU;
            anglef = width_puGaiQian / 2 + offset - width_puGaiHou / 2;
            angle_right = 90 - Mathf.Atan(anglef / length) * CommonUtils.DU;

            GameObject obj = new GameObject();
            obj.transform.SetParent(transform);
            puGai = obj.AddComponent<DuoBianTiXingTaiComponent>();
            puGai.length = length;
            puGai.width = width_puGaiQian;
            puGai.high = thickness;

            puGai.angle5 = angle_left;
            puGai.angle6 = angle_right;
            // Starting at y = −thickness and z = −width/2 centres the slab on z and puts its top
            // face at y = 0, where the labels are drawn.
            puGai.Generate(new Vector3(0, -thickness, -width_puGaiQian / 2));

            DoCombine();


            transform.localPosition = position;
            foreach (Transform childTransfrom in transform)
            {
                UnityEngine.Object.Destroy(childTransfrom.gameObject);
            }


            //标注
            string[] names = new string[] { "长", "宽", "宽", "高", "△" };



            if (lineNames != "")
            {
                names = lineNames.Split(',');
            }
            //长
            if (names[0] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine,
                    new Vector3(0, 0, 0),
                    new Vector3(length, 0, 0),
                    new Vector3(0, thickness * 2, 0), names[0] + ":" + (length * 1000).ToString() + "mm");
                // The offset label is nested inside the length branch, so an empty first name also
                // suppresses it.
                if (names[4] != "" && offset != 0)
                {
                    CreateLineObject(DrawlineStyleEnum.offsetLine,
                        new Vector3(length, 0, 0),
                        new Vector3(0, 0, 0),
                        new Vector3(0, thickness * 2, 0), names[4] + ":" + offset);
                }


            }

            //上宽
            if (names[1] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine,
                   new Vector3(0, 0, -width_puGaiQian / 2),
                   new Vector3(0, 0, width_puGaiQian / 2),
                   new Vector3(0, thickness * 4, 0), names[1] + ":" + (width_puGaiQian * 1000).ToString() + "mm");
            }

            //下宽
            if (names[2] != "")
            {
                // The downstream width line is shifted by −offset in z to follow the slab's
                // off-centre far end.
                CreateLineObject(DrawlineStyleEnum.scaleLine,
                    new Vector3(length, 0, -width_puGaiHou / 2 - offset),
                    new Vector3(length, 0, width_puGaiHou / 2 - offset),
                    new Vector3(0, thickness * 4, 0), names[2] + ":" + (width_puGaiHou * 1000).ToString() + "mm");
            }


            //厚
            if (names[3] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine,
                    new Vector3(0, 0, -width_puGaiQian / 2),
                    new Vector3(0, -thickness, -width_puGaiQian / 2),
                    new Vector3(0, 0, -thickness), names[3] + ":" + (thickness * 1000).ToString() + "mm");
            }

        }
    }
}
