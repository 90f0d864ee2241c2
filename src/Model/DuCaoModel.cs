/*
 * Builds a parametric 3D model from the inspector values. It lays a pipe along +X starting at x =
 * length_jingKou, adds a widening transition piece and an end wall at each pipe end and a toothed
 * wall under each transition, and puts a ring, two TongFengGuanComponent pieces, a pier, a column
 * and a footing at each evenly spaced interior station. Generate is the entry point: it clears the
 * lists, works out shared values (splay angles, pier base height, station count, the leftover
 * offset mod and the column heights), then calls the private SetTo* builders in a fixed order.
 * Each builder instantiates a prefab, parents it to this transform, sets its sizes and calls its
 * Generate with a local origin; most also register the piece in lstComponents and add a
 * name/material pair to both LstMaterials and LstMats. Dimension lines and an elevation marker are
 * drawn after the build, and the model is positioned last.
 */
using Bim.Component;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;

namespace Bim.Model
{
    public class DuCaoModel : BaseModel
    {
        //渡槽
        [Header("渡槽总长L"), Range(0, 255)]
        public float length_duCao = 30;
        /// <summary>
        /// The diameter is in millimetres: every use divides it by 1000 for a width or by 2000 for
        /// a radius in metres, and the dimension label shows "mm". Lengths, heights and spacings
        /// are used directly as metres.
        /// </summary>
        [Header("渡槽内径D"), Range(0, 2000)]
        public float diameter_duCao = 1;

        /// <summary>
        /// Spacing between support stations along the pipe. Zero leaves the station count at 0, so
        /// no rings, piers, columns or footings are built.
        /// </summary>
        [Header("排架间距H"), Range(0, 2000)]
        public float distance_liZhu = 8;

        //进渡槽渐变段
        private float thickness_duCao = 0.02f;//主钢管厚度
        [Header("进口渐变段长l1"), Range(0, 255)]
        public float length_jingKou = 5;
        [Header("进口渐变段高h1"), Range(0, 255)]
        public float high_jingKou = 2;
        [Header("进口段底板厚度d1"), Range(0, 255)]
        public float thickness_jingKouDiBan = 0.3f;
        [Header("边墙厚e1"), Range(0, 255)]
        public float thickness_jingKouBianQiang = 0.3f;
        [Header("进口宽度b1"), Range(0, 255)]
        public float width_jingKou = 8;
        /// <summary>
        /// Shifts the inlet transition and its toothed wall sideways, and enters the inlet splay
        /// angles with opposite signs for the two sides.
        /// </summary>
        [Header("底中心偏移量△x1"), Range(-10, 10)]
        public float offsex_jingKou = 0.1f;

        [Header("进口段齿墙长l7"), Range(0, 255)]
        public float length_chiQiang1 = 0.5f;
        [Header("高度h2"), Range(0, 255)]
        public float high_chiQiang1 = 0.3f;

        //出渡槽渐变段
        [Header("出口渐变段长l5"), Range(0, 255)]
        public float length_chuKou = 5;
        [Header("底板厚度d2"), Range(0, 255)]
        public float thickness_chuKouDiBan = 0.3f;
        [Header("出口渐变段高h6"), Range(0, 255)]
        public float high_chuKou = 2;
        [Header("墙厚度e2"), Range(0, 255)]
        public float thickness_chuKouBianQiang = 0.3f;
        [Header("出口宽度b4"), Range(0, 255)]
        public float width_chuKou = 7;
        [Header("底中心偏移量△x2"), Range(-10, 10)]
        public float offsex_chuKou = 0.2f;

        [Header("出口段齿墙长l8"), Range(0, 255)]
        public float length_chiQiang2 = 0.3f;
        [Header("高度h5"), Range(0, 255)]
        public float high_chiQiang2 = 0.3f;
        //挡土墙
        [Header("进口挡土墙顶长l2"), Range(0, 255)]
        public float length_jingKouQiangDing = 0.5f;
        [Header("进口挡土墙宽b2"), Range(0, 255)]
        public float width_jingKouQiang = 2;
        [Header("进口挡土墙高h3"), Range(0, 255)]
        public float high_jingKouQiang = 3;
        [Header("进口挡土墙坡比i1"), Range(0, 2)]
        public float ratio_jingKouQiang = 0.5f;

