/*
 * Builds a multi-bay sluice model from inspector dimensions by cloning component prefabs: base
 * slabs, cutoff walls, piers, groove linings, breast walls, top slabs, a flat or humped weir, an
 * anti-scour layer, and radial-gate supports and arcs. Generate first clears the part lists and
 * works out how many bays fit on one base slab and how many slabs are needed. It then turns zero
 * dimensions into feature flags and calls the SetTo methods in a fixed order. Every SetTo method
 * walks the same slab-and-bay grid, reads the Z offsets that SetToDiBan stores, and registers each
 * part in lstComponents plus one MaterialObject in each of LstMaterials and LstMats. Later methods
 * read fields written by earlier ones: pier groove distances, weir crest placement and height,
 * gate start and pivot X. After the parts, Generate draws dimension lines and places the model,
 * and LateUpdate acts only once a build has completed.
 */
using System.Collections.Generic;
using UnityEngine;
using Bim.Component;

namespace Bim.Model
{
    /// <summary>
    /// Extends BaseModel and uses its part and material lists, its line helpers and its placement
    /// helper; several public inspector fields are overwritten by Generate and the SetTo methods
    /// during a build.
    /// </summary>
    public class ShuiZhaModel : BaseModel
    {
        #region 变量

        #region 计算变量
        /// <summary>
        /// 地基应力
        /// </summary>
        public float diJiYingLi = 0.0f;
        /// <summary>
        /// 管径
        /// </summary>
        public float diameterGuanJiang = 0.0f;
        /// <summary>
        /// 管中心线高程（进口断面和测压管道处管道顶部距闸底板底部高度）
        /// </summary>
        public float depthGuanJiang = 0.0f;
        /// <summary>
        /// 进口断面和测压管道距活动式拦污栅中心距离
        /// </summary>
        public float distanceGuanJiang = 0.0f;
        /// <summary>
        /// 流量 m³/s
        /// </summary>
        public float liuLiang = 0.0f;
        /// <summary>
        /// 流量系数
        /// </summary>
        public float ratioLiuLiang = 0.0f;
        /// <summary>
        /// 收缩系数
        /// </summary>
        public float ratioShouSuo = 0.0f;
        /// <summary>
        /// 淹没系数
        /// </summary>
        public float ratioYanMo = 0.0f;
        /// <summary>
        /// 进口断面的水头
        /// </summary>
        public float yanQianShuiTou = 0.0f;
        /// <summary>
        /// 流速水头
        /// </summary>
        public float liuSuShuiTou = 0.0f;
        /// <summary>
        /// 前水头
        /// </summary>
        public float yanQianZongShuiTou = 0.0f;
        #endregion
        #region 水闸
        /// <summary>
        /// 驼峰堰 厚
        /// </summary>
        [Header("驼峰堰厚d2")]
        [Range(0, 10)]
        public float thickness_tuoFengYan;

        /// <summary>
        /// Placement of the humped weir computed for the last bay by SetToTuoFenYan;
        /// SetToTuoFenTong reads only its X, which is the crest distance used for every bay, and
        /// its Y.
        /// </summary>
        Vector3 posTuoFengYan;
        /// <summary>
        /// 支铰X坐标
        /// </summary>
        float ZhiJiaoPositionX;
        /// <summary>
        /// 支铰Y坐标
        /// </summary>
        float offset_zhiJiaoY;
        /// <summary>
        /// 闸总长度
        /// </summary>
        public float length_total;
        float radius1_Q;
        float radius2_Q;
        float radius1_H;
        float radius2_H;
        /// <summary>
        /// Absolute peak height reported by the humped-weir component, set in SetToTuoFenYan; the
        /// radial-gate methods use it as the sill height on a humped weir.
        /// </summary>
        float high_tuoFengY;
        /// <summary>
        /// Bays on one full slab, or total_zhaKong when the sluice has fewer bays than fit on a
        /// slab; it sizes length_diBan.
        /// </summary>
        int number;
        /// <summary>
        /// Bays on the last, partial slab (total_zhaKong modulo maxNumber); 0 means every slab is
        /// full and no partial slab is built.
        /// </summary>
        int mod;
        /// <summary>
        /// Count of full slabs, total_zhaKong divided by maxNumber; every grid loop runs its slab
        /// index from 0 to arrary inclusive, and index arrary is the partial slab.
        /// </summary>
        int arrary;
        /// <summary>
        /// Largest number of bays per slab, computed in Generate and never below 1.
        /// </summary>
        int maxNumber;

        #endregion
        #region 布尔值
        /// <summary>
        /// All these flags are reset to true, or false for the streamline, at the start of each
        /// Generate and then cleared from zero dimensions, so these initial values are overwritten
        /// before any SetTo method reads them.
        /// </summary>
        bool isDunWeiLiuXian = false;
        bool isGongZuoZha = true;
        bool isXiangTiDiBan = true;
        bool isTuoFengYanStyle = true;
        bool islanWuKaCao = true;
        bool isJianXiuKaCao = true;
        bool isJianXiuXiongQiang = true;
        bool isGongZuoXiongQiang = true;
        /// <summary>
        /// X at which the radial gate meets the sill: the working groove distance when a working
        /// gate exists, otherwise the crest distance l; written by the weir methods and read by
        /// SetToHuMenZhiDun.
        /// </summary>
        float positionX_huMenStart;
        /// <summary>
        /// Copied from the last pier built in SetToZhaDun (its distance2_L and distance3_L) and
        /// used by SetToDingGai for the top-slab lengths between grooves.
        /// </summary>
        float distance_dun2;
        float distance_dun3;
        #endregion
        #region 闸外观尺寸
        bool jianXiuXiongQiangZhaQian = true;
        bool gongZuoXiongQiangZhaQian = true;

        /// <summary>
        /// 闸孔总数
        /// </summary>
        [Header("闸孔总数")]
        [Range(0, 255)]
        public int total_zhaKong = 7;
        /// <summary>
        /// 闸孔宽度 b1
        /// </summary>
        [Header("闸孔宽度b1")]
        [Range(0, 255)]
        public float width_kong = 6.0f;
        /// <summary>
        /// 底板宽度 l1
        /// </summary>
        [Header("底板宽度l1")]
        [Range(0, 255)]
        public float width_diBan = 26.0f;
        /// <summary>
        /// 底板厚度 d1
        /// </summary>
        [Header("底板厚度d1")]
        [Range(0, 255)]
        public float high_diBan = 4.3f;
        float length_yan_Q = 12;
        /// <summary>
        /// Z extent of one full slab; Generate recomputes it before any SetTo method runs, giving
        /// 27.2 with the default dimensions.
        /// </summary>
        float length_diBan = 30;
        /// <summary>
        /// 箱体长度 l2;
        /// </summary>
        [Header("箱体长度l2 ")]
        [Range(0, 255)]
        public float length_xiang = 10;
        /// <summary>
        /// 箱体宽度 l9
        /// </summary>
        [Header("箱体宽度l9")]
        [Range(0, 255)]
        public float width_xiang = 5;
        /// <summary>
        /// 箱体高度 h1
        /// </summary>
        [Header("箱体高度h1")]
        [Range(0, 255)]
        public float high_xiang = 1;
        /// <summary>
        /// 前齿墙高 h2
        /// </summary>
        [Header("前齿墙高h2")]
        [Range(0, 255)]
        public float high_chiQiang1 = 1.0f;
        /// <summary>
        /// 尾齿墙高 h3;
        /// </summary>
        [Header("尾齿墙高h3")]
        [Range(0, 255)]
        public float high_chiQiang2 = 1.0f;
        /// <summary>
        /// 前齿墙长 l3;
        /// </summary>
        [Header("前齿墙长l3")]
        [Range(0, 255)]
        public float width_chiQiang1 = 1.0f;
        /// <summary>
        /// 尾齿墙长 l4;
        /// </summary>
        [Header("尾齿墙长l4")]
        [Range(0, 255)]
        public float width_chiQiang2 = 1.0f;
        /// <summary>
        /// 前齿墙坡比 i1
        /// </summary>
        [Header("前齿墙坡比i1")]
        [Range(0, 3)]
        public float ratio_chiQiang1 = 1.0f;
        /// <summary>
        /// 尾齿墙坡比 i2
        /// </summary>
        [Header("尾齿墙坡比i2")]
        [Range(0, 3)]
        public float ratio_chiQiang2 = 1.0f;
        /// <summary>
        /// 边墩宽 e1
        /// </summary>
        [Header("边墩宽e1")]
        [Range(0, 255)]
        public float width_bianDun = 2.0f;
        /// <summary>
        /// 中墩宽 e2
        /// </summary>
        [Header("中墩宽e2")]
        [Range(0, 255)]
        public float width_zhongDun = 2.6f;
        /// <summary>
        /// 墩高 h4
        /// </summary>
        [Header("墩高h4")]
        [Range(0, 255)]
        public float high_dun = 10.0f;
        /// <summary>
        /// 墩尾流线半径 r1
        /// </summary>
        [Header("墩尾流线半径r1")]
        [Range(0, 255)]
        public float radius_dunWei = 1.0f;
        /// <summary>
        /// 顶盖厚度 h5
        /// </summary>
        [Header("顶盖厚度h5")]
        [Range(0, 255)]
        public float thickness_dingBan = 0.3f;
        /// <summary>
        /// 拦污栅记距 l15
        /// </summary>
        [Header("拦污首距l15")]
        [Range(0, 255)]
        public float distance_lanWu = 4.0f;
        /// <summary>
        /// 拦污栅宽 l9
        /// </summary>
        [Header("拦污宽度l9")]
        [Range(0, 255)]
        public float width_lanWu = 0.9f;
        /// <summary>
        /// 拦污栅深 e3
        /// </summary>
        [Header("拦污深度e3")]
        [Range(0, 255)]
        public float depth_lanWu = 0.5f;
        /// <summary>
        /// 拦污砼厚 c1
        /// </summary>
        [Header("拦污砼厚c1")]
        [Range(0.0f, 10.0f)]
        public float thickness_lanWu = 0.1f;

