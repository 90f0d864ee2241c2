/*
 * Builds a well model from parts created at runtime. Generate clamps the pipe diameter and cover
 * depth, reads the well dimensions from the ZhaFaFactroy table for that diameter, then calls the
 * SetTo* steps in a fixed order. The steps share private vertical offsets (positionY,
 * positionY_diBan, high_kong and others), each written by an earlier step and read by a later one,
 * so reordering them moves parts. Most steps record their component in lstComponents, with
 * matching entries in LstMaterials and LstMats. After the parts are built, Generate draws
 * dimension lines, and LateUpdate swaps the wall to a glass material when the camera comes close.
 */
using System.Collections.Generic;
using UnityEngine;
using Bim.Component;

namespace Bim.Model
{
    /// <summary>
    /// 检压井
    /// </summary>
    public class JianYaJingModel : BaseModel
    {
        public float liuLiang;
        public float diJiYingLi;

        /// <summary>
        /// GetValue fills depth, diameter_jing, distance and thickness_gaiBan (and high_fuTuMin
        /// below) from the parameter table, and any name the table lacks comes back as 0. The
        /// remaining fields are derived while Generate runs, and all of them are in metres.
        /// </summary>
        private float depth;
        private float diameter_jing;
        private float high_kong;
        private float thickness_gaiBan;
        private float diameter_gaBian;
        private float width_zhiDun;
        private float distance;
        private float diameter_diBan;
        private float diamerer_dianCeng;
        /// <summary>
        /// Total depth from ground level (y = 0) down to the well floor: cover depth plus the pipe
        /// diameter in metres plus distance. Generate sets it before any part is built.
        /// </summary>
        private float high_jing;
        private float high_fuTuMin;
        /// <summary>
        /// Vertical offsets handed between steps. SetToZhiDun sets positionY to high_jing, a
        /// positive value that SetToShuiGuan reads. SetToGaiBan then overwrites it with the wall
        /// position that SetToJingBi reads. positionY_diBan is the floor level, -high_jing.
        /// </summary>
        private float positionY_shuiGuan;
        private float positionY_diBan;
        private float positionY_dingBan;
        private float positionY;
        
        /// <summary>
        /// 覆土深
        /// </summary>
        [Header("覆土深")]
        [Range(0, 255)]
        public float high_fuTu = 2.4f;
        /// <summary>
        /// 管道直径
        /// </summary>
        [Header("主阀直径")]
        [Range(0, 2000)]
        public float diameter = 600;
        
        /// <summary>
        /// 井筒的厚度
        /// </summary>
        private float thickness_jingBi = 0.24f;
        /// <summary>
        /// 筒盖厚度
        /// </summary>
        private float thickness_jingGai = 0.05f;

        /// <summary>
        /// Diameter in metres of the access shaft and of its cover, support and ring. Those parts
        /// are centred at x = -(diameter_jing - diameter_kong) / 2 so the shaft touches the inner
        /// wall; for example, diameter_jing 2.0 gives x = -0.6.
        /// </summary>
        private float diameter_kong = 0.8f;
        /// <summary>
        /// 套管厚0.2，孔深0.03
        /// </summary>
        private float thickness_kong = 0.19f;
        /// <summary>
        /// 底板厚0.18-0.2
        /// </summary>
        private float thickness_diBan = 0.2f;
        /// <summary>
        /// 垫层厚
        /// </summary>
        private float thickness_dianCeng = 0.1f;
        /// <summary>
        /// 集水坑半径
        /// </summary>
        private float radius_keng = 0.15f;
        /// <summary>
        /// 集水坑直径
        /// </summary>
        private float diameter_keng = 0.3f;
        /// <summary>
        /// 集水坑高
        /// </summary>
        private float high_keng = 0.5f;

        /// <summary>
        /// Upper bound for high_fuTu in Generate. The lower bound, high_fuTuMin, comes from the
        /// table and is applied afterwards, so it wins if it is above 3.
        /// </summary>
        private float high_fuTuMax = 3f;

        //二期砼
        private float thickness_erQiTong = 0.2f;
        //环基
        private float thickness_huanJi = 0.1f;
        //踏步强
        private float distance_taBu_qiang = 0.3f;
        private float distanve_taBu = 0.3f;
        private float width_tbBu = 0.3f;

