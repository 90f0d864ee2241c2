/*
 * Builds a fan-shaped part from this component's inspector values and adds its dimension labels.
 * Generate creates a child ShanXingLvLiaoCengComponent, copies most settings onto it and generates
 * it at the local origin. It reads back the child's pos, calls DoCombine, then moves this object
 * and destroys the child objects. Finally it draws up to four dimension lines, whose label
 * prefixes can be replaced through lineNames.
 */
using System;
using Bim;
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// Unity inspector component whose Generate builds the part through a temporary child and then
    /// annotates the result.
    /// </summary>
    public class LvLiaoQuanShiComponent : BaseMultiComponent
    {
        /// <summary>
        /// Both opening angles are passed unchanged to the child's angleR and angleL, and the
        /// inspector limits them to 90–180 degrees.
        /// </summary>
        [Header("右张口角度")]
        [Range(90f, 180f)]
        public float angleR = 135;
        [Header("左张口角度")]
        [Range(90f, 180f)]
        public float angleL = 135;

        [Header("扇面上宽")]
        [Range(0, 255)]
        public float widthShanUp = 1;

        [Header("扇面下宽")]
        [Range(0, 255)]
        public float widthShanDown = 0.5f;

        [Header("扇柄长")]
        [Range(0, 255)]
        public float lengthShanBin = 1;

        [Header("底厚")]
        [Range(0, 255)]
        public float thickness = 0.4f;

        [Header("半径")]
        [Range(0, 255)]
        public float radius = 1.8f;

        [Header("孔起始")]
        [Range(0, 255)]
        public float positionStartX = 0.3f;

        [Header("孔终止")]
        [Range(0, 255)]
        public float positionEndX = 0.3f;

        /// <summary>
        /// Used only by the annotation step. When it is zero, the slope label is skipped. Its sign
        /// changes where the label's second point falls, but the printed value is its absolute
        /// value.
        /// </summary>
        [Header("开挖坡比")]
        public float ratioKaiWa;

        /// <summary>
        /// Passed to the child as its ratio. The annotations never read it.
        /// </summary>
        [Header("坡面坡比")]
        public float ratioYaBian;

        [Header("孔宽")]
        [Range(0, 255)]
        public float width_kong = 0.3f;

        /// <summary>
        /// This and highPoW are passed to the child. When thickness is zero, their absolute
        /// difference also sets the height of the slope label.
        /// </summary>
        [Header("压边里坡高")]
        [Range(0, 255)]
        public float highPoN = 0;

        [Header("压边外坡高")]
        [Range(0, 255)]
        public float highPoW = 0;

        /// <summary>
        /// Copied from the child after it generates, and used as the start point of the radius
        /// dimension line.
        /// </summary>
        private Vector3 pos;
        public override void Generate(Vector3 position)
        {
            // Init runs before any child is created, so the component is prepared before DoCombine
            // later runs.
            Init();

            GameObject obj = new GameObject();
            // The child starts as a fresh root GameObject and is parented under this transform on
            // the next line.
            ShanXingLvLiaoCengComponent shanXingLvLiaoCeng = obj.AddComponent<ShanXingLvLiaoCengComponent>();
            shanXingLvLiaoCeng.transform.SetParent(transform);
            shanXingLvLiaoCeng.length = lengthShanBin;
            shanXingLvLiaoCeng.angleR = angleR;
            shanXingLvLiaoCeng.angleL = angleL;
            shanXingLvLiaoCeng.radius = radius;
            shanXingLvLiaoCeng.width_kong = width_kong;
            shanXingLvLiaoCeng.positionStartX = positionStartX;
            shanXingLvLiaoCeng.positionEndX = positionEndX;
            shanXingLvLiaoCeng.thickness = thickness;
            shanXingLvLiaoCeng.width_up = widthShanUp;
            shanXingLvLiaoCeng.width_down = widthShanDown;
            shanXingLvLiaoCeng.ratio = ratioYaBian;

            shanXingLvLiaoCeng.highPoN = highPoN;
            shanXingLvLiaoCeng.highPoW = highPoW;

            // The child is generated at the local origin. This component's own offset is applied
            // only later through localPosition.
            shanXingLvLiaoCeng.Generate(new Vector3(0, 0, 0));
            // This read must come after the child's Generate call, because pos is taken from the
            // generated child.
            pos = shanXingLvLiaoCeng.pos;
            DoCombine();

            // The position is set only after DoCombine, so the geometry is built around the local
            // origin and then moved as a whole.
            transform.localPosition = position;
            // Unity's Destroy is deferred to the end of the frame, so iterating the children while
            // destroying them does not skip any.
            foreach (Transform childTransfrom in transform)
            {
                UnityEngine.Object.Destroy(childTransfrom.gameObject);
            }


            //标注
            string[] names = new string[] {"厚", "扇面宽", "半径r", "开挖坡比" };

            // A non-empty lineNames replaces the default prefixes with comma-separated entries in
            // the order thickness, width, radius, slope. At least four entries are needed because
            // names[3] is read below.
            if (lineNames != "")
            {
                names = lineNames.Split(',');
            }

            //厚
            if (names[0] != "" && thickness!=0)
            {
               
                // The vertical line runs down from the origin by the thickness. Metres are shown
                // as millimetres, so 0.4 produces the label text "厚400mm", which has no colon,
                // unlike the other labels.
                CreateLineObject(DrawlineStyleEnum.scaleLine,
                    new Vector3(0, 0, 0),
                    new Vector3(0, -thickness, 0), new Vector3(0, 0, -0.3f), names[0] + (thickness * 1000).ToString() + "mm");
            }
            //扇面宽度
            if (names[1] != "")
            {
                // The line runs along z from the origin to widthShanUp, with the label raised 0.5
                // in y.
                CreateLineObject(DrawlineStyleEnum.scaleLine,
                    new Vector3(0, 0, 0),
                    new Vector3(0, 0, widthShanUp), new Vector3(0, 0.5f, 0), names[1] + ":" + (widthShanUp * 1000).ToString() + "mm");
            }

            //半径
            if (names[2] != "")
            {
                // The line starts at the child's pos. With the defaults, its end z is 1 − 1.8 =
                // −0.8.
                CreateLineObject(DrawlineStyleEnum.scaleLine,
                   pos,
                 new Vector3(0, 0, widthShanUp - radius), new Vector3(0, 2, 0), names[2] + ":" + (radius * 1000).ToString() + "mm");
            }


            // A zero dig ratio or an empty fourth name ends Generate here, so no slope label is
            // drawn.
            if (ratioKaiWa == 0 || names[3] == "")
                return;

            //开挖坡比
            if (thickness != 0)
            {
                // With thickness 0.4, widthShanUp 1 and ratioKaiWa 2, the second point is y −0.2
                // and z 1 − 0.2·2 = 0.6. The label shows |2|.
                CreateLineObject(DrawlineStyleEnum.ratioLine,
                    new Vector3(0, -thickness, widthShanUp + 0.5f),
                    new Vector3(0, -thickness / 2, widthShanUp - thickness / 2 * ratioKaiWa), new Vector3(0, -thickness, widthShanUp + 0.2f), names[3] + ":" + Mathf.Abs(ratioKaiWa));
            }
            else
            {
                // When there is no base thickness, the slope label uses the difference between the
                // pad heights. For example, highPoN 1 and highPoW 0.4 give a height of 0.6.
                float high = Mathf.Abs(highPoN - highPoW);
                CreateLineObject(DrawlineStyleEnum.ratioLine,
                   new Vector3(0, -high, widthShanUp+1.5f),
                   new Vector3(0, -high / 2, widthShanUp - high / 2 * ratioKaiWa + 0.1f),
                   new Vector3(0, -high, widthShanUp + 0.5f), names[3] + ":" + Mathf.Abs(ratioKaiWa));
            }
        }

    }
}
