/*
 * Lays out a staggered grid of short vertical pipes over a width_total by length_total area. The
 * pipes are combined, the children destroyed, and a dimension line is added showing the hole
 * spacing. Even rows along x hold one pipe more than odd rows, which are shifted half a spacing in
 * z.
 */
using System;
using UnityEngine;

namespace Bim.Component
{
    public class ShenGuanMeiHuaComponent : BaseMultiComponent
    {
        [Header("孔距")]
        [Range(0, 255)]
        public float distance = 0.4f;
        [Header("孔径")]
        [Range(0, 1000)]
        public float diameter = 300;
        [Header("高度")]
        [Range(0, 255)]
        public float high = 0.3f;
        [Header("边距")]
        [Range(0, 255)]
        public float startZ = 0.3f;
        [Header("数量")]
        private int number;
        [Header("级数")]
        private int layer;
        [Header("纵向总长")]
        [Range(0, 255)]
        public float length_total = 3;
        [Header("横向总长")]
        [Range(0, 255)]
        public float width_total = 3;
        /// <summary>
        /// Counts the pipes created; it is never reset, so repeated Generate calls keep adding to
        /// it.
        /// </summary>
        public int number_shenKong = 0;
        public GuanDaoComponent shenGuan;
        private float positionX;
        private float positionY;
        private float positionZ;
        public override void Generate(Vector3 position)
        {
            this.ComponentType = ComponentType.StandardComponent;
            Init();

            // E.g. width 3, margin 0.3 and spacing 0.4 give 2.7/0.4 + 1 = 7.75, so 7 per row.
            // Length 3 gives 7 rows: 4 even rows with 7 pipes and 3 odd rows with 6, 46 pipes in
            // all.
            number = (int)((width_total - startZ) / distance + 1);
            layer = (int)(length_total / distance);
            for (int i = 0; i < layer; i++)
            {
                for (int j = 0; j < number; j++)
                {
                    // Odd rows skip the last column so that their half-spacing shift keeps them
                    // within the row's extent.
                    if (i % 2 == 0 || j != (number - 1))
                    {
                        number_shenKong++;
                        GameObject obj = new GameObject();
                        obj.transform.SetParent(this.transform);
                        shenGuan = obj.AddComponent<GuanDaoComponent>();
                        shenGuan.radius = diameter / 2000;
                        shenGuan.length = high + 0.004f;
                        shenGuan.thickness = 0.0001f;
                        if (i % 2 == 0)
                        {
                            shenGuan.Generate(new Vector3(distance * i, high - 0.01f, startZ + distance * j));
                        }
                        else
                        {
                            shenGuan.Generate(new Vector3(distance * i, high - 0.01f, startZ + distance / 2 + distance * j));
                        }
                        shenGuan.transform.localRotation = Quaternion.Euler(90, 0, 0);


                        // The first pipe's position is copied into fields because the pipe objects
                        // are destroyed before the dimension line is drawn.
                        if (j == 0 && i == 0)
                        {
                            positionX = shenGuan.transform.localPosition.x;
                            positionY = shenGuan.transform.localPosition.y;
                            positionZ = shenGuan.transform.localPosition.z;
                        }
                    }
                }
            }

            this.DoCombine();
            this.transform.localPosition = position;
            foreach (Transform item in this.transform)
            {
                GameObject.Destroy(item.gameObject);
            }

            // The line runs one spacing in z from the first pipe, labelled in millimetres, e.g.
            // 0.4 gives 400.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionX, positionY, positionZ), new Vector3(positionX, positionY, positionZ + distance), new Vector3(0, -1, 0), "间距:" + distance * 1000 + "mm", null);

        }
    }
}
