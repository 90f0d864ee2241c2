/*
 * Builds an inclined buttress from one DuoBianTiXingTaiComponent whose two end angles are angle
 * and its complement. The child is rotated 90 degrees about y and tilted by 180 - angle about z.
 * After combining, placing at position and removing the child, Generate draws a width line and a
 * thickness line.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Bim;

namespace Bim.Component
{
    /// <summary>
    /// 扶壁
    /// </summary>
    public class FuBiComponent : BaseMultiComponent
    {
        [Header("扶壁宽")]
        [Range(0, 255)]
        public float width = 0.2f;
        [Header("扶壁厚")]
        [Range(0, 255)]
        public float thickness =0.1f;
        [Header("扶壁长")]
        [Range(0, 255)]
        public float length =1.0f;
        [Header("扶壁倾斜角")]
        [Range(0, 90)]
        public float angle = 45.0f;

      
         
        public override void Generate(Vector3 position)
        {
            
            Init();
            DuoBianTiXingTaiComponent ss1 = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
            ss1.transform.SetParent(this.transform);
            ss1.width = width;
            ss1.high = thickness;
            ss1.length = length;
            ss1.angle3 = angle;
            // The two end angles always sum to 90: angle 45 gives 45 and 45, and angle 30 gives 30
            // and 60.
            ss1.angle4 = 90 - angle;

            ss1.Generate(new Vector3(0, 0, 0));
            ss1.transform.localRotation = Quaternion.Euler(0, 90, 180-angle);
         




            DoCombine();
            this.transform.localPosition = position;
            //如果叶子节点下面挂着节点，需要消除，要不然transform的position会随着组件一起改变。
            foreach (Transform t in this.transform)
            {
                Object.Destroy(t.gameObject);
            }

            //绘制宽度尺寸线
            CreateLineObject(DrawlineStyleEnum.scaleLine,
           new Vector3(0, 0,0),
           new Vector3(0, 0, width),
           new Vector3(0,0.3f,0),
           "宽:"+width.ToString()+"m",
           null);
            //绘制厚度尺寸线
            float t1 = thickness / Mathf.Sin(angle * CommonUtils.DEGREE);
            // t1 is thickness divided by sin(angle), so L = t1 * sin(angle) equals thickness again
            // and H = thickness / tan(angle). With thickness 0.1 and angle 45, t1 is about 0.141,
            // L is 0.1 and H is 0.1, so the line runs slanted from x = -t1.
            float L = t1 * Mathf.Sin(angle * CommonUtils.DEGREE);
            float H = t1 * Mathf.Cos(angle * CommonUtils.DEGREE);
            CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(-(t1), 0, 0),
                new Vector3(-(t1) + (L), (H), 0),
                new Vector3(0, 0, -0.3f),
                "厚:" + thickness.ToString() + "m",
                null);
        }
       
    }
}
