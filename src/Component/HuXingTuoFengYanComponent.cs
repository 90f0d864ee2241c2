/*
 * Builds a curved weir from a middle TuoFengYanComponent profile and two TiXingHuComponent arcs
 * that close the front and back ends. The middle part is generated first. Its positionY_Q,
 * positionY_H and points pos1–pos6 are copied into public fields. These copies set the end arcs'
 * heights and widths and also place every dimension label drawn after DoCombine and the removal of
 * the children.
 */
using System;
using UnityEngine;

namespace Bim.Component
{
    public class HuXingTuoFengYanComponent : BaseMultiComponent
    {
        [Header("堰宽")] [Range(0, 255)] public float width = 4;

        [Header("半径1")] [Range(0, 255)] public float radius1 = 9;

        [Header("半径2")] [Range(0, 255)] public float radius2 = 3.75f;

        [Header("半径3")] [Range(0, 255)] public float radius3 = 9;

        [Header("前端半径1")] [Range(0, 255)] public float radius1_Q = 0;

        [Header("前端半径2")] [Range(0, 255)] public float radius2_Q = 0;

        [Header("后端半径1")] [Range(0, 255)] public float radius1_H = 0;

        [Header("后端半径2")] [Range(0, 255)] public float radius2_H = 0;

        [Header("角度1")] [Range(0, 90)] public float angle1 = 28f;

        [Header("角度2")] [Range(0, 90)] public float angle2 = 55f;

        [Header("角度3")] [Range(0, 90)] public float angle3 = 17f;

        [Header("堰顶首距")] [Range(0, 255)] public float lengthQ_yan = 9;

        [Header("堰顶尾离")] [Range(0, 255)] public float lengthH_yan = 17;

        [Header("尾端斜线斜率")] [Range(1, 10)] public float ratio = 6;

        [Header("Q弧形的长度")] [Range(0, 255)] public float lengthQ_hu = 0.5f;

        [Header("H弧形的长度")] [Range(0, 255)] public float lengthH_hu = 0.5f;

        [Header("抗冲层厚")] [Range(1, 10)] public float thickness_kangChong = 0.2f;

        /// <summary>
        /// Refreshed on every Generate from the middle part: thickness_yanDi from positionY_Q and
        /// high_yanFeng from positionY_H.
        /// </summary>
        public float thickness_yanDi;
        public float high_yanFeng;

        /// <summary>
        /// Copies of the middle part's pos1–pos6, refreshed on every Generate and used here only to
        /// place labels.
        /// </summary>
        public Vector3 pos1;
        public Vector3 pos2;
        public Vector3 pos3;
        public Vector3 pos4;
        public Vector3 pos5;
        public Vector3 pos6;


        public TiXingHuComponent tiXingHuPrefabs;
        public TuoFengYanComponent tuoFengYanPrefabs;


        private TiXingHuComponent component1;
        private TiXingHuComponent component3;
        private TuoFengYanComponent component2;

