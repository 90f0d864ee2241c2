/*
 * Places small pipes in rows around a circle of diameter diameter_huan. Each pipe is tilted by
 * angle_qingXie and turned to follow the circle, with the row count taken from high_total and the
 * row pitch distanceY. Even rows start at angle 0 and odd rows are offset by half a step, giving a
 * staggered pattern. All pipes are combined and then destroyed as children.
 */
using System;
using UnityEngine;

namespace Bim.Component
{
    public class ShenGuanHuanXingComponent : BaseMultiComponent
    {
        [Header("孔距")]
        [Range(0, 255)]
        public float distanceX = 0.4f;
        [Header("孔距")]
        [Range(0, 255)]
        public float distanceY = 0.4f;
        [Header("孔径")]
        [Range(0, 1000)]
        public float diameter = 300;
        [Header("长度")]
        [Range(0, 255)]
        public float length = 0.3f;
        [Header("倾斜角")]
        [Range(0, 255)]
        public float angle_qingXie = 45;
        [Header("总高")]
        [Range(0, 255)]
        public float high_total = 3;
        [Header("环内径")]
        [Range(0, 255)]
        public float diameter_huan = 3;
        public GuanDaoComponent shenKong;
        public override void Generate(Vector3 position)
        {
            this.ComponentType = ComponentType.StandardComponent;
            Init();

            // Pipes per ring are the circumference, with pi taken as 3.14, over distanceX, rounded
            // half up. E.g. diameter_huan 3 and distanceX 0.4 give 23.55, so 24 pipes at 15
            // degrees.
            float gongChang_huaChi = (float)3.14 * diameter_huan;
            float shang_value = gongChang_huaChi / distanceX;
            int number_huaChi = (int)(gongChang_huaChi / distanceX);
            if (shang_value - number_huaChi >= 0.5f)
            {
                number_huaChi += 1;
            }
            // One row fewer than fit in the height, e.g. 3 / 0.4 truncates to 7, giving 6 rows at
            // y = 0 to 5 × distanceY.
            int number_high = (int)(high_total / distanceY) - 1;
            // A ring too small for one pipe gives a count of 0; the float division then yields
            // infinity and the inner loops do not run.
            float angle = 360f / number_huaChi;
            float positionX = 0f;
            float positionZ = 0f;
            for (int i = 0; i < number_high; i += 2)
            {
                for (int j = 0; j < number_huaChi; j++)
                {
                    GameObject obj = new GameObject();
                    shenKong = obj.AddComponent<GuanDaoComponent>();
                    shenKong.transform.SetParent(this.transform);
                    shenKong.length = length;
                    // The hole diameter is in millimetres and halved, e.g. 300 gives radius 0.15.
                    shenKong.radius = diameter / 2000;
                    shenKong.thickness = 0.001f;

                    positionX = diameter_huan / 2 * Mathf.Cos(j * angle * CommonUtils.DEGREE);
                    positionZ = diameter_huan / 2 * Mathf.Sin(j * angle * CommonUtils.DEGREE);
                    shenKong.Generate(new Vector3(positionX, distanceY * i, positionZ));
                    // Tilts about x, then yaws by 90 - angle*j so each pipe follows its position
                    // on the circle.
                    shenKong.transform.localRotation = Quaternion.Euler(new Vector3(-angle_qingXie, 90 - angle * j, 0));
                }
            }
            for (int i = 1; i < number_high; i += 2)
            {
                for (int j = 0; j < number_huaChi; j++)
                {
                    GameObject obj = new GameObject();
                    shenKong = obj.AddComponent<GuanDaoComponent>();
                    shenKong.transform.SetParent(this.transform);
                    shenKong.radius = diameter / 2000;
                    shenKong.length = length;
                    shenKong.thickness = 0.001f;

                    // Odd rows shift by half a step in both position and yaw, e.g. 7.5 degrees for
                    // 24 pipes.
                    positionX = diameter_huan / 2 * Mathf.Cos(j * angle * CommonUtils.DEGREE + (angle / 2) * CommonUtils.DEGREE);
                    positionZ = diameter_huan / 2 * Mathf.Sin(j * angle * CommonUtils.DEGREE + (angle / 2) * CommonUtils.DEGREE);
                    shenKong.Generate(new Vector3(positionX, distanceY * i, positionZ));
                    shenKong.transform.localRotation = Quaternion.Euler(-angle_qingXie, 90 - angle * j - angle / 2, 0);
                }
            }

            this.DoCombine();
            this.transform.localPosition = position;
            foreach (Transform item in this.transform)
            {
                GameObject.Destroy(item.gameObject);
            }
        }
    }
}
