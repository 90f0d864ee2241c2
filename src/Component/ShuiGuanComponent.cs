/*
 * Builds a pipe of given length and diameter from a ShenGuanComponent child and labels its
 * diameter. Generate marks itself as a standard component, generates the child at the origin,
 * calls DoCombine, positions this object and destroys the children. It then draws one diameter
 * line: with a default prefix when lineNames is empty, or with the first lineNames entry
 * otherwise.
 */
using System;
using Bim;
using UnityEngine;
namespace Bim.Component
{
    public class ShuiGuanComponent : BaseMultiComponent
    {
        /// <summary>
        /// The diameter is in millimetres, unlike length, which is in scene units.
        /// </summary>
        [Header("直径")]
        [Range(0, 10000)]
        public float diameter = 300;

        [Header("长度")]
        [Range(0, 255)]
        public float length = 2;

        public override void Generate(Vector3 position)
        {
            // ComponentType is set before Init, so Init sees this component as a standard
            // component.
            this.ComponentType = ComponentType.StandardComponent;
            Init();

            GameObject obj = new GameObject();
            ShenGuanComponent goCy = obj.AddComponent<ShenGuanComponent>();
            goCy.transform.SetParent(transform);
            goCy.length = length;
            // Millimetre diameter to radius in scene units: 300 / 2000 = 0.15.
            goCy.radius = diameter / 2000;
            goCy.thickness = 0.001f;
            goCy.Generate(new Vector3(0, 0, 0));

            DoCombine();


            transform.localPosition = position;
            foreach (Transform childTransfrom in transform)
            {
                UnityEngine.Object.Destroy(childTransfrom.gameObject);
            }
            // With no custom names, the default "管径" label is drawn and the method returns.
            if (lineNames=="")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine,
                  new Vector3(length / 2, diameter / (2 * 1000), 0),
                  new Vector3(length / 2, -diameter / (2 * 1000), 0),
                  new Vector3(0, 0, -diameter / 2000 - 0.3f), "管径:" + diameter + "mm");
                return;
            }

            // Only the first comma-separated entry is used. An empty first entry draws no label.
            string[] ns = lineNames.Split(',');
            if (ns[0]!="")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine,
                  new Vector3(length / 2, diameter / (2 * 1000), 0),
                  new Vector3(length / 2, -diameter / (2 * 1000), 0),
                  new Vector3(0, 0, -diameter / 2000 - 0.3f), ns[0]+":" + diameter + "mm");
            }
            
        }
    }
}