        /// <summary>
        /// Part materials, labelled by Header. mat5 is given to no part; LateUpdate only swaps it
        /// onto the wall.
        /// </summary>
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
        [Header("减压阀")]
        public Material mat16;

        /// <summary>
        /// Material codes, each assigned to a generated part's materialCode alongside its material.
        /// </summary>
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
        public string code12;
        public string code13;
        public string code14;
        public string code15;
        public string code16;

        /// <summary>
        /// Instantiated twice per build: once for the access barrel (井筒) and once for the main wall
        /// (井壁).
        /// </summary>
        public JingBiZhiTongComponent jingBiPrefabs;

        /// <summary>
        /// 井壁
        /// </summary>
        public JingBiZhiTongComponent jingBi;

        /// <summary>
        /// 水管
        /// </summary>
        public ShuiGuanComponent shuiGuanPrefabs;

        /// <summary>
        /// 立方体
        /// </summary>
        public LiFangTiComponent liFangTiPrefabs;

        /// <summary>
        /// 支座
        /// </summary>
        public ZhiZuoJingTongComponent zhiZuoPrefabs;

        /// <summary>
        /// 垫层
        /// </summary>
        public DianCengXuShuiChiComponent dianCengPrefabs;

        /// <summary>
        /// 底板和盖板
        /// </summary>
        public TongXinYuanComponent dingBanPrefabs;

        /// <summary>
        /// 井盖
        /// </summary>
        public YuanZhuTiComponent jingGaiPrefabs;
        /// <summary>
        /// 集水坑
        /// </summary>
        public JiShuiKengYuanXingComponent jiShuiKengPrefabs;
        /// <summary>
        /// 减压阀
        /// </summary>
        public JianYaFaComponent jianYaFaPrefabs;
        /// <summary>
        /// 踏步
        /// </summary>
        public TaBuComponent taBuPrefabs;
        /// <summary>
        /// 二期砼
        /// </summary>
        public YuanTong2Component erQiTongPrefabs;

        /// <summary>
        /// 支座数量
        /// </summary>
        private int number_zhiZuo = 1;
        /// <summary>
        /// 套管数量
        /// </summary>
        private int number_taoGuan = 2;
        /// <summary>
        /// 闸阀数量
        /// </summary>
        private int number_zhaFa = 1;
        /// <summary>
        /// 减压阀
        /// </summary>
        private int number_jianYaFa = 1;

        /// <summary>
        /// Supplies the dimension table for a pipe diameter. If it returns null, Generate stops
        /// before building anything.
        /// </summary>
        private ZhaFaFactroy zhaFaFactory = new ZhaFaFactroy();

