/*
 * Builds a pipe-joint mesh from one ZhuiTong child whose ends use different bores. radiusTop and
 * radiusBottom come from diameter_F, while radiusBottom1 and radiusBottom2 come from diameter_H.
 * The mesh is then combined and positioned, and the helper is removed.
 */
using Vectrosity;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Runtime.CompilerServices;
using Bim.Component;
using UnityEngine.UI;

namespace Bim.Component
{
    public class JieTouComponent : BaseMultiComponent
    {
        public float diameter_F = 80;
        public float diameter_H = 75;
        public float length;
        public ZhuiTongComponent jieTou;

        public override void Generate(Vector3 position)
        {
            this.ComponentType = ComponentType.StandardComponent;
            Init();
            var tmp = new GameObject();
            jieTou = tmp.AddComponent<ZhuiTongComponent>();
            jieTou.transform.parent = transform;
            // Every height is derived from diameter_F: the default 80 gives length 0.16, high
            // 0.032, highBottom1 0.016 and highBottom2 0.032.
            length = diameter_F / 500;
            jieTou.high = length * 0.2f;
            jieTou.highBottom1 = length * 0.1f;
            jieTou.highBottom2 = length * 0.2f;
            jieTou.radiusTop_N = jieTou.radiusBottom_N = diameter_F / 2000;
            // Each outer radius is the inner one plus a fixed 0.002 wall: 80 gives 0.04 and 0.042,
            // and 75 gives 0.0375 and 0.0395.
            jieTou.radiusTop_W = jieTou.radiusBottom_W = diameter_F / 2000 + 0.002f;
            jieTou.radiusBottom1_N = jieTou.radiusBottom2_N = diameter_H / 2000;
            jieTou.radiusBottom1_W = jieTou.radiusBottom2_W = diameter_H / 2000 + 0.002f;
            jieTou.Generate(new Vector3(0,0,0));
            jieTou.transform.localRotation = Quaternion.Euler(0,0,90);
            DoCombine();
            transform.localPosition = position;
            foreach (Transform unit in transform)
            {
                Destroy(unit.gameObject);
            }

        }
    }
}