        [Header("出口挡土墙顶长l4"), Range(0, 255)]
        public float length_chuKouQiangDing = 0.5f;
        [Header("出口挡土墙宽b3"), Range(0, 255)]
        public float width_chuKouQiang = 2;
        [Header("出口挡土墙高h4"), Range(0, 255)]
        public float high_chuKouQiang = 3;
        [Header("出口挡土墙坡比i2"), Range(0, 2)]
        public float ratio_chuKouQiang = 0.5f;

        //排架基础
        [Header("排架支墩长b4"), Range(0, 255)]
        public float length_zhiDun = 2;
        [Header("排架支墩宽l6"), Range(0, 255)]
        public float width_zhiDun = 1;
        [Header("排架支墩高h10"), Range(0, 255)]
        public float high_zhiDun = 1;
        [Header("排架立柱宽")]
        [Range(0, 255)]
        public float width_liZhu = 0.5f;
        [Header("排架基础1长c")]
        [Range(0, 255)]
        public float length1_jiChu = 1.5f;
        [Header("排架基础2长b")]
        [Range(0, 255)]
        public float length2_jiChu = 2;
        [Header("排架基础1高h8")]
        [Range(0, 255)]
        public float high1_jiChu = 0.5f;
        [Header("排架基础2高h9")]
        [Range(0, 255)]
        public float high2_jiChu = 0.5f;

        public float liuLiang;
        public float diJiYingLi_paiJia;
        public float diJiYingLi_tuQiang;
        /// <summary>
        /// One height per support station. AdaptationToPaijia rebuilds this list on every Generate,
        /// either by resetting it or by parsing lstLiZhuHighStr, so edits made only to this list
        /// are lost on the next build.
        /// </summary>
        public List<float> lstLiZhuHigh;
        /// <summary>
        /// JSON array with one entry per station; this string is what persists column heights
        /// between builds. Its element count is compared with the station count.
        /// </summary>
        public string lstLiZhuHighStr;


        /// <summary>
        /// Each material matN is paired with codeN in the builders, for example mat8/code8 for the
        /// pipe and mat2/code2 for the toothed walls.
        /// </summary>
        [Header("渐变段")]
        public Material mat1;
        [Header("渐变段")]
        public Material mat9;
        [Header("齿墙")]
        public Material mat2;
        [Header("挡土墙")]
        public Material mat3;
        [Header("挡土墙")]
        public Material mat4;
        [Header("排架基础")]
        public Material mat5;
        [Header("立柱")]
        public Material mat6;
        [Header("支墩")]
        public Material mat7;
        [Header("渡槽")]
        public Material mat8;
        [Header("加劲环")]
        public Material mat10;
        [Header("锚筋")]
        public Material mat11;


        //构件编号
        public string code1;
        public string code2;
        public string code3;
        public string code4;
        public string code5;
        public string code6;
        public string code7;
        public string code8;
        public string code9;
        public string code10;
        public string code11;

        /// <summary>
        /// Prefab templates; every build instantiates fresh copies of them.
        /// </summary>
        public TiXingJianBianDuanComponent jianBianDuanPrefabs;
        public ChiQiangPingXingComponent chiQiangPrefabs;
        public DangQiangDuCaoComponent dangQiangPrefabs;
        public LiFangTiComponent liFangTiPrefabs;
        public LiFangTiComponent huanJiPrefabs;
        public JiChuDuCaoComponent juChuPrefabs;
        public ZhiDunComponent zhiDunPrefabs;
        public JiaJingHuanComponent jiajingHuanPrefabs;
        public TongFengGuanComponent maoJingPrefabs;
        public ShuiGuanComponent duCaoPrefabs;
        /// <summary>
        /// Pipe instance from the latest build; LateUpdate treats null as "nothing built yet".
        /// </summary>
        public ShuiGuanComponent duCao;