        /// <summary>
        /// Returns the Value of the first entry whose Name equals name. When Find matches nothing,
        /// IndexOf gives a negative index and 0 is returned instead of throwing, so a missing entry
        /// quietly becomes a zero dimension.
        /// </summary>
        private float GetValue(List<ZhaFaFactroy.ZhaFaPar> parmeter, string name)
        {
            int temp = parmeter.IndexOf(parmeter.Find(a => a.Name == name));
            if (temp < 0 || temp >= parmeter.Count)
            {
                return 0;
            }
            return parmeter[temp].Value;
        }
        /// <summary>
        /// Table fetched by the last Generate call.
        /// </summary>
        private List<ZhaFaFactroy.ZhaFaPar> parmeter;
        /// <summary>
        /// Copies table entries into fields. 'thickness_ban' feeds the cover slab thickness, and
        /// 'high_fuTu' becomes the minimum cover depth, not high_fuTu itself.
        /// </summary>
        private void GetValue(List<ZhaFaFactroy.ZhaFaPar> parmeter)
        {

            diameter_jing = GetValue(parmeter, "diameter_jing");
            depth = GetValue(parmeter, "depth");
            distance = GetValue(parmeter, "distance");
            thickness_gaiBan = GetValue(parmeter, "thickness_ban");
            high_fuTuMin = GetValue(parmeter, "high_fuTu");
        }
        /// <summary>
        /// False while parts are rebuilt and after a failed table lookup. LateUpdate does nothing
        /// until Generate finishes.
        /// </summary>
        bool complete;
        /// <summary>
        /// Shaft cover, 0.05 m thick and diameter_kong across, placed one cover thickness below
        /// ground level.
        /// </summary>
        private void SetToJingGai()
        {
            YuanZhuTiComponent temp = Instantiate(jingGaiPrefabs);
            temp.transform.SetParent(this.transform);
            temp.name = "筒盖";
            temp.material = temp.mat_cache = mat1;
            temp.materialCode = code1;
            temp.diameter = diameter_kong;
            temp.high = thickness_jingGai;
            Vector3 position = new Vector3(-(diameter_jing / 2 - diameter_kong / 2), -thickness_jingGai, 0);
            temp.Generate(position);

            // The two MaterialObject records and the component are appended together. This keeps
            // LstMaterials, LstMats and lstComponents the same length, so one index addresses the
            // same part in all three; every step that records its part repeats this pattern.
            MaterialObject temp1 = new MaterialObject();
            MaterialObject temp2 = new MaterialObject();
            temp1.name = temp2.name = temp.name;
            temp1.mat = temp2.mat = mat1;
            LstMaterials.Add(temp1);
            LstMats.Add(temp2);
            lstComponents.Add(temp);
        }
        /// <summary>
        /// Support ring at ground level under the cover. This component takes its diameter in
        /// millimetres, hence the ×1000.
        /// </summary>
        private void SetToZhiZuo()
        {
            ZhiZuoJingTongComponent temp = Instantiate(zhiZuoPrefabs);
            temp.transform.SetParent(this.transform);
            temp.name = "支座";
            temp.material = temp.mat_cache = mat14;
            temp.materialCode = code14;
            temp.diameter = diameter_kong * 1000;
            Vector3 position = new Vector3(-(diameter_jing - diameter_kong) / 2, 0, 0);
            temp.Generate(position);

            MaterialObject temp1 = new MaterialObject();
            MaterialObject temp2 = new MaterialObject();
            temp1.name = temp2.name = temp.name;
            temp1.mat = temp2.mat = mat14;
            LstMaterials.Add(temp1);
            LstMats.Add(temp2);
            lstComponents.Add(temp);
        }
        private void SetToErQiTong()
        {
            YuanTong2Component temp = Instantiate(erQiTongPrefabs);
            temp.transform.SetParent(this.transform);
            temp.name = "支座砼";
            temp.material = temp.mat_cache = mat3;
            temp.materialCode = code3;
            // Two stacked rings, each two cover thicknesses (0.1 m) high. With the defaults the
            // first is 800 + 100 = 900 mm across with a 0.14 m wall, and the second is 800 mm
            // across with a 0.19 m wall.
            temp.diameter1 = diameter_kong * 1000 + thickness_jingGai * 2 * 1000;
            temp.thickness1 = thickness_kong - thickness_jingGai;
            temp.high1 = thickness_jingGai * 2;
            temp.diameter2 = diameter_kong * 1000;
            temp.thickness2 = thickness_kong;
            temp.high2 = thickness_jingGai * 2;
            Vector3 position = new Vector3(-(diameter_jing / 2 - diameter_kong / 2), 0, 0);
            temp.Generate(position);

            MaterialObject temp1 = new MaterialObject();
            MaterialObject temp2 = new MaterialObject();
            temp1.name = temp2.name = temp.name;
            temp1.mat = temp2.mat = mat3;
            LstMaterials.Add(temp1);
            LstMats.Add(temp2);
            lstComponents.Add(temp);
        }

        private void SetToJingTong()
        {
            // The barrel takes what is left of high_jing after the wall depth, the cover slab and
            // the 0.2 m (four cover thicknesses) above the barrel top. Example: high_jing 3.2,
            // depth 2.0 and a 0.2 slab give 3.2 - 2.0 - 0.2 - 0.2 = 0.8 m.
            high_kong = high_jing - depth - thickness_gaiBan - thickness_jingGai * 4;
            // With no height left, no barrel is built and nothing is added to the lists, but
            // high_kong keeps its value for SetToGaiBan and the dimension lines.
            if (high_kong <= 0)
            {
                return;
            }
            JingBiZhiTongComponent temp = Instantiate(jingBiPrefabs);
            temp.transform.SetParent(this.transform);
            temp.name = "井筒";
            temp.material = temp.mat_cache = mat4;
            temp.materialCode = code4;
            temp.diameter = diameter_kong * 1000;
            temp.thickness = thickness_kong;
            temp.high = high_kong;
            Vector3 position = new Vector3(-(diameter_jing / 2 - diameter_kong / 2), -thickness_jingGai * 4, 0);
            temp.Generate(position);

            MaterialObject temp1 = new MaterialObject();
            MaterialObject temp2 = new MaterialObject();
            temp1.name = temp2.name = temp.name;
            temp1.mat = temp2.mat = mat4;
            LstMaterials.Add(temp1);
            LstMats.Add(temp2);
            lstComponents.Add(temp);
        }

