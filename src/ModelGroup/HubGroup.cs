/*
 * Assembles a sluice hub from five prefab-based part models: the gate, an upstream apron, a
 * downstream stilling pool, a downstream apron, and a pair of mirrored side walls. Generate
 * instantiates each part under this transform, copies the public size fields into it, calls its
 * own Generate, and then positions it along x. The gate is built first because the later parts
 * read its generated total length and thickness. The default values are used in the worked numbers
 * below.
 */
using ModelGroup;
using UnityEngine;
using Vectrosity;

namespace ModelGroup
{
    /// <summary>
    /// 枢纽模块
    /// </summary>
    public class HubGroup : BaseModelGroup
    {
        /// <summary>
        /// Holds the gate's length_total once the gate is generated; most part widths and the z
        /// offsets below are derived from it.
        /// </summary>
        private float width_hub;
        /// <summary>
        /// Set only at the end of Generate, as the sum of the four part lengths along x.
        /// </summary>
        private float length_hub;
        /// <summary>
        /// Public sizes are read only inside Generate, so they must be set before it is called.
        /// </summary>
        public int total_zhaKong = 3;
        public float width_kong = 6.0f;
        public float width_shuiZha = 26.0f;
        public float high_shuiZha = 12.0f;
        public float length_puGai = 10.0f;
        public float depth_xiaoLiChi = 2.0f;
        public float length_xiaoLiChi = 30.0f;
        public float length_haiMan = 24.0f;
        public Bim.Model.ShuiZhaModel shuiZhaModelPrefabs;
        public Bim.Model.ShuiZhaModel shuiZhaModel;
        public Bim.Model.XiaoLiChiModel xiaoLiChiModelPrefabs;
        public Bim.Model.XiaoLiChiModel xiaoLiChiModel;
        public Bim.Model.PuGaiModel puGaiModelPrefabs;
        public Bim.Model.PuGaiModel puGaiModel;
        public Bim.Model.HaiManModel haiManModelPrefabs;
        public Bim.Model.HaiManModel haiManModel;
        public Bim.Model.DangQiangJiangQiShiModel dangQiangJiangQiShiPrefabs;
        public Bim.Model.DangQiangJiangQiShiModel dangQiangJiangQiShiModel;
        private Bim.LineObject lineObj;

