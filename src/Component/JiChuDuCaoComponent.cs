/*
 * Builds a stepped base of square blocks stacked downward from y = 0, each centred on the y axis.
 * The blocks are DuoBianTiXingTaiComponent children that are combined and then destroyed. Height
 * and width labels follow, and the third layer's labels are left out when that layer is empty.
 */
using UnityEngine;
namespace Bim.Component
{
    public class JiChuDuCaoComponent : BaseMultiComponent
    {
        [Header("一层高")]
        [Range(0, 255)]
        public float high1 = 4; //单位：米

        [Header("二层高")]
        [Range(0, 255)]
        public float high2 = 0.3f;

        [Header("三层高")]
        [Range(0, 255)]
        public float high3 = 4;

        [Header("一层宽")]
        [Range(0, 255)]
        public float width1 = 4;

        [Header("二层宽")]
        [Range(0, 255)]
        public float width2 = 0.3f;

        [Header("三层宽")]
        [Range(0, 255)]
        public float width3 = 4;


        public override void Generate(Vector3 position)
        {
            Init();
            
            // Each built layer is square: length and width both come from its width field, and the
            // block starts at minus half that width in x and z so it is centred.
            for (int i = 0; i < 5; i++)
            {
                DuoBianTiXingTaiComponent c = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                c.transform.SetParent(this.transform);
                float w;
                if (i == 0)
                {
                    c.high = high1;
                    c.length = c.width = w = width1;
                    // Layers stack downward by summed heights; the defaults put layer one from 0
                    // to -4, layer two from -4 to -4.3 and layer three from -4.3 to -8.3.
                    c.Generate(new Vector3(-width1 / 2, -high1, -width1 / 2));
                }else if (i == 1)
                {
                    c.high = high2;
                    c.length = c.width = w = width2;
                    c.Generate(new Vector3(-width2 / 2, -high1-high2, -width2 / 2));
                }else if (i == 2)
                {
                    // A zero third width is replaced in the public field itself by 0.0001, and the
                    // field keeps that value after Generate returns.
                    if (width3 == 0)
                    {
                        width3 = 0.0001f;
                    }
                    c.high = high3;
                    c.length = c.width = w = width3;
                    c.Generate(new Vector3(-width3 / 2, -high1-high2-high3, -width3 / 2));
                }
            }

            DoCombine();
            base.transform.localPosition = position;
            foreach (Transform child in base.transform)
            {
                GameObject.Destroy(child.gameObject);
            }
            
            this.CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(-width1 / 2, 0, -width1 / 2),
                new Vector3(-width1 / 2, -high1, -width1 / 2),
                new Vector3(-1, 0, 0), "上台高h1:" + (high1 * 1000).ToString() + "mm");
            this.CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3( width1 / 2, 0, width1 / 2),
                new Vector3(  width1 / 2, 0, -width1 / 2),
                new Vector3(  1, 0, 0), "上台宽l1:" + (   width1* 1000).ToString() + "mm");
            this.CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(-width2 / 2, -high1, -width2 / 2),
                new Vector3(-width2 / 2, -high1-high2, -width2 / 2),
                new Vector3(-1, 0, 0), "下台高h2:" + (high2 * 1000).ToString() + "mm");
            this.CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3( width2 / 2, -high1, width2 / 2),
                new Vector3(  width2 / 2, -high1, -width2 / 2),
                new Vector3(  1, 0, 0), "下台宽l2:" + (   width2* 1000).ToString() + "mm");

            // The third layer's labels are skipped when it has no height or when its width was
            // replaced by 0.0001 above.
            if (high3 == 0 || width3==0.0001f)
            {
                return;
            }
            // This height label sits to the left of the stack, at x = -width1/2 - 0.5.
            this.CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3( 0, -high1-high2, 0),
                new Vector3(  0, -high1-high2-high3, 0),
                new Vector3(-width1/2-0.5f, 0, 0), "高:" + (  high3* 1000).ToString() + "mm");
            
            
            
            this.CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(width3/2, -high1-high2, width3 / 2),
                new Vector3(  width3/2, -high1-high2, -width3 / 2),
                new Vector3(  0.5f, 0, 0), "宽:" + (  width3* 1000).ToString() + "mm");
            
        }
    }
}