        private void SetToGaiBan()
        {
            // The slab's outer diameter is 0.38 m larger than the inner well diameter, and it has
            // a hole of diameter_kong at the shaft position.
            diameter_gaBian = diameter_jing + 0.38f;

            TongXinYuanComponent temp = Instantiate(dingBanPrefabs);
            temp.transform.SetParent(this.transform);
            temp.name = "盖板";
            temp.material = temp.mat_cache = mat7;
            temp.materialCode = code7;
            temp.lineNames = "厚,,外径,定位x,";
            temp.diameterN =diameter_kong;
            temp.diameterW = diameter_gaBian;
            temp.thickness = thickness_gaiBan;
            temp.positionN = new Vector2(-(diameter_jing / 2 - diameter_kong / 2), 0);

            //计算盖板的位置
            positionY = -thickness_jingGai * 4 - high_kong;
            // The slab is generated at the barrel bottom, positionY = -0.2 - high_kong.
            temp.Generate(new Vector3(0, positionY, 0));
            //底板的位置
            positionY_dingBan = positionY -= thickness_gaiBan;
            MaterialObject temp1 = new MaterialObject();
            MaterialObject temp2 = new MaterialObject();
            temp1.name = temp2.name = temp.name;
            temp1.mat = temp2.mat = mat7;
            LstMaterials.Add(temp1);
            LstMats.Add(temp2);
            lstComponents.Add(temp);
        }

        /// <summary>
        /// Builds the main wall, of height depth, at positionY. After SetToGaiBan, positionY works
        /// out to -0.2 - (high_jing - depth - slab - 0.2) - slab = depth - high_jing, which is
        /// exactly depth above the floor level -high_jing. That is why this step must run after
        /// SetToGaiBan.
        /// </summary>
        private void SetToJingBi()
        {
            jingBi = Instantiate(jingBiPrefabs);
            jingBi.transform.SetParent(this.transform);
            jingBi.name = "井壁";
            jingBi.material = jingBi.mat_cache = mat6;
            jingBi.materialCode = code6;
            // The diameter is given in millimetres. The 0.24 m thickness equals thickness_jingBi.
            jingBi.diameter = (diameter_jing * 1000) ;
            jingBi.thickness = 0.24f ;
            jingBi.high = depth;
            jingBi.Generate(new Vector3(0, positionY, 0));
            jingBi.transform.localRotation = Quaternion.Euler(0, 60, 0);

            MaterialObject temp1 = new MaterialObject();
            MaterialObject temp2 = new MaterialObject();
            temp1.name = temp2.name = jingBi.name;
            temp1.mat = temp2.mat = mat6;
            LstMaterials.Add(temp1);
            LstMats.Add(temp2);
            lstComponents.Add(jingBi);
            // Index of the wall in LstMaterials. Because the three lists grow together, it also
            // indexes lstComponents, which LateUpdate uses to reset the wall material.
            touMingId = LstMaterials.Count - 1;
        }

