/*
 * Builds a box-shaped joint block through one DuoBianTiXingTaiComponent child. Generate passes
 * length, width and high to the child, generates it at the origin, calls DoCombine, positions this
 * object and destroys the children. The six angle fields are not passed to the child.
 */
using System;
using Bim;
using UnityEngine;
namespace Bim.Component
{
    /// <summary>
    /// 伸缩缝缝
    /// </summary>
    public class ShenSuoFengComponent : BaseMultiComponent
    {
        public DuoBianTiXingTaiComponent shenSuoFeng;
        public float length = 1;
        public float width = 1;
        public float high = 0.5f;
        public float angle1 = 90;
        public float angle2 = 90;
        public float angle3 = 90;
        public float angle4 = 90;
        public float angle5 = 90;
        public float angle6 = 90;

        public override void Generate(Vector3 position)
        {
            Init();
            // A new child is created only when the field is null. Otherwise, the existing child is
            // resized and generated again.
            if (shenSuoFeng == null)
            {
                GameObject obj = new GameObject();
                obj.transform.SetParent(transform);
                shenSuoFeng = obj.AddComponent<DuoBianTiXingTaiComponent>();
            }
            shenSuoFeng.length = length;
            shenSuoFeng.width = width;
            shenSuoFeng.high = high;
            shenSuoFeng.Generate(new Vector3(0, 0, 0));

            DoCombine();


            transform.localPosition = position;
            foreach (Transform childTransfrom in transform)
            {
                UnityEngine.Object.Destroy(childTransfrom.gameObject);
            }
        }
    }
}
