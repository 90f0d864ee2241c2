/*
 * Builds a vent cap from two parts. The first is a tube of radius radius_guan and wall thickness
 * thickness, with length high, turned -90 about x. The second is a sphere shell of radius
 * radius_mao. The parts are combined, moved to position, and the children destroyed.
 */
using System;
using UnityEngine;
namespace Bim.Component
{
    public class TongFengMaoComponent : BaseMultiComponent
    {
        [Header("半径")]
        [Range(0, 255)]
        public float radius_guan = 0.05f;
        [Header("半径")]
        [Range(0, 255)]
        public float radius_mao = 0.10f;
        [Header("厚度")]
        [Range(0, 255)]
        public float thickness = 0.005f;
        [Header("高")]
        [Range(0, 255)]
        public float high = 1.5f;

        public override void Generate(Vector3 position)
        {
            ComponentType = ComponentType.StandardComponent;
            base.Init();
            
            //一根管
            {
                GuanDaoComponent guanDao = new GameObject().AddComponent<GuanDaoComponent>();
                guanDao.transform.SetParent(transform);
                guanDao.radius = radius_guan;
                guanDao.thickness = thickness;
                guanDao.length = high;
                guanDao.Generate(new Vector3(0, 0, 0));
                guanDao.transform.localRotation = Quaternion.Euler(-90, 0, 0);

                YuanQiuComponent go = new GameObject().AddComponent<YuanQiuComponent>();
                go.transform.SetParent(transform);
                go.radius = radius_mao;
                go.thickness = thickness;
                // The sphere's center is half its radius below the tube length, so with the
                // defaults it sits at 1.45.
                go.Generate(new Vector3(0, high - radius_mao / 2, 0));
            }

            DoCombine();
            this.transform.localPosition = position;
            foreach (Transform child in this.transform)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }
    }
}
