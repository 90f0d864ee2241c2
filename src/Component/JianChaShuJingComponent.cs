/*
 * Builds a shaft out of child parts: a lower chamber, base slab, middle section and top section
 * cloned from the rectangular-section prefab and the polygon prefab, then a column of rungs.
 * Generate calls Init, then gives each part its sizes from the public fields before calling that
 * part's own Generate, so sizes must be set first. Parts are stacked on the local Y axis: the slab
 * sits at -high_chenShaChi, the chamber and middle section at 0, and the top section at
 * high1_shuJing.
 */
using System.Collections.Generic;
using UnityEngine;
using static Bim.Component.JuXingComponent;

namespace Bim.Component
{
    public class JianChaShuJingComponent : BaseMultiComponent
    {
        #region 沉沙池的深度

        /// <summary>
        /// The Range attributes only bound inspector sliders and do not clamp values set from code;
        /// a zero chamber depth puts the slab at the origin.
        /// </summary>
        [Header("竖井沉沙池的深度")]
        [Range(0,255)]
        public float high_chenShaChi = 1;

        #endregion

        #region 竖井的宽

        [Header("竖井的宽度")]
        [Range(0, 255)]
        public float width_shuJing = 1.2f;

        #endregion

        #region 竖井的长

        [Header("竖井的长度")]
        [Range(0, 255)]
        public float length_shuJing = 0.8f;

        #endregion

        #region 竖井的高1

        [Header("竖井的高度1")]
        [Range(0, 255)]
        public float high1_shuJing = 1.5f;

        #endregion

        #region 竖井的高2

        [Header("竖井的高度2")]
        [Range(0, 255)]
        public float high2_shuJing = 1.5f;

        #endregion

        #region 竖井壁的厚度

        [Header("竖井壁的厚度")]
        [Range(0, 255)]
        public float biThickness_shuJing = 0.2f;

        #endregion

        #region 竖井底板的厚度

        [Header("竖井底板的厚度")]
        [Range(0, 255)]
        public float diThickness_shuJing = 0.2f;

        #endregion

        #region 竖口的棱台的高度厚度

        [Header("竖口的棱台的长度")]
        [Range(0, 255)]
        public float leThickness_shuJing = 0.2f;

        #endregion

        /// <summary>
        /// Generate clones its parts from these prefabs, so they must be assigned before the first
        /// call.
        /// </summary>
        public JuXingComponent juXingPrefabs;

        public DuoBianTiXingTaiComponent duoBiTiXingTaiPrefabs;
        public JieShuiQiangComponent jieShuiQiangPrefabs;

        /// <summary>
        /// These are created on the first Generate and given new sizes on later calls; a destroyed
        /// part compares equal to null under Unity's overloaded == and is cloned again.
        /// </summary>
        private JuXingComponent chidi;
        private JuXingComponent zhongDuan;
        private JuXingComponent jingKou;

        private JuXingComponent paTi;
        /// <summary>
        /// Holds every rung from the last Generate; paTi keeps only the most recent one.
        /// </summary>
        private List<JuXingComponent> paTiList = new List<JuXingComponent>();
        private DuoBianTiXingTaiComponent diBan;
        private DuoBianTiXingTaiComponent laGan;
        private DuoBianTiXingTaiComponent dingBan;



