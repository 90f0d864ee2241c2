/*
 * Stacks number_Liang - 1 DuoBianTiXingTaiComponent plates downward from y 0. Each plate has high
 * and highBottom1 set to length_DaoJiao and angle4 and angle1_4 set to 135. The component then
 * combines, repositions, destroys the plates and draws thickness and height dimensions.
 */
using UnityEngine;

namespace Bim.Component
{
    public class XiongQiangBanComponent : BaseMultiComponent
    {
        [Header("胸墙宽"), Range(2f, 4f)] public float width = 3f;
        [Header("胸墙樑数"), Range(2f, 4f)] public int number_Liang = 4;
        [Header("胸墙板厚"), Range(0f, 255)] public float thickness_Ban = 0.2f;
        [Header("板间距"), Range(0f, 255)] public float distance = 0.2f;
        [Header("胸墙高"), Range(0f, 255)] public float high = 6f;
        [Header("胸墙倒角长"), Range(0f, 255)] public float length_DaoJiao = 0.1f;
        private DuoBianTiXingTaiComponent qiangBan;

        public override void Generate(Vector3 position)
        {
            Init();

            // highMiddle splits what is left of high after number_Liang gaps of distance and two
            // length_DaoJiao per plate. The defaults give (6 - 0.8 - 0.6) / 3 ≈ 1.53. A
            // number_Liang of 1 divides by zero.
            float highMiddle = (high - distance * number_Liang - length_DaoJiao * 2 * (number_Liang - 1)) / (number_Liang - 1);

            for (int i = 0; i < number_Liang - 1; i++)
            {
                GameObject go1 = new GameObject();
                qiangBan = go1.AddComponent<DuoBianTiXingTaiComponent>();
                qiangBan.transform.SetParent(this.transform);
                qiangBan.highMiddle = highMiddle;
                qiangBan.length = thickness_Ban;
                qiangBan.width = width;
                qiangBan.high = length_DaoJiao;
                qiangBan.highBottom1 = length_DaoJiao;
                qiangBan.angle4 = qiangBan.angle1_4 = 135f;
                // Plates step down by distance + highMiddle + 2 * length_DaoJiao (≈ 1.93 with the
                // defaults), so the plates and gaps together add up to high.
                qiangBan.Generate(new Vector3(0, -highMiddle - length_DaoJiao - (distance + highMiddle + length_DaoJiao * 2) * i, 0));
            }

            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }

            var style1 = 0;
            var p11 = new Vector3(0f, -highMiddle / 2, 0f);
            var p12 = new Vector3(thickness_Ban, -highMiddle / 2, 0f);
            var p13 = new Vector3(0f, 0f, -0.5f);
            CreateLineObject((DrawlineStyleEnum)style1, p11, p12, p13, "板厚e:" + (thickness_Ban * 1000f).ToString() + "mm");

            var style2 = 0;
            var p21 = new Vector3(0f, distance, 0f);
            // The height line spans high, from y = distance down to distance - high, offset -1 in
            // x.
            var p22 = new Vector3(0f, -high + distance, 0f);
            var p23 = new Vector3(-1f, 0f, 0f);
            CreateLineObject((DrawlineStyleEnum)style2, p21, p22, p23, "胸墙高h:" + (high * 1000f).ToString() + "mm");
        }
    }

}