        /// <summary>
        /// 检修栅记距 l16
        /// </summary>
        [Header("检修首距l16")]
        [Range(0, 255)]
        public float distance_jianXiu = 6.0f;
        /// <summary>
        /// 检修栅宽 l10
        /// </summary>
        [Header("检修宽度l10")]
        [Range(0, 255)]
        public float width_jianXiu = 0.9f;
        /// <summary>
        /// 检修栅深 e4
        /// </summary>
        [Header("检修深度e4")]
        [Range(0, 255)]
        public float depth_jianXiu = 0.5f;
        /// <summary>
        /// 检修砼厚 c2
        /// </summary>
        [Header("检修砼厚c2")]
        [Range(0.0f, 10.0f)]
        public float thickness_jianXiu = 0.1f;

        /// <summary>
        /// 工作栅距 l17
        /// </summary>
        [Header("工作首距l17")]
        [Range(0, 255)]
        public float distance_gongZuo = 10.0f;
        /// <summary>
        /// 工作栅宽 l11
        /// </summary>
        [Header("工作宽度l11")]
        [Range(0, 255)]
        public float width_gongZuo = 0.9f;
        /// <summary>
        /// 工作栅深 e5
        /// </summary>
        [Header("工作深度e5")]
        [Range(0, 255)]
        public float depth_gongZuo = 0.5f;
        /// <summary>
        /// 工作砼厚 c3
        /// </summary>
        [Header("工作砼厚c3")]
        [Range(0.0f, 10.0f)]
        public float thickness_gongZuo = 0.1f;
        /// <summary>
        /// 半径 r1
        /// </summary>
        [Header("半径r1")]
        [Range(0, 255)]
        public float radius1_tuoFengYan = 9;
        /// <summary>
        /// 半径 r2
        /// </summary>
        [Header("半径r2")]
        [Range(0, 255)]
        public float radius2_tuoFengYan = 3.75f;
        /// <summary>
        /// 半径 r3
        /// </summary>
        [Header("半径r3")]
        [Range(0, 255)]
        public float radius3_tuoFengYan = 9.0f;
        /// <summary>
        /// 角度 a1
        /// </summary>
        [Header("角度a1")]
        [Range(0, 90)]
        public float angle1_tuoFengYan = 28;
        /// <summary>
        /// 角度 a2
        /// </summary>
        [Header("角度a2")]
        [Range(0, 90)]
        public float angle2_tuoFengYan = 55;
        /// <summary>
        /// 角度  a3
        /// </summary>
        [Header("角度a3")]
        [Range(0, 90)]
        public float angle3_tuoFengYan = 17;
        /// <summary>
        /// 峰顶记距 l
        /// </summary>
        [Header("堰峰首距l")]
        [Range(0, 10)]
        public float distance_tuoFengYan = 16;
        /// <summary>
        /// 斜率 i3
        /// </summary>
        [Header("斜率i3")]
        [Range(0, 90)]
        public float ratio_tuoFengYan = 6;
        /// <summary>
        /// 平底堰厚 d2;
        /// </summary>
        [Header("平底堰厚d2")]
        [Range(0, 255)]
        public float thickness_pingDiYan = 0.6f;
        /// <summary>
        /// 支墩顶宽 l1
        /// </summary>
        [Header("支墩顶宽l1")]
        [Range(0, 255)]
        public float length_huMenDunTop = 1;
        /// <summary>
        /// 支墩底宽 l2
        /// </summary>
        [Header("支墩底宽l2")]
        [Range(0, 255)]
        public float length_huMenDunBottom = 2;
        /// <summary>
        /// 支墩厚度 d
        /// </summary>
        [Header("支墩厚度d")]
        [Range(0, 255)]
        public float thickness_huMenDun = 1;
        /// <summary>
        /// 支墩长度 b
        /// </summary>
        [Header("支墩长b")]
        [Range(0, 255)]
        public float width_huMenDun = 2;
        /// <summary>
        /// 支铰底距 h
        /// </summary>
        [Header("支铰底距h")]
        [Range(0, 255)]
        public float ZhiJiaoPositionY = 7;
        /// <summary>
        /// 支铰旋转角 a
        /// </summary>
        [Header("支铰旋转角a")]
        [Range(0, 90)]
        public float angleRatation_zhiJiao = 10;
        /// <summary>
        /// 支铰偏移值 △x
        /// </summary>
        [Header("支铰偏移△x")]
        [Range(0, 255)]
        public float offset_zhiJiaoX = 1;

        /// <summary>
        /// 弧门半径 r
        /// </summary>
        [Header("弧门半径r")]
        [Range(0, 255)]
        public float radius_huMenZha = 10;

        /// <summary>
        /// Thickness of each radial-gate arc piece, passed to the arc component as its width.
        /// </summary>
        float thickness_huXingTong = 0.2f;
        /// <summary>
        /// Radial width of the gate arc band: the inner arc radius is radius_huMenZha minus this,
        /// and the crest block under a radial gate is this long along X.
        /// </summary>
        float width_huXingTong = 0.6f;
        /// <summary>
        /// 抗冲层厚 d
        /// </summary>
        [Header("驼峰砼厚d")]
        [Range(0, 255)]
        public float thickness_tuoFengTong = 0.1f;
        /// <summary>
        /// 胸墙梁数
        /// </summary>
        [Header("胸墙樑数")]
        [Range(2, 4)]
        public int number_jianXiuLiang = 4;
        /// <summary>
        /// 胸墙板高 h6
        /// </summary>
        [Header("胸墙板高h6")]
        [Range(0, 255)]
        public float high_jianXiuBan = 6f;
        /// <summary>
        /// 胸墙板厚 l5
        /// </summary>
        [Header("胸墙板厚l5")]
        [Range(0, 255)]
        public float thickness_jianXiuBan = 0.2f;

        /// <summary>
        /// 胸前梁厚 h7
        /// </summary>
        [Header("胸前樑厚h7")]
        [Range(0, 255)]
        public float thickness_jiaXiuLiang = 0.2f;
        /// <summary>
        /// 胸墙梁长 l6
        /// </summary>
        [Header("胸墙樑长l6")]
        [Range(0, 255)]
        public float length_jianXiuLiang = 0.4f;
        /// <summary>
        /// 胸墙倒角
        /// </summary>
        [Header("胸墙倒角长")]
        [Range(0, 255)]
        public float length_jianXiuDaoJiao = 0.1f;
        /// <summary>
        /// 胸墙梁数
        /// </summary>
        [Header("胸墙樑数")]
        [Range(2, 4)]
        public int number_gongZuoLiang = 4;
        /// <summary>
        /// 胸墙板高 h8
        /// </summary>
        [Header("胸墙板高h8")]
        [Range(0, 255)]
        public float high_gongZuoBan = 6f;
        /// <summary>
        /// 胸墙板厚 l7
        /// </summary>
        [Header("胸墙板厚l7")]
        [Range(0, 255)]
        public float thickness_gongZuoBan = 0.2f;

        /// <summary>
        /// 胸前梁厚 h9
        /// </summary>
        [Header("胸墙樑厚h9")]
        [Range(0, 255)]
        public float thickness_gongZuoLiang = 0.2f;
        /// <summary>
        /// 胸墙梁长 l8
        /// </summary>
        [Header("胸墙樑长l8")]
        [Range(0, 255)]
        public float length_gongZuoLiang = 0.4f;
        /// <summary>
        /// 胸墙倒角
        /// </summary>
        [Header("胸墙倒角长")]
        [Range(0, 255)]
        public float length_gongZuoDaoJiao = 0.1f;

        /// <summary>
        /// Gap along Z between neighbouring slabs; slab i starts at (length_diBan + distance_feng)
        /// * i.
        /// </summary>
        float distance_feng = 0.2f;

        #endregion
        #region 材质

        /// <summary>
        /// Each SetTo method assigns one of these materials to the components it builds and records
        /// a material in both material lists.
        /// </summary>
        [Header("底板")]
        public Material mat1;
        [Header("齿墙")]
        public Material mat2;
        [Header("闸墩")]
        public Material mat3;
        [Header("闸墩砼")]
        public Material mat4;
        [Header("顶盖")]
        public Material mat5;
        [Header("堰")]
        public Material mat6;
        [Header("堰")]
        public Material mat11;
        [Header("弧门支墩")]
        public Material mat7;
        [Header("弧形砼")]
        public Material mat8;
        [Header("胸墙板")]
        public Material mat9;
        [Header("胸墙板")]
        public Material mat12;
        [Header("胸墙梁")]
        public Material mat10;
        [Header("胸墙梁")]
        public Material mat13;
        [Header("堰顶砼")]
        public Material mat14;
        [Header("抗冲层")]
        public Material mat15;

        /// <summary>
        /// Material codes copied into the components' materialCode by the SetTo methods.
        /// </summary>
        public string code1,code2,code3,code4, code5, code6, code7, code8;
        public string code9,code10,code11, code12, code13, code14, code15;

        #endregion
        /// <summary>
        /// Z offset of each slab, filled by SetToDiBan in slab order; every later SetTo method
        /// indexes it by slab, so SetToDiBan must run first in a build.
        /// </summary>
        List<float> diBanPositionZ;
        #endregion

