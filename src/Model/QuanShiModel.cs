/*
 * Builds a parametric 3D model of a walled pit with filter layers and retaining walls from one
 * volume value and the Inspector settings. Generate asks QuanShiFactroy for a parameter list for
 * the rounded volume and reads the pit width, sand-pit width and earthwork volumes from it. It
 * then derives shared widths and angle offsets into private fields. A fixed sequence of SetTo…
 * builders instantiates component prefabs, sizes and places them from those fields, and records
 * most of them in the base class lists. After the build, LateUpdate swaps the top cover between
 * its normal and transparent material based on camera distance and display mode.
 */
using Bim.Component;
using System.Collections.Generic;
using UnityEngine;
using static Bim.Model.QuanShiFactroy;

namespace Bim.Model
{
    public class QuanShiModel : BaseModel
    {
        /// <summary>
        /// 体积
        /// </summary>
        public float volume = 50; 
        /// <summary>
        /// The two opening angles are limited to 90–180 in the Inspector. Generate copies them into
        /// angle_dangQiangL/R and raises any value at or below 90.1 to 90.1 before using them.
        /// </summary>
        [Header("右挡墙张口角度"), Range(90, 180)] public float angle_dangQiang_R = 135;
        [Header("左挡墙张口角度"), Range(90, 180)] public float angle_dangQiang_L = 135;
        [Header("挡墙平行方向长度"), Range(0, 255)] public float length_dangQiangX = 3;
        [Header("左挡墙垂直方向长度"), Range(0, 255)] public float length_dangQiangYL = 10;
        [Header("右挡墙垂直方向长度"), Range(0, 255)] public float length_dangQiangYR = 10;
        /// <summary>
        /// Holds the soil bearing value. Nothing in this file reads or writes it.
        /// </summary>
        public float diJiYingLi;
        /// <summary>
        /// Working copies of the opening angles. Generate fills them from the public fields,
        /// clamped to at least 90.1, and the filter layers read them in place of the raw Inspector
        /// values.
        /// </summary>
        private float angle_dangQiangR = 135,angle_dangQiangL = 135;
        private float width_quanShi;
        public float depth = 2.3f;
        /// <summary>
        /// The wall bottom width starts at 1.32, but Generate always recomputes it as top width +
        /// depth × slope. With the defaults that is 0.4 + 2.3 × 0.4 = 1.32.
        /// </summary>
        private float width_shiQiangDing = 0.4f, width_shiQiangDi = 1.32f;//池壁-顶部厚度、池壁-底部厚度
        private float ratio_shiQiang = 0.4f, high_shiQiangJiChuQ = 0.7f;//池壁-斜率、池壁-高度 
        private float width_chenShaChi, thickness_diBan = 0.4f, thickness_tongChiDi = 0.1f;//沉砂池-长宽、底板-厚度、沉砂池-底厚度
        private float high_chenShaChi = 0.8f, high_shiQiangJiChuH = 0;//沉砂池-高度、池壁-距沉砂池底部高度
        private float width_quanShiDi;
        private float thickness_dingGai = 0.12f;//顶盖-厚度
        /// <summary>
        /// diameter_kong is in the same units that SetToKongGai divides by 1000, so 800 becomes
        /// 0.8. That equals radius_kong × 2, which the cover opening and support placement rely on.
        /// </summary>
        private float diameter_kong = 800, thickness_kongGai = 0.06f, radius_kong = 0.4f;//孔板-直径、孔板-厚度、孔板-半径
        private float high_tongFeng = 1.5f, diameter_tongFeng = 100;//通风管-高度、通风管-口径
        private int number_lvGuan = 3;//滤水管数量
        private float length_lvGuan = 5;//滤水管长度
        private float high_dangQiang = 2.5f, width_dangQiangDing = 0.4f;//挡墙-高度、挡墙-顶宽
        private float ratio_dangQiang = 0.2f, high_dangQiangJiChu = 0.4f;//挡墙-斜率、挡墙-基础高度
        private float width_dangQiangDi;
        private float radiusShanUp = 12.8f;//上表面半径
        private float ratio_lvLiaoKaiWa = 1;//滤料开挖比
        public float distance_lvLiaoPot = 0.7f;//滤料与池壁距离
        private float thickness_caoPi = 0.12f;//草皮的厚度
        private float thickness_nianTuShang = 0.2f, thickness_nianTuXia = 0.12f;//表层黏土厚度、底层黏土厚度
        private float thickness_hunSha = 0.3f, thickness_cuSha = 0.3f, thickness_liShi = 0.5f, thickness_kuanShi = 1;//滤料层厚度

        /// <summary>
        /// Both values are derived in Generate. widthShanUp is the starting width for the top
        /// filter layer, and SetToLvLiao shrinks it layer by layer.
        /// </summary>
        private float widthShanUp,lengthShanUp;//取料层和草皮层的扇面长与圆心角度
        private float angle_dangQiang;//上底与边墙和底面的夹角度数
        private float width_lvLiao;
        /// <summary>
        /// Horizontal insets at the left and right wall corners, derived in Generate from the
        /// opening half-angles. The lvLiao pair uses the retaining-wall bottom width and the caoPi
        /// pair uses its sloped run.
        /// </summary>
        private float off_lvLiaoL, off_lvLiaoR, off_caoPiL, off_caoPiR;//滤料偏移L,r,草皮偏移L,r
        /// <summary>
        /// Index of the top cover's entry in LstMats. Because each add to LstMats during the build
        /// is paired with an add to lstComponents, LateUpdate uses the same index in lstComponents.
        /// </summary>
        private int touMingId;

        private float diameter_shuiGuan = 75, radius_shuiGuan = 0.075f / 2;//水管直径
        private float diameter_lvGuan = 63, radius_lvGuan = 0.063f / 2;//滤水管口径

