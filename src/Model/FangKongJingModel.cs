/*
 * Builds a parametric 3D model of a round well with an offset vertical shaft, pipes and steps by
 * instantiating component prefabs under this transform. Generate looks up a parameter table keyed
 * on the main pipe diameter and clamps the cover height. It then derives the total height and
 * calls the SetTo methods in a fixed order. They share positionY, positionY_diBan,
 * positionY_shuiGuan and high_kong, so later pieces stack on values set by earlier ones. Most
 * pieces go into lstComponents together with matching material entries, which lets LateUpdate find
 * the wall by index and swap its material when the camera comes close.
 */
using System;
using System.Collections.Generic;
using Bim.Component;
using UnityEngine;

namespace Bim.Model
{
    /// <summary>
    /// Header fields and pipe diameters are in millimetres and are divided by 1000 wherever they
    /// meet the metre-based lengths used everywhere else.
    /// </summary>
    public class FangKongJingModel : BaseModel
    {
        public float liuLiang;//放空管流量
        public float diJiYingLi;//地基承载力
        /// <summary>
        /// Also the key for the parameter lookup in Generate, so changing it can change the well
        /// diameter, depth, pipe spacing and slab thickness.
        /// </summary>
        [Header("主管内径")] [Range(0, 2000)] public float diameter = 600;//单位：mm
        [Header("放空管内径")] [Range(0, 2000)] public float diameter_zhiFa = 600;//放空管内径 单位：mm
        /// <summary>
        /// Read from the table; used as the wall height and as the value shown on the depth
        /// dimension.
        /// </summary>
        private float depth;//井筒下伸距离
        /// <summary>
        /// Generate clamps this into the range high_fuTuMin to high_fuTuMax (in metres, times 1000)
        /// and writes the clamped value back here.
        /// </summary>
        [Header("覆土高")] [Range(0, 2000)] public float high_fuTu = 1500;//井筒上覆土高
        private float diameter_jing;
        private float high_jing;
        private float thickness_jingBi = 0.24f;//0.24
        /// <summary>
        /// Shaft height left after depth, slab and four cover thicknesses are taken from high_jing;
        /// set in SetToJingTong and reused by SetToGaiBan and the diameter dimension.
        /// </summary>
        private float high_kong;
        private float thickness_gaiBan;
        private float diameter_gaBian;
        /// <summary>
        /// Four of these (0.2 m) give the vertical space taken by the cover and the two rings above
        /// the shaft.
        /// </summary>
        private float thickness_jingGai = 0.05f;
        private float width_zhiDun;
        private float distance;
        private float diameter_diBan;
        private float diamerer_dianCeng;
        /// <summary>
        /// Upper clamp for the cover height in metres: 3 m matches 3000 mm of high_fuTu.
        /// </summary>
        private float high_fuTuMax = 3f;
        /// <summary>
        /// Shaft diameter in metres; components that take millimetres receive it times 1000.
        /// </summary>
        private float diameter_kong = 0.8f;
        private float thickness_kong = 0.19f;
        private float thickness_diBan = 0.2f;
        private float thickness_dianCeng = 0.1f;
        private float high_fuTuMin;
        private float radius_keng = 0.15f;
        private float diameter_keng = 0.3f;
        private float high_keng = 0.5f;
        private float thickness_erQiTong = 0.2f;
        private float thickness_huanJi = 0.1f;
        private float distance_taBu_qiang = 0.3f;
        private float distanve_taBu = 0.3f;
        private float width_tbBu = 0.3f;
        private float positionY_shuiGuan = 0;
        private float positionY_diBan = 0;//给集水坑定基准高度

        private float positionY_dingBan = 0;
        /// <summary>
        /// Shared cursor whose meaning changes during the build: it holds high_jing after
        /// SetToZhiDun, then the slab underside after SetToGaiBan, which SetToJingBi starts from.
        /// </summary>
        private float positionY = 0;
        /// <summary>
        /// Index of the wall entry. It is valid for both LstMaterials and lstComponents because
        /// each SetTo method that adds to one list adds to the other.
        /// </summary>
        private int touMingId = 0;