        /// <summary>
        /// 创建
        /// </summary>
        public override void Generate(Vector3 position)
        {
            // Runs first so the mesh and highlight fields are filled before any part is created.
            Init();
            transform.localPosition = Vector3.zero;

            shuiZhaModel = Instantiate(shuiZhaModelPrefabs);
            shuiZhaModel.transform.SetParent(transform);
            shuiZhaModel.total_zhaKong = total_zhaKong;
            shuiZhaModel.width_kong = width_kong;
            shuiZhaModel.width_diBan = width_shuiZha;
            shuiZhaModel.high_dun = high_shuiZha;
            shuiZhaModel.ZhiJiaoPositionY = 12.0f;
            shuiZhaModel.cameraDistance = 120;
            shuiZhaModel.Generate(Vector3.zero);

            // Valid only after the gate's Generate call above, which produces length_total.
            width_hub = shuiZhaModel.length_total;
            // Moves the gate half of width_hub toward negative z.
            shuiZhaModel.transform.localPosition = new Vector3(0, 0, -width_hub / 2);

            puGaiModel = Instantiate(puGaiModelPrefabs);
            puGaiModel.transform.SetParent(transform);
            puGaiModel.offset = 0;
            puGaiModel.length_puGai = length_puGai;
            // With length_puGai 10, the front width is width_hub + 5 and the rear width is
            // width_hub - 2.
            puGaiModel.width_puGaiQian = width_hub + length_puGai / 2;
            puGaiModel.width_puGaiHou = width_hub - 2;
            puGaiModel.length_caoDing = 5f;
            puGaiModel.length_caoDi = 2f;
            puGaiModel.ratio_cao = 0.5f;
            puGaiModel.high_cao = 4f;
            puGaiModel.high_yiQiang = high_shuiZha / 2;
            puGaiModel.thickness_yiQiang = 1.0f;
            puGaiModel.cameraDistance = 120;
            puGaiModel.Generate(Vector3.zero);
            // Placed one apron length upstream (x = -10) and lowered by the gate's
            // thickness_tuoFengYan, which is read from the generated gate.
            puGaiModel.transform.localPosition = new Vector3(-length_puGai, -shuiZhaModel.thickness_tuoFengYan, 0);

            xiaoLiChiModel = Instantiate(xiaoLiChiModelPrefabs);
            xiaoLiChiModel.transform.SetParent(transform);
            xiaoLiChiModel.depthChi = depth_xiaoLiChi;
            xiaoLiChiModel.length_diBan = length_xiaoLiChi;
            xiaoLiChiModel.width_chiQian = width_hub - 2;
            xiaoLiChiModel.width_chi = width_hub - 2;
            // With depth_xiaoLiChi 2, startX is 2 * 4 + 1 = 9.
            xiaoLiChiModel.startX = depth_xiaoLiChi * 4 + 1;
            xiaoLiChiModel.high_diBan = 1f;
            xiaoLiChiModel.high_xiaoDun = 2f;
            xiaoLiChiModel.distanceX = 8f;
            xiaoLiChiModel.distanceZ = 3.5f;
            xiaoLiChiModel.startZ = 2f;
            xiaoLiChiModel.width_dun = 2f;
            xiaoLiChiModel.layerX = 2f;
            xiaoLiChiModel.ratio_xiaoDun = 1f;
            xiaoLiChiModel.high_chiQiang4 = 2f;
            xiaoLiChiModel.length_chiQiang4 = 1.5f;
            xiaoLiChiModel.thickness_lvLiao1 = 0.5f;
            xiaoLiChiModel.thickness_lvLiao2 = 0.5f;
            xiaoLiChiModel.thickness_lvLiao3 = 0.5f;
            xiaoLiChiModel.high_weiKan = 1f;
            xiaoLiChiModel.length_weiKan = 1.5f;
            xiaoLiChiModel.ratio_weiKan = 1f;
            xiaoLiChiModel.distance = 2f;
            xiaoLiChiModel.high_chiQiang1 = 1f;
            xiaoLiChiModel.length_chiQiang1 = 0.6f;
            xiaoLiChiModel.high_chiQiang2 = 1f;
            xiaoLiChiModel.length_chiQiang2 = 0.6f;
            xiaoLiChiModel.high_chiQiang3 = 1f;
            xiaoLiChiModel.length_chiQiang3 = 0.6f;
            xiaoLiChiModel.cameraDistance = 120;
            xiaoLiChiModel.Generate(Vector3.zero);
            // The pool starts past the gate plus a gap of four times the pool depth, so x = 26 + 2
            // * 4 = 34, and it is lowered by the pool depth.
            float x = width_shuiZha + xiaoLiChiModel.depthChi * 4;
            xiaoLiChiModel.transform.localPosition = new Vector3(x, -depth_xiaoLiChi, 0);


            haiManModel = Instantiate(haiManModelPrefabs);
            haiManModel.transform.SetParent(transform);
            haiManModel.length_haiMan = length_haiMan;
            haiManModel.width_haiManHou = width_hub;
            haiManModel.width_haiManZhong = width_hub - 2;
            haiManModel.width_haiManQian = width_hub - 2;
            haiManModel.cameraDistance = 120;
            haiManModel.Generate(Vector3.zero);
            // The downstream apron follows the pool: x = 34 + 30 = 64, at the same depth.
            x += length_xiaoLiChi;
            haiManModel.transform.localPosition = new Vector3(x, -depth_xiaoLiChi, 0);

            // Builds two side walls, one for each side of the hub.
            for (int i = 0; i < 2; i++)
            {
                // After the loop this field refers only to the second wall.
                dangQiangJiangQiShiModel = Instantiate(dangQiangJiangQiShiPrefabs);
                dangQiangJiangQiShiModel.transform.SetParent(transform);
                dangQiangJiangQiShiModel.lengthQian = 0;
                // lengthZhong 8 matches the gap before the pool, and lengthHou 30 + 24 = 54 spans
                // the pool and the downstream apron.
                dangQiangJiangQiShiModel.lengthZhong = depth_xiaoLiChi * 4;
                dangQiangJiangQiShiModel.lengthHou = length_xiaoLiChi + length_haiMan;
                dangQiangJiangQiShiModel.highQian = high_shuiZha;
                dangQiangJiangQiShiModel.highHou = high_shuiZha / 2;
                // With high_shuiZha 12, highBase is 2, and the same amount is used below as the
                // downward y offset.
                dangQiangJiangQiShiModel.highBase = high_shuiZha / 6;
                dangQiangJiangQiShiModel.ratioPo = 4.0f;
                dangQiangJiangQiShiModel.ratioQiang = 0.3f;
                dangQiangJiangQiShiModel.widthTop = 1.0f;
                dangQiangJiangQiShiModel.cameraDistance = 120;
                dangQiangJiangQiShiModel.Generate(Vector3.zero);
                if (i == 0)
                {
                    // The first wall sits at the gate's downstream end on the negative z side,
                    // inset by 1.
                    dangQiangJiangQiShiModel.transform.localPosition = new Vector3(width_shuiZha, -high_shuiZha / 6, -width_hub / 2 + 1);
                }
                else
                {
                    dangQiangJiangQiShiModel.transform.localPosition = new Vector3(width_shuiZha, -high_shuiZha / 6, width_hub / 2 - 1);
                    // A z scale of -1 mirrors the second wall so it faces the first.
                    dangQiangJiangQiShiModel.transform.localScale = new Vector3(1, 1, -1);
                }
                    
            }

            // Defaults give 10 + 24 + 30 + 26 = 90.
            length_hub = length_puGai + length_haiMan + length_xiaoLiChi + width_shuiZha;
        }
    }
}