        /// <summary>
        /// Two square pipe supports. Their width is the pipe diameter in metres plus 0.1 (500 mm
        /// gives 0.6 m), their height is distance, and they stand at the floor level -high_jing.
        /// This step sets positionY for SetToShuiGuan and positionY_diBan for every later floor
        /// part, so it runs first.
        /// </summary>
        private void SetToZhiDun()
        {
            width_zhiDun = diameter / 1000 + 0.1f;
            positionY = high_jing;
            for (int i = 0; i < 2; i++)
            {
                LiFangTiComponent temp = Instantiate(liFangTiPrefabs);
                temp.transform.SetParent(this.transform);
                temp.name = "支墩";
                temp.material = temp.mat_cache = mat11;
                temp.materialCode = code11;
                temp.lineNames = ",宽,高";
                temp.length = temp.width = width_zhiDun;
                temp.high = distance;
                if (i == 0)
                {
                    temp.Generate(new Vector3(-temp.width / 2, -positionY, positionFa1 - temp.width / 2));
                }
                else
                {
                    temp.Generate(new Vector3(-temp.width / 2, -positionY, positionFa2 - temp.width / 2));
                }
                //底板的位置
                positionY_diBan = -positionY;
                // Pipe centreline is floor plus support height plus pipe radius, e.g. -3.2 + 0.3 +
                // 0.25 = -2.65. SetToShuiGuan recomputes the same value.
                positionY_shuiGuan = -positionY + diameter / 1000 / 2 + distance;
                MaterialObject temp1 = new MaterialObject();
                MaterialObject temp2 = new MaterialObject();
                temp1.name = temp2.name = temp.name;
                temp1.mat = temp2.mat = mat11;
                LstMaterials.Add(temp1);
                LstMats.Add(temp2);
                lstComponents.Add(temp);
            }
        }

        /// <summary>
        /// Ladder covering the full well height, from the floor at the inner wall on the -x side
        /// and mirrored in x. It is added to none of the three lists, so it has no index there.
        /// </summary>
        private void SetToTaBu()
        {
            TaBuComponent temp = Instantiate(taBuPrefabs);
            temp.transform.SetParent(this.transform);
            temp.name = "踏步";
            temp.material = temp.mat_cache = mat15;
            temp.materialCode = code6;
            temp.high = high_jing;
            temp.distance_qiang = 0.3f;
            temp.distance_Y = 0.3f;
            temp.width = 0.3f;
            temp.Generate(new Vector3(-diameter_jing / 2 , positionY_diBan , 0));
            temp.transform.localScale = new Vector3(-1, 1, 1);
        }

        private void SetToDiBan()
        {
            // Floor slab diameter is the inner diameter plus wall thickness and 0.1 m on each
            // side, e.g. 2.0 + (0.24 + 0.1) × 2 = 2.68 m. SetToDianCeng reads this value, so this
            // step must run first.
            diameter_diBan = diameter_jing + (thickness_jingBi + 0.1f) * 2;

            TongXinYuanComponent temp = Instantiate(dingBanPrefabs);
            temp.transform.SetParent(this.transform);
            temp.name = "底板";
            temp.material = temp.mat_cache = mat9;
            temp.materialCode = code9;
            temp.lineNames = "厚,,外径,定位x,";

            // Opening 0.02 m wider than the sump pit, centred at x = diameter_jing / 2 -
            // radius_keng so the pit touches the inner wall on the +x side.
            temp.diameterN = radius_keng * 2 + 0.02f;
            temp.diameterW = diameter_diBan;
            temp.thickness = thickness_diBan;
            temp.positionN = new Vector2(diameter_jing / 2 - radius_keng, 0);

            temp.Generate(new Vector3(0, positionY_diBan - thickness_diBan, 0));
            // Generated one slab thickness below the floor, then flipped in y.
            temp.transform.localScale = new Vector3(1, -1, 1);
            MaterialObject temp1 = new MaterialObject();
            MaterialObject temp2 = new MaterialObject();
            temp1.name = temp2.name = temp.name;
            temp1.mat = temp2.mat = mat9;
            LstMaterials.Add(temp1);
            LstMats.Add(temp2);
            lstComponents.Add(temp);
        }