        /// <summary>
        /// Splay angles of the two side walls of each transition, computed in Generate before
        /// SetToChiQiang uses them.
        /// </summary>
        private float angle_offset1_1;
        private float angle_offset1_2;
        private float angle_offset2_1;
        private float angle_offset2_2;
        /// <summary>
        /// Y of the pier bottoms and column tops, which is the pipe axis height minus the pier
        /// height; set in Generate before any station builder runs.
        /// </summary>
        private float positionY_zhiDun;
        /// <summary>
        /// Station count shared by all per-station loops. It is recomputed in AdaptationToPaijia,
        /// and a negative value simply makes those loops run zero times.
        /// </summary>
        public int number_jiaJingHuan = 0;
        public int number_maoJing = 0;
        /// <summary>
        /// Half of the pipe length left over after whole spacings, so the stations sit centred
        /// along the pipe.
        /// </summary>
        private float mod;
        /// <summary>
        /// False while Generate is running and true once all parts are built; it gates LateUpdate.
        /// </summary>
        private bool complete;
        /// <summary>
        /// Builds the pipe, spanning x = length_jingKou to length_jingKou + length_duCao, and keeps
        /// it in duCao.
        /// </summary>
        private void SetToDuCao()
        {
            duCao = Instantiate(duCaoPrefabs);
            duCao.transform.SetParent(this.transform);
            duCao.name = "钢管槽";
            duCao.material = duCao.mat_cache = mat8;
            duCao.materialCode = code8;

            duCao.diameter = diameter_duCao;
            duCao.length = length_duCao;

            // The axis is raised by the radius in metres plus thickness_duCao, so the pipe sits
            // above y = 0. With D = 1500 the axis is at 0.75 + 0.02 = 0.77.
            duCao.Generate(new Vector3(length_jingKou, diameter_duCao / 2000 + thickness_duCao, 0));

            // Two separate objects with the same name and material go to the two lists; every
            // registering builder repeats this pattern.
            MaterialObject mat = new MaterialObject();
            MaterialObject mat2 = new MaterialObject();
            mat.name = mat2.name = duCao.name;
            mat.mat = mat2.mat = mat8;
            LstMaterials.Add(mat);
            LstMats.Add(mat2);

            lstComponents.Add(duCao);
        }

        /// <summary>
        /// Skipped entirely when the inlet length is zero; no piece and no material entries are
        /// added.
        /// </summary>
        private void SetToJingKouJianBianDuan()
        {
            if (length_jingKou == 0)
            {
                return;
            }
            TiXingJianBianDuanComponent jianBianDuan;
            jianBianDuan = Instantiate(jianBianDuanPrefabs);
            jianBianDuan.transform.SetParent(this.transform);
            jianBianDuan.name = "进口渐变段";
            jianBianDuan.material = jianBianDuan.mat_cache = mat1;
            jianBianDuan.materialCode = code1;

            jianBianDuan.lineNames = "底厚d,,进口宽b,高h,长l,△x,边厚e";
            // Both ends get the same height: the wall height plus the floor thickness.
            jianBianDuan.highBefore = jianBianDuan.highBack = high_jingKou + thickness_jingKouDiBan;
            jianBianDuan.thickness_diBan = thickness_jingKouDiBan;
            jianBianDuan.length = length_jingKou;
            jianBianDuan.thicknessBianQiang = thickness_jingKouBianQiang;
            // The narrow end matches the pipe's diameter in metres and the wide end is the inlet
            // width, so the piece widens from pipe to inlet.
            jianBianDuan.widthBefore = diameter_duCao / 1000;
            jianBianDuan.widthBack = width_jingKou;
            // The offset is negated here but not for the outlet piece, which is rotated the
            // opposite way.
            jianBianDuan.offset = -offsex_jingKou;
            jianBianDuan.angleBack = jianBianDuan.angleBefore = 90;

            // Generated at the pipe's start and turned −90° about Y, so it runs back from the pipe
            // toward x = 0.
            jianBianDuan.Generate(new Vector3(length_jingKou, 0, 0));
            jianBianDuan.transform.localRotation = Quaternion.Euler(0, -90, 0);

            MaterialObject mat = new MaterialObject();
            MaterialObject mat2 = new MaterialObject();
            mat.name = mat2.name = jianBianDuan.name;
            mat.mat = mat2.mat = mat1;
            LstMaterials.Add(mat);
            LstMats.Add(mat2);

            lstComponents.Add(jianBianDuan);
        }