        [Header("通风管")] public Material mat1;
        [Header("顶盖")] public Material mat2;
        [Header("池壁")] public Material mat3;
        [Header("挡墙")] public Material mat5;
        [Header("底板")] public Material mat6;
        [Header("砼池底")] public Material mat7;
        [Header("供水管")] public Material mat8;
        [Header("冲砂管")] public Material mat9;
        [Header("渗管")] public Material mat10;
        [Header("套管")] public Material mat11;
        [Header("草皮")] public Material mat12;
        [Header("黏土")] public Material mat13;
        [Header("混砂")] public Material mat14;
        [Header("粗砂")] public Material mat15;
        [Header("砾砂")] public Material mat16;
        [Header("块石")] public Material mat17;
        [Header("透明")] public Material mat18;
        [Header("孔盖")] public Material mat19;
        [Header("溢水管")] public Material mat20;
        [Header("钢梯")] public Material mat21;
        [Header("支座")] public Material mat22;
        /// <summary>
        /// Material codes matched by number to mat1…mat22 above. Each builder copies the matching
        /// code into its component's materialCode.
        /// </summary>
        public string code1, code2, code3, code5, code6, code7, code8, code9, code10, code11, code12, code13, code14, code15, code16, code17, code19, code20, code21, code22;
       //工料材料码
        public string codeKaiWa, codeHuiTian;//开挖土方工料码，回填土方工料码
        /// <summary>
        /// Filled from the factory parameters "volumeKaiWa" and "volumeHuiTian" on each Generate,
        /// so any Inspector value is overwritten.
        /// </summary>
        public float volume_KaiWa, volume_HuiTian;//开挖土方，回填土方     
        /// <summary>
        /// 池壁组件
        /// </summary>
        public ChiBiQuanShiComponent chiBiPrefabs;
        public DingBanQuanShiComponent dingBanPrefabs;
        /// <summary>
        /// 顶板
        /// </summary>
        public DingBanQuanShiComponent dingGai;
        public TongFengGuanComponent tongFengGuanPrefabs;
        /// <summary>
        /// 挡墙
        /// </summary>
        public DangQiangQuanShiComponent dangQiangPrefabs;
        /// <summary>
        /// 水管
        /// </summary>
        public ShuiGuanComponent shuiGuanPrefabs;
        /// <summary>
        /// 底板
        /// </summary>
        public DiBanQuanShiComponent diBanPrefabs;

        public LvLiaoQuanShiComponent LvLiaoCengPrefabs;

        public YuanZhuTiComponent yuanZhuTiPrefabs;

        public TaBuComponent PaTiPrefabs;

        public YuanTong2Component zhiZuoPrefabs;

        /// <summary>
        /// Supplies the parameter list for a whole-number volume. It is created once per model and
        /// reused on every Generate.
        /// </summary>
        QuanShiFactroy quanShiFactory = new QuanShiFactroy();
        /// <summary>
        /// Replaced on each Generate with the factory's list for the current volume.
        /// </summary>
        private List<QuanShiPar> parmeter;
        /// <summary>
        /// Looks up a parameter by exact Name. If no entry matches, Find yields null, IndexOf
        /// returns -1, and the method returns 0. With duplicate names, the first match wins.
        /// </summary>
        float GetValue(List<QuanShiPar> parmeter, string name)
        {
            int index = parmeter.IndexOf(parmeter.Find(a => a.Name == name));
            if (index < 0 || index >= parmeter.Count)
                return 0;
            return parmeter[index].Value;
        }

