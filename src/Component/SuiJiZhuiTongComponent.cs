/*
 * Builds a compound of several ZhuiTongComponent children, each configured from one entry of
 * lstParameters. Awake seeds 36 default entries when the list is empty. Generate has Initialize
 * clone number children, copies the radii, height and positionPot into child i, and has the child
 * build itself at the offset (distanceX, distanceY, distanceZ). DoCombine then runs, the result is
 * placed at the given position, and every BaseObject after the first found is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component {
    public class SuiJiZhuiTongComponent : BaseMultiComponent {
        public ZhuiTongComponent zhuiTongPrefabs;

        /// <summary>
        /// Entry i configures child i, so the list must hold at least number entries.
        /// </summary>
        public List<ZhuiTongParameter> lstParameters = new List<ZhuiTongParameter>();

        /// <summary>
        /// Children per Generate. The seeded defaults cover up to maxNumber (36).
        /// </summary>
        public int number = 3;

        private int maxNumber = 36;

        List<ZhuiTongComponent> components = new List<ZhuiTongComponent>();

        [Serializable]
        public class ZhuiTongParameter : ICloneable {
            public float RadiusTop_N {
                get { return radiusTop_N; }
                set { radiusTop_N = value; }
            }

            public float RadiusTop_W {
                get { return radiusTop_W; }
                set { radiusTop_W = value; }
            }

            public float RadiusBottom_N {
                get { return radiusBottom_N; }
                set { radiusBottom_N = value; }
            }

            public float RadiusBottom_W {
                get { return radiusBottom_W; }
                set { radiusBottom_W = value; }
            }

            public float High {
                get { return high; }
                set { high = value; }
            }

            public Vector2 PositionPot {
                get { return positionPot; }
                set { positionPot = value; }
            }

            public float DistanceX {
                get { return distanceX; }
                set { distanceX = value; }
            }

            public float DistanceY {
                get { return distanceY; }
                set { distanceY = value; }
            }

            public float DistanceZ {
                get { return distanceZ; }
                set { distanceZ = value; }
            }

            /// <summary>
            /// These are the values of a freshly constructed entry. Awake overwrites some of them
            /// when it seeds the list, for example radiusTop_W becomes 2 and high becomes 1.
            /// </summary>
            public float radiusTop_N = 1.0f;

            public float radiusTop_W = 1.5f;

            public float radiusBottom_N = 1.0f;

            public float radiusBottom_W = 2.0f;

            public float high = 2.0f;

            /// <summary>
            /// Handed to the child's positionPot field unchanged.
            /// </summary>
            public Vector2 positionPot = new Vector2(0, 0);

            /// <summary>
            /// The three distances form the position passed to the child's Generate.
            /// </summary>
            public float distanceX = 0;

            public float distanceY = 0;

            public float distanceZ = 0;

            /// <summary>
            /// Shallow copy, independent here because all fields are floats or a Vector2 struct.
            /// </summary>
            public object Clone()
            {
                return this.MemberwiseClone();
            }
        }
        /// <summary>
        /// Defaults are seeded only for an empty list, leaving values already stored there
        /// untouched.
        /// </summary>
        void Awake()
        {
            if (this.lstParameters.Count == 0)
            {
                for (int i = 0; i < maxNumber; i++)
                {
                    ZhuiTongParameter data = new ZhuiTongParameter();
                    data.radiusTop_N = 1;
                    data.radiusTop_W = 2;
                    data.radiusBottom_N = 1;
                    data.radiusBottom_W = 2;
                    data.high = 1;
                    data.positionPot = new Vector2(0, 0);
                    data.distanceX = 0;
                    data.distanceY = 0;
                    data.distanceZ = 0;
                    this.lstParameters.Add(data);
                }
            }
        }

        /// <summary>
        /// Init runs before new children are cloned. Clearing the list forgets the previous
        /// children without destroying them.
        /// </summary>
        void Initialize()
        {
            Init();
            this.components.Clear();
            for (int i = 0; i < this.number; i++)
            {
                ZhuiTongComponent component = GameObject.Instantiate(zhuiTongPrefabs);
                component.transform.parent = transform;
                this.components.Add(component);
            }
        }

        public override void Generate(Vector3 position)
        {
            this.Initialize();
            for (int i = 0; i < this.components.Count; i++)
            {
                this.components[i].radiusTop_N = this.lstParameters[i].radiusTop_N;
                this.components[i].radiusTop_W = this.lstParameters[i].radiusTop_W;
                this.components[i].radiusBottom_N = this.lstParameters[i].radiusBottom_N;
                this.components[i].radiusBottom_W = this.lstParameters[i].radiusBottom_W;
                this.components[i].high = this.lstParameters[i].high;
                this.components[i].positionPot = this.lstParameters[i].positionPot;
                // Each child builds at its own offset; unlike the other compound component, no
                // per-child rotation or scale is applied.
                this.components[i].Generate(new Vector3(this.lstParameters[i].distanceX, this.lstParameters[i].distanceY, this.lstParameters[i].distanceZ));
            }
            // DoCombine runs while the children still exist; the clean-up below comes after it.
            DoCombine();
            this.transform.localPosition = position;

            // The first BaseObject found is kept, which is this game object's own if it has one.
            // The other entries' game objects are destroyed at the end of the frame.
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