        private bool matIsChangeFlag = false;
        private ZhaFaFactroy zhaFaFactory = new ZhaFaFactroy();
        private int number_zhiZuo = 1;
        private int number_taoGuan = 3;
        private int number_zhaFa = 1;
        private int number_sanTong = 1;
        #region 构件相关

        [Header("井盖")] public Material mat1;
        [Header("套管")] public Material mat2;
        [Header("二期砼")] public Material mat3;
        [Header("井筒")] public Material mat4;
        [Header("玻璃")] public Material mat5;
        [Header("井壁")] public Material mat6;
        [Header("盖板")] public Material mat7;
        [Header("底板")] public Material mat9;
        [Header("垫层")] public Material mat10;
        [Header("支墩")] public Material mat11;
        [Header("集水坑")] public Material mat12;
        [Header("水管")] public Material mat13;
        [Header("放空管")] public Material mat17;
        [Header("支座")] public Material mat14;
        [Header("踏步")] public Material mat15;
        [Header("闸阀")] public Material mat8;
        [Header("三通")] public Material mat16;

        public string code1, code2, code3, code4, code5, code6, code7, code8, code9, code10, code11, code12, code13, code14;
        public JingBiZhiTongComponent jingBiPrefabs;
        public JingBiZhiTongComponent jingBi;
        public ShuiGuanComponent shuiGuanPrefabs;
        public LiFangTiComponent liFangTiPrefabs;
        public ZhiZuoJingTongComponent zhiZuoPrefabs;
        public DianCengXuShuiChiComponent dianCengPrefabs;
        public TongXinYuanComponent dingBanPrefabs;
        public YuanZhuTiComponent jingGaiPrefabs;
        public JiShuiKengYuanXingComponent jiShuiKengPrefabs;
        public SiTongComponent siTongPrefabs;
        public TaBuComponent taBuPrefabs;
        public YuanTong2Component erQiTongPrefabs;
        private List<ZhaFaFactroy.ZhaFaPar> parmeter;
        #endregion
        private LineObject lineObj;

        /// <summary>
        /// Set only after every piece is built; LateUpdate does nothing while it is false.
        /// </summary>
        private bool complete = false;