        /// <summary>
        /// Pulls the four values the builders need from the factory list. A name the factory does
        /// not supply leaves the corresponding field at 0.
        /// </summary>
        void GetValue(List<QuanShiPar> parmeter)
        {
            // width_quanShi is read by nearly every builder for sizes and placement, so this must
            // run before any SetTo… call.
            width_quanShi = GetValue(parmeter, "length");//池宽           
            width_chenShaChi = GetValue(parmeter, "width_chi"); // 计算沉沙池宽
            volume_KaiWa = GetValue(parmeter, "volumeKaiWa");
            volume_HuiTian = GetValue(parmeter, "volumeHuiTian");
        }
        /// <summary>
        /// 通风管
        /// </summary>
        void SetToTongFengGuan()
        {
            TongFengGuanComponent tongFeng = Instantiate(tongFengGuanPrefabs);  //管子
            tongFeng.transform.SetParent(transform);
            tongFeng.name = "通风管";
            tongFeng.material = mat1;
            tongFeng.materialCode = code1;
            tongFeng.diameter_guan = diameter_tongFeng;//管子外径
            tongFeng.radius_huan = 0.1f;
            tongFeng.high = high_tongFeng;
            // Placed 0.1 inside the back edge (z = -width_quanShi). It is only parented, not added
            // to the material or component lists.
            tongFeng.Generate(new Vector3(0, 0, -width_quanShi + 0.1f));
        }
        /// <summary>
        /// 孔盖
        /// </summary>
        void SetToKongGai()
        {
            // Builds the cover plate over the opening. Its centre sits at z = -(radius_kong + 0.4)
            // = -0.8, the same z used for the top cover's hole and the support ring.
            YuanZhuTiComponent KongGai = Instantiate(yuanZhuTiPrefabs);//盖子
            KongGai.transform.SetParent(transform);
            KongGai.name = "孔盖";
            KongGai.material = KongGai.mat_cache = mat19;
            KongGai.materialCode = code19;
            KongGai.high = thickness_kongGai;
            KongGai.diameter = diameter_kong / 1000;
            // Moved down by its own thickness of 0.06 below the model's top.
            KongGai.Generate(new Vector3(0, -thickness_kongGai, -(radius_kong + 0.4f)));
            // Two separate MaterialObject instances with identical data go to LstMaterials and
            // LstMats, keeping both lists the same length as lstComponents. The other builders
            // repeat this pattern.
            MaterialObject lm = new MaterialObject { name = KongGai.name, mat = mat19 };
            MaterialObject lms = new MaterialObject { name = KongGai.name, mat = mat19 };
            LstMaterials.Add(lm);
            LstMats.Add(lms);
            lstComponents.Add(KongGai);
        }
        /// <summary>
        /// 顶盖
        /// </summary>
        void SetToDingGai()
        {
            // Stores the instance in the dingGai field, which LateUpdate uses for material and
            // collider swaps.
            dingGai = Instantiate(dingBanPrefabs);
            dingGai.transform.SetParent(transform);
            dingGai.name = "顶盖";
            dingGai.material = dingGai.mat_cache = mat2;
            dingGai.materialCode = code2;
            // The square plate covers the pit plus the top-wall width on each side. For example, a
            // 4 m pit gives 4 + 0.4 × 2 = 4.8.
            dingGai.length = dingGai.width = width_quanShi + width_shiQiangDing * 2;
            dingGai.thickness = thickness_dingGai;
            // The hole is 0.06 larger than the cover plate: 0.8 + 0.06 = 0.86.
            dingGai.diameter = radius_kong * 2 + 0.06f;
            // The hole position is measured in the plate's local frame. With length L, z = L −
            // 1.2, and the plate origin is at z = −width_quanShi − 0.4. For a 4 m pit that gives
            // −4.4 + 3.6 = −0.8, which lines up with the cover plate.
            dingGai.positionN = new Vector2(dingGai.length / 2, dingGai.length - (radius_kong + 0.4f + width_shiQiangDing));
            dingGai.Generate(new Vector3(-dingGai.length / 2, 0, -width_quanShi - width_shiQiangDing));
            MaterialObject dg = new MaterialObject { name = dingGai.name, mat = mat2 };
            MaterialObject dgs = new MaterialObject { name = dingGai.name, mat = mat2 }; ;
            LstMaterials.Add(dg);
            LstMats.Add(dgs);
            lstComponents.Add(dingGai);
            // Records this entry's index. After clearing, only the cover plate and this plate have
            // been added, so the index is 1 in both LstMats and lstComponents.
            touMingId = LstMats.Count - 1;
        }
        /// <summary>
        /// 挡墙
        /// </summary>
        void SetToDangQiang()
        {
            DangQiangQuanShiComponent dangqiang = Instantiate(dangQiangPrefabs);//挡墙
            dangqiang.transform.SetParent(transform);
            dangqiang.name = "截水墙";
            dangqiang.material = dangqiang.mat_cache = mat5;
            dangqiang.materialCode = code5;
            // The walls span the pit width plus both wall bottom widths: width + 2 × 1.32 with the
            // defaults.
            dangqiang.distance = width_quanShi + width_shiQiangDi * 2;
            dangqiang.high_dangQiang = high_dangQiang;
            dangqiang.high_dangQiangJiChu = high_dangQiangJiChu;
            dangqiang.length_dangQiangX = length_dangQiangX;
            dangqiang.length_dangQiangYL = length_dangQiangYL;
            dangqiang.length_dangQiangYR = length_dangQiangYR;
            dangqiang.angle_dangQiang_L = angle_dangQiang_L;
            dangqiang.angle_dangQiang_R = angle_dangQiang_R;
            dangqiang.width_dangQiangDing = width_dangQiangDing;
            dangqiang.ratio_dangQiang = ratio_dangQiang;
            dangqiang.angleQuanShiQiang = 68;
            // The base is lowered below the pit floor by the foundation height: y = −2.3 − 0.12 −
            // 0.4 = −2.82. The z shift equals the slope run of the exposed height: (2.5 − 0.4) ×
            // 0.2 = 0.42.
            dangqiang.Generate(new Vector3(0, -depth - thickness_dingGai - high_dangQiangJiChu, -(high_dangQiang - high_dangQiangJiChu) * ratio_dangQiang));
            MaterialObject dq = new MaterialObject { name = dangqiang.name, mat = mat5 };
            MaterialObject dqs = new MaterialObject { name = dangqiang.name, mat = mat5 };
            LstMaterials.Add(dq);
            LstMats.Add(dqs);
            lstComponents.Add(dangqiang);
        }
        /// <summary>
        /// 池壁
        /// </summary>
        void SetToShiBi()
        {
            // width_quanShiDi is set only here, so SetTongDi, which reads it, must run after this
            // method.
            width_quanShiDi = width_quanShi - width_chenShaChi;
            ChiBiQuanShiComponent chiBi = Instantiate(chiBiPrefabs);//池壁
            chiBi.transform.SetParent(transform);
            chiBi.name = "池壁";
            chiBi.material = chiBi.mat_cache = mat3;
            chiBi.materialCode = code3;
            chiBi.length = chiBi.width = width_quanShi;
            chiBi.high = depth;
            chiBi.highBaseQ = high_shiQiangJiChuQ;
            chiBi.thickness = width_shiQiangDing;
            chiBi.ratio = ratio_shiQiang;
            // The base height above the sand pit is sand-pit height plus floor thickness: 0.8 +
            // 0.4 = 1.2. It is stored in the field and passed to the component.
            chiBi.highbaseH = high_shiQiangJiChuH = high_chenShaChi + thickness_diBan;
            chiBi.lengthKeng = width_chenShaChi + thickness_diBan;

            // The corner origin is offset outward by the wall bottom width on x and z. It is
            // lowered to y = −2.3 − 0.7 − 0.12 = −3.12 with the defaults.
            chiBi.Generate(new Vector3(-width_quanShi / 2 - width_shiQiangDi, -depth - high_shiQiangJiChuQ - thickness_dingGai, -width_quanShi - width_shiQiangDi));
            MaterialObject cb = new MaterialObject { name = chiBi.name, mat = mat3 };
            MaterialObject cbs = new MaterialObject { name = chiBi.name, mat = mat3 };
            LstMaterials.Add(cb);
            LstMats.Add(cbs);
            lstComponents.Add(chiBi);
        }
        /// <summary>
        ///底板
        /// </summary>
        void SetToDiBan()
        {
            DiBanQuanShiComponent diBan = Instantiate(diBanPrefabs);//底板
            diBan.transform.SetParent(transform);
            diBan.name = "底板";
            diBan.material = diBan.mat_cache = mat6;
            diBan.materialCode = code6;
            diBan.length = width_quanShi;
            diBan.widthChi = width_chenShaChi;
            diBan.widthDi = width_quanShi - width_chenShaChi;
            diBan.thickness = thickness_diBan;
            diBan.depth = high_chenShaChi;
            // Placed under the sand pit and the floor thickness: y = −0.12 − 2.3 − 0.4 − 0.8 =
            // −3.62 with the defaults.
            diBan.Generate(new Vector3(-width_quanShi / 2, -thickness_dingGai - depth - thickness_diBan - high_chenShaChi, -width_quanShi));
            MaterialObject db = new MaterialObject { name = diBan.name, mat = mat6 };
            MaterialObject dbs = new MaterialObject { name = diBan.name, mat = mat6 };
            LstMaterials.Add(db);
            LstMats.Add(dbs);
            lstComponents.Add(diBan);
        }
        /// <summary>
        /// Builds the thin concrete bottom of the sand pit using the floor component prefab, with
        /// no hole thickness and a 0.1 thickness.
        /// </summary>
        void SetTongDi()
        {
            // Re-derives the sand-pit width from width_quanShiDi set in SetToShiBi. Because that
            // value was width − sand-pit width, this gives back the same number.
            width_chenShaChi = width_quanShi - width_quanShiDi;
            DiBanQuanShiComponent chenShaDi = Instantiate(diBanPrefabs);//沉沙池底
            chenShaDi.transform.SetParent(transform);
            chenShaDi.name = "沉砂池";
            chenShaDi.material = chenShaDi.mat_cache = mat7;
            chenShaDi.materialCode = code7;
            chenShaDi.length = width_quanShi;
            chenShaDi.widthChi = width_chenShaChi;
            chenShaDi.widthDi = width_quanShi - width_chenShaChi;
            chenShaDi.thickness = thickness_tongChiDi;
            chenShaDi.thicknessKong = 0;

            chenShaDi.depth = high_chenShaChi;
            // Sits at y = −0.12 − 2.3 − 0.8 = −3.22, which is 0.4 above the floor's origin.
            chenShaDi.Generate(new Vector3(-width_quanShi / 2, -thickness_dingGai - depth - high_chenShaChi, -width_quanShi));
            MaterialObject cc = new MaterialObject { name = chenShaDi.name, mat = mat7 };
            MaterialObject ccs = new MaterialObject { name = chenShaDi.name, mat = mat7 };
            LstMaterials.Add(cc);
            LstMats.Add(ccs);
            lstComponents.Add(chenShaDi);
        }
        /// <summary>
        /// 水管
        /// </summary>
        void SetToShuiGuan()
        {
            // Creates three pipes, and the loop index picks each pipe's material, label, height
            // and rotation. These pipes and their sleeves are parented to the model but not added
            // to the material or component lists.
            for (int i = 0; i < 3; i++)
            {
                ShuiGuanComponent shuiGuan = Instantiate(shuiGuanPrefabs);//水管
                shuiGuan.transform.SetParent(transform);
                shuiGuan.diameter = diameter_shuiGuan;
                shuiGuan.length = 5;
                if (i == 0)
                {
                    shuiGuan.material = mat20;
                    shuiGuan.materialCode = code20;
                    shuiGuan.name = "溢水管";
                    // lineNames is built from a label and a size, for example "管径,300". The third
                    // pipe gets the label with no number.
                    shuiGuan.lineNames = "管径," + 300.ToString();
                    // The first pipe sits 0.3 below the top cover. The second sits at the pit
                    // floor and the third at the sand-pit bottom, all 0.2 inside the back edge.
                    shuiGuan.Generate(new Vector3(0, -thickness_dingGai-0.3f, -width_quanShi+0.2f));
                    shuiGuan.transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                else if (i == 1)
                {
                    shuiGuan.material = mat8;
                    shuiGuan.materialCode = code8;
                    shuiGuan.name = "供水管";
                    shuiGuan.lineNames = "管径,"+2300.ToString();
                    shuiGuan.Generate(new Vector3(0, -depth-thickness_dingGai, -width_quanShi + 0.2f));
                    shuiGuan.transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                else
                {
                    shuiGuan.material = mat9;
                    shuiGuan.materialCode = code9;
                    shuiGuan.name = "冲砂管";
                    shuiGuan.lineNames = "管径,";
                    shuiGuan.Generate(new Vector3(0, -depth - high_chenShaChi, -width_quanShi+0.2f));
                    shuiGuan.transform.localRotation = Quaternion.Euler(0, 120, 0);
                }
                // Each sleeve is a child of its pipe, so Generate at (0.1, 0, 0) and the zero
                // rotation are relative to that pipe's transform.
                ShuiGuanComponent taoGuan = Instantiate(shuiGuanPrefabs);//套管
                taoGuan.transform.SetParent(shuiGuan.transform);
                taoGuan.material = mat11;
                taoGuan.materialCode = code11;
                taoGuan.name = "套管";
                // The sleeve is one unit wider than the pipe, in the same diameter units the pipe
                // uses.
                taoGuan.diameter = diameter_shuiGuan + 1;
                if (i== 0)
                {
                    // Sleeve lengths follow the wall thickness at each pipe's height. The top pipe
                    // uses top width + 0.3 = 0.7; the others use bottom width + 0.1 = 1.42 and +
                    // 0.4 = 1.72 with the defaults.
                    taoGuan.length = width_shiQiangDing + 0.3f;
                }
                else if(i==1)
                {
                    taoGuan.length = width_shiQiangDi + 0.1f;
                }
                else
                {
                    taoGuan.length = width_shiQiangDi + 0.4f;
                }

                taoGuan.Generate(new Vector3(0.1f, 0, 0));
                taoGuan.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
        }
        /// <summary>
        /// 放滤管
        /// </summary>
        void SetToLvGuan()
        {
            // Spaces three filter pipes a quarter of the pit width apart, centred on x = 0. A 4 m
            // pit gives x = −1, 0 and 1.
            float step = width_quanShi / 4;
            for (int i = 0; i < 3; i++)
            {
                ShuiGuanComponent lvGuan = Instantiate(shuiGuanPrefabs);//放滤水管水
                lvGuan.transform.SetParent(transform);
                lvGuan.material = mat10;
                lvGuan.materialCode = code10;
                lvGuan.name = "滤水管";
                lvGuan.diameter = diameter_lvGuan;
                lvGuan.length = 5;
                if (i == 0)
                {
                    lvGuan.Generate(new Vector3(-step, -depth, -0.2f));
                    // The rotations −105, −90 and −75 fan the outer pipes 15 degrees either side
                    // of the middle one.
                    lvGuan.transform.localRotation = Quaternion.Euler(0, -105, 0);
                }
                else if (i == 1)
                {
                    lvGuan.Generate(new Vector3(0, -depth, -0.2f));
                    lvGuan.transform.localRotation = Quaternion.Euler(0, -90, 0);
                }
                else
                {
                    lvGuan.Generate(new Vector3(step, -depth, -0.2f));
                    lvGuan.transform.localRotation = Quaternion.Euler(0, -75, 0);
                }
                ShuiGuanComponent taoGuan = Instantiate(shuiGuanPrefabs);//套管
                taoGuan.transform.SetParent(lvGuan.transform);
                taoGuan.material = mat11;
                taoGuan.materialCode = code11;
                taoGuan.name = "套管";
                // The sleeve is 10 diameter units wider than the filter pipe. Its length is bottom
                // width + 0.3, which is 1.62 with the defaults.
                taoGuan.diameter = diameter_lvGuan + 10;
                taoGuan.length = width_shiQiangDi + 0.3f;
                taoGuan.Generate(new Vector3(0.1f, 0, 0));
                taoGuan.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
        }
        /// <summary>
        /// 滤料层
        /// </summary>
        void SetToLvLiao()
        {
            // Running depth below the top. Each layer is generated at −offsetY, and offsetY then
            // grows by that layer's thickness. With the defaults the tops fall at 0, 0.12, 0.32,
            // 0.62, 0.92, 1.42 and 2.42.
            float offsetY = 0;
            // Half the difference between the right and left corner insets. It shifts the layer
            // centres on x when the two wall angles differ, and is zero when they are equal.
            float offsetCenterX = (off_lvLiaoR - off_lvLiaoL) / 2;//滤料层底部中心相对滤料层顶部中心位置
            float offsetcaopiX = (off_caoPiR - off_caoPiL) / 2;
            //滤料层参数设置
            thickness_nianTuShang = depth - (high_dangQiang - high_dangQiangJiChu);
            // Carries each layer's bottom width into the next layer's top width, so the seven
            // layers taper continuously by thickness × excavation ratio.
            float tempWidthShanDown = 0;
            // The layer index fixes the order from top to bottom, and each branch sets that
            // layer's name, material, thickness and widths.
            for (int i = 0; i < 7; i++)
            {
                LvLiaoQuanShiComponent lvLiaoQ = Instantiate(LvLiaoCengPrefabs);//滤料层
                lvLiaoQ.transform.SetParent(transform);
                lvLiaoQ.lengthShanBin = width_lvLiao / 2;

                lvLiaoQ.angleR = angle_dangQiangR;
                lvLiaoQ.angleL = angle_dangQiangL;
                lvLiaoQ.ratioKaiWa = ratio_lvLiaoKaiWa;
                MaterialObject lvLiaoQ_M = new MaterialObject();
                MaterialObject lvLiaoQ_MS = new MaterialObject();
                if (i == 0)
                {
                    lvLiaoQ.name = "草皮层";
                    lvLiaoQ.material = lvLiaoQ.mat_cache = mat12;
                    lvLiaoQ.materialCode = code12;
                    lvLiaoQ.lineNames = ", 扇面长,半径r,圆心定位d,开挖坡比";
                    lvLiaoQ.thickness = thickness_caoPi;
                    lvLiaoQ.radius = radiusShanUp;
                    //滤料顶面尺寸设置
                    lvLiaoQ.lengthShanBin = (width_lvLiao + width_shiQiangDing) / 2;
                    lvLiaoQ.widthShanUp = widthShanUp + width_shiQiangDing;
                    // The grass layer's bottom is its top minus thickness × ratio. With
                    // widthShanUp = W, the top is W + 0.4 and the bottom is W + 0.28.
                    tempWidthShanDown = lvLiaoQ.widthShanUp - ratio_lvLiaoKaiWa * thickness_caoPi;
                    lvLiaoQ.widthShanDown = tempWidthShanDown;
                    lvLiaoQ.width_kong = width_shiQiangDing;
                    //滤料起始位置设置
                    lvLiaoQ.positionStartX = -width_shiQiangDing - width_quanShi / 2 + offsetcaopiX;
                    //滤料终点位置设置
                    lvLiaoQ.positionEndX = width_shiQiangDing + width_quanShi / 2 + offsetcaopiX;
                    lvLiaoQ.Generate(new Vector3(-offsetcaopiX, 0, 0));
                    offsetY += thickness_caoPi;
                    lvLiaoQ_M.name = lvLiaoQ_MS.name = lvLiaoQ.name;
                    lvLiaoQ_M.mat = lvLiaoQ_MS.mat = mat12;
                }
                else if (i == 1)
                {
                    lvLiaoQ.name = "表层黏土";
                    lvLiaoQ.material = lvLiaoQ.mat_cache = mat13;
                    lvLiaoQ.materialCode = code13;
                    lvLiaoQ.lineNames = "厚,,,,";
                    lvLiaoQ.thickness = thickness_nianTuShang;
                    // The radius shrinks by the same amount as the width: 12.8 − 0.12 = 12.68
                    // here.
                    lvLiaoQ.radius = radiusShanUp - thickness_caoPi * ratio_lvLiaoKaiWa;
                    //滤料顶面尺寸设置
                    lvLiaoQ.lengthShanBin = (width_lvLiao + width_shiQiangDing) / 2;
                    lvLiaoQ.widthShanUp = tempWidthShanDown;
                    lvLiaoQ.widthShanDown = tempWidthShanDown - thickness_nianTuShang * ratio_lvLiaoKaiWa;
                    // Taking off the wall-top width here hands the narrower, wall-free width to
                    // the lower layers. These use width_kong = 0 and are shifted on z by
                    // width_shiQiangDing instead. For example, W + 0.08 becomes W − 0.32.
                    tempWidthShanDown = lvLiaoQ.widthShanDown - width_shiQiangDing;
                    lvLiaoQ.width_kong = width_shiQiangDing;
                    //滤料起始位置设置
                    lvLiaoQ.positionStartX = -width_shiQiangDing - width_quanShi / 2 + offsetcaopiX;
                    //滤料终点位置设置
                    lvLiaoQ.positionEndX = width_shiQiangDing + width_quanShi / 2 + offsetcaopiX;
                    lvLiaoQ.Generate(new Vector3(-offsetcaopiX, -offsetY, 0));
                    offsetY += thickness_nianTuShang;
                    lvLiaoQ_M.name = lvLiaoQ_MS.name = lvLiaoQ.name;
                    lvLiaoQ_M.mat = lvLiaoQ_MS.mat = mat13;
                }
                else if (i == 2)
                {
                    lvLiaoQ.name = "混砂";
                    lvLiaoQ.material = lvLiaoQ.mat_cache = mat14;
                    lvLiaoQ.materialCode = code14;
                    lvLiaoQ.lineNames = "厚,,,,";
                    lvLiaoQ.width_kong = 0;
                    lvLiaoQ.thickness = thickness_hunSha;
                    // Gives 12.8 − 0.32 = 12.48. That is radiusShanUp minus how far this layer's
                    // top width, W − 0.32, has shrunk from W.
                    lvLiaoQ.radius = radiusShanUp - (thickness_caoPi + thickness_nianTuShang) * ratio_lvLiaoKaiWa;
                    lvLiaoQ.widthShanUp = tempWidthShanDown;
                    tempWidthShanDown -= thickness_hunSha * ratio_lvLiaoKaiWa;
                    lvLiaoQ.widthShanDown = tempWidthShanDown;
                    lvLiaoQ.Generate(new Vector3(-offsetCenterX, -offsetY, width_shiQiangDing));
                    offsetY += thickness_hunSha;
                    lvLiaoQ_M.name = lvLiaoQ_MS.name = lvLiaoQ.name;
                    lvLiaoQ_M.mat = lvLiaoQ_MS.mat = mat14;
                }
                else if (i == 3)
                {
                    lvLiaoQ.name = "粗砂";
                    lvLiaoQ.material = lvLiaoQ.mat_cache = mat15;
                    lvLiaoQ.materialCode = code15;
                    lvLiaoQ.lineNames = "厚,,,,";
                    // For the lower layers the radius is reduced by the width lost since
                    // widthShanUp. The first of these starts at W − 0.62, so the radius is 12.8 −
                    // 0.62 = 12.18.
                    lvLiaoQ.radius = radiusShanUp - (widthShanUp - tempWidthShanDown);
                    lvLiaoQ.width_kong = 0;
                    lvLiaoQ.thickness = thickness_cuSha;
                    lvLiaoQ.widthShanUp = tempWidthShanDown;
                    tempWidthShanDown -= thickness_cuSha * ratio_lvLiaoKaiWa;
                    lvLiaoQ.widthShanDown = tempWidthShanDown;
                    lvLiaoQ.Generate(new Vector3(-offsetCenterX, -offsetY, width_shiQiangDing));
                    offsetY += thickness_cuSha;
                    lvLiaoQ_M.name = lvLiaoQ_MS.name = lvLiaoQ.name;
                    lvLiaoQ_M.mat = lvLiaoQ_MS.mat = mat15;
                }
                else if (i == 4)
                {
                    lvLiaoQ.name = "砾石";
                    lvLiaoQ.material = lvLiaoQ.mat_cache = mat16;
                    lvLiaoQ.materialCode = code16;
                    lvLiaoQ.lineNames = "厚,,,,";
                    lvLiaoQ.radius = radiusShanUp - (widthShanUp - tempWidthShanDown);
                    lvLiaoQ.width_kong = 0;
                    lvLiaoQ.thickness = thickness_liShi;
                    lvLiaoQ.widthShanUp = tempWidthShanDown;
                    tempWidthShanDown -= thickness_liShi * ratio_lvLiaoKaiWa;
                    lvLiaoQ.widthShanDown = tempWidthShanDown;
                    lvLiaoQ.Generate(new Vector3(-offsetCenterX, -offsetY, width_shiQiangDing));
                    offsetY += thickness_liShi;
                    lvLiaoQ_M.name = lvLiaoQ_MS.name = lvLiaoQ.name;
                    lvLiaoQ_M.mat = lvLiaoQ_MS.mat = mat16;
                }
                else if (i == 5)
                {
                    lvLiaoQ.name = "块石";
                    lvLiaoQ.material = lvLiaoQ.mat_cache = mat17;
                    lvLiaoQ.materialCode = code17;
                    lvLiaoQ.lineNames = "厚,,,,";
                    lvLiaoQ.radius = radiusShanUp - (widthShanUp - tempWidthShanDown);
                    lvLiaoQ.width_kong = 0;
                    lvLiaoQ.thickness = thickness_kuanShi;
                    lvLiaoQ.widthShanUp = tempWidthShanDown;
                    tempWidthShanDown -= thickness_kuanShi * ratio_lvLiaoKaiWa;
                    lvLiaoQ.widthShanDown = tempWidthShanDown;
                    lvLiaoQ.Generate(new Vector3(-offsetCenterX, -offsetY, width_shiQiangDing));
                    offsetY += thickness_kuanShi;
                    lvLiaoQ_M.name = lvLiaoQ_MS.name = lvLiaoQ.name;
                    lvLiaoQ_M.mat = lvLiaoQ_MS.mat = mat17;
                }
                else if (i == 6)
                {
                    lvLiaoQ.name = "底层黏土";
                    lvLiaoQ.material = lvLiaoQ.mat_cache = mat13;
                    lvLiaoQ.materialCode = code13;
                    lvLiaoQ.lineNames = "厚,,,,";
                    lvLiaoQ.radius = radiusShanUp - (widthShanUp - tempWidthShanDown);
                    lvLiaoQ.width_kong = 0;
                    lvLiaoQ.thickness = thickness_nianTuXia;
                    lvLiaoQ.widthShanUp = tempWidthShanDown;
                    tempWidthShanDown -= thickness_nianTuXia * ratio_lvLiaoKaiWa;
                    lvLiaoQ.widthShanDown = tempWidthShanDown;
                    // This is the last layer, so offsetY is not advanced afterwards.
                    lvLiaoQ.Generate(new Vector3(-offsetCenterX, -offsetY, width_shiQiangDing));
                    lvLiaoQ_M.name = lvLiaoQ_MS.name = lvLiaoQ.name;
                    lvLiaoQ_M.mat = lvLiaoQ_MS.mat = mat13;
                }
                // Every layer adds one entry to each list, keeping LstMaterials, LstMats and
                // lstComponents aligned.
                LstMaterials.Add(lvLiaoQ_M);
                LstMats.Add(lvLiaoQ_MS);
                lstComponents.Add(lvLiaoQ);
            }
        }
        /// <summary>
        /// Builds the ladder at the pit's full depth from the floor up, 0.1 inside the back edge
        /// and turned −90 degrees. It is not recorded in the lists.
        /// </summary>
        void SetToGangTi()
        {
            TaBuComponent xiela = Instantiate(PaTiPrefabs);
            xiela.name = "爬梯";
            xiela.transform.SetParent(transform);
            xiela.material = xiela.mat_cache = mat21;
            xiela.materialCode = code21;
            xiela.high = depth;
            xiela.Generate(new Vector3(0, -depth, -0.1f));
            xiela.transform.localRotation = Quaternion.Euler(0, -90, 0);
        }
        /// <summary>
        /// 二期通
        /// </summary>
        void SetToErQiTong()
        {
            // The two-ring support for the cover plate. Its diameters use the same units as
            // diameter_kong, and it is centred at the same z = −0.8 as the opening.
            YuanTong2Component erQi = Instantiate(zhiZuoPrefabs);//支座
            erQi.transform.SetParent(transform);
            erQi.name = "井盖支座";
            erQi.material = erQi.mat_cache = mat22;
            erQi.materialCode = code22;
            erQi.diameter1 = 800;
            erQi.thickness1 = 0.03f;
            erQi.high1 = 0.06f;
            erQi.diameter2 = 700;
            erQi.thickness2 = 0.04f;
            erQi.high2 = 0.06f;
            erQi.Generate(new Vector3(0, 0, -(radius_kong + 0.4f)));
            MaterialObject ztm = new MaterialObject { name = erQi.name, mat = mat22 };
            MaterialObject ztms = new MaterialObject { name = erQi.name, mat = mat22 };
            LstMaterials.Add(ztm);
            LstMats.Add(ztms);
            lstComponents.Add(erQi);
        }

        /// <summary>
        /// 生成模型
        /// </summary>
        /// <param name="uIPosition"></param>
        public override void Generate(Vector3 uIPosition)
        {
            // A volume of 0 builds nothing and leaves any earlier children and lists unchanged.
            if (volume == 0)
                return;
            Init();
            // Stops LateUpdate from touching dingGai or lstComponents while they are being
            // rebuilt. It is set back to true only after every builder has run.
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.BUILD;
            parmeter = new List<QuanShiPar>();
            // Convert.ToInt32 rounds the float to the nearest whole number, with halves going to
            // the nearest even number. So volume 50.5 asks the factory for 50.
            parmeter = quanShiFactory.ParFactroy(System.Convert.ToInt32(volume));
            // Derived widths must be set before GetValue and the builders, which read them. The
            // wall bottom is 1.32 and the retaining-wall bottom is 0.4 + 2.1 × 0.2 = 0.82 with the
            // defaults.
            width_shiQiangDi = width_shiQiangDing + depth * ratio_shiQiang;//池壁-底部厚度
            width_dangQiangDi = width_dangQiangDing + (high_dangQiang - high_dangQiangJiChu) * ratio_dangQiang;//挡墙-底部厚度
            GetValue(parmeter);
            angle_dangQiangL = angle_dangQiang_L;
            angle_dangQiangR = angle_dangQiang_R;
            // The clamp applies to the working copies only, so the public Inspector angles keep
            // their values.
            if (angle_dangQiang_L <= 90.1f) angle_dangQiangL = 90.1f;
            if (angle_dangQiang_R <= 90.1f) angle_dangQiangR = 90.1f;
            // This write is permanent. A zero slope stays at 0.0001 for later builds, which keeps
            // 1 / ratio below from dividing by zero.
            if (ratio_dangQiang <= 0) ratio_dangQiang = 0.0001f;
            // With the default slope this is Atan(5) scaled by CommonUtils.DU. Nothing in this
            // file reads angle_dangQiang afterwards.
            angle_dangQiang = Mathf.Atan(1 / ratio_dangQiang) * CommonUtils.DU ;
            // The half-angle is scaled by CommonUtils.DEGREE before Mathf.Tan, which takes
            // radians. Wider openings give smaller insets; at the default 135 the half-angle is
            // 67.5.
            off_lvLiaoL = width_dangQiangDi / Mathf.Tan(angle_dangQiangL / 2 * CommonUtils.DEGREE);
            off_lvLiaoR = width_dangQiangDi / Mathf.Tan(angle_dangQiangR / 2 * CommonUtils.DEGREE);
            // The filter width is the pit plus both wall bottoms and both parallel wall lengths,
            // minus the corner insets. That is width + (1.32 + 3) × 2 − insets, or width + 8.64 −
            // insets with the defaults.
            width_lvLiao = width_quanShi + (width_shiQiangDi + length_dangQiangX) * 2 - (off_lvLiaoL + off_lvLiaoR);
            off_caoPiL = (high_dangQiang - high_dangQiangJiChu) * ratio_dangQiang / Mathf.Tan(angle_dangQiangL / 2 * CommonUtils.DEGREE);
            off_caoPiR = (high_dangQiang - high_dangQiangJiChu) * ratio_dangQiang / Mathf.Tan(angle_dangQiangR / 2 * CommonUtils.DEGREE);
            lengthShanUp = width_quanShi + (width_shiQiangDi + length_dangQiangX) * 2 - (off_caoPiL + off_caoPiR);
            // With the defaults this is 12.8 + 0.7 − (width + 1.32 + 0.4) = 11.78 − width. A 4 m
            // pit gives 7.78, the value SetToLvLiao starts shrinking from.
            widthShanUp = radiusShanUp + distance_lvLiaoPot - (width_quanShi + width_shiQiangDi + width_shiQiangDing);//  扇面长
            SetToTongFengGuan();//通风管
            SetToKongGai();//孔盖
            // Must run before LateUpdate can act, since it sets dingGai and touMingId.
            SetToDingGai();//顶盖
            SetToShiBi();//池壁
            // Must follow SetToShiBi, which sets width_quanShiDi that this builder reads.
            SetTongDi();//砼池底
            SetToDiBan();//底板
            SetToShuiGuan();//水管
            SetToLvGuan();//滤水管
            SetToDangQiang();//截水墙
            SetToLvLiao();//滤料层
            SetToGangTi();//梯子
            SetToErQiTong();//二期通
            complete = true;
            // LateUpdate shows the top cover as transparent when the camera is closer than this
            // 20-unit threshold.
            cameraDistance = 20;

            // Adds three annotations: the pit width along the front edge at y = 0, the depth from
            // under the top cover down to the floor, and an elevation marker 1.5 beyond the back
            // edge labelled with designElevation.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-width_quanShi / 2, 0, -width_quanShi / 2),
                                                new Vector3(width_quanShi / 2, 0, -width_quanShi / 2),
                                                new Vector3(0, 1, 0),
                                                 "池宽:" + width_quanShi.ToString() + "m", null);
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(width_quanShi / 2, -thickness_dingGai, -width_quanShi / 2),
                                                new Vector3(width_quanShi / 2, -depth - thickness_dingGai, -width_quanShi / 2),
                                                new Vector3(width_shiQiangDi + 0.2f, 0, 0),
                                                 "池深:" + depth.ToString() + "m", null);
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(0, 0, -width_quanShi - 1.5f),//设计地面高度
                                                new Vector3(0, 1, 0),//垂直向上
                                                new Vector3(0, 0, 0),
                                                 "▽ " + designElevation, null);
            // Applied last, after all children exist, so the whole model moves to uIPosition
            // together.
            SetToPositionRotation(uIPosition, 0);
        }
        bool complete = false;
        /// <summary>
        /// Runs only after a finished build. It keeps the top cover's material and collider in step
        /// with the display mode and camera distance, then calls DestroyModelLine every frame.
        /// </summary>
        private void LateUpdate()
        {
            if (complete == false)
                return;
            if (dingGai == null)
                return;
            ModelCamera cam = Camera.main.GetComponent<ModelCamera>();
            if (cam == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            if (CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)
            {
                // In any mode other than COMPONENT, the cover is reset to its normal material each
                // frame. It only becomes transparent in the same frame if the close-camera branch
                // below runs.
                lstComponents[touMingId].meshRenderer.material = mat2;
                // The flag is false on the first frame after leaving COMPONENT mode, so that frame
                // only resets. Distance checks begin on the next frame.
                if (matIsChangeFlag)
                {
                    if (cam.GetDistance() < cameraDistance)
                    {
                        // Up close, the cover turns transparent and its collider is turned off, so
                        // the cover no longer blocks clicks or raycasts on the interior.
                        dingGai.meshRenderer.material = mat18;
                        dingGai.GetComponent<MeshCollider>().enabled = false;
                    }
                    else
                    {
                        lstComponents[touMingId].meshRenderer.material = mat2;
                        dingGai.GetComponent<MeshCollider>().enabled = true;
                    }
                }
                matIsChangeFlag = true;
            }
            else
            {
                // On entering COMPONENT mode, the normal material and collider are restored once
                // and the flag is cleared. Later frames in this mode do nothing here.
                if (matIsChangeFlag)
                {
                    lstComponents[touMingId].meshRenderer.material = mat2;
                    dingGai.GetComponent<MeshCollider>().enabled = true;
                    matIsChangeFlag = false;
                }
            }
            DestroyModelLine();
        }
        bool matIsChangeFlag = false;
        /// <summary>
        /// Returns true only for components whose GameObject name is one of four exact names set by
        /// the builders: 池壁, 草皮层, 截水墙 and 表层黏土. Renaming any of those objects in its builder
        /// changes this result.
        /// </summary>
        public override bool CheckCombineComponents(BaseMultiComponent component)
        {
            string componentName = component.gameObject.name;
            if (componentName == "池壁" || componentName == "草皮层" || componentName == "截水墙" || componentName == "表层黏土")
                return true;
            return false;
        }
    }
}
