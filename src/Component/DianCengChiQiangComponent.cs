/*
 * Builds one wall piece from a single DuoBianTiXingTaiComponent whose five height bands come from
 * length1 to length5. The piece is turned -90 about z, combined, and the child is then destroyed.
 */
using UnityEngine;

namespace Bim.Component
{
    public class DianCengChiQiangComponent
        : BaseMultiComponent
    {
        public float length1 = 1;
        public float length2 = 1;
        public float length3 = 1;
        public float length4 = 1;
        public float length5 = 1;
        public float width = 3;
        public float thickness = 0.3f;
        public float ratioL = 1;
        public float ratioR = 1;
        public override void Generate(Vector3 position)
        {
            Init();
            DuoBianTiXingTaiComponent taiXing = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
            taiXing.transform.SetParent(transform);
            taiXing.length = thickness;
            taiXing.width=width;
            taiXing.highBottom2=length1;
            taiXing.highBottom1=length2;
            taiXing.highMiddle=length3;
            taiXing.high=length4;
            taiXing.highTop=length5;
            // Ratios become angles in degrees. A ratioL of 1 gives 45, so angle1_3 is 45 and
            // angle1_4 is its supplement, 135; the right side pairs the same way.
            float angle1 = Mathf.Atan(ratioL) * Mathf.Rad2Deg;
            float angle2 = Mathf.Atan(ratioR) * Mathf.Rad2Deg;
            taiXing.angle1_3=angle1;
            taiXing.angle1_4=180-angle1;
            taiXing.angle3=angle2;
            taiXing.angle4=180-angle2;
            taiXing.Generate(new Vector3(0,0,0));
            taiXing.transform.localRotation = Quaternion.Euler(0, 0, -90);
            DoCombine();
            // Position is applied only after combining.
            transform.localPosition = position;
            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }
        }
    }
}