        /// <summary>
        /// True only after every part of the current Generate call is built; LateUpdate waits for
        /// it.
        /// </summary>
        bool complete = false;

        #region 水闸Combine
        public ChiQiangPingXingComponent chiQiangPrefabs;
        /// <summary>
        /// Holds the most recently created slab clone once SetToDiBan has run; LateUpdate treats
        /// null as no model built.
        /// </summary>
        public XiangTiComponent diBan;
        public XiangTiComponent xiangTiPrefabs;
        public ZhaDingBanComponent zhaDingBanPrefabs;
        public ZhaDunComponent zhaDunPrefabs;
        public KaCaoComponent kaCaoPrefabs;
        public XiongQiangBanComponent xiongQiangBanPrefabs;
        public XiongQiangLiangComponrnt xiongQiangLiangPrefabs;
        public LiFangTiComponent liFangTiPrefabs;
        public NiuTuiComponent niuTuiPrefabs;
        public HuXingTongComponent huXingTongPrafabs;
        public HuXingTuoFengTongComponent huXingTuoFengTongPrafabs;
        public HuXingTuoFengYanComponent tuoFengYanPrefabs;
        #endregion
        /// <summary>
        /// 生成底板
        /// </summary>
        void SetToDiBan()
        {
            // The last index is the partial slab carrying the mod remaining bays. With the default
            // 7 bays and 3 per slab, slabs 0 and 1 are full and slab 2 holds one bay.
            for (int i = 0; i < arrary + 1; i++)
            {
                // With no remainder there is no partial slab, so the loop ends before adding a
                // list entry or a component for it.
                if (i == arrary && mod == 0)
                    return;
                diBan = Instantiate(xiangTiPrefabs);
                diBan.transform.SetParent(transform);
                diBan.name = "闸底板";
                diBan.material = diBan.mat_cache = mat1;
                diBan.materialCode = code1;
                diBan.high_diBan = high_diBan;
                diBan.high_xiang = high_xiang;
                // The component's width_diBan takes this class's Z extent length_diBan, and its
                // length_diBan takes the X extent width_diBan.
                diBan.width_diBan = length_diBan;
                diBan.length_diBan = width_diBan;
                diBan.width_xiang = width_xiang;
                diBan.length_xiang = length_xiang;
                if (i == arrary)
                {
                    // The partial slab is narrowed to hold mod bays: two edge piers, mod − 1
                    // middle piers and mod openings. Defaults give 2·2 + 2.6·0 + 6·1 = 10 instead
                    // of 27.2.
                    diBan.width_diBan = width_bianDun * 2 + width_zhongDun * (mod - 1) + width_kong * mod;
                }
                // Every offset uses the full-slab length, which works because the partial slab is
                // always last. Defaults give 0, 27.4 and 54.8.
                diBanPositionZ.Add((length_diBan + distance_feng) * i);
                diBan.Generate(new Vector3(0, 0, diBanPositionZ[i]));
                // Two separate MaterialObject instances with the same name and material are made
                // so that LstMaterials and LstMats each hold their own entry; every SetTo method
                // repeats this pattern.
                MaterialObject materialObj_1 = new MaterialObject();
                MaterialObject materialObj_2 = new MaterialObject();
                materialObj_1.name = materialObj_2.name = diBan.name;
                materialObj_1.mat = materialObj_2.mat = mat1;
                LstMaterials.Add(materialObj_1);
                LstMats.Add(materialObj_2);
                lstComponents.Add(diBan);
            }
        }
        /// <summary>
        /// 生成齿墙
        /// </summary>
        void SetToChiQiang()
        {
            // Both cutoff walls are skipped only when both heights are zero; if just one is zero,
            // both are still built.
            if (high_chiQiang1 == 0 && high_chiQiang2 == 0)
            {
                return;
            }
            for (int i = 0; i < arrary + 1; i++)
            {
                if (i == arrary && mod == 0)
                    return;
                // j = 0 builds the front wall and j = 1 the rear wall of the same slab.
                for (int j = 0; j < 2; j++)
                {
                    var chiQiang = Instantiate(chiQiangPrefabs);
                    chiQiang.transform.SetParent(transform);
                    chiQiang.name = "齿墙";
                    chiQiang.material = chiQiang.mat_cache = mat2;
                    chiQiang.materialCode = code2;
                    chiQiang.width = length_diBan;
                    // The partial slab's walls take the same narrowed Z extent as that slab.
                    if (i == arrary)
                    {
                        chiQiang.width = width_bianDun * 2 + width_zhongDun * (mod - 1) + width_kong * mod;
                    }
                    if (j == 0)
                    {
                        chiQiang.length = width_chiQiang1;
                        chiQiang.high = high_chiQiang1;
                        chiQiang.ratio = ratio_chiQiang1;
                        chiQiang.lineNames = "长l1,,高h1,坡比i1";
                        // The front wall hangs below the slab: its origin is at X = 0 and Y =
                        // −(slab thickness + wall height), at the slab's Z offset.
                        chiQiang.Generate(new Vector3(0, -high_diBan - high_chiQiang1, diBanPositionZ[i]));
                    }
                    else
                    {
                        chiQiang.length = width_chiQiang2;
                        chiQiang.high = high_chiQiang2;
                        chiQiang.ratio = ratio_chiQiang2;
                        chiQiang.lineNames = "长l2,,高h2,坡比i2";
                        // The rear wall starts at the slab's far X edge, width_diBan, and the
                        // negative X scale mirrors it so it faces the opposite way from the front
                        // wall.
                        chiQiang.Generate(new Vector3(width_diBan, -high_diBan - high_chiQiang2, diBanPositionZ[i]));
                        chiQiang.transform.localScale = new Vector3(-1, 1, 1);
                    }

                    MaterialObject materialObj_1 = new MaterialObject();
                    MaterialObject materialObj_2 = new MaterialObject();
                    materialObj_1.name = materialObj_2.name = chiQiang.name;
                    materialObj_1.mat = materialObj_2.mat = mat2;
                    LstMaterials.Add(materialObj_1);
                    LstMats.Add(materialObj_2);
                    lstComponents.Add(chiQiang);

                }
            }

        }
        /// <summary>
        /// 生成闸墩
        /// </summary>
        void SetToZhaDun()
        {
            // Zero pier height builds no piers, and the groove and lining methods check the same
            // condition.
            if (high_dun == 0)
            {
                return;
            }
            for (int i = 0; i < arrary + 1; i++)
            {
                // One more pier than bays on a slab: j = 0 is the first edge pier, the middle
                // values are middle piers, and j = maxNumber is the closing edge pier.
                for (int j = 0; j < maxNumber + 1; j++)
                {
                    // On the partial slab piers stop after index mod, which leaves mod + 1 piers;
                    // with mod 0 there is no partial slab at all.
                    if ((i == arrary && j > mod) || (i == arrary && mod == 0))
                    {
                        return;
                    }
                    var zhaDun = Instantiate(zhaDunPrefabs);
                    zhaDun.transform.SetParent(transform);
                    zhaDun.name = "闸墩";
                    zhaDun.material = zhaDun.mat_cache = mat3;
                    zhaDun.materialCode = code3;
                    zhaDun.isMiddleDun = true;
                    zhaDun.length = width_diBan;
                    zhaDun.width = width_zhongDun;
                    zhaDun.high = high_dun;
                    // Each groove cut into both pier faces is the groove depth plus its lining
                    // thickness deep and the groove width plus two linings wide; defaults give 0.5
                    // + 0.1 = 0.6 and 0.9 + 0.2 = 1.1.
                    zhaDun.Rdepth1 = zhaDun.Ldepth1 = depth_lanWu + thickness_lanWu;
                    zhaDun.Rdepth2 = zhaDun.Ldepth2 = depth_jianXiu + thickness_jianXiu;
                    zhaDun.Rdepth3 = zhaDun.Ldepth3 = depth_gongZuo + thickness_gongZuo;
                    zhaDun.RKwidth1 = zhaDun.LKwidth1 = width_lanWu + thickness_lanWu * 2;
                    zhaDun.RKwidth2 = zhaDun.LKwidth2 = width_jianXiu + thickness_jianXiu * 2;
                    zhaDun.RKwidth3 = zhaDun.LKwidth3 = width_gongZuo + thickness_gongZuo * 2;
                    zhaDun.Rdistance1 = zhaDun.Ldistance1 = distance_lanWu;
                    zhaDun.Rdistance2 = zhaDun.Ldistance2 = distance_jianXiu;
                    zhaDun.Rdistance3 = zhaDun.Ldistance3 = distance_gongZuo;
                    zhaDun.radius_dunWei = radius_dunWei;
                    // A disabled groove keeps its width and distance but gets depth 0. The working
                    // groove follows isGongZuoZha, which Generate clears when that groove has no
                    // distance or no size.
                    if (!islanWuKaCao)
                        zhaDun.Rdepth1 = zhaDun.Ldepth1 = 0;
                    if (!isJianXiuKaCao)
                        zhaDun.Rdepth2 = zhaDun.Ldepth2 = 0;
                    if (!isGongZuoZha)
                        zhaDun.Rdepth3 = zhaDun.Ldepth3 = 0;

                    // Z of a middle pier's near face: the slab offset plus j openings, one edge
                    // pier and j − 1 middle piers. Defaults on slab 0: j = 1 gives 6 + 2 + 0 = 8,
                    // and j = 2 gives 12 + 2 + 2.6 = 16.6.
                    float posX = diBanPositionZ[i] + width_kong * j + width_bianDun + width_zhongDun * (j - 1);
                    // The first pier is an edge pier placed at the slab's own Z offset with the
                    // edge-pier width.
                    if (j == 0)
                    {
                        zhaDun.isMiddleDun = false;
                        zhaDun.width = width_bianDun;
                        zhaDun.Generate(new Vector3(0, 0, diBanPositionZ[i]));
                    }
                    else if (j == maxNumber || (i == arrary && j == mod))
                    {
                        zhaDun.isMiddleDun = false;
                        zhaDun.width = width_bianDun;
                        // The closing edge pier is placed at its far face, posX + e1, and mirrored
                        // in Z so that it extends back towards posX. Defaults on slab 0: posX = 18
                        // + 2 + 5.2 = 25.2, placed at 27.2, which equals length_diBan.
                        zhaDun.Generate(new Vector3(0, 0, posX + width_bianDun));
                        zhaDun.transform.localScale = new Vector3(1, 1, -1);
                        // Overwritten by each closing pier, so after the loops it holds the last
                        // slab's far edge; defaults give 54.8 + 6 + 2 + 0 + 2 = 64.8. Generate
                        // uses it for the total-length line.
                        length_total = posX + width_bianDun;
                    }
                    else
                    {
                        zhaDun.Generate(new Vector3(0, 0, posX));
                    }
                    // Read from the pier component after its Generate; the values of the last pier
                    // built are the ones SetToDingGai sees.
                    distance_dun2 = zhaDun.distance2_L;
                    distance_dun3 = zhaDun.distance3_L;
                    MaterialObject materialObj_1 = new MaterialObject();
                    MaterialObject materialObj_2 = new MaterialObject();
                    materialObj_1.name = materialObj_2.name = zhaDun.name;
                    materialObj_1.mat = materialObj_2.mat = mat3;
                    LstMaterials.Add(materialObj_1);
                    LstMats.Add(materialObj_2);
                    lstComponents.Add(zhaDun);
                }
            }

        }
        /// <summary>
        /// 生成卡槽砼
        /// </summary>
        void SetToKaCaoTong()
        {
            // Groove linings sit on the piers, so zero pier height skips them as well.
            if (high_dun == 0)
            {
                return;
            }
            for (int i = 0; i < arrary + 1; i++)
            {
                // One pair of linings per bay, one on each pier face bordering the opening.
                for (int j = 0; j < maxNumber; j++)
                {
                    // On the partial slab, bays after index mod − 1 are skipped; with mod 0 this
                    // already exits at j = 0, because 0 > −1.
                    if (i == arrary && j > (mod - 1))
                        return;
                    for (int a = 0; a < 2; a++)
                    {
                        var kaCao = Instantiate(kaCaoPrefabs);
                        kaCao.transform.SetParent(transform);
                        kaCao.name = "卡槽砼";
                        kaCao.material = kaCao.mat_cache = mat4;
                        kaCao.materialCode = code4;
                        kaCao.high = high_dun;
                        kaCao.width_lanWu = width_lanWu;
                        kaCao.width_jianXiu = width_jianXiu;
                        kaCao.width_gongZuo = width_gongZuo;
                        kaCao.depth_lanWu = depth_lanWu;
                        kaCao.depth_jianXiu = depth_jianXiu;
                        kaCao.depth_gongZuo = depth_gongZuo;
                        kaCao.thickness_lanWu = thickness_lanWu;
                        kaCao.thickness_jianXiu = thickness_jianXiu;
                        kaCao.thickness_gongZuo = thickness_gongZuo;
                        kaCao.distance_lanWu = distance_lanWu;
                        kaCao.distance_jianXiu = distance_jianXiu;
                        kaCao.distance_gongZuo = distance_gongZuo;
                        // A disabled groove keeps its dimensions in this component but gets a
                        // lining thickness of 0.
                        if (!islanWuKaCao)
                            kaCao.thickness_lanWu = 0;
                        if (!isJianXiuKaCao)
                            kaCao.thickness_jianXiu = 0;
                        if (!isGongZuoZha)
                            kaCao.thickness_gongZuo = 0;

                        if (a == 0)
                        {
                            // Left face of bay j: the slab offset, the edge pier, then j pitches
                            // of one opening plus one middle pier. Defaults on slab 0 with j = 1:
                            // 2 + 8.6 = 10.6.
                            float posX = diBanPositionZ[i] + width_bianDun + (width_kong + width_zhongDun) * j;
                            // Y is the pier-top height.
                            kaCao.Generate(new Vector3(0, high_dun, posX));
                        }
                        else if (a == 1)
                        {
                            // Right face of the same bay, one opening further along Z, mirrored in
                            // Z so that it faces back into the opening. Defaults on slab 0 with j
                            // = 0: 2 + 6 = 8, where the first middle pier from SetToZhaDun begins.
                            float posX = diBanPositionZ[i] + width_bianDun + width_kong + (width_kong + width_zhongDun) * j;
                            kaCao.Generate(new Vector3(0, high_dun, posX));
                            kaCao.transform.localScale = new Vector3(1, 1, -1);
                        }
                        MaterialObject materialObj_1 = new MaterialObject();
                        MaterialObject materialObj_2 = new MaterialObject();
                        materialObj_1.name = materialObj_2.name = kaCao.name;
                        materialObj_1.mat = materialObj_2.mat = mat4;
                        LstMaterials.Add(materialObj_1);
                        LstMats.Add(materialObj_2);
                        lstComponents.Add(kaCao);
                    }
                }
            }

        }
        /// <summary>
        /// 生成胸墙板检修
        /// </summary>
        void SetToJianXiuQiang()
        {
            // Requires the maintenance groove, a maintenance breast wall and a nonzero panel
            // height.
            if (!isJianXiuKaCao || !isJianXiuXiongQiang || high_jianXiuBan == 0)
            {
                return;
            }
            // Beam counts outside 2 to 4, the inspector range, build nothing.
            if (number_jianXiuLiang < 2 || number_jianXiuLiang > 4)
            {
                return;
            }
            for (int i = 0; i < arrary + 1; i++)
            {
                for (int j = 0; j < maxNumber; j++)
                {

                    // Uses the same partial-slab cut-off as the groove linings.
                    if (i == arrary && j > (mod - 1))
                        return;
                    var xiongQiang = Instantiate(xiongQiangBanPrefabs);
                    xiongQiang.transform.SetParent(transform);
                    xiongQiang.name = "检修闸胸墙板";
                    xiongQiang.material = xiongQiang.mat_cache = mat9;
                    xiongQiang.materialCode = code9;
                    xiongQiang.high = high_jianXiuBan;
                    xiongQiang.width = width_kong;
                    xiongQiang.distance = thickness_jiaXiuLiang;
                    xiongQiang.number_Liang = number_jianXiuLiang;
                    xiongQiang.length_DaoJiao = length_jianXiuDaoJiao;
                    xiongQiang.thickness_Ban = thickness_jianXiuBan;
                    // Z of the bay's left pier face, found the same way as in SetToKaCaoTong.
                    float positionX = diBanPositionZ[i] + (width_kong + width_zhongDun) * j + width_bianDun;
                    // X steps toward smaller X from the groove centre line by half the groove
                    // width, the lining thickness, the beam length and the panel thickness:
                    // defaults give 6 − 0.45 − 0.1 − 0.4 − 0.2 = 4.85. Y is the pier top minus the
                    // top slab and one beam thickness: 10 − 0.3 − 0.2 = 9.5.
                    xiongQiang.Generate(new Vector3(distance_jianXiu - width_jianXiu / 2 - thickness_jianXiu - length_jianXiuLiang - thickness_jianXiuBan, high_dun - thickness_dingBan - thickness_jiaXiuLiang, positionX));
                    MaterialObject materialObj_1 = new MaterialObject();
                    MaterialObject materialObj_2 = new MaterialObject();
                    materialObj_1.name = materialObj_2.name = xiongQiang.name;
                    materialObj_1.mat = materialObj_2.mat = mat9;
                    LstMaterials.Add(materialObj_1);
                    LstMats.Add(materialObj_2);
                    lstComponents.Add(xiongQiang);

                    // Beams are parented to their panel and generated one beam thickness up from
                    // it, so they move with the panel; panel and beams each get their own entry in
                    // lstComponents.
                    var liang = Instantiate(xiongQiangLiangPrefabs);
                    liang.transform.SetParent(xiongQiang.transform);
                    liang.name = "检修闸胸墙樑";
                    liang.material = liang.mat_cache = mat10;
                    liang.materialCode = code10;
                    liang.length = length_jianXiuLiang;
                    liang.width = width_kong;
                    liang.high = high_jianXiuBan;
                    liang.number_Liang = number_jianXiuLiang;
                    liang.thickness_Liang = thickness_jiaXiuLiang;
                    liang.Generate(new Vector3(0, thickness_jiaXiuLiang, 0));
                    MaterialObject materialObj_3 = new MaterialObject();
                    MaterialObject materialObj_4 = new MaterialObject();
                    materialObj_3.name = materialObj_4.name = liang.name;
                    materialObj_3.mat = materialObj_4.mat = mat10;
                    LstMaterials.Add(materialObj_3);
                    LstMats.Add(materialObj_4);
                    lstComponents.Add(liang);
                }
            }
        }

