/*
 * Builds a parametric 3D model of a round valve well around a buried pipe junction. Generate looks
 * up the well dimensions for the main pipe diameter from ZhaFaFactroy, clamps the cover depth, and
 * then creates and sizes each part from its prefab in a fixed order. The part builders share
 * position fields (positionY, positionY_diBan, positionY_shuiGuan, high_kong), so each one reads
 * values left by earlier ones, and the call order in Generate must be kept. Parts that register
 * themselves add one entry each to lstComponents, LstMaterials and LstMats, which keeps the well
 * wall at the same index in all three lists. After generation, LateUpdate switches the wall to a
 * glass material and turns off its collider when the camera comes close, and restores it
 * otherwise.
 */
using Bim.Component;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Model
{
    /// <summary>
    /// 分水井模型
    /// </summary>
    public class FenShuiJingModel : BaseModel
    {
        /// <summary>
        /// The inspector allows 0–255, but Generate clamps this value between the table minimum
        /// high_fuTuMin and high_fuTuMax (3) before any geometry uses it.
        /// </summary>
        [Header("覆土深")]
        [Range(0, 255)]
        public float high_fuTu = 2f;
        /// <summary>
        /// Treated as millimetres. It is divided by 1000 in height sums and by 2000 for the pipe
        /// radius, and it is also the key passed to ParFactroy to pick the well dimensions.
        /// </summary>
        [Header("主阀直径")]
        [Range(0, 2000)]
        public float diameter = 600;
        /// <summary>
        /// A value of 0 makes SetToShuiGuan stop before the branch pipe and its sleeve are
        /// generated.
        /// </summary>
        [Header("分阀直径")]
        [Range(0, 2000)]
        public float diameter_zhiFa = 600;
        /// <summary>
        /// Fixed part sizes in metres. For example, the access opening is 0.8 wide with a 0.19
        /// shaft wall, and the cover is 0.05 thick.
        /// </summary>
        float thickness_jingBi = 0.24f;
        float thickness_jingGai = 0.05f;
        float diameter_kong = 0.8f;
        float thickness_kong = 0.19f;
        float thickness_diBan = 0.2f;
        float thickness_dianCeng = 0.1f;
        /// <summary>
        /// The sump is 0.15 in radius (0.3 across) and 0.5 high. Part of that height is taken by
        /// the floor slab in SetToDianCeng.
        /// </summary>
        float radius_keng = 0.15f;
        float diameter_keng = 0.3f;
        float high_keng = 0.5f;
        /// <summary>
        /// Upper limit for the cover depth. It is checked before the table minimum, so a table
        /// minimum above 3 still wins.
        /// </summary>
        float high_fuTuMax = 3;
        float thickness_erQiTong = 0.2f;
        float thickness_huanJi = 0.1f;

        float distance_taBu_qiang = 0.3f;
        float distanve_taBu = 0.3f;
        float width_tbBu = 0.3f;

        ZhaFaFactroy zhaFaFactory = new ZhaFaFactroy();

        int number_zhiZuo = 1;
        int number_taoGuan = 3;
        int number_zhaFa = 2;
        int number_sanTong = 1;

        public float liuLiang, diJiYingLi;

        /// <summary>
        /// These values are filled from the ZhaFaFactroy table by GetValue or derived in Generate
        /// and the part builders. All lengths are in metres.
        /// </summary>
        float depth;//井深
        float diameter_jing;//井筒内径
        float high_kong;//井筒有效高度
        float thickness_gaiBan;//盖板厚度
        float diameter_gaBian;//盖板外径
        float width_zhiDun;//支墩宽度
        float distance;//管底线（管道中心距）
        float diameter_diBan;//底板外径
        float diamerer_dianCeng;//垫层外径
        float high_jing;//井筒高度


        float high_fuTuMin;//最小覆土深
        /// <summary>
        /// Shared between builders: SetToZhiDun writes it, and SetToZhaFa and SetToShuiGuan read
        /// it.
        /// </summary>
        float positionY_shuiGuan;//水管中心高度
        float positionY_diBan;//底板表面高度
        float positionY_dingBan;
        /// <summary>
        /// Running vertical cursor. SetToZhiDun sets it to the well height, SetToGaiBan then moves
        /// it to the bottom of the cover slab, and SetToJingBi builds the wall from there.
        /// </summary>
        float positionY;//临时变量

        /// <summary>
        /// Index of the wall entry. Because every registering builder adds to all three lists
        /// together, this is also the wall's index in lstComponents, which LateUpdate uses.
        /// </summary>
        int touMingId;
        /// <summary>
        /// True once LateUpdate has already run a frame outside component display. The first frame
        /// after a mode change only resets the wall material.
        /// </summary>
        bool matIsChangeFlag;

        [Header("井盖")]
        public Material mat1;
        [Header("套管")]
        public Material mat2;
        [Header("二期砼")]
        public Material mat3;
        [Header("井筒")]
        public Material mat4;
        [Header("玻璃")]
        public Material mat5;
        [Header("井壁")]
        public Material mat6;
        [Header("盖板")]
        public Material mat7;
        [Header("底板")]
        public Material mat9;
        [Header("垫层")]
        public Material mat10;
        [Header("支墩")]
        public Material mat11;
        [Header("集水坑")]
        public Material mat12;
        [Header("水管")]
        public Material mat13;
        [Header("支座")]
        public Material mat14;
        [Header("踏步")]
        public Material mat15;
        [Header("闸阀")]
        public Material mat8;
        [Header("三通")]
        public Material mat16;

        /// <summary>
        /// Material codes copied onto the matching components.
        /// </summary>
        public string code1, code2, code3, code4, code5, code6, code7, code14, code9, code10, code11, code12, code13;

        public JingBiZhiTongComponent jingBiPrefabs;
        /// <summary>
        /// Kept so that LateUpdate can change the wall's material and collider after generation.
        /// </summary>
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
        List<ZhaFaFactroy.ZhaFaPar> parmeter;
        /// <summary>
        /// Set only after all parts are built. Until then, LateUpdate does nothing.
        /// </summary>
        bool complete;

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="parmeter"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private float GetValue(List<ZhaFaFactroy.ZhaFaPar> parmeter, string name)
        {
            // Find returns the first entry with a matching Name, and IndexOf locates it. When
            // nothing matches, the index is outside the list and the method falls back to 0, so a
            // missing parameter reads as zero instead of throwing.
            var index = parmeter.IndexOf(parmeter.Find(a => { return a.Name == name; }));
            if (index < 0 || index >= parmeter.Count)
            {
                return 0;
            }
            else
            {
                return parmeter[index].Value;
            }
        }

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="parmeter"></param>
        private void GetValue(List<ZhaFaFactroy.ZhaFaPar> parmeter)
        {
            // The table key for the cover slab thickness is "thickness_ban", and "high_fuTu" is
            // the table's minimum cover depth, not the inspector value.
            diameter_jing = GetValue(parmeter, "diameter_jing");
            depth = GetValue(parmeter, "depth");
            distance = GetValue(parmeter, "distance");
            thickness_gaiBan = GetValue(parmeter, "thickness_ban");
            high_fuTuMin = GetValue(parmeter, "high_fuTu");
        }

        #region 设置部件参数
        /// <summary>
        /// 设置井盖
        /// </summary>
        private void SetToJingGai()
        {
            YuanZhuTiComponent c = Instantiate(jingGaiPrefabs);
            c.transform.SetParent(transform);
            c.name = "筒盖";
            c.material = c.mat_cache = mat1;
            c.materialCode = code1;
            c.diameter = diameter_kong;
            c.high = thickness_jingGai;
            // The X offset places the opening flush with the well's inner wall on the negative X
            // side. With a 1.2 m inner diameter this gives -(0.6 - 0.4) = -0.2. The cover sits
            // from -0.05 up to 0.
            c.Generate(new Vector3(-(diameter_jing / 2 - diameter_kong / 2), -thickness_jingGai, 0));
            MaterialObject m = new MaterialObject();
            MaterialObject mm = new MaterialObject();
            m.name = mm.name = c.name;
            m.mat = mm.mat = mat1;
            LstMaterials.Add(m);
            LstMats.Add(mm);
            lstComponents.Add(c);
        }

        /// <summary>
        /// 设置支座
        /// </summary>
        private void SetToZhiZuo()
        {
            ZhiZuoJingTongComponent component = Instantiate(zhiZuoPrefabs);
            component.transform.SetParent(transform);
            component.name = "支座";
            component.material = component.mat_cache = mat14;
            component.materialCode = code14;
            // This component is given the opening diameter multiplied by 1000 (0.8 → 800), while
            // the cover above was given metres.
            component.diameter = diameter_kong * 1000;
            component.Generate(new Vector3(-(diameter_jing - diameter_kong) / 2, 0, 0));
            MaterialObject m = new MaterialObject();
            MaterialObject mm = new MaterialObject();
            m.name = mm.name = component.name;
            m.mat = mm.mat = mat14;
            LstMaterials.Add(m);
            LstMats.Add(mm);
            lstComponents.Add(component);
        }

        /// <summary>
        /// 设置二期砼
        /// </summary>
        private void SetToErQiTong()
        {
            YuanTong2Component component = Instantiate(erQiTongPrefabs);
            component.transform.SetParent(transform);
            component.name = "支座砼";
            component.material = component.mat_cache = mat3;
            component.materialCode = code3;
            // The outer ring is 800 + 2×50 = 900 wide and 0.19 - 0.05 = 0.14 thick, and the inner
            // ring is 800 wide and 0.19 thick. Each ring is 0.1 high.
            component.diameter1 = diameter_kong * 1000 + thickness_jingGai * 2000;
            component.thickness1 = thickness_kong - thickness_jingGai;
            component.high1 = thickness_jingGai * 2;
            component.diameter2 = diameter_kong * 1000;
            component.thickness2 = thickness_kong;
            component.high2 = thickness_jingGai * 2;
            component.Generate(new Vector3(-(diameter_jing / 2 - diameter_kong / 2), 0, 0));
            MaterialObject m = new MaterialObject();
            MaterialObject mm = new MaterialObject();
            m.name = mm.name = component.name;
            m.mat = mm.mat = mat3;
            LstMaterials.Add(m);
            LstMats.Add(mm);
            lstComponents.Add(component);
        }

        /// <summary>
        /// 设置井筒
        /// </summary>
        private void SetToJingTong()
        {
            // Four cover thicknesses (0.2 m) are reserved above the shaft. The heights then add up
            // as 0.2 + high_kong + slab + depth = high_jing, so the wall built later ends exactly
            // at the floor surface. For example, a 3.0 m well with a 2.4 m depth and a 0.2 m slab
            // gives a 0.2 m shaft.
            high_kong = high_jing - depth - thickness_gaiBan - thickness_jingGai * 4;
            // A non-positive height means the shaft is not built and adds no list entries.
            // high_kong itself has already been assigned.
            if (high_kong <= 0) return;
            JingBiZhiTongComponent c = Instantiate(jingBiPrefabs);
            c.transform.SetParent(transform);
            c.name = "井筒";
            c.material = c.mat_cache = mat4;
            c.materialCode = code4;
            c.diameter = diameter_kong * 1000;
            c.thickness = thickness_kong;
            c.high = high_kong;
            c.Generate(new Vector3(-(diameter_jing / 2 - diameter_kong / 2), -thickness_jingGai * 4, 0));
            MaterialObject m = new MaterialObject();
            MaterialObject mm = new MaterialObject();
            m.name = mm.name = c.name;
            m.mat = mm.mat = mat4;
            LstMaterials.Add(m);
            LstMats.Add(mm);
            lstComponents.Add(c);
        }

        /// <summary>
        /// 设置盖板
        /// </summary>
        private void SetToGaiBan()
        {
            // The slab is 0.38 wider than the inner well diameter. Its hole has the opening's
            // diameter and the same offset as the shaft above.
            diameter_gaBian = diameter_jing + 0.38f;
            TongXinYuanComponent c = Instantiate(dingBanPrefabs);
            c.transform.SetParent(transform);
            c.name = "盖板";
            c.material = c.mat_cache = mat7;
            c.materialCode = code7;
            c.lineNames = "厚,,外径,定位x,";
            c.diameterN = diameter_kong;
            c.diameterW = diameter_gaBian;
            c.thickness = thickness_gaiBan;
            c.positionN = new Vector2(-(diameter_jing / 2 - diameter_kong / 2), 0);
            // The shaft bottom is the top of the slab. Subtracting the slab thickness leaves
            // positionY at the slab underside, where SetToJingBi starts the wall.
            positionY = -thickness_jingGai * 4 - high_kong;
            c.Generate(new Vector3(0, positionY, 0));
            positionY_dingBan = positionY -= thickness_gaiBan;
            MaterialObject m = new MaterialObject();
            MaterialObject mm = new MaterialObject();
            m.name = mm.name = c.name;
            m.mat = mm.mat = mat7;
            LstMaterials.Add(m);
            LstMats.Add(mm);
            lstComponents.Add(c);
        }

        /// <summary>
        /// 设置井壁
        /// </summary>
        private void SetToJingBi()
        {
            jingBi = Instantiate(jingBiPrefabs);
            jingBi.transform.SetParent(transform);
            jingBi.name = "井壁";
            jingBi.material = jingBi.mat_cache = mat6;
            jingBi.materialCode = code6;
            // The wall component takes the diameter in millimetres. The 0.24 thickness equals
            // thickness_jingBi.
            jingBi.diameter = diameter_jing * 1000;
            jingBi.thickness = 0.24f;
            jingBi.high = depth;
            jingBi.Generate(new Vector3(0, positionY, 0));
            jingBi.transform.localRotation = Quaternion.Euler(0, 60, 0);
            MaterialObject m = new MaterialObject();
            MaterialObject mm = new MaterialObject();
            m.name = mm.name = jingBi.name;
            m.mat = mm.mat = mat6;
            LstMaterials.Add(m);
            LstMats.Add(mm);
            lstComponents.Add(jingBi);
            // Taken right after the wall is added, so it is the wall's index in LstMaterials, and
            // because the lists stay in step, also in lstComponents.
            touMingId = LstMaterials.Count - 1;
        }

        /// <summary>
        /// 设置支墩
        /// </summary>
        private void SetToZhiDun()
        {
            // With a 600 mm main pipe, the support is 0.7 square. Its height equals the
            // pipe-bottom distance, so the pipe rests on it.
            width_zhiDun = diameter / 1000 + 0.1f;
            // This is the same sum as high_jing, so the support's base and positionY_diBan land on
            // the floor surface at -high_jing.
            positionY = high_fuTu + diameter / 1000 + distance;
            LiFangTiComponent c = Instantiate(liFangTiPrefabs);
            c.transform.SetParent(transform);
            c.name = "支墩";
            c.material = c.mat_cache = mat11;
            c.materialCode = code11;
            c.lineNames = ",宽,高";
            c.length = c.width = width_zhiDun;
            c.high = distance;
            c.Generate(new Vector3(-c.width / 2, -positionY, -c.width / 2));
            positionY_diBan = -positionY;
            // Pipe centre = floor + distance + radius. For example, with a 3.0 m well, a 0.4
            // distance and a 600 mm pipe, this gives -3.0 + 0.4 + 0.3 = -2.3.
            positionY_shuiGuan = -positionY + diameter / 2000 + distance;
            MaterialObject m = new MaterialObject();
            MaterialObject mm = new MaterialObject();
            m.name = mm.name = c.name;
            m.mat = mm.mat = mat11;
            LstMaterials.Add(m);
            LstMats.Add(mm);
            lstComponents.Add(c);
        }

        /// <summary>
        /// 设置踏步
        /// </summary>
        private void SetToTaBu()
        {
            // The steps span the full well height from the floor at the negative X wall, mirrored
            // in X. They are not added to any list, so they get no material or component entry.
            TaBuComponent c = Instantiate(taBuPrefabs);
            c.transform.SetParent(transform);
            c.name = "踏步";
            c.material = c.mat_cache = mat15;
            c.materialCode = code6;
            c.high = high_jing;
            c.distance_qiang = 0.3f;
            c.distance_Y = 0.3f;
            c.width = 0.3f;
            c.Generate(new Vector3(-diameter_jing / 2, positionY_diBan, 0));
            c.transform.localScale = new Vector3(-1, 1, 1);
        }

        /// <summary>
        /// 设置底板
        /// </summary>
        private void SetToDiBan()
        {
            // The floor overhangs the inner diameter by the wall thickness plus 0.1 on each side,
            // giving diameter_jing + 0.68.
            diameter_diBan = diameter_jing + (thickness_jingBi + 0.1f) * 2;
            TongXinYuanComponent c = Instantiate(dingBanPrefabs);
            c.transform.SetParent(transform);
            c.name = "底板";
            c.material = c.mat_cache = mat9;
            c.materialCode = code9;
            c.lineNames = "厚,,外径,定位x,";
            // The hole is 0.32 wide, 0.02 larger than the sump, and centred on the sump at the
            // positive X side, opposite the shaft opening.
            c.diameterN = radius_keng * 2 + 0.02f;
            c.diameterW = diameter_diBan;
            c.thickness = thickness_diBan;
            c.positionN = new Vector2(diameter_jing / 2 - radius_keng, 0);
            // Built from the slab underside and flipped in Y.
            c.Generate(new Vector3(0, positionY_diBan - thickness_diBan, 0));
            c.transform.localScale = new Vector3(1, -1, 1);
            MaterialObject m = new MaterialObject();
            MaterialObject mm = new MaterialObject();
            m.name = mm.name = c.name;
            m.mat = mm.mat = mat9;
            LstMaterials.Add(m);
            LstMats.Add(mm);
            lstComponents.Add(c);
        }

        /// <summary>
        /// 设置垫层
        /// </summary>
        private void SetToDianCeng()
        {
            // The bedding extends 0.1 beyond the floor on each side. Its depression is 0.5 - 0.2 =
            // 0.3 deep, the part of the sump that reaches below the floor slab.
            diamerer_dianCeng = diameter_diBan + 0.2f;
            DianCengXuShuiChiComponent c = Instantiate(dianCengPrefabs);
            c.transform.SetParent(transform);
            c.name = "垫层";
            c.material = c.mat_cache = mat10;
            c.materialCode = code10;
            c.diameterN = radius_keng * 2 + 0.02f;
            c.diameterW = diamerer_dianCeng;
            c.thickness_di = thickness_dianCeng;
            c.thickness_bi = thickness_dianCeng;
            c.high = high_keng - thickness_diBan;
            c.high_foot = high_keng - thickness_diBan;
            c.positionN = new Vector2(diameter_jing / 2 - radius_keng, 0);
            c.Generate(new Vector3(0, positionY_diBan - thickness_diBan, 0));
            MaterialObject m = new MaterialObject();
            MaterialObject mm = new MaterialObject();
            m.name = mm.name = c.name;
            m.mat = mm.mat = mat10;
            LstMaterials.Add(m);
            LstMats.Add(mm);
            lstComponents.Add(c);
        }

        /// <summary>
        /// 设置集水坑
        /// </summary>
        private void SetToJiShuiKeng()
        {
            JiShuiKengYuanXingComponent c = Instantiate(jiShuiKengPrefabs);
            c.transform.SetParent(transform);
            c.name = "集水坑";
            c.material = c.mat_cache = mat12;
            c.materialCode = code12;
            c.lineNames = "直径,高,底厚,";
            c.diameter = radius_keng * 2;
            c.thickness_di = 0.1f;
            c.thickness_bi = 0.01f;
            // The sump is 0.4 high with a 0.1 base, placed at floor level under the hole cut in
            // the floor and bedding.
            c.high = high_keng - 0.1f;
            c.Generate(new Vector3(diameter_jing / 2 - radius_keng, positionY_diBan, 0));
            MaterialObject m = new MaterialObject();
            MaterialObject mm = new MaterialObject();
            m.name = mm.name = c.name;
            m.mat = mm.mat = mat12;
            LstMaterials.Add(m);
            LstMats.Add(mm);
            lstComponents.Add(c);
        }

        /// <summary>
        /// 设置水管
        /// </summary>
        private void SetToShuiGuan()
        {
            // Iteration 0 is the main pipe turned -90° about Y, iteration 1 is the main pipe
            // mirrored in Z and turned 90°, and iteration 2 is the shorter branch pipe. Each
            // iteration also gets a sleeve.
            for (int i = 0; i < 3; i++)
            {
                ShuiGuanComponent c = Instantiate(shuiGuanPrefabs);
                c.transform.SetParent(transform);
                c.name = "水管";
                c.material = mat13;
                c.materialCode = code13;
                c.lineNames = "主管径";
                c.diameter = diameter;
                c.length = diameter_jing * 2;
                // Same value that SetToZhiDun computed. positionY still holds the well height at
                // this point.
                positionY_shuiGuan = -positionY + distance + c.diameter / 2000;
                if (i == 0)
                {
                    c.Generate(new Vector3(0, positionY_shuiGuan, 0));
                    c.transform.localRotation = Quaternion.Euler(0, -90, 0);
                }
                if (i == 1)
                {
                    c.Generate(new Vector3(0, positionY_shuiGuan, 0));
                    c.transform.localScale = new Vector3(1, 1, -1);
                    c.transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                if (i == 2)
                {
                    // Ends the method, so the branch pipe is neither generated nor sleeved.
                    if (diameter_zhiFa == 0) return;
                    c.lineNames = "支管径";
                    c.diameter = diameter_zhiFa;
                    c.length = diameter_jing * 1.5f;
                    c.Generate(new Vector3(0, positionY_shuiGuan, 0));
                    c.transform.localScale = new Vector3(1, 1, -1);
                    c.transform.localRotation = Quaternion.Euler(0, 0, 0);
                }

                //套管
                ShuiGuanComponent component = Instantiate(shuiGuanPrefabs);
                // The sleeve is a child of its pipe, so it follows that pipe's rotation and
                // mirroring.
                component.transform.SetParent(c.transform);
                component.name = "套管";
                component.material = mat2;
                // The sleeve is 4 larger in diameter than its pipe and 0.24 + 0.06 = 0.30 long. It
                // starts 0.03 inside the wall's inner face.
                component.diameter = c.diameter + 4;
                component.length = thickness_jingBi + 0.06f;
                component.Generate(new Vector3(diameter_jing / 2 - 0.03f, 0, 0));
                component.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
        }

        /// <summary>
        /// Places the junction fitting at the pipe centre height computed by SetToZhiDun, so it
        /// must run after that method.
        /// </summary>
        private void SetToZhaFa()
        {
            SiTongComponent c = Instantiate(siTongPrefabs);
            c.transform.SetParent(transform);
            c.name = "三通";
            c.Generate(new Vector3(0, positionY_shuiGuan, 0));
            c.transform.localRotation = Quaternion.Euler(0, 90, 0);
        }
        #endregion
        public override void Generate(Vector3 uIPosition)
        {
            // Lists are cleared after Init, so a rebuild starts with empty component and material
            // lists and with the indices used by LateUpdate reset.
            Init();
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();

            this.ModelType = ModelType.BUILD;
            parmeter = new List<ZhaFaFactroy.ZhaFaPar>();
            parmeter = zhaFaFactory.ParFactroy(diameter);
            // With no table for this diameter, generation stops before anything is built, and
            // complete stays false.
            if (parmeter == null)
            {
                return;
            }
            GetValue(parmeter);

            // Example: an input of 5 becomes 3, and an input of 0.5 with a table minimum of 1
            // becomes 1.
            if (high_fuTu > high_fuTuMax)
            {
                high_fuTu = high_fuTuMax;
            }

            if (high_fuTu < high_fuTuMin)
            {
                high_fuTu = high_fuTuMin;
            }
            // Total well height from ground level to the floor surface: cover depth plus pipe
            // diameter in metres plus pipe-bottom distance. For example, 2 + 0.6 + 0.4 = 3.0.
            high_jing = high_fuTu + diameter / 1000 + distance;

            // SetToZhiDun must run first: it sets positionY, positionY_diBan and
            // positionY_shuiGuan for later builders. SetToJingTong computes high_kong before
            // SetToGaiBan uses it. SetToGaiBan leaves positionY where SetToJingBi starts.
            positionY = 0;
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

            complete = true;

            // Camera distance below which LateUpdate shows the wall as glass. The dimension lines
            // below are drawn from the values computed above.
            cameraDistance = 15;
            //井深
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameter_jing / 2 + thickness_jingBi, positionY_diBan, 0),
                    new Vector3(diameter_jing / 2 + thickness_jingBi, positionY_diBan + depth, 0), new Vector3(0.3f, 0, 0), "井深:" + depth.ToString() + "m");
            //内径
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameter_jing / 2, -thickness_jingGai * 4 - high_kong, 0),
                    new Vector3(-diameter_jing / 2, -thickness_jingGai * 4 - high_kong, 0), new Vector3(0, high_kong + 1, 0), "内径:" + diameter_jing.ToString() + "m");
            //管底
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, positionY_diBan, diameter_jing / 2 + thickness_jingBi),
                    new Vector3(0, positionY_diBan + distance, diameter_jing / 2 + thickness_jingBi), new Vector3(0, 0, 0.3f), "管距:" + distance.ToString() + "m");
            //覆土
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0),
                    new Vector3(0, -high_fuTu, 0), new Vector3(0, 0, diameter_jing / 2 + thickness_jingBi + 0.3f), "覆土深:" + high_fuTu.ToString() + "m");
            //井口标高
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(diameter_jing / 2 + 0.7f, 0, 0),
                    new Vector3(0, 1, 0), new Vector3(0, 0, 0), "▽ " + designElevation);

            SetToPositionRotation(uIPosition);
        }

        /// <summary>
        /// Runs after the frame's updates.
        /// </summary>
        private void LateUpdate()
        {
            if (!complete || jingBi == null) return;
            ModelCamera modelCamera = Camera.main.GetComponent<ModelCamera>();
            if (modelCamera == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            if (CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)
            {
                //修改透视效果
                lstComponents[touMingId].meshRenderer.material = mat6;
                if (matIsChangeFlag)
                {
                    // Closer than cameraDistance (15), the wall turns transparent and stops taking
                    // clicks, so the parts inside can be reached.
                    if (modelCamera.GetDistance() < cameraDistance)
                    {
                        jingBi.meshRenderer.material = mat5;
                        jingBi.GetComponent<MeshCollider>().enabled = false;
                    }
                    else
                    {
                        lstComponents[touMingId].meshRenderer.material = mat6;
                        jingBi.GetComponent<MeshCollider>().enabled = true;
                    }
                }
                matIsChangeFlag = true;
            }
            else
            {
                // On leaving the non-component mode, the wall material and collider are restored
                // once, and the flag is cleared.
                if (matIsChangeFlag)
                {
                    lstComponents[touMingId].meshRenderer.material = mat6;
                    jingBi.GetComponent<MeshCollider>().enabled = true;
                    matIsChangeFlag = false;
                }
            }

            DestroyModelLine();
        }
    }
}