        private void SetToChuKouJianBianDuan()
        {
            if (length_chuKou == 0)
            {
                return;
            }

            TiXingJianBianDuanComponent jianBianDuan;
            jianBianDuan = Instantiate(jianBianDuanPrefabs);
            jianBianDuan.transform.SetParent(this.transform);
            jianBianDuan.name = "出口渐变段";
            jianBianDuan.material = jianBianDuan.mat_cache = mat9;
            jianBianDuan.materialCode = code9;

            jianBianDuan.lineNames = "底厚d,,出口宽b,高h,长l,△x,边厚e";
            jianBianDuan.highBefore = jianBianDuan.highBack = high_chuKou + thickness_chuKouDiBan;
            jianBianDuan.thickness_diBan = thickness_chuKouDiBan;
            jianBianDuan.length = length_chuKou;
            jianBianDuan.thicknessBianQiang = thickness_chuKouBianQiang;
            jianBianDuan.widthBefore = diameter_duCao / 1000;
            jianBianDuan.widthBack = width_chuKou;
            jianBianDuan.offset = offsex_chuKou;
            jianBianDuan.angleBefore = jianBianDuan.angleBack = 90;

            // Starts at the pipe's far end and is turned +90° so it extends past the pipe; the
            // two-argument Vector3 leaves z at 0.
            jianBianDuan.Generate(new Vector3(length_jingKou + length_duCao, 0));

            jianBianDuan.transform.localRotation = Quaternion.Euler(0, 90, 0);

            MaterialObject mat = new MaterialObject();
            MaterialObject mat2 = new MaterialObject();
            mat.name = mat2.name = jianBianDuan.name;
            mat.mat = mat2.mat = mat9;
            LstMaterials.Add(mat);
            LstMats.Add(mat2);

            lstComponents.Add(jianBianDuan);
        }

        /// <summary>
        /// Builds at most two toothed walls, inlet first (i = 0) and then outlet. Their end angles
        /// come from the splay angles Generate computed.
        /// </summary>
        private void SetToChiQiang()
        {
            for (int i = 0; i < 2; i++)
            {
                // Skips the inlet wall if it or the inlet transition is absent, since its splay
                // angles divide by length_jingKou; the outlet wall is still built.
                if (i == 0 && (length_jingKou == 0 || length_chiQiang1 == 0 || high_chiQiang1 == 0))
                {
                    continue;
                }
                ChiQiangPingXingComponent chiQiang = Instantiate(chiQiangPrefabs);
                chiQiang.transform.SetParent(this.transform);
                chiQiang.name = "齿墙";
                chiQiang.material = chiQiang.mat_cache = this.mat2;
                chiQiang.materialCode = code2;
                chiQiang.lineNames = "长l,,高h,";

                if (i == 0)
                {
                    chiQiang.lineNames = "长l1,,高h1,";
                    chiQiang.length = length_chiQiang1;
                    chiQiang.high = high_chiQiang1;
                    // Spans the full outer width of the inlet: the opening plus both side walls.
                    // With b1 = 8 and e1 = 0.3 this is 8.6.
                    chiQiang.width = width_jingKou + thickness_jingKouBianQiang * 2;

                    // Ends are cut at 90 minus each side's splay angle, so they follow the
                    // diverging transition walls.
                    chiQiang.angle_left = 90 - angle_offset1_1;
                    chiQiang.angle_right = 90 - angle_offset1_2;

                    // Sits under the floor at x = 0: its top is at minus the floor thickness. It
                    // is centred across the width, shifted by minus the inlet offset.
                    chiQiang.Generate(new Vector3(0, -thickness_jingKouDiBan - high_chiQiang1, -chiQiang.width / 2 - offsex_jingKou));
                }
                else
                {
                    chiQiang.lineNames = "长l2,,高h2,";
                    chiQiang.length = length_chiQiang2;
                    chiQiang.high = high_chiQiang2;
                    chiQiang.width = width_chuKou + thickness_chuKouBianQiang * 2;

                    chiQiang.angle_left = 90 - angle_offset2_1;
                    chiQiang.angle_right = 90 - angle_offset2_2;

                    // Origin is at the outer end of the outlet transition. The X scale of −1 on
                    // the next line mirrors it so it extends back toward the pipe.
                    chiQiang.Generate(new Vector3(length_jingKou + length_chuKou + length_duCao, -thickness_chuKouDiBan - high_chiQiang2, -chiQiang.width / 2 - offsex_chuKou));
                    chiQiang.transform.localScale = new Vector3(-1, 1, 1);
                }

                MaterialObject mat = new MaterialObject();
                MaterialObject mat2 = new MaterialObject();
                mat.name = mat2.name = chiQiang.name;
                mat.mat = mat2.mat = this.mat2;
                LstMaterials.Add(mat);
                LstMats.Add(mat2);

                lstComponents.Add(chiQiang);
            }
        }