        private void SetToDianCeng()
        {
            // The bedding is 0.2 m wider than the floor slab. Its pocket height is the pit height
            // less the slab thickness, 0.5 - 0.2 = 0.3 m.
            diamerer_dianCeng = diameter_diBan + 0.2f;

            DianCengXuShuiChiComponent temp = Instantiate(dianCengPrefabs);
            temp.transform.SetParent(this.transform);
            temp.name = "垫层";
            temp.material = temp.mat_cache = mat10;
            temp.materialCode = code10;

            temp.diameterN = radius_keng * 2 + 0.02f;
            temp.diameterW = diamerer_dianCeng;
            temp.thickness_di = thickness_dianCeng ;
            temp.thickness_bi = thickness_dianCeng;
            temp.high = high_keng  - thickness_diBan;
            temp.high_foot = high_keng  - thickness_diBan;
            temp.positionN = new Vector2(diameter_jing / 2 - radius_keng, 0);

            temp.Generate(new Vector3(0, positionY_diBan - thickness_diBan, 0));

            MaterialObject temp1 = new MaterialObject();
            MaterialObject temp2 = new MaterialObject();
            temp1.name = temp2.name = temp.name;
            temp1.mat = temp2.mat = mat10;
            LstMaterials.Add(temp1);
            LstMats.Add(temp2);
            lstComponents.Add(temp);
        }

        /// <summary>
        /// Sump pit at the same x as the floor opening, 0.3 m across and 0.4 m high, starting at
        /// the floor level.
        /// </summary>
        private void SetToJiShuiKeng()
        {
            JiShuiKengYuanXingComponent temp = Instantiate(jiShuiKengPrefabs);
            temp.transform.SetParent(this.transform);
            temp.name = "集水坑";
            temp.material = temp.mat_cache = mat12;
            temp.materialCode = code12;
            temp.lineNames = "直径,高,底厚,";

            temp.diameter = radius_keng * 2 ;
            temp.thickness_di = 0.1f;
            temp.thickness_bi = 0.01f ;
            temp.high = high_keng - 0.1f;
            temp.Generate(new Vector3(diameter_jing / 2 - radius_keng, positionY_diBan, 0));

            MaterialObject temp1 = new MaterialObject();
            MaterialObject temp2 = new MaterialObject();
            temp1.name = temp2.name = temp.name;
            temp1.mat = temp2.mat = mat12;
            LstMaterials.Add(temp1);
            LstMats.Add(temp2);
            lstComponents.Add(temp);
        }

