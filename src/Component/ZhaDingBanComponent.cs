/*
 * Builds a top-plate shape from four generated child parts laid end to end along local x: a front
 * arc piece, two rectangular blocks and a mirrored rear arc piece, with the three slot widths as
 * gaps between them. Generate creates any missing child, feeds it values derived from this
 * object's fields, generates and places it, then calls DoCombine while the children still exist.
 * It then moves this object to the requested position, destroys the children and adds a thickness
 * dimension line.
 */
using System;
using UnityEngine;

namespace Bim.Component
{
    public class ZhaDingBanComponent : BaseMultiComponent
    {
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
        /// <summary>
        /// Used as the arc pieces' width and as the blocks' height, so both kinds of part share one
        /// plate thickness.
        /// </summary>
        [Header(" 顶板厚度")]
        [Range(0, 255)]
        public float thickness = 0.2f;
        /// <summary>
        /// Feeds the arcs' length and the blocks' width, so every part spans the same plate width.
        /// </summary>
        [Header("顶板宽度")]
        [Range(0, 255)]
        public float width = 1f;
        [Header("立方体顶板长1")]
        [Range(0, 255)]
        public float length1 = 0.5f;     
        [Header("立方体顶板长2")]
        [Range(0, 255)]
        public float length2 = 0.5f;
        [Header("卡槽1宽")]
        [Range(0, 255)]
        public float distance1;
        [Header("卡槽2宽")]
        [Range(0, 255)]
        public float distance2;
        [Header("卡槽3宽")]
        [Range(0, 255)]
        public float distance3;
        [Header("Q弧形的长度")]
        [Range(0, 255)]
        public float length_Q = 0.5f;
        [Header("H弧形的长度")]
        [Range(0, 255)]
        public float length_H = 0.5f;
        public TiXingHuComponent tiXingHuPrefabs;//弧形
        public DuoBianTiXingTaiComponent duoBianTiXingtaiPrefabs;//多变体
        /// <summary>
        /// Cached child parts, each created under this transform when its reference is null. In
        /// Unity that includes an object that has been destroyed, so the children removed at the
        /// end of Generate are rebuilt on a later call.
        /// </summary>
        private TiXingHuComponent component1;
        private TiXingHuComponent component4;
        private DuoBianTiXingTaiComponent component2;
        private DuoBianTiXingTaiComponent component3;

        public override void Generate(Vector3 position)
        {
            Init();
            if (component1 == null)
            {
                GameObject gameObject = new GameObject();
                gameObject.transform.SetParent(this.transform);
                component1 = gameObject.AddComponent<TiXingHuComponent>();
            }
            if (component2 == null)
            {
                GameObject gameObject = new GameObject();
                gameObject.transform.SetParent(this.transform);
                component2 = gameObject.AddComponent<DuoBianTiXingTaiComponent>();
            }
            if (component3 == null)
            {
                GameObject gameObject = new GameObject();
                gameObject.transform.SetParent(this.transform);
                component3 = gameObject.AddComponent<DuoBianTiXingTaiComponent>();
            }
            if (component4 == null)
            {
                GameObject gameObject = new GameObject();
                gameObject.transform.SetParent(this.transform);
                component4 = gameObject.AddComponent<TiXingHuComponent>();
            }
            //前端
            component1.radius1 = this.radius1_Q;
            component1.radius2 = this.radius2_Q;
            component1.length = this.width;
            component1.width = this.thickness;
            component1.high = this.length_Q;
            // length_Q is both the front arc's extent and its x offset.
            component1.Generate(new Vector3(length_Q,0,0));
            component1.transform.localRotation = Quaternion.Euler(-90f,90f,0);

            component2.length = this.length1;
            component2.width = this.width;
            component2.high = this.thickness;
            // Offsets accumulate, so each part starts at the previous part's end plus the next
            // slot width. With length_Q 0.5, length1 0.5 and all distances 0, the blocks start at
            // 0.5 and 1.0.
            component2.Generate(new Vector3(length_Q+distance1, 0,0));
            component3.length = this.length2;
            component3.width = this.width;
            component3.high = this.thickness;
            component3.Generate(new Vector3(length_Q + distance1 + distance2+length1, 0,0));           
            //后端
            component4.radius1 = this.radius1_H;
            component4.radius2 = this.radius2_H;
            component4.length = this.width;
            component4.width = this.thickness;
            component4.high = this.length_H;
            // Both rear-arc angles are set to 60 here whatever the child's own values were.
            component4.angle2 = 60;
            component4.angle1 = 60;
            component4.Generate(new Vector3(length_Q + distance1 + distance2 + length1+length2+distance3, 0, 0));
            component4.transform.localRotation = Quaternion.Euler(90, 90, 0);
            // The negative z scale mirrors the rear arc relative to the front arc.
            component4.transform.localScale = new Vector3(1, 1, -1);
            DoCombine();
            this.transform.localPosition = position;
            // Children are destroyed after DoCombine, so only what DoCombine leaves on this object
            // persists. Destroy takes effect at the end of the frame.
            foreach (Transform transform in this.transform)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }

            // Metre values are multiplied by 1000 for the mm label, so thickness 0.2 reads
            // 厚：200mm.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, thickness, 0), new Vector3(-0.5f, 0, 0), "厚：" + (thickness * 1000).ToString() + "mm"); 

        }
    }
}