        /// <summary>
        /// Builds the inlet end wall where the pipe starts. positionPot gives the pipe centre
        /// relative to the wall's own base.
        /// </summary>
        private void SetToDangQiang1()
        {
            DangQiangDuCaoComponent dangQiang = Instantiate(dangQiangPrefabs);
            dangQiang.transform.SetParent(this.transform);
            dangQiang.name = "进口挡墙";
            dangQiang.material = dangQiang.mat_cache = mat3;
            dangQiang.materialCode = code3;

            dangQiang.lineNames = "宽b,顶长l,高h,坡比i,定位x,定位y";
            dangQiang.length_top = length_jingKouQiangDing;
            dangQiang.high = high_jingKouQiang;
            dangQiang.width = width_jingKouQiang;
            dangQiang.ratio = ratio_jingKouQiang;
            dangQiang.diameter = diameter_duCao + thickness_duCao * 2;
            // The wall base is at y = high_jingKou − high_jingKouQiang, so the pipe axis above the
            // base is h3 − h1 + radius + thickness. With the defaults and D = 1500: 3 − 2 + 0.75 +
            // 0.02 = 1.77.
            dangQiang.positionPot = new Vector2(width_jingKouQiang / 2, high_jingKouQiang - high_jingKou + diameter_duCao / 2000 + thickness_duCao);

            // The base is placed so that the wall's top lands at y = high_jingKou.
            dangQiang.Generate(new Vector3(length_jingKou, high_jingKou - high_jingKouQiang, width_jingKouQiang / 2));
            dangQiang.transform.localRotation = Quaternion.Euler(0, 90, 0);

            MaterialObject mat = new MaterialObject();
            MaterialObject mat2 = new MaterialObject();
            mat.name = mat2.name = dangQiang.name;
            mat.mat = mat2.mat = mat3;
            LstMaterials.Add(mat);
            LstMats.Add(mat2);

            lstComponents.Add(dangQiang);
        }

        /// <summary>
        /// Same as SetToDangQiang1, but placed at the pipe's far end with the outlet dimensions.
        /// </summary>
        private void SetToDangQiang2()
        {
            DangQiangDuCaoComponent dangQiang = Instantiate(dangQiangPrefabs);
            dangQiang.transform.SetParent(this.transform);
            dangQiang.name = "出口挡墙";
            dangQiang.material = dangQiang.mat_cache = mat4;
            dangQiang.materialCode = code4;
            dangQiang.lineNames = "宽b,顶长l,高h,坡比i,定位x,定位y";
            dangQiang.length_top = length_chuKouQiangDing;
            dangQiang.high = high_chuKouQiang;
            dangQiang.width = width_chuKouQiang;
            dangQiang.ratio = ratio_chuKouQiang;
            dangQiang.diameter = diameter_duCao + thickness_duCao * 2;
            dangQiang.positionPot = new Vector2(width_chuKouQiang / 2, high_chuKouQiang - high_chuKou + diameter_duCao / 2000 + thickness_duCao);

            dangQiang.Generate(new Vector3(length_jingKou + length_duCao, high_chuKou - high_chuKouQiang, width_chuKouQiang / 2));
            dangQiang.transform.localRotation = Quaternion.Euler(0, 90, 0);
            // The Z scale of −1 mirrors the outlet wall relative to the inlet wall.
            dangQiang.transform.localScale = new Vector3(1, 1, -1);

            MaterialObject mat = new MaterialObject();
            MaterialObject mat2 = new MaterialObject();
            mat.name = mat2.name = dangQiang.name;
            mat.mat = mat2.mat = mat4;
            LstMaterials.Add(mat);
            LstMats.Add(mat2);

            lstComponents.Add(dangQiang);
        }