        /// <summary>
        /// Existing parts are reused on later calls, but new rungs are instantiated each time and
        /// the old ones are removed first.
        /// </summary>
        public override void Generate(Vector3 position)
        {
            Init();
            if (chidi == null)
            {
                chidi = Instantiate<JuXingComponent>(juXingPrefabs);
                chidi.transform.SetParent(this.transform);
            }

            chidi.name = "沉沙池";

            chidi.width = high_chenShaChi;

            chidi.length1 = biThickness_shuJing;
            chidi.length2 = length_shuJing;
            chidi.length3 = biThickness_shuJing;

            // Both side heights span wall plus width, the same as the slab's length below.
            chidi.high1 = chidi.high3 = biThickness_shuJing + width_shuJing;
            chidi.high2 = biThickness_shuJing;



            chidi.transform.localRotation = Quaternion.Euler(90, -90, 0);
            chidi.transform.localScale = new Vector3(1, -1, 1);

            chidi.Generate(new Vector3(0, 0, 0));


            if (diBan == null)
            {
                diBan = Instantiate<DuoBianTiXingTaiComponent>(duoBiTiXingTaiPrefabs);
                diBan.transform.SetParent(this.transform);
            }

            diBan.name = "底板";
            diBan.length = biThickness_shuJing + width_shuJing;
            diBan.width = biThickness_shuJing * 2 + length_shuJing;
            diBan.high = diThickness_shuJing;
            diBan.transform.localScale = new Vector3(1, -1, 1);

            // The slab is placed at -high_chenShaChi, the chamber depth; its width of 2 * wall +
            // length equals the chamber's three length segments added together.
            diBan.Generate(new Vector3(0, -high_chenShaChi, 0));

            if (zhongDuan == null)
            {
                zhongDuan = Instantiate<JuXingComponent>(juXingPrefabs);
                zhongDuan.transform.SetParent(this.transform);
            }

            zhongDuan.name = "竖井中段";
            zhongDuan.width = high1_shuJing;

            zhongDuan.length1 = biThickness_shuJing;
            zhongDuan.length2 = length_shuJing;
            zhongDuan.length3 = biThickness_shuJing;

            zhongDuan.high1 = biThickness_shuJing;
            zhongDuan.high2 = biThickness_shuJing;
            zhongDuan.high3 = biThickness_shuJing + width_shuJing;

            zhongDuan.transform.localRotation = Quaternion.Euler(-90, -90, 0);

            zhongDuan.Generate(new Vector3(0, 0, 0));


            if (jingKou == null)
            {
                jingKou = Instantiate<JuXingComponent>(juXingPrefabs);
                jingKou.transform.SetParent(this.transform);
            }
            jingKou.name = "井口";
            jingKou.width = high2_shuJing;

            jingKou.length1 = biThickness_shuJing;
            jingKou.length2 = length_shuJing;
            jingKou.length3 = biThickness_shuJing;

            // The top section adds leThickness_shuJing to both side heights, so it is larger than
            // the middle section by that amount.
            jingKou.high1 = jingKou.high3 = biThickness_shuJing + width_shuJing + leThickness_shuJing;
            jingKou.high2 = biThickness_shuJing;



            jingKou.transform.localRotation = Quaternion.Euler(-90, -90, 0);

            jingKou.Generate(new Vector3(0, high1_shuJing, 0));


            // There is one rung per 0.3 of total height, truncated: with the defaults, 1.5 + 1.5 +
            // 1 = 4.0, and 4.0 / 0.3 ≈ 13.3 gives 13 rungs; a total under 0.3 gives none.
            int number = (int)((high1_shuJing + high2_shuJing + high_chenShaChi) / 0.3f);

            foreach (JuXingComponent old in paTiList)
            {
                // Entries destroyed elsewhere read as null and are skipped; Destroy itself takes
                // effect at the end of the frame.
                if (old == null) continue;
                Destroy(old.gameObject);
            }
            paTiList.Clear();

            for (int i = 0; i < number; i++)
            {
                paTi = Instantiate<JuXingComponent>(juXingPrefabs);
                paTi.transform.SetParent(this.transform);
                paTiList.Add(paTi);

                paTi.width = 0.03f;

                paTi.length1 = 0.03f;
                paTi.length2 = 0.20f;
                paTi.length3 = 0.03f;

                paTi.high1 = 0.2f;
                paTi.high2 = 0.03f;
                paTi.high3 = 0.2f;


                paTi.transform.localRotation = Quaternion.Euler(90, 0, 90);

                // v is half the slab width less 0.4; with the defaults (0.2 * 2 + 0.8) / 2 - 0.4 =
                // 0.2, so every rung sits at z = 0.46 and x = 0.36.
                float v = (biThickness_shuJing * 2 + length_shuJing) / 2 - 0.4f;
                // Rungs climb 0.3 apart, starting 0.3 above -high_chenShaChi; with the defaults
                // the first is at y = -0.7 and the thirteenth at 2.9.
                paTi.Generate(new Vector3(0.36f, i * 0.3f - high_chenShaChi +0.3f, v + 0.2f+0.06f));

            }


        }

    }
}
