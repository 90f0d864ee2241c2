/*
 * Builds one hollow tube mesh. A ZhuiTong child gets equal top and bottom radii, so its wall is
 * straight. isCombineMaterial is cleared and DoCombine runs, then the object is moved to position
 * and the helper children are destroyed.
 */
using Vectrosity;
using Object = UnityEngine.Object;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace Bim.Component
{
    public class GuanGuFangComponent : BaseMultiComponent
    {
        [Range(0f,1000f)]
        [Header("内径")]
        public float diameter = 500f;
        [Header("壁厚")]
        [Range(0f, 255f)]
        public float thickness = 0.02f;
        [Header("高")]
        [Range(0f, 255f)]
        public float high = 0.2f;
        [Header("管箍")]
        public Material mat;

        public override void Generate(Vector3 position)
        {
            this.ComponentType = ComponentType.StandardComponent;
            Init();
            var zhuiTongComponent = new GameObject().AddComponent<ZhuiTongComponent>();
            zhuiTongComponent.transform.SetParent(transform);
            zhuiTongComponent.material = this.mat;
            zhuiTongComponent.high = this.high;
            // diameter is halved and divided by 1000 to give the inner radius, while thickness is
            // added unscaled to give the outer radius: 500 and 0.02 give 0.25 and 0.27.
            zhuiTongComponent.radiusTop_N = zhuiTongComponent.radiusBottom_N = diameter / 2000;
            zhuiTongComponent.radiusTop_W = zhuiTongComponent.radiusBottom_W = diameter / 2000+thickness;
            zhuiTongComponent.Generate(new Vector3(0,0,0));
            isCombineMaterial = false;
            DoCombine();
            transform.localPosition = position;
            // Unity defers Destroy to the end of the frame, so enumerating transform while
            // destroying still reaches every child.
            foreach (Transform tmp in transform)
            {
                Destroy(tmp.gameObject);
            }

        }
    }
}