        /// <summary>
        /// Skipped when both footing heights are zero. Otherwise one footing goes under each
        /// station's column.
        /// </summary>
        private void SetToJiChu()
        {
            if (high1_jiChu == 0 && high2_jiChu == 0)
            {
                return;
            }

            for (int i = 0; i < number_jiaJingHuan; i++)
            {
                JiChuDuCaoComponent jiChu = Instantiate(juChuPrefabs);
                jiChu.transform.SetParent(this.transform);
                jiChu.name = "排架基础";
                jiChu.material = jiChu.mat_cache = mat5;
                jiChu.materialCode = code5;
                jiChu.width1 = length1_jiChu;
                jiChu.width2 = length2_jiChu;
                jiChu.high1 = high1_jiChu;
                jiChu.high2 = high2_jiChu;
                jiChu.width3 = jiChu.high3 = 0;

                // The x of station i is length_jingKou + mod + distance × (i + 1); the footing
                // starts at the column's bottom, which is the pier base minus that column's
                // height.
                jiChu.Generate(new Vector3(length_jingKou + mod + (distance_liZhu) * (i + 1), positionY_zhiDun - Convert.ToSingle(lstLiZhuHigh[i]), 0));


                MaterialObject mat = new MaterialObject();
                MaterialObject mat2 = new MaterialObject();
                mat.name = mat2.name = jiChu.name;
                mat.mat = mat2.mat = mat5;
                LstMaterials.Add(mat);
                LstMats.Add(mat2);

                lstComponents.Add(jiChu);
            }
        }

        /// <summary>
        /// One pier per station, centred on the station in X by subtracting half its length.
        /// </summary>
        private void SetToZhiDun()
        {
            for (int i = 0; i < number_jiaJingHuan; i++)
            {
                ZhiDunComponent zhiDun = Instantiate(zhiDunPrefabs);
                zhiDun.transform.SetParent(this.transform);
                zhiDun.name = "排架支墩";
                zhiDun.material = zhiDun.mat_cache = mat7;
                zhiDun.materialCode = code7;
                zhiDun.length = length_zhiDun;
                zhiDun.width = width_zhiDun;
                zhiDun.high = high_zhiDun;
                zhiDun.angle = 180;
                zhiDun.diameter = diameter_duCao;

                // The pier's base is at positionY_zhiDun, and its top reaches pipe-axis height
                // because positionY_zhiDun = axis − high_zhiDun.
                zhiDun.Generate(new Vector3(length_jingKou + mod + (distance_liZhu) * (i + 1) - length_zhiDun / 2, positionY_zhiDun, 0));

                MaterialObject mat = new MaterialObject();
                MaterialObject mat2 = new MaterialObject();
                mat.name = mat2.name = zhiDun.name;
                mat.mat = mat2.mat = mat7;
                LstMaterials.Add(mat);
                LstMats.Add(mat2);

                lstComponents.Add(zhiDun);
            }
        }

        /// <summary>
        /// One square column per station. Its height comes from lstLiZhuHigh, so that list must
        /// have at least number_jiaJingHuan entries.
        /// </summary>
        private void SetToLiZhu()
        {
            for (int i = 0; i < number_jiaJingHuan; i++)
            {
                LiFangTiComponent liZhu = Instantiate(liFangTiPrefabs);
                liZhu.transform.SetParent(this.transform);
                liZhu.name = "排架立柱";
                liZhu.material = liZhu.mat_cache = mat6;
                liZhu.materialCode = code6;
                // Each column's label text ends with its 1-based station number.
                liZhu.lineNames = "宽l,,高h" + (i + 1);
                liZhu.length = width_liZhu;
                liZhu.width = width_liZhu;
                liZhu.high = lstLiZhuHigh[i];
                // Centred on the station in X and Z; the column spans from positionY_zhiDun −
                // height up to the pier base.
                liZhu.Generate(new Vector3(length_jingKou + mod + (distance_liZhu) * (i + 1) - width_liZhu / 2, positionY_zhiDun - lstLiZhuHigh[i], -width_liZhu / 2));

                MaterialObject mat = new MaterialObject();
                MaterialObject mat2 = new MaterialObject();
                mat.name = mat2.name = liZhu.name;
                mat.mat = mat2.mat = mat6;
                LstMaterials.Add(mat);
                LstMats.Add(mat2);

                lstComponents.Add(liZhu);
            }
        }

        /// <summary>
        /// One ring per station around the pipe axis, sized to the pipe diameter plus twice
        /// thickness_duCao. Unlike the other builders, it only parents each ring and does not add
        /// it to lstComponents or the material lists.
        /// </summary>
        private void SetToJiaJingHuan()
        {
            for (int i = 0; i < number_jiaJingHuan; i++)
            {
                JiaJingHuanComponent jiaJingHuan = Instantiate(jiajingHuanPrefabs);
                jiaJingHuan.transform.SetParent(this.transform);
                jiaJingHuan.name = "加劲环";
                jiaJingHuan.material = jiaJingHuan.mat_cache = mat10;
                jiaJingHuan.materialCode = code10;
                jiaJingHuan.diameter = this.diameter_duCao + this.thickness_duCao * 2;

                jiaJingHuan.Generate(new Vector3(length_jingKou + mod + (distance_liZhu) * (i + 1), diameter_duCao / 2000 + thickness_duCao, 0));
                jiaJingHuan.transform.localRotation = Quaternion.Euler(0, 90, 0);
            }
        }

