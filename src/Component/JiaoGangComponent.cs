/*
 * Builds an angle-section mesh from one LXingComponent child, then combines it, moves it to
 * position and destroys the helper child.
 */
using UnityEngine;
using Vectrosity;
using Object = UnityEngine.Object;
using System.Runtime.CompilerServices;
using UnityEngine.UI;

namespace Bim.Component
{
    public class JiaoGangComponent: BaseMultiComponent
    {
        public float length = 1;
        public float width1 = 0.3f;
        public float width2 = 0.3f;
        public float thickness = 0.03f;
        public LXingComponent jiaoGang;
        public Material mat;

        public override void Generate(Vector3 position)
        {
            this.ComponentType = ComponentType.StandardComponent;
            Init();
            GameObject jiaoGangGameObject = new GameObject();
            jiaoGang = jiaoGangGameObject.AddComponent<LXingComponent>();
            jiaoGang.transform.parent = transform;
            jiaoGang.material = mat;
            // Field mapping: length becomes the piece's width, and thickness sets both high2 and
            // length1, so both legs share one wall thickness. width1 becomes high1 and width2
            // becomes length2.
            jiaoGang.width = length;
            jiaoGang.high2 = jiaoGang.length1 = thickness;
            jiaoGang.high1 = width1;
            jiaoGang.length2 = width2;
            jiaoGang.Generate(new Vector3(0,0,0));
            // Unlike the tube fittings, this method does not set isCombineMaterial, so DoCombine
            // runs with whatever value the field already holds.
            DoCombine();
            transform.localPosition = position;
            foreach (Transform tmp in transform)
            {
                Destroy(tmp.gameObject);
            }
        }
    }
}