        /// <summary>
        /// Returns the Value of the first entry with this name; when the lookup gives an index
        /// outside the list, 0 is returned, so a missing key yields a zero dimension.
        /// </summary>
        private float GetValue(List<ZhaFaFactroy.ZhaFaPar> parmeter, string name)
        {
            var index = parmeter.IndexOf(parmeter.Find(a => a.Name == name));
            if (index < 0 || index >= parmeter.Count)
                return 0;
            return parmeter[index].Value;
        }
        /// <summary>
        /// Copies table values into fields; thickness_gaiBan comes from key "thickness_ban" and the
        /// minimum cover height from key "high_fuTu".
        /// </summary>
        private void GetValue(List<ZhaFaFactroy.ZhaFaPar> parmeter)
        {
            this.diameter_jing = GetValue(parmeter, "diameter_jing");
            this.depth = GetValue(parmeter, "depth");
            this.distance = GetValue(parmeter, "distance");
            this.thickness_gaiBan = GetValue(parmeter, "thickness_ban");
            this.high_fuTuMin = GetValue(parmeter, "high_fuTu");
        }
        /// <summary>
        /// The cover sits at y = -0.05 m, shifted along -x so the shaft circle touches the inside
        /// of the well circle. With diameter_jing 1.5 the shift is -(0.75 - 0.4) = -0.35 m;
        /// support, rings, shaft and slab opening use the same shift.
        /// </summary>
        private void SetToJingGai()
        {
            var jingGai = Instantiate<YuanZhuTiComponent>(jingGaiPrefabs);
            jingGai.transform.SetParent(transform);
            jingGai.name = "筒盖";
            jingGai.material = jingGai.mat_cache = this.mat1;
            jingGai.materialCode = code1;
            jingGai.diameter = this.diameter_kong;
            jingGai.high = this.thickness_jingGai;
            jingGai.Generate(new Vector3(-(this.diameter_jing / 2 - this.diameter_kong / 2), -this.thickness_jingGai, 0));

            // One identical entry per list keeps LstMaterials, LstMats and lstComponents on the
            // same indexing.
            MaterialObject material = new MaterialObject();
            MaterialObject mat = new MaterialObject();
            material.name = mat.name = jingGai.name;
            material.mat = mat.mat = this.mat1;
            LstMaterials.Add(material);
            LstMats.Add(mat);

            lstComponents.Add(jingGai);
        }
        private void SetToZhiZuo()
        {
            var zhiZuo = Instantiate<ZhiZuoJingTongComponent>(zhiZuoPrefabs);
            zhiZuo.transform.SetParent(transform);
            zhiZuo.name = "支座";
            zhiZuo.material = zhiZuo.mat_cache = this.mat14;
            zhiZuo.materialCode = code14;
            // This component takes its diameter in millimetres, so 0.8 m becomes 800.
            zhiZuo.diameter = this.diameter_kong * 1000;
            zhiZuo.Generate(new Vector3(-(this.diameter_jing - this.diameter_kong) / 2, 0, 0));

            MaterialObject material = new MaterialObject();
            MaterialObject mat = new MaterialObject();
            material.name = mat.name = zhiZuo.name;
            material.mat = mat.mat = this.mat14;
            LstMaterials.Add(material);
            LstMats.Add(mat);

            lstComponents.Add(zhiZuo);
        }
        private void SetToErQiTong()
        {
            var erQtTong = Instantiate<YuanTong2Component>(erQiTongPrefabs);
            erQtTong.transform.SetParent(transform);
            erQtTong.name = "支座砼";
            erQtTong.material = erQtTong.mat_cache = this.mat3;
            erQtTong.materialCode = code3;

            // Two stacked 0.1 m rings: the upper one is 2 × 0.05 m wider but 0.05 m thinner, so
            // diameter/2 + thickness is 0.45 + 0.14 = 0.4 + 0.19 = 0.59 m for both with the
            // defaults.
            erQtTong.diameter1 = this.diameter_kong * 1000 + this.thickness_jingGai * 2000;
            erQtTong.thickness1 = this.thickness_kong - this.thickness_jingGai;
            erQtTong.high1 = this.thickness_jingGai * 2;

            erQtTong.diameter2 = this.diameter_kong * 1000;
            erQtTong.thickness2 = this.thickness_kong;
            erQtTong.high2 = this.thickness_jingGai * 2;

            erQtTong.Generate(new Vector3(-(this.diameter_jing / 2 - this.diameter_kong / 2), 0, 0));

            MaterialObject material = new MaterialObject();
            MaterialObject mat = new MaterialObject();
            material.name = mat.name = erQtTong.name;
            material.mat = mat.mat = this.mat3;
            LstMaterials.Add(material);
            LstMats.Add(mat);

            lstComponents.Add(erQtTong);
        }
        private void SetToJingTong()
        {
 
            // Cover and rings (0.2 m), shaft, slab and wall must add up to high_jing. Example with
            // high_jing 2.6, depth 1.8 and slab 0.2: 2.6 - 1.8 - 0.2 - 0.2 = 0.4 m of shaft.
            this.high_kong = this.high_jing - this.depth - this.thickness_gaiBan - this.thickness_jingGai * 4;
            // With no room for a shaft nothing is added, but high_kong keeps its non-positive
            // value and SetToGaiBan still uses it.
            if (this.high_kong <= 0) return;
            var jingTong = Instantiate<JingBiZhiTongComponent>(jingBiPrefabs);
            jingTong.transform.SetParent(transform);
            jingTong.name = "井筒";
            jingTong.material = jingTong.mat_cache = this.mat4;
            jingTong.materialCode = code4;


            jingTong.diameter = this.diameter_kong * 1000;
            jingTong.thickness = this.thickness_kong;
            jingTong.high = this.high_kong;
            // Starts just below the 0.2 m occupied by the cover and the two rings.
            jingTong.Generate(new Vector3(-(this.diameter_jing / 2 - this.diameter_kong / 2), - this.thickness_jingGai * 4, 0));

            MaterialObject material = new MaterialObject();
            MaterialObject mat = new MaterialObject();
            material.name = mat.name = jingTong.name;
            material.mat = mat.mat = this.mat4;
            LstMaterials.Add(material);
            LstMats.Add(mat);
            lstComponents.Add(jingTong);
        }
        private void SetToGaiBan()
        {
            // Slab outer diameter is the well diameter plus 0.38 m; its opening matches the shaft
            // and sits at the shaft's shift through positionN.
            this.diameter_gaBian = this.diameter_jing + 0.38f;

            var gaiBan = Instantiate<TongXinYuanComponent>(dingBanPrefabs);
            gaiBan.transform.SetParent(transform);
            gaiBan.name = "盖板";
            gaiBan.material = gaiBan.mat_cache = this.mat7;
            gaiBan.materialCode = code7;
            gaiBan.lineNames = "厚,,外径,定位x,";
            gaiBan.diameterN = this.diameter_kong;
            gaiBan.diameterW = this.diameter_gaBian;
            gaiBan.thickness = thickness_gaiBan;
            gaiBan.positionN = new Vector2(-(this.diameter_jing / 2 - this.diameter_kong / 2), 0);
            // The slab top lies right under the shaft, at -0.2 - high_kong, which is -0.6 with the
            // numbers above.
            this.positionY = - this.thickness_jingGai * 4 - this.high_kong;
            gaiBan.Generate(new Vector3(0, positionY, 0));

            // positionY now marks the slab underside (-0.8 in the example), which SetToJingBi
            // reads; positionY_dingBan keeps it for the depth dimension.
            positionY_dingBan = positionY -= this.thickness_gaiBan;

            MaterialObject material = new MaterialObject();
            MaterialObject mat = new MaterialObject();
            material.name = mat.name = gaiBan.name;
            material.mat = mat.mat = this.mat7;
            LstMaterials.Add(material);
            LstMats.Add(mat);
            lstComponents.Add(gaiBan);
        }
        private void SetToJingBi()
        {
            jingBi = Instantiate<JingBiZhiTongComponent>(jingBiPrefabs);
            jingBi.transform.SetParent(transform);
            jingBi.name = "井壁";
            jingBi.material = jingBi.mat_cache = this.mat6;
            jingBi.materialCode = code6;
            // Takes millimetres; the 0.24 m thickness here is written directly instead of read
            // from thickness_jingBi.
            jingBi.diameter = this.diameter_jing * 1000;
            jingBi.thickness = 0.24f;
            // Wall height is depth, so from -0.8 it reaches -2.6 in the example, which equals
            // positionY_diBan and closes the stack.
            jingBi.high = this.depth;
            jingBi.Generate(new Vector3(0, this.positionY, 0));
            jingBi.transform.localRotation = Quaternion.Euler(0, 60, 0);
            MaterialObject material = new MaterialObject();
            MaterialObject mat = new MaterialObject();
            material.name = mat.name = jingBi.name;
            material.mat = mat.mat = this.mat6;
            LstMaterials.Add(material);
            LstMats.Add(mat);
            lstComponents.Add(jingBi);
            // The wall's entry was just added last, so Count - 1 is its index.
            this.touMingId = LstMaterials.Count - 1;
        }
        private void SetToZhiDun()
        {
            // Square pier 0.1 m wider than the main pipe and distance high, centred on x and z at
            // the well bottom.
            width_zhiDun = diameter / 1000 + 0.1f;
            // Same formula as high_jing; with cover 1500 mm, pipe 600 mm and distance 0.5 this
            // gives 2.6.
            positionY = high_fuTu / 1000 + diameter / 1000 + this.distance;
            var zhiDun = Instantiate<LiFangTiComponent>(liFangTiPrefabs);
            zhiDun.transform.SetParent(transform);
            zhiDun.name = "支墩";
            zhiDun.material = zhiDun.mat_cache = this.mat11;
            zhiDun.materialCode = code11;
            zhiDun.lineNames = ",宽,高";

            zhiDun.length = zhiDun.width = width_zhiDun;
            zhiDun.high = this.distance;
            zhiDun.Generate(new Vector3(-zhiDun.width / 2, -positionY, -zhiDun.width / 2));
            // Bottom reference used by the steps, base slab, cushion, pit and dimensions.
            this.positionY_diBan = -positionY;
            // Pipe centre is bottom + distance + half the pipe: -2.6 + 0.5 + 0.3 = -1.8, which
            // puts the pipe top at -1.5, the cover height below zero.
            positionY_shuiGuan =  -positionY + this.diameter / 1000 / 2 + this.distance;
            MaterialObject material = new MaterialObject();
            MaterialObject mat = new MaterialObject();
            material.name = mat.name = zhiDun.name;
            material.mat = mat.mat = this.mat11;
            LstMaterials.Add(material);
            LstMats.Add(mat);
            lstComponents.Add(zhiDun);
        }
        /// <summary>
        /// Steps span the full high_jing up from the well bottom at the -x wall and are mirrored by
        /// an x scale of -1. They are not added to lstComponents or the material lists.
        /// </summary>
        private void SetToTaBu()
        {
            var taBu = Instantiate<TaBuComponent>(taBuPrefabs);
            taBu.transform.SetParent(transform);
            taBu.name = "踏步";
            taBu.material = taBu.mat_cache = this.mat15;
            taBu.materialCode = code6;

            taBu.high = this.high_jing;
            taBu.distance_qiang = this.distance_taBu_qiang;
            taBu.distance_Y = this.distanve_taBu;
            taBu.width = this.width_tbBu;
           

            taBu.Generate(new Vector3(-this.diameter_jing / 2, this.positionY_diBan, 0));
            taBu.transform.localScale = new Vector3(-1, 1, 1);
        }
        private void SetToDiBan()
        {
            // The base slab reaches 0.34 m past the inner wall on each side (0.24 wall + 0.1),
            // e.g. 1.5 + 0.68 = 2.18 m.
            this.diameter_diBan = this.diameter_jing + (this.thickness_jingBi + 0.1f) * 2;

            var dingBan = Instantiate<TongXinYuanComponent>(dingBanPrefabs);
            dingBan.transform.SetParent(transform);
            dingBan.name = "底板";
            dingBan.material = dingBan.mat_cache = this.mat9;
            dingBan.materialCode = code9;

            dingBan.lineNames = "厚,,外径,定位x,";
            // Opening is 0.02 m wider than the 0.3 m pit and is centred on the pit at +x, the side
            // opposite the shaft.
            dingBan.diameterN = radius_keng * 2+ 0.02f;
            dingBan.diameterW = this.diameter_diBan;
            dingBan.thickness = thickness_diBan;
            dingBan.positionN = new Vector2(this.diameter_jing/2-radius_keng, 0);
            // Generated 0.2 m below the bottom reference, then flipped by a y scale of -1.
            dingBan.Generate(new Vector3(0, this.positionY_diBan - thickness_diBan, 0));

            dingBan.transform.localScale = new Vector3(1, -1, 1);
            MaterialObject material = new MaterialObject();
            MaterialObject mat = new MaterialObject();
            material.name = mat.name = dingBan.name;
            material.mat = mat.mat = this.mat9;
            LstMaterials.Add(material);
            LstMats.Add(mat);
            lstComponents.Add(dingBan);
        }

