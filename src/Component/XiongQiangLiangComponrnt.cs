/*
 * Stacks number_Liang DuoBianTiXingTaiComponent beams downward from y 0 with equal gaps and shifts
 * the lowest beam by thickness_Liang in x. It attaches a ShanXingHuanComponent to that lowest
 * beam, then combines, repositions, destroys the children and draws thickness and width
 * dimensions.
 */
using UnityEngine;

namespace Bim.Component
{
    public class XiongQiangLiangComponrnt : BaseMultiComponent
    {
        [Header("胸墙长"), Range(0f, 255)] public float length = 0.4f;
        [Header("胸墙宽"), Range(2f, 4f)] public float width = 3f;
        [Header("胸墙高"), Range(0f, 255)] public float high = 6f;
        [Header("胸墙樑数"), Range(2f, 4f)] public int number_Liang = 4;
        [Header("胸前樑厚"), Range(0f, 255)] public float thickness_Liang = 0.2f;
        private DuoBianTiXingTaiComponent qiangLiang;
        private ShanXingHuanComponent LiangHu;

        public override void Generate(Vector3 position)
        {
            Init();

            // This is the gap between beams: the defaults give (6 - 4 * 0.2) / 3 ≈ 1.73, so the
            // beams are generated at y -0.2, -2.13, -4.07 and -6.0. A number_Liang of 1 divides by
            // zero.
            float distance = (high - thickness_Liang * number_Liang) / (number_Liang - 1);

            for (int i = 0; i < number_Liang; i++)
            {
                GameObject go1 = new GameObject();
                qiangLiang = go1.AddComponent<DuoBianTiXingTaiComponent>();
                qiangLiang.transform.SetParent(this.transform);
                qiangLiang.length = length;
                qiangLiang.width = width;
                qiangLiang.high = thickness_Liang;
                if (i == number_Liang - 1)
                {
                    qiangLiang.Generate(new Vector3(thickness_Liang, -thickness_Liang - (distance + thickness_Liang) * i, 0));
                }
                else
                {
                    qiangLiang.Generate(new Vector3(0, -thickness_Liang - (distance + thickness_Liang) * i, 0));
                }
            }

            GameObject go2 = new GameObject();
            LiangHu = go2.AddComponent<ShanXingHuanComponent>();
            LiangHu.transform.SetParent(this.transform);
            // After the loop, qiangLiang holds the last beam, so this second SetParent makes the
            // arc a child of that beam rather than of this object. Destroying the beam later
            // removes the arc too.
            LiangHu.transform.SetParent(qiangLiang.transform);
            LiangHu.angle = 90f;
            LiangHu.radius1 = thickness_Liang;
            LiangHu.radius2 = 0f;
            LiangHu.width = width;
            LiangHu.Generate(new Vector3(0, thickness_Liang, 0));
            // The scale of -1 in x and y mirrors the arc after it has been generated at local y =
            // thickness_Liang.
            LiangHu.transform.localScale = new Vector3(-1f, -1f, 1f);

            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }

            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length, 0, 0),
                new Vector3(length, -thickness_Liang, 0),
                new Vector3(0.5f, 0f, 0f), "梁厚e:" + (thickness_Liang * 1000f).ToString() + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0),
                new Vector3(length, 0, 0),
                new Vector3(0f, 0.5f, 0f), "梁宽l:" + (length * 1000f).ToString() + "mm");
        }
    }

}