        /// <summary>
        /// Places two TongFengGuanComponent pieces per station, one on each side of the pipe (j = 0
        /// on −Z, j = 1 on +Z). Like the rings, these are not added to lstComponents or the
        /// material lists.
        /// </summary>
        private void SetToMaoJing()
        {
            for (int i = 0; i < number_jiaJingHuan; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    TongFengGuanComponent maoJing = Instantiate(maoJingPrefabs);
                    maoJing.transform.SetParent(transform);
                    maoJing.name = "锚筋";
                    maoJing.material = maoJing.mat_cache = mat11;
                    maoJing.materialCode = code11;

                    maoJing.high = high_zhiDun / 2;
                    // The ring radius is 20% of half the gap between the pier width and the pipe
                    // diameter. With width 1 and D = 500: (1 − 0.5) / 2 × 0.2 = 0.05.
                    maoJing.radius_huan = (width_zhiDun - diameter_duCao / 1000) / 2 * 0.2f;
                    // Stays in millimetres like the pipe diameter; the offsets below divide it by
                    // 1000. With D = 1500 it is 100.
                    maoJing.diameter_guan = diameter_duCao / 15;
                    if (j == 0)
                    {
                        // With D = 1500 and a pipe size of 100: y = 0.75 + 0.2 = 0.95 and z =
                        // −(0.75 + 0.45) = −1.2.
                        maoJing.Generate(new Vector3(length_jingKou + mod + (distance_liZhu) * (i + 1), diameter_duCao / 2000 + maoJing.diameter_guan * 2 / 1000, -diameter_duCao / 2000 - maoJing.diameter_guan * 4.5f / 1000));
                        maoJing.transform.localRotation = Quaternion.Euler(0, -90, 0);
                    }
                    else
                    {
                        maoJing.Generate(new Vector3(length_jingKou + mod + (distance_liZhu) * (i + 1), diameter_duCao / 2000 + maoJing.diameter_guan * 2 / 1000, diameter_duCao / 2000 + maoJing.diameter_guan * 4.5f / 1000));
                        maoJing.transform.localRotation = Quaternion.Euler(0, 90, 0);
                    }
                    // Both pieces are flipped vertically after their side-specific rotation.
                    maoJing.transform.localScale = new Vector3(1, -1, 1);
                }
            }
        }

        /// <summary>
        /// 与排架间距相匹配
        /// </summary>
        private void AdaptationToPaijia()
        {
            // The count is reset first, so a zero spacing leaves no stations, and mod keeps its
            // previous value in that case.
            number_jiaJingHuan = 0;
            if (distance_liZhu != 0)
            {
                // Truncated division minus one counts only interior stations. For L = 30 and H =
                // 8: (int)3.75 − 1 = 2 stations, mod = (30 − 24) / 2 = 3, so with l1 = 5 the
                // stations sit at x = 16 and 24, symmetric about the span's middle at 20.
                number_jiaJingHuan = (int)(length_duCao / distance_liZhu) - 1;
                mod = (length_duCao - (number_jiaJingHuan + 1) * distance_liZhu) / 2;
            }
            int sum = 0;
            // An empty string counts as zero stored heights.
            if (lstLiZhuHighStr.Length != 0)
            {
                sum = JsonMapper.ToObject(lstLiZhuHighStr).Count;
            }

            List<string> lstLiZhuHighStrTemp = new List<string>();
            // When the station count changed, or the list is null, every height is reset to 1 and
            // the string is rewritten as a JSON array of strings.
            if (lstLiZhuHigh == null || number_jiaJingHuan != sum)
            {
                lstLiZhuHigh = new List<float>();
                for (int i = 0; i < number_jiaJingHuan; i++)
                {
                    float high = 1;
                    lstLiZhuHigh.Add(high);
                    lstLiZhuHighStrTemp.Add(high.ToString());
                }
                lstLiZhuHighStr = JsonMapper.ToJson(lstLiZhuHighStrTemp);
                return;
            }

            // With an unchanged count, the stored heights are parsed back from the string in
            // order.
            lstLiZhuHigh = new List<float>();
            //立柱数量不变，按间距适配
            foreach (var item in (IEnumerable)JsonMapper.ToObject(lstLiZhuHighStr))
            {
                float high = Convert.ToSingle(item.ToString());
                lstLiZhuHigh.Add(high);
            }


        }