        public override void Generate(Vector3 position)
        {
            Init();
            // Created only when null; because the children are destroyed at the end of each call
            // and Unity reports destroyed objects as null, every call rebuilds them.
            if (component1 == null)
            {
                GameObject o1 = new GameObject();
                o1.transform.SetParent(this.transform);
                component1 = o1.AddComponent<TiXingHuComponent>();
            }

            if (component2 == null)
            {
                GameObject o2 = new GameObject();
                o2.transform.SetParent(this.transform);
                component2 = o2.AddComponent<TuoFengYanComponent>();
            }

            if (component3 == null)
            {
                GameObject o3 = new GameObject();
                o3.transform.SetParent(this.transform);
                component3 = o3.AddComponent<TiXingHuComponent>();
            }

            component2.width = width;
            component2.radius1 = radius1;
            // The middle part gets radius2 reduced by thickness_kangChong, e.g. 3.75 - 0.2 = 3.55,
            // while the r2 label below still shows the unreduced radius2.
            component2.radius2 = radius2 - thickness_kangChong;
            component2.radius3 = radius3;
            component2.angle1 = angle1;
            component2.angle2 = angle2;
            component2.angle3 = angle3;
            component2.length_Q = lengthQ_yan;
            component2.length_H = lengthH_yan;
            component2.high = 0;
            component2.ratio = ratio;
            component2.Generate(new Vector3(0, 0, 0));

            thickness_yanDi = component2.positionY_Q;
            high_yanFeng = component2.positionY_H;

            pos1 = component2.pos1;
            pos2 = component2.pos2;
            pos3 = component2.pos3;
            pos4 = component2.pos4;
            pos5 = component2.pos5;
            pos6 = component2.pos6;


            component1.radius1 = radius1_Q;
            component1.radius2 = radius2_Q;
            component1.length = width;
            // The front arc's width is the gap between the two heights read from the middle part,
            // so component2 must already have been generated.
            component1.width = (thickness_yanDi - high_yanFeng);
            component1.high = lengthQ_hu;
            component1.Generate(new Vector3(-lengthQ_yan, high_yanFeng, 0));
            component1.transform.localRotation = Quaternion.Euler(-90, 90, 0);


            component3.radius1 = radius1_H;
            component3.radius2 = radius2_H;
            component3.length = width;
            // The back arc gets a fixed width of 0.001 instead of a value taken from the profile.
            component3.width = 0.001f;
            component3.high = lengthH_hu;
            component3.angle2 = 60;
            component3.angle1 = 60;
            component3.Generate(new Vector3(lengthH_yan, high_yanFeng, 0));
            component3.transform.localRotation = Quaternion.Euler(90, 90, 0);
            component3.transform.localScale = new Vector3(1, 1, -1);


            DoCombine();
            base.transform.localPosition = position;
            foreach (Transform child in base.transform)
            {
                GameObject.Destroy(child.gameObject);
            }

            // The label stands at the front tip, x = -(lengthQ_yan + lengthQ_hu), and prints
            // -thickness_yanDi, so a positionY_Q of -0.5 reads 500mm.
            this.CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(-lengthQ_yan - lengthQ_hu, high_yanFeng, -radius2_Q),
                new Vector3(-lengthQ_yan - lengthQ_hu, thickness_yanDi, -radius2_Q),
                new Vector3(-1, 0, -0.1f), "厚度:" + (-thickness_yanDi * 1000).ToString() + "mm");

            // With the defaults the crest distance is 9 + 0.5 = 9.5, labelled 9500mm.
            this.CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(0, high_yanFeng - thickness_yanDi, 0),
                new Vector3(-lengthQ_yan - lengthQ_hu, high_yanFeng - thickness_yanDi, 0),
                new Vector3(0, 0, -1.5f), "峰顶首距l:" + ((lengthQ_yan + lengthQ_hu) * 1000).ToString() + "mm");


            // The slope label runs from a point 4 right of and 2 above pos6 back to pos6, and
            // shows ratio without conversion.
            this.CreateLineObject(DrawlineStyleEnum.ratioLine,
                new Vector3(pos6.x + 4, pos6.y + 2, 0),
                new Vector3(pos6.x, pos6.y, 0),
                new Vector3(pos6.x + 2, pos6.y + 2, 0), "坡比i:" + ratio);


            // Each arc label takes three copied points and joins radius and angle into one text,
            // e.g. "r1:,9,α1:,28" with the defaults.
            this.CreateLineObject(DrawlineStyleEnum.cricleLine,
                pos3, pos1, pos2, "r1:," + radius1 + ",α1:," + angle1);
            // The r2 label is shifted 0.5 toward -z and uses (0, -radius2, -0.5) as its third
            // point.
            this.CreateLineObject(DrawlineStyleEnum.cricleLine,
                new Vector3(pos3.x, pos3.y, pos3.z - 0.5f), new Vector3(pos4.x, pos4.y, pos4.z - 0.5f),
                new Vector3(0, -radius2, -0.5f), "r2:," + radius2 + ",α2:," + angle2);

            this.CreateLineObject(DrawlineStyleEnum.cricleLine,
                pos6, pos4, pos5, "r3:," + radius3 + ",α3:," + angle3);
        }
    }
}
