/*
 * Builds a plain tube of a given length, inner radius and wall thickness from one
 * ZhuiTongComponent. The tube is turned 90 degrees about z, passed through DoCombine, and the
 * helper child is then destroyed.
 */
using UnityEngine;
namespace Bim.Component
{
    public class ShenGuanComponent : BaseMultiComponent
    {
        [Header("网孔")]
        public Material mat;
        public float radius = 0.02f;
        public float length = 2f;
        public float thickness = 0.003f;

        public override void Generate(Vector3 position)
        {
            this.ComponentType = ComponentType.StandardComponent;
            Init();
            GameObject obj = new GameObject();
            obj.transform.SetParent(this.transform);
            ZhuiTongComponent ZhuiTongConponent_radurTank = obj.AddComponent<ZhuiTongComponent>();
            ZhuiTongConponent_radurTank.high = length;//自行调整 大小规格
            // Equal top and bottom radii make a straight tube; radius is the inner surface and
            // radius plus thickness the outer one.
            ZhuiTongConponent_radurTank.radiusTop_N = ZhuiTongConponent_radurTank.radiusBottom_N = radius;//自行调整 厚度
            ZhuiTongConponent_radurTank.radiusTop_W = ZhuiTongConponent_radurTank.radiusBottom_W = radius + thickness;//自行调整 大小规格
            ZhuiTongConponent_radurTank.material = mat;
            ZhuiTongConponent_radurTank.Generate(new Vector3(0, 0, 0));
            ZhuiTongConponent_radurTank.transform.localRotation = Quaternion.Euler(0, 0, 90);



            this.DoCombine();
            this.transform.localPosition = position;
            // Unity defers Destroy to the end of the frame, so removing children while iterating
            // the transform does not disturb the loop.
            foreach (Transform item in this.transform)
            {
                GameObject.Destroy(item.gameObject);
            }
        }
    }
}