        /// <summary>
        /// 生成胸墙板
        /// </summary>
        void SetToGongZuoQiang()
        {
            // Same rules as the maintenance breast wall, driven by the working groove and the
            // working-wall fields.
            if (!isGongZuoZha || !isGongZuoXiongQiang || high_gongZuoBan == 0)
            {
                return;
            }
            if (number_gongZuoLiang < 2 || number_gongZuoLiang > 4)
            {
                return;
            }
            for (int i = 0; i < arrary + 1; i++)
            {
                for (int j = 0; j < maxNumber; j++)
                {

                    if (i == arrary && j > (mod - 1))
                        return;
                    var xiongQiang = Instantiate(xiongQiangBanPrefabs);
                    xiongQiang.transform.SetParent(transform);
                    xiongQiang.name = "工作闸胸墙板";
                    xiongQiang.material = xiongQiang.mat_cache = mat12;
                    xiongQiang.materialCode = code12;
                    xiongQiang.high = high_gongZuoBan;
                    xiongQiang.width = width_kong;
                    xiongQiang.distance = thickness_gongZuoLiang;
                    xiongQiang.number_Liang = number_gongZuoLiang;
                    xiongQiang.length_DaoJiao = length_gongZuoDaoJiao;
                    xiongQiang.thickness_Ban = thickness_gongZuoBan;
                    float positionX = diBanPositionZ[i] + (width_kong + width_zhongDun) * j + width_bianDun;
                    // Same stacking as the maintenance wall from the working groove: defaults give
                    // X = 10 − 0.45 − 0.1 − 0.4 − 0.2 = 8.85 and Y = 9.5.
                    xiongQiang.Generate(new Vector3(distance_gongZuo - width_gongZuo / 2 - thickness_gongZuo - length_gongZuoLiang - thickness_gongZuoBan, high_dun - thickness_dingBan - thickness_gongZuoLiang, positionX));
                    MaterialObject materialObj_1 = new MaterialObject();
                    MaterialObject materialObj_2 = new MaterialObject();
                    materialObj_1.name = materialObj_2.name = xiongQiang.name;
                    materialObj_1.mat = materialObj_2.mat = mat12;
                    LstMaterials.Add(materialObj_1);
                    LstMats.Add(materialObj_2);
                    lstComponents.Add(xiongQiang);

                    var liang = Instantiate(xiongQiangLiangPrefabs);
                    liang.transform.SetParent(xiongQiang.transform);
                    liang.name = "工作闸胸墙樑";
                    liang.material = liang.mat_cache = mat13;
                    liang.materialCode = code13;
                    liang.length = length_gongZuoLiang;
                    liang.width = width_kong;
                    liang.high = high_gongZuoBan;
                    liang.number_Liang = number_gongZuoLiang;
                    liang.thickness_Liang = thickness_gongZuoLiang;
                    liang.Generate(new Vector3(0, thickness_gongZuoLiang, 0));
                    MaterialObject materialObj_3 = new MaterialObject();
                    MaterialObject materialObj_4 = new MaterialObject();
                    materialObj_3.name = materialObj_4.name = liang.name;
                    materialObj_3.mat = materialObj_4.mat = mat13;
                    LstMaterials.Add(materialObj_3);
                    LstMats.Add(materialObj_4);
                    lstComponents.Add(liang);
                }
            }
        }
        /// <summary>
        /// 生成顶盖
        /// </summary>
        void SetToDingGai()
        {
            // Skipped when no groove distance is set or the top slab has no thickness.
            if ((distance_lanWu == 0 && distance_jianXiu == 0 && distance_gongZuo == 0) || thickness_dingBan == 0)
            {
                return;
            }
            for (int i = 0; i < arrary + 1; i++)
            {
                for (int j = 0; j < maxNumber; j++)
                {
                    if (i == arrary && j > (mod - 1))
                        return;
                    var zhaDingBan = Instantiate(zhaDingBanPrefabs);
                    zhaDingBan.transform.SetParent(transform);
                    zhaDingBan.name = "闸顶板";
                    zhaDingBan.material = zhaDingBan.mat_cache = mat5;
                    zhaDingBan.materialCode = code5;
                    zhaDingBan.width = width_kong;
                    zhaDingBan.thickness = thickness_dingBan;
                    // distance1 to distance3 carry the three groove widths; length1 and length2
                    // span between grooves, using the pier's groove distances plus a lining on
                    // each side.
                    zhaDingBan.distance1 = width_lanWu;
                    zhaDingBan.distance2 = width_jianXiu;
                    zhaDingBan.distance3 = width_gongZuo;
                    zhaDingBan.length1 = distance_dun2 + thickness_lanWu + thickness_jianXiu;
                    zhaDingBan.length2 = distance_dun3 + thickness_jianXiu + thickness_gongZuo;
                    // Corner radii start at half a middle pier on the front end and at 0 on the
                    // rear end.
                    zhaDingBan.radius1_Q = zhaDingBan.radius2_Q = width_zhongDun / 2;
                    // The front length reaches the trash-rack groove's near edge, and the rear
                    // length runs from the working groove's far edge to the slab end. Defaults
                    // give 4 − 0.45 = 3.55 and 26 − 10 − 0.45 = 15.55.
                    zhaDingBan.length_Q = distance_lanWu - width_lanWu / 2;
                    zhaDingBan.length_H = width_diBan - distance_gongZuo - width_gongZuo / 2;
                    zhaDingBan.radius1_H = zhaDingBan.radius2_H = 0;
                    float posX = diBanPositionZ[i] + (width_kong + width_zhongDun) * j + width_bianDun;
                    // Without a trash-rack groove, the front length runs to the maintenance groove
                    // less length1; if that groove is also absent, it runs to the working groove
                    // less length2.
                    if (distance_lanWu == 0)
                    {
                        zhaDingBan.length_Q = distance_jianXiu - width_jianXiu / 2 - zhaDingBan.length1;
                        if (distance_jianXiu == 0)
                        {
                            zhaDingBan.length_Q = distance_gongZuo - width_gongZuo / 2 - zhaDingBan.length2;
                        }

                    }
                    // Rear corners take the middle-pier width only when the streamline is on and a
                    // working gate exists; any nonzero radius_dunWei turns the streamline on.
                    if (isDunWeiLiuXian && isGongZuoZha)
                    {
                        zhaDingBan.radius1_H = zhaDingBan.radius2_H = width_zhongDun;
                    }
                    // The first bay of a slab borders an edge pier on one side, so that side's
                    // front radius is the edge-pier width and its rear radius is 0.
                    if (j == 0)
                    {
                        zhaDingBan.radius2_Q = width_bianDun;
                        zhaDingBan.radius2_H = 0;
                    }
                    // The last bay of a full slab, or bay mod − 1 on the partial slab, borders the
                    // closing edge pier. A slab with one bay meets both this condition and j == 0.
                    if (j == maxNumber - 1 || (i == arrary && j == mod - 1))
                    {
                        zhaDingBan.radius1_Q = width_bianDun;
                        zhaDingBan.radius1_H = 0;
                    }
                    // Without a working gate, the second between-groove length is one edge-pier
                    // width, and there is no third groove width and no rear length.
                    if (!isGongZuoZha)
                    {
                        zhaDingBan.length2 = width_bianDun;
                        zhaDingBan.distance3 = zhaDingBan.length_H = 0;
                    }
                    zhaDingBan.material = mat5;
                    zhaDingBan.lineNames = "厚h";

                    // Y puts the slab's top level with the pier top.
                    zhaDingBan.Generate(new Vector3(0, high_dun - thickness_dingBan, posX));
                    MaterialObject materialObj_1 = new MaterialObject();
                    MaterialObject materialObj_2 = new MaterialObject();
                    materialObj_1.name = materialObj_2.name = zhaDingBan.name;
                    materialObj_1.mat = materialObj_2.mat = mat5;
                    LstMaterials.Add(materialObj_1);
                    LstMats.Add(materialObj_2);
                    lstComponents.Add(zhaDingBan);
                }
            }

        }

