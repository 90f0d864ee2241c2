/*
 * Builds a ring with one small block on each side from an inner diameter given in millimetres,
 * then combines the parts and removes the children.
 */
using UnityEngine;

namespace Bim.Component
{
    public class JiaJingHuanComponent : BaseMultiComponent
    {
//加净环
        [Header("内径")]
        [Range(0, 2000)]
        public float diameter = 1000; //单位:mm


        public override void Generate(Vector3 position)
        {
            Init();
            // diameter / 2000 gives the ring radius in metres, and radius2 is a tenth of that;
            // 1000 gives 0.5 and 0.05.
            float radius2= diameter / 20000;

            ShiXinBanYuanHuanComponent c = new GameObject().AddComponent<ShiXinBanYuanHuanComponent>();
            c.transform.SetParent(this.transform);
            c.radius_huan =(diameter / 2000);
            
            c.radius_gangJing =(radius2);
            
            c.Generate(new Vector3(0, 0, 0));

            for (int i = 0; i < 2; i++)
            {
                DuoBianTiXingTaiComponent a = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                a.transform.SetParent(this.transform);
                // Each block is 4·radius2 long, radius2 high and 2·radius2 wide. The blocks are
                // placed at x = ±(ring radius + radius2) and start at z = -radius2, so they
                // straddle z = 0; the second is mirrored in x.
                a.length = radius2 * 4;
                a.high = radius2;
                a.width = radius2 * 2;

                if (i == 0)
                {
                    a.Generate(new Vector3( diameter/2000 + radius2, 0, -radius2));
                }
                else
                {
                    a.Generate(new Vector3(-diameter/2000-radius2, 0, -radius2));
                    a.transform.localScale=new Vector3(-1,1,1);
                }

                
            }

            DoCombine();
            base.transform.localPosition = position;
            foreach (Transform child in base.transform)
            {
                GameObject.Destroy(child.gameObject);
            }
        }
    }
}