        private void SetToDianCeng()
        {
            // 0.2 m wider than the base slab, so SetToDiBan must run first to set diameter_diBan.
            this.diamerer_dianCeng = this.diameter_diBan + 0.2f;

            var dianCeng = Instantiate<DianCengXuShuiChiComponent>(dianCengPrefabs);
            dianCeng.transform.SetParent(transform);
            dianCeng.name = "垫层";
            dianCeng.material = dianCeng.mat_cache = this.mat10;
            dianCeng.materialCode = code10;

            dianCeng.diameterN = radius_keng * 2 + 0.02f;
            dianCeng.diameterW = this.diamerer_dianCeng;
            dianCeng.thickness_di = this.thickness_dianCeng;
            dianCeng.thickness_bi = this.thickness_dianCeng;
            // The 0.5 m pit depth minus the 0.2 m slab, giving 0.3 m.
            dianCeng.high = this.high_keng - this.thickness_diBan;
            dianCeng.high_foot = this.high_keng - this.thickness_diBan;
            dianCeng.positionN = new Vector2(this.diameter_jing / 2 - radius_keng, 0);


            dianCeng.Generate(new Vector3(0, this.positionY_diBan - thickness_diBan, 0));
            MaterialObject material = new MaterialObject();
            MaterialObject mat = new MaterialObject();
            material.name = mat.name = dianCeng.name;
            material.mat = mat.mat = this.mat10;
            LstMaterials.Add(material);
            LstMats.Add(mat);
            lstComponents.Add(dianCeng);

        }
        /// <summary>
        /// A 0.3 m pit, 0.4 m high, at the well bottom touching the inside of the wall on +x
        /// (diameter_jing/2 - 0.15).
        /// </summary>
        private void SetToJiShuiKeng()
        {
            var jiShuiKeng = Instantiate<JiShuiKengYuanXingComponent>(jiShuiKengPrefabs);
            jiShuiKeng.transform.SetParent(transform);
            jiShuiKeng.name = "集水坑";
            jiShuiKeng.material = jiShuiKeng.mat_cache = this.mat12;
            jiShuiKeng.materialCode = code12;
            jiShuiKeng.lineNames = "直径,高,底厚,";
            jiShuiKeng.diameter = this.radius_keng*2;

            jiShuiKeng.thickness_di = 0.1f;
            jiShuiKeng.thickness_bi = 0.01f;
            jiShuiKeng.high = this.high_keng - 0.1f;
            jiShuiKeng.Generate(new Vector3(this.diameter_jing / 2 - radius_keng, this.positionY_diBan, 0));
            MaterialObject material = new MaterialObject();
            MaterialObject mat = new MaterialObject();
            material.name = mat.name = jiShuiKeng.name;
            material.mat = mat.mat = this.mat12;
            LstMaterials.Add(material);
            LstMats.Add(mat);
            lstComponents.Add(jiShuiKeng);
        }
        /// <summary>
        /// Builds three pipes at one height: two main pipes of diameter mm and 2 × diameter_jing
        /// long, set in opposite directions, and the 放空管 with diameter_zhiFa, 1.5 × diameter_jing
        /// long. None go into lstComponents.
        /// </summary>
        private void SetToShuiGuan()
        {
            for (int i = 0; i < 3; i++)
            {
                var shuiGuan = Instantiate<ShuiGuanComponent>(this.shuiGuanPrefabs);
                shuiGuan.transform.SetParent(transform);
                shuiGuan.name = "主管";
                shuiGuan.material = this.mat13;
                shuiGuan.materialCode = code13;
                shuiGuan.lineNames = "主管径";
                shuiGuan.diameter = this.diameter;
                shuiGuan.length = this.diameter_jing * 2;
                // Recomputed on each pass; positionY still holds high_jing here, so it equals the
                // value SetToZhiDun set. In every pass shuiGuan.diameter is still the main
                // diameter at this line.
                positionY_shuiGuan = -this.positionY + this.distance + shuiGuan.diameter / 1000 / 2;
                if (i == 0)
                {
                    shuiGuan.Generate(new Vector3(0, this.positionY_shuiGuan, 0));
                    shuiGuan.transform.localRotation = Quaternion.Euler(0, -90, 0);
                }
                if (i == 1)
                {
                    shuiGuan.Generate(new Vector3(0, this.positionY_shuiGuan, 0));

                    shuiGuan.transform.localScale = new Vector3(1, 1, -1);
                    
                    shuiGuan.transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                if (i == 2)
                {
                    shuiGuan.name = "放空管";
                    shuiGuan.lineNames = "放空管径";
                    shuiGuan.material = this.mat17;
                    shuiGuan.diameter = this.diameter_zhiFa;
                    shuiGuan.length = this.diameter_jing * 1.5f;
                    shuiGuan.Generate(new Vector3(0, this.positionY_shuiGuan, 0));
                    shuiGuan.transform.localScale = new Vector3(1, 1, -1);
                    shuiGuan.transform.localRotation = Quaternion.Euler(0, 0, 0);
                }


                // Each pipe gets a child sleeve 4 mm wider. It is 0.3 m long and starts 0.03 m
                // inside the wall radius in the pipe's local frame, so it sticks out 0.03 m on
                // each side of the 0.24 m wall.
                var taoGuan = Instantiate<ShuiGuanComponent>(this.shuiGuanPrefabs);
                taoGuan.transform.SetParent(shuiGuan.transform);
                taoGuan.name = "套管";
                taoGuan.material = this.mat2;
                taoGuan.diameter = shuiGuan.diameter + 4;
                taoGuan.length = this.thickness_jingBi + 0.06f;
                taoGuan.Generate(new Vector3(this.diameter_jing / 2 - 0.03f, 0, 0));
                taoGuan.transform.localRotation = Quaternion.Euler(0, 0, 0);


            }
        }
        /// <summary>
        /// Tee at the pipe centre height joining the main and 放空管 diameters; it reads
        /// positionY_shuiGuan, so SetToZhiDun must run before it.
        /// </summary>
        private void SetToZhaFa()
        {
            var siTong = Instantiate<SiTongComponent>(siTongPrefabs);
            siTong.transform.SetParent(transform);
            siTong.name = "三通";
            siTong.diameter_G = this.diameter;
            siTong.diameter_Z = this.diameter_zhiFa;
            siTong.Generate(new Vector3(0, this.positionY_shuiGuan, 0));
            siTong.transform.localRotation = Quaternion.Euler(0, 90, 0);
        }
        /// <summary>
        /// Rebuilds from scratch; if the table has nothing for this diameter, the build stops with
        /// empty lists and complete left false.
        /// </summary>
        public override void Generate(Vector3 uIPosition)
        {
            Init();
            this.complete = false;
            this.lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.BUILD;

            parmeter = new List<ZhaFaFactroy.ZhaFaPar>();
            parmeter = this.zhaFaFactory.ParFactroy(this.diameter);

            if (parmeter == null) return;
           
            GetValue(parmeter);

           
            // Clamps in metres, maximum first and then minimum, so a table minimum above 3 m wins.
            // Example: 3500 mm becomes 3000.
            if (this.high_fuTu / 1000 > this.high_fuTuMax)
            {
                this.high_fuTu = this.high_fuTuMax * 1000;
            }

            if (this.high_fuTu / 1000 < this.high_fuTuMin)
            {
                this.high_fuTu = this.high_fuTuMin * 1000;
            }

            this.high_jing = this.high_fuTu / 1000 + this.diameter / 1000 + this.distance;
            positionY = 0;
            // Order matters: the pier sets the bottom and pipe heights used by the tee and pipes;
            // the cover stack goes top-down, the wall after the slab and the cushion after the
            // base slab.
            SetToZhiDun();
            SetToZhaFa();
            SetToShuiGuan();

            SetToJingGai();
            SetToZhiZuo();
            SetToErQiTong();
            SetToJingTong();
            SetToGaiBan();
            SetToJingBi();
            SetToTaBu();
            SetToDiBan();
            SetToDianCeng();
            SetToJiShuiKeng();
            this.complete = true;
            this.cameraDistance = 15;

            // Depth dimension from the bottom to the slab underside; the gap between them equals
            // depth.
            CreateLineObject(
                DrawlineStyleEnum.scaleLine,
                new Vector3(this.diameter_jing / 2 + this.thickness_jingBi, positionY_diBan,0),
                new Vector3(this.diameter_jing / 2 + this.thickness_jingBi, positionY_dingBan,0),
                new Vector3(0.5f, 0, 0),
                "井深:" + this.depth.ToString() + "m"
            );

            // Inner diameter across the well at the slab top, offset up by high_kong + 1.
            CreateLineObject(
                DrawlineStyleEnum.scaleLine,
                new Vector3(this.diameter_jing / 2, -this.thickness_jingGai * 4 - this.high_kong, 0),
                new Vector3(-this.diameter_jing / 2, -this.thickness_jingGai * 4 - this.high_kong, 0),
                new Vector3(0, this.high_kong + 1, 0),
                "内径:" + this.diameter_jing.ToString() + "m"
            );
            // Pipe spacing from the bottom up by distance, drawn outside the wall on z.
            CreateLineObject(
                DrawlineStyleEnum.scaleLine,
                new Vector3(0, this.positionY_diBan, this.diameter_jing / 2 + this.thickness_jingBi),
                new Vector3(0, this.positionY_diBan + this.distance, this.diameter_jing / 2 + this.thickness_jingBi),
                new Vector3(0, 0, 0.3f),
                "管距:" + this.distance.ToString() + "m"
            ); 
            // Cover height from ground level 0 down to the clamped high_fuTu in metres.
            CreateLineObject(
                DrawlineStyleEnum.scaleLine,
                new Vector3(0, 0, 0),
                new Vector3(0, -this.high_fuTu / 1000 , 0),
                new Vector3(0,0, this.diameter_jing/2+this.thickness_jingBi + 0.5f),
                "覆土深:" + (this.high_fuTu / 1000).ToString() + "m"
            );

           

            CreateLineObject(
                DrawlineStyleEnum.altitudeLine,
               new Vector3(this.diameter_jing /2 + 0.7f,0,0),
                new Vector3(0, 1, 0),
                new Vector3(0, 0, 0), "▽ " + this.designElevation.ToString());

            SetToPositionRotation(uIPosition, 0);
        }

        /// <summary>
        /// Once built and outside the component view, the wall switches to mat5 (header 玻璃) with
        /// its MeshCollider off while the main camera's ModelCamera is nearer than cameraDistance
        /// (15). Farther away, mat6 and the collider come back.
        /// </summary>
        private void LateUpdate()
        {
            if (complete == false || jingBi == null) return;
            ModelCamera modelCamera = Camera.main.GetComponent<ModelCamera>();
            if (modelCamera == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }

            // Outside the component view, the first frame only resets the wall material. The
            // distance test starts on the next frame, once matIsChangeFlag is set.
            if (CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)
            {
                lstComponents[touMingId].meshRenderer.material = this.mat6;
                if (matIsChangeFlag)
                {
                    if (modelCamera.GetDistance() < cameraDistance)
                    {
                        // Overrides the mat6 set at the top of this branch in the same frame.
                        jingBi.meshRenderer.material = this.mat5;
                        jingBi.GetComponent<MeshCollider>().enabled = false;
                    }
                    else
                    {
                        lstComponents[touMingId].meshRenderer.material = this.mat6;
                        jingBi.GetComponent<MeshCollider>().enabled = true;
                    }
                }
                matIsChangeFlag = true;
            }
            else
            {
                // Entering the component view restores the wall once and clears the flag, so the
                // next change of view starts again with a reset frame.
                if (matIsChangeFlag)
                {
                    lstComponents[touMingId].meshRenderer.material = this.mat6;
                    jingBi.GetComponent<MeshCollider>().enabled = true;
                    matIsChangeFlag = false;
                }
            }
            // Runs every frame once the model is complete and a ModelCamera was found.
            DestroyModelLine();
        }
    }
}