        /// <summary>
        /// 生成平底堰
        /// </summary>
        void SetToPingDiYan()
        {
            // Runs only for the flat weir, which Generate chooses when the three humped-weir
            // radii, angle a1 and slope i3 are all zero; a zero flat-weir thickness also skips it.
            if (isTuoFengYanStyle || thickness_pingDiYan == 0)
            {
                return;
            }
            // Writes the public anti-scour thickness field to 0, and the value stays there after
            // this build.
            thickness_tuoFengTong = 0;
            for (int i = 0; i < arrary + 1; i++)
            {
                for (int j = 0; j < maxNumber; j++)
                {
                    if (i == arrary && j > (mod - 1))
                        return;
                    // The flat weir reuses the top-slab component with no grooves: its front
                    // length is one edge-pier width and its rear length takes the rest of
                    // width_diBan.
                    var zhaDingBan = Instantiate(zhaDingBanPrefabs);
                    zhaDingBan.transform.SetParent(transform);
                    zhaDingBan.width = width_kong;
                    zhaDingBan.name = "平底堰";
                    zhaDingBan.material = mat11;
                    zhaDingBan.materialCode = code11;
                    zhaDingBan.thickness = thickness_pingDiYan;

                    zhaDingBan.length_Q = width_bianDun;
                    zhaDingBan.length_H = width_diBan - zhaDingBan.length_Q;
                    zhaDingBan.radius1_Q = zhaDingBan.radius2_Q = width_zhongDun / 2;
                    zhaDingBan.radius1_H = zhaDingBan.radius2_H = 0;
                    zhaDingBan.distance1 = zhaDingBan.distance2 = zhaDingBan.distance3 = zhaDingBan.length1 = zhaDingBan.length2 = 0;
                    // Rear corners take the streamline radius whenever the streamline is on,
                    // without the working-gate condition used for the top slab.
                    if (isDunWeiLiuXian)
                    {
                        zhaDingBan.radius1_H = zhaDingBan.radius2_H = width_zhongDun;
                    }
                    if (j == 0)
                    {
                        zhaDingBan.radius2_Q = width_bianDun;
                        zhaDingBan.radius2_H = 0;
                    }
                    if (j == maxNumber - 1 || (i == arrary && j == mod - 1))
                    {
                        zhaDingBan.radius1_Q = width_bianDun;
                        zhaDingBan.radius1_H = 0;
                    }
                    zhaDingBan.material = zhaDingBan.mat_cache = mat6;
                    float posX = diBanPositionZ[i] + (width_kong + width_zhongDun) * j + width_bianDun;
                    zhaDingBan.Generate(new Vector3(0, 0, posX));
                    MaterialObject materialObj_1 = new MaterialObject();
                    MaterialObject materialObj_2 = new MaterialObject();
                    materialObj_1.name = materialObj_2.name = zhaDingBan.name;
                    materialObj_1.mat = materialObj_2.mat = mat11;
                    LstMaterials.Add(materialObj_1);
                    LstMats.Add(materialObj_2);
                    lstComponents.Add(zhaDingBan);

                    // A crest block is parented to each flat-weir piece.
                    var liFangTi = Instantiate(liFangTiPrefabs);
                    liFangTi.transform.SetParent(zhaDingBan.transform);
                    liFangTi.name = "堰顶砼";
                    liFangTi.mat_cache = liFangTi.material = mat14;
                    // Height is the working lining thickness, which Generate has already set to 0
                    // when there is no working gate.
                    liFangTi.length = width_gongZuo + thickness_gongZuo * 2;
                    liFangTi.width = width_kong;
                    liFangTi.high = thickness_gongZuo;
                    if (isGongZuoZha)
                    {
                        liFangTi.length = width_gongZuo + thickness_gongZuo * 2;
                        // Starts at the working groove lining's near face, so the block spans the
                        // groove plus both linings, and sits 0.001 above the weir top so the two
                        // faces do not coincide. Defaults give X = 10 − 0.45 − 0.1 = 9.45 and a
                        // length of 1.1.
                        liFangTi.Generate(new Vector3(distance_gongZuo - width_gongZuo / 2 - thickness_gongZuo, thickness_pingDiYan + 0.001f, 0));
                    }
                    else
                    {
                        liFangTi.length = width_huXingTong;
                        // With a radial gate, it sits at positionX_huMenStart, which on a flat
                        // weir is the crest distance l, as on a humped weir.
                        this.positionX_huMenStart = distance_tuoFengYan;
                        liFangTi.Generate(new Vector3(positionX_huMenStart - width_huXingTong / 2, thickness_pingDiYan + 0.001f, 0));
                    }
                    // The negative Y scale flips the block about its placement height.
                    liFangTi.transform.localScale = new Vector3(1, -1, 1);

                    MaterialObject materialObj_3 = new MaterialObject();
                    MaterialObject materialObj_4 = new MaterialObject();
                    materialObj_3.name = materialObj_4.name = liFangTi.name;
                    materialObj_3.mat = materialObj_4.mat = mat14;
                    LstMaterials.Add(materialObj_3);
                    LstMats.Add(materialObj_4);
                    lstComponents.Add(liFangTi);
                }
            }

        }
        /// <summary>
        /// 生成驼峰堰
        /// </summary>
        void SetToTuoFenYan()
        {
            // Only the humped style builds this weir, so it and SetToPingDiYan never both build in
            // one call.
            if (!isTuoFengYanStyle)
            {
                return;
            }
            for (int i = 0; i < arrary + 1; i++)
            {
                for (int j = 0; j < maxNumber; j++)
                {
                    if (i == arrary && j > (mod - 1))
                        return;
                    var tuoFengYan = Instantiate(tuoFengYanPrefabs);
                    tuoFengYan.transform.SetParent(transform);
                    // Slightly narrower than the opening, 0.001 less than b1.
                    tuoFengYan.width = width_kong - 0.001f;
                    tuoFengYan.material = tuoFengYan.mat_cache = mat6;
                    tuoFengYan.materialCode = code6;
                    tuoFengYan.name = "驼峰堰";
                    tuoFengYan.radius1 = radius1_tuoFengYan;
                    tuoFengYan.radius2 = radius2_tuoFengYan;
                    tuoFengYan.radius3 = radius3_tuoFengYan;
                    tuoFengYan.angle1 = angle1_tuoFengYan;
                    tuoFengYan.angle2 = angle2_tuoFengYan;
                    tuoFengYan.angle3 = angle3_tuoFengYan;
                    tuoFengYan.ratio = ratio_tuoFengYan;
                    tuoFengYan.lengthQ_hu = width_bianDun;
                    tuoFengYan.lengthH_hu = width_zhongDun;
                    tuoFengYan.radius1_Q = tuoFengYan.radius2_Q = width_zhongDun / 2;
                    tuoFengYan.radius1_H = tuoFengYan.radius2_H = 0;
                    if (isDunWeiLiuXian)
                    {
                        tuoFengYan.radius1_H = tuoFengYan.radius2_H = width_zhongDun;
                    }
                    if (j == 0)
                    {
                        tuoFengYan.radius2_Q = width_bianDun;
                        tuoFengYan.radius2_H = 0;
                    }
                    if (j == maxNumber - 1 || (i == arrary && j == mod - 1))
                    {
                        tuoFengYan.radius1_Q = width_bianDun;
                        tuoFengYan.radius1_H = 0;
                    }
                    float posX = diBanPositionZ[i] + (width_kong + width_zhongDun) * j + width_bianDun;
                    // With a working gate, the crest sits at the working groove distance. The
                    // straight run before the crest starts after one edge-pier width, and the run
                    // after it stops one middle-pier width short of the slab end: defaults give 10
                    // − 2 = 8 and 26 − 10 − 2.6 = 13.4.
                    if (isGongZuoZha)
                    {
                        this.positionX_huMenStart = distance_gongZuo;
                        tuoFengYan.lengthQ_yan = distance_gongZuo - width_bianDun;
                        tuoFengYan.lengthH_yan = width_diBan - distance_gongZuo - width_zhongDun;
                        // Built at the origin first so that its peak height is known, then moved:
                        // the crest X goes to the groove distance, and Y is raised by the absolute
                        // peak height plus 0.001.
                        tuoFengYan.Generate(Vector3.zero);
                        // Overwritten for each bay; every bay uses the same profile inputs.
                        high_tuoFengY = Mathf.Abs(tuoFengYan.high_yanFeng);

                        posTuoFengYan = new Vector3(distance_gongZuo, high_tuoFengY + 0.001f, posX);
                        tuoFengYan.transform.localPosition = posTuoFengYan;
                    }
                    else
                    {
                        // Without a working gate, the crest sits at distance l, and that is where
                        // the radial gate starts. Defaults give 16 − 2 = 14 and 26 − 16 − 2.6 =
                        // 7.4.
                        this.positionX_huMenStart = distance_tuoFengYan;
                        tuoFengYan.lengthQ_yan = distance_tuoFengYan - width_bianDun;
                        tuoFengYan.lengthH_yan = width_diBan - distance_tuoFengYan - width_zhongDun;
                        tuoFengYan.Generate(Vector3.zero);
                        high_tuoFengY = Mathf.Abs(tuoFengYan.high_yanFeng);
                        // Only this branch copies the component's base thickness back into the
                        // public thickness_tuoFengYan.
                        thickness_tuoFengYan = tuoFengYan.thickness_yanDi;
                        posTuoFengYan = new Vector3(distance_tuoFengYan, high_tuoFengY + 0.001f, posX);
                        tuoFengYan.transform.localPosition = posTuoFengYan;
                    }
                    MaterialObject materialObj_1 = new MaterialObject();
                    MaterialObject materialObj_2 = new MaterialObject();
                    materialObj_1.name = materialObj_2.name = tuoFengYan.name;
                    materialObj_1.mat = materialObj_2.mat = mat6;
                    LstMaterials.Add(materialObj_1);
                    LstMats.Add(materialObj_2);
                    lstComponents.Add(tuoFengYan);

                }
            }

        }
        /// <summary>
        /// Builds the anti-scour layer and its crest block on each humped-weir bay, reusing the
        /// weir's profile inputs and the last placement stored in posTuoFengYan, so it has to run
        /// after SetToTuoFenYan.
        /// </summary>
        void SetToTuoFenTong()
        {
            if (!isTuoFengYanStyle)
                return;
            for (int i = 0; i < arrary + 1; i++)
            {
                for (int j = 0; j < maxNumber; j++)
                {
                    if (i == arrary && j > (mod - 1))
                        return;
                    var hXtuoFengTong = Instantiate(huXingTuoFengTongPrafabs);
                    hXtuoFengTong.transform.SetParent(transform);
                    hXtuoFengTong.width = width_kong - 0.001f;
                    hXtuoFengTong.material = hXtuoFengTong.mat_cache = mat15;
                    hXtuoFengTong.materialCode = code15;
                    hXtuoFengTong.name = "抗冲层";
                    // Reads the public thickness field, which SetToPingDiYan sets to 0 on
                    // flat-weir builds.
                    hXtuoFengTong.thickness = thickness_tuoFengTong;
                    hXtuoFengTong.width = width_kong;
                    hXtuoFengTong.radius1 = radius1_tuoFengYan;
                    hXtuoFengTong.radius2 = radius2_tuoFengYan;
                    hXtuoFengTong.radius3 = radius3_tuoFengYan;
                    hXtuoFengTong.angle1 = angle1_tuoFengYan;
                    hXtuoFengTong.angle2 = angle2_tuoFengYan;
                    hXtuoFengTong.angle3 = angle3_tuoFengYan;
                    hXtuoFengTong.ratio = ratio_tuoFengYan;
                    hXtuoFengTong.lengthQ_hu = width_bianDun;
                    hXtuoFengTong.lengthH_hu = width_zhongDun;
                    hXtuoFengTong.radius1_Q = hXtuoFengTong.radius2_Q = width_zhongDun / 2;
                    hXtuoFengTong.radius1_H = hXtuoFengTong.radius2_H = 0;
                    if (isDunWeiLiuXian)
                    {
                        hXtuoFengTong.radius1_H = hXtuoFengTong.radius2_H = width_zhongDun;
                    }
                    if (j == 0)
                    {
                        hXtuoFengTong.radius2_Q = width_bianDun;
                        hXtuoFengTong.radius2_H = 0;
                    }
                    if (j == maxNumber - 1 || (i == arrary && j == mod - 1))
                    {
                        hXtuoFengTong.radius1_Q = width_bianDun;
                        hXtuoFengTong.radius1_H = 0;
                    }
                    float posX = diBanPositionZ[i] + (width_kong + width_zhongDun) * j + width_bianDun;

                    float length = 0;
                    // Crest length matches the flat-weir case: the groove width plus two linings
                    // with a working gate, otherwise the arc band width of 0.6.
                    if (isGongZuoZha)
                    {
                        positionX_huMenStart = distance_gongZuo;
                        hXtuoFengTong.lengthQ_yan = distance_gongZuo - width_bianDun;
                        hXtuoFengTong.lengthH_yan = width_diBan - distance_gongZuo - width_zhongDun;
                        length = width_gongZuo + thickness_gongZuo * 2;
                    }
                    else
                    {
                        positionX_huMenStart = distance_tuoFengYan;
                        hXtuoFengTong.lengthQ_yan = distance_tuoFengYan - width_bianDun;
                        hXtuoFengTong.lengthH_yan = width_diBan - distance_tuoFengYan - width_zhongDun;
                        length = width_huXingTong;
                    }

                    // high_k and the crest block height both use the working lining thickness,
                    // which is 0 after Generate when there is no working gate.
                    hXtuoFengTong.high_k = thickness_gongZuo;
                    hXtuoFengTong.length_k = length;
                    // Placed at the weir's crest X, raised by the layer thickness above the weir's
                    // placement height, at the current bay's Z.
                    hXtuoFengTong.Generate(new Vector3(posTuoFengYan.x, posTuoFengYan.y + thickness_tuoFengTong, posX));
                    MaterialObject materialObj_1 = new MaterialObject();
                    MaterialObject materialObj_2 = new MaterialObject();
                    materialObj_1.name = materialObj_2.name = hXtuoFengTong.name;
                    materialObj_1.mat = materialObj_2.mat = mat15;
                    LstMaterials.Add(materialObj_1);
                    LstMats.Add(materialObj_2);
                    lstComponents.Add(hXtuoFengTong);

                    var liFangTi = Instantiate(liFangTiPrefabs);
                    liFangTi.transform.SetParent(hXtuoFengTong.transform);
                    liFangTi.name = "堰顶砼";
                    liFangTi.material = liFangTi.mat_cache = mat14;
                    liFangTi.width = width_kong;
                    liFangTi.high = thickness_gongZuo;
                    liFangTi.length = length;
                    // Offset from the layer's origin by half the working groove plus one lining
                    // toward smaller X, lifted 0.002, then flipped in Y.
                    liFangTi.Generate(new Vector3(-width_gongZuo / 2 - thickness_gongZuo, 0.002f, 0));
                    liFangTi.transform.localScale = new Vector3(1, -1, 1);
                    MaterialObject materialObj_3 = new MaterialObject();
                    MaterialObject materialObj_4 = new MaterialObject();
                    materialObj_3.name = materialObj_4.name = liFangTi.name;
                    materialObj_3.mat = materialObj_4.mat = mat14;
                    LstMaterials.Add(materialObj_3);
                    LstMats.Add(materialObj_4);
                    lstComponents.Add(liFangTi);

                }
            }

        }
        /// <summary>
        /// 生成弧门支墩
        /// </summary>
        void SetToHuMenZhiDun()
        {
            // Radial-gate supports are built only without a working gate and with nonzero support
            // thickness, support length and gate radius.
            if (isGongZuoZha || thickness_huMenDun == 0 || width_huMenDun == 0 || radius_huMenZha == 0)
            {
                return;
            }
            // The gate's bottom height is the humped-weir peak, replaced by the flat-weir
            // thickness when the weir is flat.
            float posy_menDi = high_tuoFengY;
            if (!isTuoFengYanStyle)
            {
                posy_menDi = thickness_pingDiYan;
            }
            // Vertical pivot offset, derived from the horizontal offset and the tangent of the
            // rotation angle; the angle is multiplied by CommonUtils.DEGREE before Mathf.Tan.
            offset_zhiJiaoY = offset_zhiJiaoX * Mathf.Tan(angleRatation_zhiJiao * CommonUtils.DEGREE);
            // The pivot lies on a circle of radius r through the gate start on the sill, so its X
            // is the start plus sqrt(r² − (h − sill)²). Example: r = 10, h = 7 and a flat weir 0.6
            // thick give sqrt(100 − 40.96) ≈ 7.68, so with a start of 16 the pivot X is about
            // 23.68. An r smaller than |h − sill| makes the square root NaN.
            float temp = (ZhiJiaoPositionY - posy_menDi) * (ZhiJiaoPositionY - posy_menDi);
            var tmp = Mathf.Sqrt(radius_huMenZha * radius_huMenZha - temp);
            // Kept in the field for SetToHuXingTong, which centres the gate arcs on this pivot.
            ZhiJiaoPositionX = tmp + positionX_huMenStart;
            // Loops run over slab k, bay i and pier face j, with the same partial-slab cut-off as
            // the other per-bay methods.
            for (int k = 0; k < arrary + 1; k++)
            {
                for (int i = 0; i < maxNumber; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        if (k == arrary && i > (mod - 1))
                            return;
                        var zhuDun = Instantiate(niuTuiPrefabs);
                        zhuDun.transform.SetParent(transform);
                        zhuDun.name = "弧门支墩";
                        zhuDun.material = zhuDun.mat_cache = mat7;
                        zhuDun.materialCode = code7;
                        zhuDun.width = width_huMenDun;
                        zhuDun.thickness = thickness_huMenDun;
                        zhuDun.length_top = length_huMenDunTop;
                        zhuDun.length_bottom = length_huMenDunBottom;
                        zhuDun.distanceY = ZhiJiaoPositionY;
                        zhuDun.distanceX = ZhiJiaoPositionX;
                        zhuDun.offsetX = offset_zhiJiaoX;
                        zhuDun.offsetY = offset_zhiJiaoY;
                        zhuDun.angle = angleRatation_zhiJiao;
                        if (j == 0)
                        {
                            float posX = diBanPositionZ[k] + width_bianDun + (width_kong + width_zhongDun) * i;
                            // Both supports sit at the pivot shifted by the two offsets and are
                            // rotated about Z by the pivot angle; the right-face support is also
                            // mirrored in Z.
                            zhuDun.Generate(new Vector3(ZhiJiaoPositionX + offset_zhiJiaoX, ZhiJiaoPositionY + offset_zhiJiaoY, posX));
                            zhuDun.transform.localRotation = Quaternion.Euler(0, 0, angleRatation_zhiJiao);
                        }
                        else if (j == 1)
                        {
                            float posX = diBanPositionZ[k] + width_bianDun + width_kong + (width_kong + width_zhongDun) * i;
                            zhuDun.Generate(new Vector3(ZhiJiaoPositionX + offset_zhiJiaoX, ZhiJiaoPositionY + offset_zhiJiaoY, posX));
                            zhuDun.transform.localScale = new Vector3(1, 1, -1);
                            zhuDun.transform.localRotation = Quaternion.Euler(0, 0, angleRatation_zhiJiao);
                        }
                        MaterialObject materialObj_1 = new MaterialObject();
                        MaterialObject materialObj_2 = new MaterialObject();
                        materialObj_1.name = materialObj_2.name = zhuDun.name;
                        materialObj_1.mat = materialObj_2.mat = mat7;
                        LstMaterials.Add(materialObj_1);
                        LstMats.Add(materialObj_2);
                        lstComponents.Add(zhuDun);
                    }
                }
            }

        }