        /// <summary>
        /// Rebuilds the whole model. The steps must stay in this order: derived values first, then
        /// the builders that read them, and positioning last.
        /// </summary>
        public override void Generate(Vector3 uIPosition)
        {
            // A zero length or diameter returns before anything is cleared, so the previous build
            // and the complete flag stay as they were.
            if (length_duCao == 0 || diameter_duCao == 0)
            {
                return;
            }
            Init();
            complete = false;

            //清除原先构件
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.BUILD;

            // Splay of each inlet side: half the widening plus or minus the offset, divided by the
            // length. Defaults with D = 1500: (8 − 1.5) / 2 + 0.1 = 3.35, 3.35 / 5 = 0.67, atan ≈
            // 0.590 before the CommonUtils.DU factor; the other side uses 3.15.
            angle_offset1_1 = Mathf.Atan(((width_jingKou - diameter_duCao / 1000) / 2 + (offsex_jingKou)) / length_jingKou) * CommonUtils.DU;
            angle_offset1_2 = Mathf.Atan(((width_jingKou - diameter_duCao / 1000) / 2 + (-offsex_jingKou)) / length_jingKou) * CommonUtils.DU;

            angle_offset2_1 = Mathf.Atan(((width_chuKou - diameter_duCao / 1000) / 2 + (offsex_chuKou)) / length_chuKou) * CommonUtils.DU;
            angle_offset2_2 = Mathf.Atan(((width_chuKou - diameter_duCao / 1000) / 2 + (-offsex_chuKou)) / length_chuKou) * CommonUtils.DU;

            // With D = 1500 and pier height 1: −1 + 0.75 + 0.02 = −0.23.
            positionY_zhiDun = -high_zhiDun + diameter_duCao / 2000 + thickness_duCao;

            // Must run before the station builders, because it sets number_jiaJingHuan, mod and
            // lstLiZhuHigh, which they read.
            AdaptationToPaijia();

            SetToDuCao();
            SetToJiaJingHuan();
            SetToMaoJing();

            SetToJingKouJianBianDuan();
            SetToChuKouJianBianDuan();

            SetToChiQiang();
            SetToDangQiang1();
            SetToDangQiang2();
            SetToJiChu();
            SetToZhiDun();
            SetToLiZhu();

            // Set only after every part exists, so LateUpdate never acts during a partial build.
            complete = true;
            cameraDistance = 70;

            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_jingKou, diameter_duCao / 1000, 0), new Vector3(length_jingKou + length_duCao, diameter_duCao / 1000, 0),
                new Vector3(0, high_jingKouQiang), "长度L:" + (length_duCao.ToString() + "m"));

            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_jingKou + length_duCao / 2, diameter_duCao / 1000, 0), new Vector3(length_jingKou + length_duCao / 2, 0, 0),
                new Vector3(0, 0, -diameter_duCao / 1000), "内径D:" + (diameter_duCao.ToString() + "mm"));

            // The x of the first station; the spacing line below runs from it to where a second
            // station would be, even when fewer stations exist.
            float xTemp = length_jingKou + mod + (distance_liZhu);

            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(xTemp, -high_zhiDun - 0.5f, 0), new Vector3(xTemp + distance_liZhu, -high_zhiDun - 0.5f, 0),
                new Vector3(0, 0, -1), "立柱间距H:" + (distance_liZhu.ToString() + "m"));

            // Elevation marker labelled with designElevation, drawn to the left of the inlet.
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(-2, 0, 0), new Vector3(0, high_jingKouQiang + 1), new Vector3(0, 0, 0), "▽" + designElevation);

            // Runs after all parts and lines exist, so the whole model is placed at the given
            // position.
            SetToPositionRotation(uIPosition);

        }

        /// <summary>
        /// After a finished build, calls DestroyModelLine every frame while the main camera carries
        /// a ModelCamera; otherwise it logs a message and does nothing.
        /// </summary>
        private void LateUpdate()
        {
            if (!complete || duCao == null)
            {
                return;
            }
            if (Camera.main.GetComponent<ModelCamera>() == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            DestroyModelLine();
        }

    }
}
