/*
 * Produces a near-empty placeholder: a zero-height, 0.001-by-0.001 DuoBianTiXingTaiComponent is
 * generated and combined, then the object is positioned and its children are destroyed.
 */
using System;
using Bim;
using UnityEngine;

namespace Bim.Component
{
    public class NullGameObjectComponent : BaseMultiComponent
    {
        public override void Generate(Vector3 position)
        {
            Init();
            GameObject obj = new GameObject();
            DuoBianTiXingTaiComponent go = obj.AddComponent<DuoBianTiXingTaiComponent>();
            go.transform.SetParent(transform);
            // Zero height with tiny width and length keeps the generated shape nearly empty but
            // still gives DoCombine a child to process.
            go.high = 0;
            go.width = 0.001f;
            go.length = 0.001f;
            go.Generate(new Vector3(0, 0, 0));

            DoCombine();


            transform.localPosition = position;

            foreach (Transform childTransfrom in transform)
            {
                UnityEngine.Object.Destroy(childTransfrom.gameObject);
            }

        }
    }
}
