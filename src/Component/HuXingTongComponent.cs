/*
 * Builds one ring-sector solid by passing the outer (_W) and inner (_N) radii, angles and width to
 * a child ShanXingNeiWaiHuComponent and generating it. It then calls DoCombine and destroys the
 * child. The radius label is added last, after the child is gone.
 */
using UnityEngine;

namespace Bim.Component
{
    public class HuXingTongComponent : BaseMultiComponent
    {
        [Header("外径")]
        [Range(0, 255)]
        public float radius_W = 1.7f;

        [Header("内径")]
        [Range(0, 255)]
        public float radius_N = 1.5f;

        [Header("外角度1")]
        [Range(0, 360)]
        public float angleUp_W = 45;

        [Header("外角度2")]
        [Range(0, 360)]
        public float angleDown_W = 45;

        [Header("内角度1")]
        [Range(0, 360)]
        public float angleUp_N = 45;

        [Header("内角度2")]
        [Range(0, 360)]
        public float angleDown_N = 45;

        [Header("宽度")]
        [Range(0, 255)]
        public float width = 1;


        public override void Generate(Vector3 position)
        {
            Init();
            GameObject o = new GameObject();
                o.transform.SetParent(this.transform);
                ShanXingNeiWaiHuComponent shanXingNeiWaiHuComponent = o.AddComponent<ShanXingNeiWaiHuComponent>();
                // Outer values go to radius1 and the angle*_W fields, and inner values go to
                // radius2 and the angle*_N fields, so the child receives the two radii in that
                // order.
                shanXingNeiWaiHuComponent.radius1 = radius_W;
                shanXingNeiWaiHuComponent.radius2 =  radius_N;
                shanXingNeiWaiHuComponent.width = width;
                shanXingNeiWaiHuComponent.angle1_W = angleUp_W;
                shanXingNeiWaiHuComponent.angle2_W = angleDown_W;
                shanXingNeiWaiHuComponent.angle1_N = angleUp_N;
                shanXingNeiWaiHuComponent.angle2_N = angleDown_N;
                
               
                shanXingNeiWaiHuComponent.Generate(new Vector3(0, 0, 0)); 
                shanXingNeiWaiHuComponent.transform.localRotation = Quaternion.Euler(0, 0, 0);

            // DoCombine runs while the child still exists. Unity defers Destroy to the end of the
            // frame, so destroying children inside the foreach does not disturb the loop over
            // base.transform.
            DoCombine();
            base.transform.localPosition = position;
            foreach (Transform child in base.transform)
            {
                GameObject.Destroy(child.gameObject);
            }


            // The line runs from the centre to the outer radius, and its label shows the outer
            // radius in millimetres, e.g. 1.7 gives 1700mm.
            this.CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(0, 0, 0),
                new Vector3(radius_W, 0, 0),
                new Vector3(0, 0, 0.2f), "半径r:" + (radius_W * 1000).ToString() + "mm");
                
        }
    }
}