        private void SetToShuiGuan()
        {

            // Each pipe is twice the inner diameter long and built from the centre. One is turned
            // -90° and the other +90° and mirrored in z, giving one pipe per side. This relies on
            // positionY = high_jing from SetToZhiDun.
            float length = (diameter_jing) * 2;
            for (int i = 0; i < 2; i++)
            {
                ShuiGuanComponent temp = Instantiate(shuiGuanPrefabs);
                temp.transform.SetParent(this.transform);
                temp.name = "主管";
                temp.material = mat13;
                temp.materialCode = code13;
                temp.lineNames = "主管径";
                temp.diameter = diameter;
                temp.length = length;
                positionY_shuiGuan = -positionY + distance + temp.diameter / 2 / 1000;
                if (i == 0)
                {
                    temp.Generate(new Vector3(0, positionY_shuiGuan, 0));
                    temp.transform.localRotation = Quaternion.Euler(0, -90, 0);

                }
                if (i == 1)
                {

                    temp.Generate(new Vector3(0, positionY_shuiGuan, 0));
                    temp.transform.localScale = new Vector3(1, 1, -1);
                    temp.transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                // A sleeve is parented to each pipe, 4 mm larger in diameter and 0.3 m long (wall
                // thickness + 0.06). It is offset along the pipe to diameter_jing / 2 - 0.03 so it
                // spans the wall. Neither pipes nor sleeves go into the lists.
                ShuiGuanComponent temp1 = Instantiate(shuiGuanPrefabs);
                temp1.transform.SetParent(temp.transform);
                temp1.name = "套管";
                temp1.material = mat2;
                temp1.diameter = temp.diameter + 4;
                temp1.length = thickness_jingBi + 0.06f;
                temp1.Generate(new Vector3((diameter_jing / 2) - 0.03f, 0, 0));
                temp1.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
        }
        private void SetToZhaFa()
        {
        }

        /// <summary>
        /// Rebuilds the whole model. The SetTo* order below carries the shared offsets from step to
        /// step and must be kept.
        /// </summary>
        public override void Generate(Vector3 uIPosition)
        {
            Init();
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            this.ModelType = ModelType.BUILD;
            // Diameters above 500 are cut to 500 and written back into the field, so the default
            // 600 becomes 500 on the first build.
            if (diameter > 500)
            {
                diameter = 500;
            }
            // If there is no table for this diameter, Generate stops after clearing the lists, and
            // complete stays false.
            if ((parmeter = zhaFaFactory.ParFactroy(diameter)) == null)
            {
                return;
            }
            GetValue(parmeter);
            if (high_fuTu > high_fuTuMax)
            {
                high_fuTu = high_fuTuMax;
            }
            // The minimum is applied after the maximum, so a table minimum above 3 m wins.
            if (high_fuTu < high_fuTuMin)
            {
                high_fuTu = high_fuTuMin;
            }
            // Example: cover 2.4 m, diameter 500 mm and distance 0.3 m give 2.4 + 0.5 + 0.3 = 3.2
            // m.
            high_jing = high_fuTu + diameter / 1000 + distance;
            positionY = 0;
            SetToZhaFa();
            SetToZhiDun();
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
            // Camera distance below which LateUpdate shows the wall as glass.
            cameraDistance = 15;

            #region drawLine
            //井深
            CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(diameter_jing / 2 + thickness_jingBi , positionY_diBan, 0),
                new Vector3(diameter_jing / 2 + thickness_jingBi , positionY_diBan + depth, 0),
                new Vector3(0.3f , 0, 0), "井深:" + depth.ToString() + "m", null);
            //井内径
            CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(diameter_jing / 2 , -thickness_jingGai * 4 - high_kong , 0),
                new Vector3(-diameter_jing / 2 , -thickness_jingGai * 4 - high_kong , 0),
                new Vector3(0, high_kong + 1, 0), "内径:" + diameter_jing.ToString() + "m", null);
            // Pipe spacing line running up from the floor by distance, drawn just outside the wall
            // on the z side.
            CreateLineObject(DrawlineStyleEnum.scaleLine,
             new Vector3(0, positionY_diBan , diameter_jing / 2 + thickness_jingBi ) ,
             new Vector3(0, positionY_diBan + distance, diameter_jing / 2 + thickness_jingBi ),
             new Vector3(0, 0, 0.3f ), "管距:" + distance.ToString() + "m", null);
            // Cover depth line from ground level down to -high_fuTu.
            CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(0 , 0 , 0 ) ,
                new Vector3(0, -high_fuTu , 0 ),
                    new Vector3(0, 0, diameter_jing / 2 + thickness_jingBi + 0.3f), "覆土深:" + high_fuTu.ToString() + "m", null);
            //标高
            CreateLineObject(DrawlineStyleEnum.altitudeLine,
                new Vector3(diameter_jing / 2 + 0.7f , 0 , 0 ) ,
                new Vector3(0 , 1 , 0 ),
                    new Vector3(0, 0, 0), "▽ " + designElevation, null);


            #endregion

            // Applied last, after all parts and lines exist.
            SetToPositionRotation(uIPosition, 0);
        }
        float positionFa1;
        float positionFa2;

        /// <summary>
        /// Runs each frame once the build has completed and the wall exists. It needs a ModelCamera
        /// on the main camera.
        /// </summary>
        private void LateUpdate()
        {
            if (complete == false)
            {
                return;
            }
            if (jingBi == null)
            {
                return;
            }
            ModelCamera temp = Camera.main.GetComponent<ModelCamera>();
            if (temp == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            // In any view but the component view the wall becomes the glass material when the
            // camera is closer than cameraDistance, with its collider turned off so clicks reach
            // the parts inside.
            if (CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)
            {
                // Outside component view, the wall is reset to its normal material every frame
                // before the distance test, so the glass stays only while the camera is near.
                lstComponents[touMingId].meshRenderer.material = mat6;
                // matIsChangeFlag is false on the first such frame, so the distance test begins
                // one frame later.
                if (matIsChangeFlag)
                {
                    if (temp.GetDistance() < cameraDistance)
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
            else if (matIsChangeFlag)
            {
                // On entering component view, the wall and its collider are restored once and the
                // flag is cleared.
                lstComponents[touMingId].meshRenderer.material = mat6;
                jingBi.GetComponent<MeshCollider>().enabled = true;
                matIsChangeFlag = false;
            }
            DestroyModelLine();
        }
        /// <summary>
        /// True when the previous frame was outside component view.
        /// </summary>
        bool matIsChangeFlag;
        int touMingId;

    }
}