        /// <summary>
        /// 弧形筒
        /// </summary>
        void SetToHuXingTong()
        {
            // Also needs the gate radius to exceed the pivot height, so the upper angles have a
            // positive rise.
            if (isGongZuoZha || radius_huMenZha == 0 || radius_huMenZha <= ZhiJiaoPositionY)
            {
                return;
            }
            // The inner-arc upper angle is the arcsine of the rise from pivot to pier top over the
            // inner radius r − 0.6, scaled by CommonUtils.DU; angle3 uses the outer radius r.
            // Example: pier top 10, pivot 7 and r = 10 give ratios of 3/9.4 ≈ 0.319 and 3/10 =
            // 0.3. Mathf.Asin needs a ratio between −1 and 1.
            float angle1 = Mathf.Asin((high_dun - ZhiJiaoPositionY) / (radius_huMenZha - width_huXingTong)) * CommonUtils.DU;
            // The lower angles end at the gate sill, which is the humped crest height or, on a
            // flat weir, the flat weir thickness.
            float posy_menDi = high_tuoFengY;
            if (!isTuoFengYanStyle)
            {
                posy_menDi = thickness_pingDiYan;
            }
            // The lower angles use the drop from pivot to sill: with pivot 7 and sill 0.6, the
            // ratios are 6.4/9.4 ≈ 0.681 for the inner arc and 0.64 for the outer arc.
            float angle2 = Mathf.Asin((ZhiJiaoPositionY - posy_menDi) / (radius_huMenZha - width_huXingTong)) * CommonUtils.DU;

            float angle3 = Mathf.Asin((high_dun - ZhiJiaoPositionY) / (radius_huMenZha)) * CommonUtils.DU;
            float angle4 = Mathf.Asin((ZhiJiaoPositionY - posy_menDi) / (radius_huMenZha)) * CommonUtils.DU;
            for (int k = 0; k < arrary + 1; k++)
            {
                for (int i = 0; i < maxNumber; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        if (k == arrary && i > (mod - 1))
                            return;
                        // Two arc pieces per bay, one per pier face, centred on the pivot and set
                        // 0.001 inside each face in Z; both are mirrored in X, and the left one is
                        // also mirrored in Z.
                        var huXingTong = Instantiate(huXingTongPrafabs);
                        huXingTong.transform.SetParent(transform);
                        huXingTong.name = "弧形砼";
                        huXingTong.material = huXingTong.mat_cache = mat8;
                        huXingTong.materialCode = code8;
                        huXingTong.radius_W = radius_huMenZha;
                        huXingTong.radius_N = radius_huMenZha - width_huXingTong;
                        huXingTong.width = thickness_huXingTong;
                        huXingTong.angleUp_W = angle3;
                        huXingTong.angleUp_N = angle1;
                        huXingTong.angleDown_W = angle4;
                        huXingTong.angleDown_N = angle2;
                        if (j == 0)
                        {
                            float posX = diBanPositionZ[k] + width_bianDun + (width_kong + width_zhongDun) * i;
                            huXingTong.Generate(new Vector3(ZhiJiaoPositionX, ZhiJiaoPositionY, posX + 0.001f));
                            huXingTong.transform.localScale = new Vector3(-1, 1, -1);
                        }
                        else if (j == 1)
                        {
                            float posX = diBanPositionZ[k] + width_bianDun + width_kong + (width_kong + width_zhongDun) * i;
                            huXingTong.Generate(new Vector3(ZhiJiaoPositionX, ZhiJiaoPositionY, posX - 0.001f));
                            huXingTong.transform.localScale = new Vector3(-1, 1, 1);
                        }
                        MaterialObject materialObj_1 = new MaterialObject();
                        MaterialObject materialObj_2 = new MaterialObject();
                        materialObj_1.name = materialObj_2.name = huXingTong.name;
                        materialObj_1.mat = materialObj_2.mat = mat8;
                        LstMaterials.Add(materialObj_1);
                        LstMats.Add(materialObj_2);
                        lstComponents.Add(huXingTong);
                    }
                }
            }

        }
        #region 公共方法
        /// <summary>
        /// Clears the part and material lists and calls Init before the early return, so a zero bay
        /// count, opening width or slab width leaves the lists empty and complete false.
        /// </summary>
        public override void Generate(Vector3 uIPosition)
        {
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.BUILD;
            Init();

            if (total_zhaKong == 0 || width_kong == 0 || width_diBan == 0)
                return;
            // The bay count per base slab is capped by a fixed 30 m slab length minus two edge
            // piers, divided by one pier-plus-opening pitch. With the defaults, (30 - 2*2) / (2.6
            // + 6) = 3.02, so maxNumber is 3. A result below 1 is raised to one bay per slab, so
            // the following division and modulo stay defined.
            maxNumber = (int)((30 - width_bianDun * 2) / (width_zhongDun + width_kong));
            if (maxNumber < 1)
                maxNumber = 1;
            // Defaults give 7 / 3 = 2 full slabs and 7 % 3 = 1 bay on a partial third slab.
            arrary = total_zhaKong / maxNumber;
            mod = total_zhaKong % maxNumber;
            number = maxNumber;
            // With fewer bays than fit on one slab, arrary is 0 and the single partial slab is
            // sized for exactly total_zhaKong bays.
            if (total_zhaKong < maxNumber)
            {
                number = total_zhaKong;
            }
            // Z extent of a full slab: two edge piers, number − 1 middle piers and number
            // openings. Defaults give 4 + 5.2 + 18 = 27.2.
            length_diBan = width_bianDun * 2 + width_zhongDun * (number - 1) + width_kong * number;
            // A new list on each build, so slab offsets from an earlier build are never reused.
            diBanPositionZ = new List<float>();
            isXiangTiDiBan = true;
            isTuoFengYanStyle = true;
            isDunWeiLiuXian = false;
            isGongZuoZha = true;
            islanWuKaCao = true;
            isJianXiuKaCao = true;
            isJianXiuXiongQiang = true;
            isGongZuoXiongQiang = true;
            // The box under the slab is off only when its length and height are both zero.
            if (length_xiang == 0 && high_xiang == 0)
                isXiangTiDiBan = false;
            // The weir is flat only when the three radii, angle a1 and slope i3 are all zero;
            // angles a2 and a3 are not checked.
            if (radius1_tuoFengYan == 0 && radius2_tuoFengYan == 0 && radius3_tuoFengYan == 0 && angle1_tuoFengYan == 0 && ratio_tuoFengYan == 0)
                isTuoFengYanStyle = false;
            // A groove is off when its distance is zero or when both its depth and width are zero;
            // its public lining thickness is then set to 0 and stays 0 in the field.
            if (distance_lanWu == 0 || (depth_lanWu == 0 && width_lanWu == 0))
            {
                islanWuKaCao = false;
                thickness_lanWu = 0;
            }
            if (distance_jianXiu == 0 || (depth_jianXiu == 0 && width_jianXiu == 0))
            {
                isJianXiuKaCao = false;
                thickness_jianXiu = 0;
            }
            // The working groove also decides the gate type: without it, isGongZuoZha is false, no
            // working breast wall is built, and the radial-gate supports and arcs are built
            // instead.
            if (distance_gongZuo == 0 || (depth_gongZuo == 0 && width_gongZuo == 0))
            {
                isGongZuoZha = false;
                thickness_gongZuo = 0;
            }
            // A breast wall is off only when its panel height, panel thickness, beam thickness and
            // beam length are all zero.
            if (high_jianXiuBan == 0 && thickness_jianXiuBan == 0 && thickness_jiaXiuLiang == 0 && length_jianXiuLiang == 0)
            {
                isJianXiuXiongQiang = false;
            }
            if (high_gongZuoBan == 0 && thickness_gongZuoBan == 0 && thickness_gongZuoLiang == 0 && length_gongZuoLiang == 0)
            {
                isGongZuoXiongQiang = false;
            }
            // Any nonzero tail radius turns on the streamline and replaces radius_dunWei with the
            // middle-pier width, which is the value the corner radii use.
            if (radius_dunWei != 0)
            {
                isDunWeiLiuXian = true;
                radius_dunWei = width_zhongDun;
            }
            // The order matters. Slabs fill diBanPositionZ; piers set distance_dun2, distance_dun3
            // and length_total; the weir methods set positionX_huMenStart, high_tuoFengY and
            // posTuoFengYan; the supports set ZhiJiaoPositionX for the arcs.
            SetToDiBan();
            SetToChiQiang();
            SetToZhaDun();
            SetToKaCaoTong();
            SetToJianXiuQiang();
            SetToGongZuoQiang();
            SetToDingGai();
            SetToPingDiYan();
            SetToTuoFenYan();
            SetToTuoFenTong();
            SetToHuMenZhiDun();
            SetToHuXingTong();
            #region 线
            // Set before the lines are drawn; from the next LateUpdate on, the completed-build
            // check passes.
            complete = true;
            // Dimension lines start from the model's origin corner at pier-top height: slab width
            // along X, pier height, total length along Z out to length_total, and the first
            // opening from e1 to e1 + b1 at mid-slab X.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, high_dun, 0), new Vector3(width_diBan, high_dun, 0), new Vector3(0, 0, -width_zhongDun), "闸宽:" + width_diBan + "m", null);
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, high_dun, 0), new Vector3(0, 0, 0), new Vector3(0, 0, -width_zhongDun), "闸高H:" + high_dun + "m", null);
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, high_dun, 0), new Vector3(0, high_dun, length_total), new Vector3(0, width_zhongDun, 0), "闸总长"+ length_total + "m",null);
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(width_diBan / 2, high_dun, width_bianDun), new Vector3(width_diBan / 2, high_dun, width_bianDun + width_kong), new Vector3(0, width_zhongDun, 0), "闸孔宽B:" + width_kong + "m", null);
            // Elevation mark labelled with designElevation, drawn from slightly below X = 0 up to
            // 3 above the pier top.
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(-width_diBan/10,0,0), new Vector3(0, high_dun + 3, 0), new Vector3(0, 0, 0), "▽" + designElevation, null);
            #endregion
            // Places the finished model at the given position with a rotation of 0.
            SetToPositionRotation(uIPosition, 0f);
        }
        /// <summary>
        /// Returns true for the names that SetToDiBan, SetToChiQiang, SetToZhaDun, SetToHuXingTong
        /// and SetToDingGai give their parts, and false for weirs, linings, breast walls, crest
        /// blocks, supports and the anti-scour layer. The strings must match those assignments
        /// exactly.
        /// </summary>
        public override bool CheckCombineComponents(BaseMultiComponent component)
        {
            string c_name = component.gameObject.name;
            if (c_name == "闸底板" || c_name == "齿墙" || c_name == "闸墩" || c_name == "弧形砼" || c_name == "闸顶板")
                return true;
            return false;
        }
        /// <summary>
        /// Runs every frame. After a completed build that left a slab in diBan, it calls
        /// DestroyModelLine on every frame.
        /// </summary>
        private void LateUpdate()
        {
            // Without a ModelCamera on the main camera, it only logs and returns.
            if (Camera.main.GetComponent<ModelCamera>() == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            // Does nothing during or after a build that returned early, and before any slab
            // exists.
            if (!complete || diBan == null)
                return;

            DestroyModelLine();
        }
        #endregion
    }
}
