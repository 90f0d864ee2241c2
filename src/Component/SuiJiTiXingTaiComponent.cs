/*
 * Assembles a compound shape from several DuoBianTiXingTaiComponent children. Awake fills
 * lstParameters with 36 default parameter sets when the list is empty. Generate has Initialize
 * clone number children, copies parameter set i into child i, lets each child build itself, and
 * then applies its rotation and scale. It then calls DoCombine, places the result at the given
 * position, and destroys the extra BaseObject children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component {
    public class SuiJiTiXingTaiComponent : BaseMultiComponent {
        /// <summary>
        /// Prefab cloned once per child on every Generate.
        /// </summary>
        public DuoBianTiXingTaiComponent duoBianTiXingTaiPrefabs;

        /// <summary>
        /// One parameter set per child, matched by index. The list must hold at least number
        /// entries, or Generate reads past its end.
        /// </summary>
        public List<TiXingTaiParameter> lstParameters = new List<TiXingTaiParameter>();

        /// <summary>
        /// How many children Generate creates. Awake's defaults cover up to maxNumber (36).
        /// </summary>
        public int number = 9;

        private int maxNumber = 36;

        /// <summary>
        /// Children made by the latest Initialize. Clearing the list there drops only the
        /// references, not the game objects.
        /// </summary>
        List<DuoBianTiXingTaiComponent> components = new List<DuoBianTiXingTaiComponent>();

        [Serializable]
        public class TiXingTaiParameter : ICloneable {
            public float Length {
                get { return length; }
                set { length = value; }
            }
            public float Width {
                get { return width; }
                set { width = value; }
            }
            public float High {
                get { return high; }
                set { high = value; }
            }
            public float Angle1 {
                get { return angle1; }
                set { angle1 = value; }
            }
            public float Angle2 {
                get { return angle2; }
                set { angle2 = value; }
            }
            public float Angle3 {
                get { return angle3; }
                set { angle3 = value; }
            }
            public float Angle4 {
                get { return angle4; }
                set { angle4 = value; }
            }
            public float Angle5 {
                get { return angle5; }
                set { angle5 = value; }
            }
            public float Angle6 {
                get { return angle6; }
                set { angle6 = value; }
            }

            public Vector3 Position {
                get { return position; }
                set { position = value; }
            }

            public Vector3 Rotation {
                get { return rotation; }
                set { rotation = value; }
            }

            public Vector3 Scale {
                get { return scale; }
                set { scale = value; }
            }

            public float Angle1_1 {
                get { return angle1_1; }
                set { angle1_1 = value; }
            }

            public float Angle1_2 {
                get { return angle1_2; }
                set { angle1_2 = value; }
            }

            public float Angle1_3 {
                get { return angle1_3; }
                set { angle1_3 = value; }
            }

            public float Angle1_4 {
                get { return angle1_4; }
                set { angle1_4 = value; }
            }

            public float HighTop {
                get { return highTop; }
                set { highTop = value; }
            }

            public float HighMiddle {
                get { return highMiddle; }
                set { highMiddle = value; }
            }

            public float HighBottom1 {
                get { return highBottom1; }
                set { highBottom1 = value; }
            }

            public float HighBottom2 {
                get { return highBottom2; }
                set { highBottom2 = value; }
            }

            /// <summary>
            /// Size and the six angles go to the child's fields of the same names.
            /// </summary>
            public float length;
            public float width;
            public float high;

            public float angle1;
            public float angle2;
            public float angle3;
            public float angle4;
            public float angle5;
            public float angle6;

            /// <summary>
            /// The position goes into the child's Generate, while rotation (as Euler angles) and
            /// scale are written to the child's local transform.
            /// </summary>
            public Vector3 position;

            public Vector3 rotation;

            public Vector3 scale;

            /// <summary>
            /// Extra heights and angles, also copied one-to-one to the child.
            /// </summary>
            public float highTop;
            public float highMiddle;
            public float highBottom1;
            public float highBottom2;
			public float angle1_1;
			public float angle1_2;
			public float angle1_3;
			public float angle1_4;

            /// <summary>
            /// MemberwiseClone makes a shallow copy, which here is fully independent because every
            /// field is a float or a Vector3 struct.
            /// </summary>
            public object Clone()
            {
                return this.MemberwiseClone();
            }
        }

        /// <summary>
        /// Defaults are seeded only when the list is empty, so values already stored in it are
        /// kept.
        /// </summary>
        void Awake()
        {
            if (this.lstParameters.Count == 0)
            {
                for (int i = 0; i < maxNumber; i++)
                {
                    // Defaults are unit size, every angle 90, no offset or rotation, scale 1 and
                    // zero extra heights.
                    TiXingTaiParameter data = new TiXingTaiParameter();
                    data.length = 1;
                    data.width = 1;
                    data.high = 1;
                    data.angle1 = 90;
                    data.angle2 = 90;
                    data.angle3 = 90;
                    data.angle4 = 90;
                    data.angle5 = 90;
                    data.angle6 = 90;
                    data.position = new Vector3(0, 0, 0);
                    data.rotation = new Vector3(0, 0, 0);
                    data.scale = new Vector3(1, 1, 1);
                    data.angle1_1 = 90;
                    data.angle1_2 = 90;
                    data.angle1_3 = 90;
                    data.angle1_4 = 90;
                    data.highTop = 0;
                    data.highMiddle = 0;
                    data.highBottom1 = 0;
                    data.highBottom2 = 0;
                    this.lstParameters.Add(data);
                }
            }
        }

        /// <summary>
        /// Init runs before new children are made. Each child is parented to this transform, so it
        /// moves with it.
        /// </summary>
        void Initialize()
        {
            Init();
            this.components.Clear();
            for (int i = 0; i < this.number; i++)
            {
                DuoBianTiXingTaiComponent component = GameObject.Instantiate(duoBianTiXingTaiPrefabs);
                component.transform.parent = this.transform;
                this.components.Add(component);
            }
        }

        public override void Generate(Vector3 position)
        {
            this.Initialize();
            // Child i takes parameter set i. Properties and raw fields are mixed here, but both
            // read the same values.
            for (int i = 0; i < this.components.Count; i++)
            {
                this.components[i].length = this.lstParameters[i].Length;
                this.components[i].width = this.lstParameters[i].Width;
                this.components[i].high = this.lstParameters[i].High;
                this.components[i].angle1 = this.lstParameters[i].angle1;
                this.components[i].angle2 = this.lstParameters[i].angle2;
                this.components[i].angle3 = this.lstParameters[i].angle3;
                this.components[i].angle4 = this.lstParameters[i].angle4;
                this.components[i].angle5 = this.lstParameters[i].angle5;
                this.components[i].angle6 = this.lstParameters[i].angle6;

                this.components[i].angle1_1 = this.lstParameters[i].angle1_1;
                this.components[i].angle1_2 = this.lstParameters[i].angle1_2;
                this.components[i].angle1_3 = this.lstParameters[i].angle1_3;
                this.components[i].angle1_4 = this.lstParameters[i].angle1_4;
                this.components[i].highTop = this.lstParameters[i].highTop;
                this.components[i].highMiddle = this.lstParameters[i].HighMiddle;
                this.components[i].highBottom1 = this.lstParameters[i].highBottom1;
                this.components[i].highBottom2 = this.lstParameters[i].HighBottom2;

                // Rotation and scale are set only after the child's own Generate has run.
                this.components[i].Generate(this.lstParameters[i].position);
                this.components[i].transform.localRotation = Quaternion.Euler(this.lstParameters[i].rotation);
                this.components[i].transform.localScale = this.lstParameters[i].Scale;
            }
            // DoCombine runs while the children still exist; they are destroyed only after it.
            DoCombine();
            this.transform.localPosition = position;

            // GetComponentsInChildren also looks at this game object itself. The first entry found
            // is kept, and every later entry's game object is destroyed; Unity applies Destroy at
            // the end of the frame, not at once.
            BaseObject[] TempChildren = this.GetComponentsInChildren<BaseObject>();
            if (TempChildren.Length > 1)
            {
                for (int i = 1; i < TempChildren.Length; i++)
                {
                    GameObject.Destroy(TempChildren[i].gameObject);
                }
            }
        }
    }
}
