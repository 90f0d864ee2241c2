/*
 * Builds a curved weir body from three children: a middle TuoFengYanKangChongCengComponent for the
 * crest profile, and two TiXingHuComponent arcs for the front and back ends. The middle part is
 * generated first, because its positionY_Q and positionY_H set the heights at which the two end
 * arcs are placed. After all three are generated, DoCombine runs, the object moves to the
 * requested position, the children are destroyed, and a thickness label is drawn.
 */
using UnityEngine;

namespace Bim.Component
{
    public class HuXingTuoFengTongComponent : BaseMultiComponent
    {
        [Header("厚度")]
        [Range(0, 255)]
        public float thickness = 0.2f;

        [Header("堰宽")]
        [Range(0, 255)]
        public float width = 4;

        [Header("半径1")]
        [Range(0, 255)]
        public float radius1 = 9;

        [Header("半径2")]
        [Range(0, 255)]
        public float radius2 = 3.75f;

        [Header("半径3")]
        [Range(0, 255)]
        public float radius3 = 9;

        [Header("前端半径1")]
        [Range(0, 255)]
        public float radius1_Q;

        [Header("前端半径2")]
        [Range(0, 255)]
        public float radius2_Q;

        [Header("后端半径1")]
        [Range(0, 255)]
        public float radius1_H;

        [Header("后端半径2")]
        [Range(0, 255)]
        public float radius2_H;

        [Header("角度1")]
        [Range(0, 90)]
        public float angle1 = 28f;

        [Header("角度2")]
        [Range(0, 90)]
        public float angle2 = 26f;

        [Header("角度3")]
        [Range(0, 90)]
        public float angle3 = 17f;

        [Header("堰顶首距")]
        [Range(0, 255)]
        public float lengthQ_yan = 9;

        [Header("堰顶尾离")]
        [Range(0, 255)]
        public float lengthH_yan = 17;

        [Header("尾端斜线斜率")]
        [Range(1, 10)]
        public float ratio = 6;

        [Header("Q弧形的长度")]
        [Range(0, 255)]
        public float lengthQ_hu = 0.5f;

        [Header("H弧形的长度")]
        [Range(0, 255)]
        public float lengthH_hu = 0.5f;

        private Vector3 pos1;
        private Vector3 pos2;
        private Vector3 pos3;
        private Vector3 pos4;
        private Vector3 pos5;
        private Vector3 pos6;

        public TiXingHuComponent tiXingHuPrefabs;
        public TuoFengYanKangChongCengComponent TuoFengKangChongCengPrafabs;



        private TiXingHuComponent component1;
        private TiXingHuComponent component3;
        private TuoFengYanKangChongCengComponent component2;

        [Header("堰顶砼厚")]
        [Range(0, 255)]
        public float high_k = 0.1f;
        
        [Header("堰顶砼宽")]
        [Range(0, 255)]
        public float length_k = 0.1f;

        private float high_yanFengQ;
        private float high_yanFengH;


        public override void Generate(Vector3 position)
        {
            Init();
            // Children are created only when the reference is null. They are destroyed at the end
            // of each Generate, and Unity's == null treats destroyed objects as null, so a later
            // call builds fresh ones.
            if (component1 == null)
            {
                GameObject o1 = new GameObject();
                o1.transform.SetParent(this.transform);
                component1 = o1.AddComponent<TiXingHuComponent>();
            }

            if (component2 == null)
            {
                GameObject o = new GameObject();
                o.transform.SetParent(this.transform);
                component2 = o.AddComponent<TuoFengYanKangChongCengComponent>();
            }

            if (component3 == null)
            {
                GameObject o3 = new GameObject();
                o3.transform.SetParent(this.transform);
                component3 = o3.AddComponent<TiXingHuComponent>();
            }

            
            // The middle part receives every shared profile value. lengthQ_yan and lengthH_yan
            // become its length_Q and length_H, and the same values place the end arcs at x =
            // -lengthQ_yan and x = lengthH_yan below.
            component2.width = width;
            component2.radius1 = radius1;
            component2.radius2 = radius2;
            component2.radius3 = radius3;
            component2.angle1 = angle1;
            component2.angle2 = angle2;
            component2.angle3 = angle3;
            component2.length_Q = lengthQ_yan;
            component2.length_H = lengthH_yan;
            component2.thickness = thickness;
            component2.ratio = ratio;
            component2.high_k = high_k;
            component2.length_k = length_k;
            component2.Generate(new Vector3(0, 0, 0));

            // These heights must be read after component2.Generate and before the end arcs are
            // generated, since they give the y of each end.
            high_yanFengQ = component2.positionY_Q;
            high_yanFengH = component2.positionY_H;
            
            // The front arc takes the front radii, the weir width as its length, the layer
            // thickness as its width and lengthQ_hu as its height; with the defaults that is 4,
            // 0.2 and 0.5.
            component1.radius1 = radius1_Q;
            component1.radius2 = radius2_Q;
            component1.length = width;
            component1.width = thickness;
            component1.high = lengthQ_hu;
            component1.Generate(new Vector3(-lengthQ_yan, high_yanFengQ, 0));
            // The rotation is set only after Generate. The back arc below uses (90, 90, 0) plus a
            // z scale of -1, so the two ends are oriented differently.
            component1.transform.localRotation = Quaternion.Euler(-90, 90, 0);


            component3.radius1 = radius1_H;
            component3.radius2 = radius2_H;
            component3.length = width;
            component3.width = thickness;
            component3.high = lengthH_hu;
            // The back arc's two angles are fixed at 60 rather than taken from fields; the front
            // arc's angles are not set here at all.
            component3.angle2 = 60;
            component3.angle1 = 60;
            component3.Generate(new Vector3(lengthH_yan, high_yanFengH, 0));
            component3.transform.localRotation = Quaternion.Euler(90, 90, 0);
            component3.transform.localScale = new Vector3(1, 1, -1);


            DoCombine();
            base.transform.localPosition = position;
            foreach (Transform child in base.transform)
            {
                GameObject.Destroy(child.gameObject);
            }



            // The label runs from the origin straight down by thickness, so 0.2 draws a 0.2 drop
            // labelled 200mm.
            this.CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(0, 0, 0),
                new Vector3(0, -thickness, 0),
                new Vector3(-1, 0, -0.1f), "厚度:" + (thickness * 1000).ToString() + "mm");
            
        }
    }
}
