/*
 * Stacks two ZhuiTongComponent shells, placing the second one high1 below the first. It then
 * combines, repositions, destroys them and draws one total-height dimension. Diameters are divided
 * by 2000 to get radii, and the thickness is added to get the outer radius.
 */
using UnityEngine;

namespace Bim.Component
{
    public class YuanTong2Component : BaseMultiComponent
    {
        public float diameter1 = 1000f;
        public float diameter2 = 800f;
        public float thickness1 = 0.5f;
        public float thickness2 = 0.6f;
        public float high1 = 1f;
        public float high2 = 1f;
        public float diameter1Below;
        public float diameter2Below;

        public override void Generate(Vector3 position)
        {
            Init();

            // A zero lower diameter falls back to the upper one, giving a straight shell. The
            // fallback is written into the field, so it stays set if diameter1 changes before the
            // next call.
            if (diameter1Below == 0)
            {
                diameter1Below = diameter1;
            }
            if (diameter2Below == 0)
            {
                diameter2Below = diameter2;
            }

            for (int i = 0; i < 2; i++)
            {
                var zhuiTong = new GameObject().AddComponent<ZhuiTongComponent>();
                zhuiTong.transform.SetParent(this.transform);
                if (i == 0)
                {
                    // The default diameter1 of 1000 gives an inner radius of 0.5 and, with
                    // thickness1 of 0.5, an outer radius of 1.0.
                    zhuiTong.radiusTop_N = diameter1 / 2000f;
                    zhuiTong.radiusBottom_N = diameter1Below / 2000f;
                    zhuiTong.radiusTop_W = diameter1 / 2000f + thickness1;
                    zhuiTong.radiusBottom_W = diameter1Below / 2000f + thickness1;
                    zhuiTong.high = high1;
                    zhuiTong.Generate(new Vector3(0, 0, 0));
                }
                else
                {
                    zhuiTong.radiusTop_N = diameter2 / 2000f;
                    zhuiTong.radiusBottom_N = diameter2Below / 2000f;
                    zhuiTong.radiusTop_W = diameter2 / 2000f + thickness2;
                    zhuiTong.radiusBottom_W = diameter2Below / 2000f + thickness2;
                    zhuiTong.high = high2;
                    zhuiTong.Generate(new Vector3(0, -high1, 0));
                }
            }

            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }

            float highTotal = high1 + high2;
            // The line runs at the first shell's outer radius from y 0 down to -(high1 + high2);
            // with the defaults it reads 2000mm.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameter1 / 2000f + thickness1, 0, 0),
                new Vector3(diameter1 / 2000f + thickness1, -high1 - high2, 0),
                new Vector3(0.5f, 0f, 0f), "高:" + (highTotal * 1000f).ToString() + "mm");
        }
    }

}
