/*
 * Builds a parametric inspection-well model out of prefab components. Generate looks up size rows
 * from the ZhaFaFactroy parameter table by pipe diameter, clamps the cover depth, and then calls
 * the SetTo builders in a fixed top-down order. The builders share positionY, a depth cursor in
 * metres. Each builder places its part at -positionY, and stacked parts then advance the cursor by
 * their height. The slab builders also record face heights that later parts and the dimension
 * lines use. Builders parent their instances to this transform and register them in lstComponents,
 * LstMaterials and LstMats. LateUpdate then swaps the wall to a glass material when the camera is
 * near.
 */
using UnityEngine;
using Vectrosity;
using System.Collections.Generic;

namespace Bim.Model
{
    /// <summary>
    /// 检查井 200119
    /// </summary> 
    public class JianChaJingModel : BaseModel
    {
        /// <summary>
        /// Cover soil depth in metres. Generate clamps it into the range from high_fuTuMin to
        /// high_fuTuMax before use, so a value set outside that band is overwritten on the next
        /// build.
        /// </summary>
        [Header("覆土深")]
        [Range(0, 255)]
        public float high_fuTu = 2;             // 覆土厚度

        /// <summary>
        /// Main pipe diameter in millimetres. It is the lookup key for the parameter table and is
        /// divided by 1000 wherever it enters a metre size; for example, 600 adds 0.6 m to the well
        /// height and makes the pier 0.7 m wide.
        /// </summary>
        [Header("主管直径")]
        [Range(0, 2000)]
        public float diameter = 600;
        /// <summary>
        /// Wall thickness in metres, used for the base slab overhang, the sleeve length and the
        /// offset of the dimension lines outside the wall.
        /// </summary>
        private float thickness_jingBi = 0.24f; // 井壁厚度；
        private float thickness_jingGai = 0.05f;// 井盖井座厚度；
        /// <summary>
        /// Opening diameter in metres. The support, shaft and second-stage concrete components are
        /// given it times 1000, while the cover and the cover-slab hole take it as is.
        /// </summary>
        private float diameter_kong= 0.8f;      // 井口洞口直接
        private float thickness_kong= 0.19f;    // 洞口砼厚
        private float thickness_diBan = 0.2f;   // 底板厚度
        private float thickness_dianCeng = 0.1f;    // 垫层来回厚度
        /// <summary>
        /// Sump pit diameter. The holes in the base slab and cushion are 0.02 m wider than this,
        /// and all three sit at x = diameter_jing/2 - diameter_keng/2, so the pit's edge meets the
        /// inner wall on the +x side.
        /// </summary>
        private float diameter_keng = 0.3f;         // 集水坑直径
        /// <summary>
        /// Pit height. The cushion height is derived from it as high_keng + 0.1 - thickness_diBan,
        /// which gives 0.4 + 0.1 - 0.2 = 0.3 m.
        /// </summary>
        private float high_keng = 0.4f;             // 垫层高
        /// <summary>
        /// Upper clamp for high_fuTu. It is applied before the lower clamp, so if the table minimum
        /// is above 3 the minimum wins.
        /// </summary>
        private float high_fuTuMax = 3;             // 覆土高大值
        private float thickness_erQiTong = 0.2f;//二期砼壁厚
        private float thickness_huanJi = 0.1f;//护基壁厚
        private int numberTaoGuan = 2;//水管数目

        private float thickness_kengDi = 0.1f;//集水坑底厚
        /// <summary>
        /// These three step spacings are passed only to the step component in SetToTaBu.
        /// </summary>
        private float distance_taBu_qiang = 0.3f;   //踏步上方小预留；
        private float distanve_taBu = 0.3f;         //踏步上下预留； 
        private float width_tbBu = 0.3f;             //踏步宽

        // 材料出入
        public float liuLiang;      // 设计排水量
        public float diJiYingLi;    // 地基允许承压

        /// <summary>
        /// ParFactroy on this factory returns the parameter rows for a diameter; a null result
        /// makes Generate stop before building anything.
        /// </summary>
        private ZhaFaFactroy zhaFaFactory = new ZhaFaFactroy();
        [Header("井盖")]
        public Material mat1;   //笼盖
        [Header("套管")]
        public Material mat2;   //套管
        [Header("二期砼")]
        public Material mat3;   //支座砼
        [Header("井筒")]
        public Material mat4;   //井筒圈梁
        /// <summary>
        /// Glass material that LateUpdate puts on the wall while the camera is closer than
        /// cameraDistance.
        /// </summary>
        [Header("玻璃")]
        public Material mat5;   //玻璃
        /// <summary>
        /// Normal wall material, which LateUpdate restores whenever the glass is not shown.
        /// </summary>
        [Header("井壁")]
        public Material mat6;   //井壁
        [Header("盖板")]
        public Material mat7;   //盖板
        [Header("底板")]
        public Material mat9;   //底板
        [Header("垫层")]
        public Material mat10;  //垫层
        [Header("支墩")]
        public Material mat11;  //支墩
        [Header("集水坑")]
        public Material mat12;  //集水坑
        [Header("水管")]
        public Material mat13;  //水管
        [Header("支座")]
        public Material mat14;  //支座
        [Header("踏步")]
        public Material mat15;  //踏步
        [Header("闸阀")]
        public Material mat8;   //闸阀

        // 材料编码
        public string code1;    // 井盖
        public string code2;    // 套管
        public string code3;    // 二期砼
        public string code4;    // 井筒
        public string code5;    // 玻璃
        public string code6;    // 井壁
        public string code7;    // 盖板
        public string code8;    // 闸阀
        public string code9;    // 底板
        public string code10;   // 垫层
        public string code11;   // 支墩
        public string code12;   // 集水坑
        public string code13;   // 水管
        public string code15;   // 踏步

        #region 预制对象
        /// <summary>
        /// Prefab instantiated twice per build: once for the shaft above the cover slab and once
        /// for the main wall.
        /// </summary>
        public Component.JingBiZhiTongComponent jingBiPrefabs;
        /// <summary>
        /// The instantiated wall. LateUpdate does nothing while this is null.
        /// </summary>
        public Component.JingBiZhiTongComponent jingBi;
        public Component.ShuiGuanComponent shuiGuanPrefabs;
        public Component.LiFangTiComponent liFangTiPrefabs;
        public Component.ZhiZuoJingTongComponent zhiZuoPrefabs;
        public Component.DianCengXuShuiChiComponent dianCengPrefabs;
        public Component.TongXinYuanComponent dingBanPrefabs;
        public Component.YuanZhuTiComponent jingGaiPrefabs;
        public Component.JiShuiKengYuanXingComponent jiShuiKengPrefabs;
        public Component.TaBuComponent taBuPrefabs;
        public Component.YuanTong2Component erQiTongPrefabs;
        #endregion

        private int number_zhiZuo = 1;
        private int number_taoGuan = 2;
        private int number_zhaFa = 1;

        /// <summary>
        /// Rows from the most recent ParFactroy call; GetValue reads the sizes from them.
        /// </summary>
        private List<ZhaFaFactroy.ZhaFaPar> parmeter;
        private float GetValue(List<ZhaFaFactroy.ZhaFaPar> parmeter,string name)
        {
            // Find returns the first row with that name and IndexOf locates it. A failed match
            // gives -1, so a missing name yields 0 instead of an exception.
            var _index = parmeter.IndexOf(parmeter.Find(item => item.Name == name));
            if(_index < 0 || _index >= parmeter.Count)
            {
                return 0;
            }
            else
            {
                return parmeter[_index].Value;
            }
        }
        /// <summary>
        /// The values below are derived during Generate, either by GetValue or by the builders.
        /// They are in metres unless noted.
        /// </summary>
        private float depth;
        private float diameter_jing;
        private float high_kong;
        private float thickness_gaiBan;
        private float diameter_gaBian;
        private float width_zhiDun;
        /// <summary>
        /// Pipe clearance above the base slab. It is used as the pier height, as part of the pipe
        /// centre height and as a term of high_jing.
        /// </summary>
        private float distance;
        private float diameter_diBan;
        private float diamerer_dianCeng;
        /// <summary>
        /// Total well height, computed as high_fuTu + diameter/1000 + distance. The shaft takes up
        /// what the wall, cover slab and cover stack leave of it, and the steps span all of it.
        /// </summary>
        private float high_jing;
        /// <summary>
        /// Lower clamp for high_fuTu, read from the table row named high_fuTu.
        /// </summary>
        private float high_fuTuMin;
        private float positionY_shuiGuan;
        /// <summary>
        /// Y of the base slab's top face, stored as a negative value. The sump pit and the depth
        /// and distance dimension lines start from it.
        /// </summary>
        private float positionY_diBan;
        private float positionY_dingBan;
        /// <summary>
        /// Depth cursor, held as a positive distance below the model origin. Each stacked part
        /// starts where the part above ended.
        /// </summary>
        private float positionY=0;
        /// <summary>
        /// Index of the wall entry, captured in SetToJingBi. LateUpdate uses it to index
        /// lstComponents.
        /// </summary>
        private int touMingId;
        /// <summary>
        /// Set true on frames outside component view. It is cleared when component view restores
        /// the wall, so glass is only applied from the second frame after leaving component view.
        /// </summary>
        private bool matIsChangeFlag;

        /// <summary>
        /// 通过参数工厂类确定参数对象
        /// 200120
        /// </summary>
        /// <param name="parmeter"></param>
        private void GetValue(List<ZhaFaFactroy.ZhaFaPar> parmeter)
        {
            // The table keys do not all match the fields: thickness_ban feeds the cover slab
            // thickness, and high_fuTu feeds the lower clamp rather than high_fuTu itself.
            diameter_jing = GetValue(parmeter, "diameter_jing");
            depth = GetValue(parmeter, "depth");
            distance = GetValue(parmeter, "distance");
            thickness_gaiBan = GetValue(parmeter, "thickness_ban");
            high_fuTuMin = GetValue(parmeter, "high_fuTu");
        }
        #region 设置模型对象
        /// <summary>
        /// 设置井盖
        /// </summary>
        private void SetToJingGai()
        {
            var _component = Instantiate(jingGaiPrefabs);
            _component.transform.SetParent(transform);
            _component.name = "筒盖";
            _component.material = _component.mat_cache = mat1;
            _component.materialCode = code1;

            _component.diameter = diameter_kong;
            _component.high = thickness_jingGai;

            // Shifting along -x by half the difference of the diameters puts the opening flush
            // with the inner wall; for example, a 1.0 m well with a 0.8 m opening gives x = -0.1.
            // The support, concrete, shaft and cover-slab hole reuse this x so they stay stacked.
            _component.Generate(new Vector3(-(diameter_jing / 2 - diameter_kong / 2), -thickness_jingGai , 0));

            // Every builder registers two separate MaterialObject instances with the same name and
            // material, one in LstMaterials and one in LstMats.
            MaterialObject _objectLst = new MaterialObject();
            MaterialObject _objectMat = new MaterialObject();   // 转换材料
            _objectLst.name = _objectMat.name = _component.name;
            _objectLst.mat = _objectMat.mat = mat1;
            LstMaterials.Add(_objectLst);
            LstMats.Add(_objectMat);

            lstComponents.Add(_component);
        }
        /// <summary>
        /// 设置壁柱
        /// </summary>
        private void SetToZhiZuo()
        {
            var _component = Instantiate(zhiZuoPrefabs);
            _component.transform.SetParent(transform);
            _component.name = "支座";
            _component.material = _component.mat_cache = mat14;
            // This component takes millimetres, hence the factor of 1000.
            _component.diameter = diameter_kong * 1000;

            _component.Generate(new Vector3(-(diameter_jing - diameter_kong) / 2, 0 , 0));

            MaterialObject _objectLst = new MaterialObject();
            MaterialObject _objectMat = new MaterialObject();   // 转换材料
            _objectLst.name = _objectMat.name = _component.name;        //200817
            _objectLst.mat = _objectMat.mat = mat14;
            LstMaterials.Add(_objectLst);
            LstMats.Add(_objectMat);

            lstComponents.Add(_component);
        }
        /// <summary>
        /// 设置二期砼
        /// </summary>
        private void SetToErQiTong()
        {
            var _component = Instantiate(erQiTongPrefabs);
            _component.transform.SetParent(transform);
            _component.name = "支座砼";
            _component.material = _component.mat_cache = mat3;
            _component.materialCode = code3;

            // Two stacked rings, each 0.1 m tall. The upper ring is two cover thicknesses wider
            // (800 + 100 = 900 mm) and one cover thickness thinner (0.19 - 0.05 = 0.14 m).
            _component.diameter1 = diameter_kong * 1000 + thickness_jingGai * 2 * 1000;
            _component.thickness1 = thickness_kong-thickness_jingGai;
            _component.high1 = thickness_jingGai * 2;
            _component.diameter2 = diameter_kong * 1000;
            _component.thickness2 = thickness_kong;
            _component.high2 = thickness_jingGai * 2;
            _component.Generate(new Vector3(-(diameter_jing / 2 - diameter_kong / 2) ,0 , 0));
            // Assigned, not added. The cover, support and this concrete reserve 4 × 0.05 = 0.2 m
            // below the origin, and the shaft starts there.
            positionY = thickness_jingGai * 4;

            MaterialObject _objectLst = new MaterialObject();
            MaterialObject _objectMat = new MaterialObject();   // 转换材料
            _objectLst.name = _objectMat.name = _component.name;
            _objectLst.mat = _objectMat.mat = mat3;
            LstMaterials.Add(_objectLst);
            LstMats.Add(_objectMat);

            lstComponents.Add(_component);
        }
        /// <summary>
        /// 设置井桶
        /// </summary>
        private void SetToJingTong()
        {
            // The shaft gets whatever remains of high_jing after the wall depth, cover slab and
            // the 0.2 m stack. For example, 2.9 - 2.0 - 0.2 - 0.2 = 0.5 m.
            high_kong = high_jing - depth - thickness_gaiBan - thickness_jingGai * 4;
            // When nothing remains, no shaft is built, positionY stays at 0.2 and the cover slab
            // sits right under the concrete. high_kong keeps its non-positive value, and the
            // inner-diameter line in Generate uses it.
            if (high_kong <= 0)
            {
                return;
            }
            var _component = Instantiate(jingBiPrefabs);
            _component.transform.SetParent(transform);
            _component.name = "井筒";
            _component.material = _component.mat_cache = mat4;
            _component.materialCode = code4;

            _component.diameter = diameter_kong * 1000;
            _component.thickness = thickness_kong;
            _component.high = high_kong;
            _component.Generate(new Vector3(-(diameter_jing / 2 - diameter_kong / 2) ,-positionY , 0));

            positionY += _component.high;
            MaterialObject _objectLst = new MaterialObject();
            MaterialObject _objectMat = new MaterialObject();   // 转换材料

            _objectLst.name = _objectMat.name = _component.name;
            _objectLst.mat = _objectMat.mat = mat4;
            LstMaterials.Add(_objectLst);
            LstMats.Add(_objectMat);

            lstComponents.Add(_component);
        }
        /// <summary>
        /// 设置盖板
        /// </summary>
        private void SetToGaiBan()
        {
            // The cover slab overhangs the inner diameter by 0.38 m in total.
            diameter_gaBian = diameter_jing + 0.38f;

            var _component = Instantiate(dingBanPrefabs);
            _component.transform.SetParent(transform);
            _component.name = "盖板";
            _component.material = _component.mat_cache = mat7;
            _component.materialCode = code7;

            _component.lineNames = "厚,,外径,定位x,";
            _component.diameterN = diameter_kong;
            _component.diameterW = diameter_gaBian;
            _component.thickness = thickness_gaiBan;
            // The slab's hole uses the same x offset as the opening above it.
            _component.positionN = new Vector2(-(diameter_jing / 2 - diameter_kong / 2), 0);

            _component.Generate(new Vector3(0 , -positionY ,0));

            // Captures the slab's top face before the cursor moves past the slab.
            positionY_dingBan = -positionY;
            positionY += thickness_gaiBan;
            MaterialObject _objectLst = new MaterialObject();
            MaterialObject _objectMat = new MaterialObject();   // 转换材料

            _objectLst.name = _objectMat.name = _component.name;
            _objectLst.mat = _objectMat.mat = mat7;
            LstMaterials.Add(_objectLst);
            LstMats.Add(_objectMat);

            lstComponents.Add(_component);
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

            // Diameter in millimetres. The wall height is the depth value read from the table.
            jingBi.diameter = diameter_jing * 1000;
            jingBi.thickness = 0.24f;
            jingBi.high = depth;
            jingBi.Generate(new Vector3(0,-positionY , 0));

            // The 60-degree turn about Y is applied after Generate and does not change the cursor.
            jingBi.transform.localRotation = Quaternion.Euler(0, 60, 0);    // 旋转

            positionY += jingBi.high;

            MaterialObject _objectLst = new MaterialObject();
            MaterialObject _objectMat = new MaterialObject();   // 转换材料

            _objectLst.name = _objectMat.name = jingBi.name;
            _objectLst.mat = _objectMat.mat = mat6;
            LstMaterials.Add(_objectLst);
            LstMats.Add(_objectMat);

            lstComponents.Add(jingBi);
            // Every builder so far adds exactly one entry to LstMaterials and one to
            // lstComponents; a skipped shaft adds to neither. This index therefore also addresses
            // the wall in lstComponents.
            touMingId = LstMaterials.Count - 1; // 获取玻璃数组标记
        }
        /// <summary>
        /// 设置支墩
        /// </summary>
        private void SetToZhiDun()
        {
            // Pier width is the pipe diameter in metres plus 0.1; for example, 600 mm gives 0.7 m.
            width_zhiDun = diameter / 1000 + 0.1f;
            var _component = Instantiate(liFangTiPrefabs);
            _component.transform.SetParent(transform);
            _component.name = "支墩";
            _component.material = _component.mat_cache = mat11;
            _component.materialCode = code11;

            _component.lineNames = "" +
                ",宽" +
                ",高";
            _component.length = _component.width = width_zhiDun;
            _component.high = distance;

            // Centred on the X and Z axes at the wall's bottom. It does not advance positionY, so
            // the pipes and steps measure from the same level.
            _component.Generate(new Vector3(-_component.width / 2, -positionY  , - _component.width / 2));

            MaterialObject _objectLst = new MaterialObject();
            MaterialObject _objectMat = new MaterialObject();   // 转换材料

            _objectLst.name = _objectMat.name = _component.name;
            _objectLst.mat = _objectMat.mat = mat11;
            LstMaterials.Add(_objectLst);
            LstMats.Add(_objectMat);

            lstComponents.Add(_component);
        }
        /// <summary>
        /// 设置踏步
        /// </summary>
        private void SetToTaBu()
        {
            var _component = Instantiate(taBuPrefabs);
            _component.transform.SetParent(transform);
            _component.name = "踏步";
            _component.material = _component.mat_cache = mat15;
            _component.materialCode = code15;
            // The steps span the whole well height. They start at the -x inner wall at the same
            // base level as the pier.
            _component.high = high_jing;
            _component.distance_qiang = distance_taBu_qiang;
            _component.distance_Y = distanve_taBu;
            _component.width = width_tbBu;
            _component.Generate(new Vector3(-diameter_jing/2, -positionY , 0));

            // The negative X scale mirrors the steps along X after generation.
            _component.transform.localScale = new Vector3(-1, 1, 1);

            MaterialObject _objectLst = new MaterialObject();
            MaterialObject _objectMat = new MaterialObject();   // 转换材料

            _objectLst.name = _objectMat.name = _component.name;
            _objectLst.mat = _objectMat.mat = mat15;
            LstMaterials.Add(_objectLst);
            LstMats.Add(_objectMat);

            lstComponents.Add(_component);
        }
        /// <summary>
        /// 设置底板
        /// </summary>
        private void SetToDiBan()
        {
            // Adds the wall thickness plus 0.1 m on each side, so a 1.0 m well gives 1.0 + 0.68 =
            // 1.68 m.
            diameter_diBan = diameter_jing + (thickness_jingBi + 0.1f) * 2;//0107热修复问题

            var _component = Instantiate(dingBanPrefabs);
            _component.transform.SetParent(transform);
            _component.name = "底板";
            _component.material = _component.mat_cache = mat9;
            _component.materialCode = code9;

            _component.lineNames = "厚,,外径,定位x,";
            _component.diameterN = diameter_keng+0.02f;
            _component.diameterW = diameter_diBan;
            _component.thickness = thickness_diBan;
            _component.positionN = new Vector2(diameter_jing / 2 - diameter_keng / 2, 0);
            _component.Generate(new Vector3(0 ,-positionY - thickness_diBan , 0));
            _component.transform.localScale = new Vector3(1, -1, 1);

            // Records the slab's top face, which is the wall's bottom, before the cursor moves 0.2
            // m lower.
            positionY_diBan = -positionY;
            positionY += thickness_diBan;
            MaterialObject _objectLst = new MaterialObject();
            MaterialObject _objectMat = new MaterialObject();   // 转换材料

            _objectLst.name = _objectMat.name = _component.name;
            _objectLst.mat = _objectMat.mat = mat9;
            LstMaterials.Add(_objectLst);
            LstMats.Add(_objectMat);

            lstComponents.Add(_component);
        }
        /// <summary>
        /// 设置垫层
        /// </summary>
        private void SetToDianCeng()
        {
            // The cushion is 0.2 m wider than the base slab.
            diamerer_dianCeng = diameter_diBan + 0.2f; 
            var _component = Instantiate(dianCengPrefabs);
            _component.transform.SetParent(transform);
            _component.name = "垫层";
            _component.material = _component.mat_cache = mat10;
            _component.materialCode = code10;

            _component.diameterN = diameter_keng + 0.02f;
            _component.diameterW = diamerer_dianCeng;
            _component.thickness_di = thickness_dianCeng;
            _component.thickness_bi = thickness_dianCeng;
            _component.high = high_keng + 0.1f - thickness_diBan;
            _component.high_foot = high_keng + 0.1f - thickness_diBan;
            _component.positionN = new Vector2(diameter_jing / 2 - diameter_keng / 2, 0);
            // Placed at the cursor, which now sits at the underside of the base slab.
            _component.Generate(new Vector3(0 ,-positionY , 0));

            MaterialObject _objectLst = new MaterialObject();
            MaterialObject _objectMat = new MaterialObject();   // 转换材料

            _objectLst.name = _objectMat.name = _component.name;
            _objectLst.mat = _objectMat.mat = mat10;
            LstMaterials.Add(_objectLst);
            LstMats.Add(_objectMat);

            lstComponents.Add(_component);
        }
        /// <summary>
        /// 设置集水坑
        /// </summary>
        private void SetToJiShuiKeng()
        {
            var _component = Instantiate(jiShuiKengPrefabs);
            _component.transform.SetParent(transform);
            _component.name = "集水坑";
            _component.material = _component.mat_cache = mat12;
            _component.materialCode = code12;

            _component.lineNames = "直径,高,底厚,";
            _component.diameter = diameter_keng;
            _component.thickness_di = 0.1f;
            _component.thickness_bi = 0.01f;
            _component.high = high_keng;
            // Hung from the base slab's top face at the same x as the slab and cushion holes.
            _component.Generate(new Vector3(diameter_jing / 2 - diameter_keng / 2, positionY_diBan , 0));

            MaterialObject _objectLst = new MaterialObject();
            MaterialObject _objectMat = new MaterialObject();   // 转换材料

            _objectLst.name = _objectMat.name = _component.name;
            _objectLst.mat = _objectMat.mat = mat12;
            LstMaterials.Add(_objectLst);
            LstMats.Add(_objectMat);

            lstComponents.Add(_component);
        }
        /// <summary>
        /// 设置水管 1.扩散水管 2.管距同时设置井底的水管
        /// </summary>
        private void SetToShuiGuan()
        {
            // Two passes build the pipes entering from opposite sides, and each pass gets its own
            // sleeve.
            for (int i =0;i<2;i++)
            {
                var _component = Instantiate(shuiGuanPrefabs);
                _component.transform.SetParent(transform);
                _component.name = "水管";
                _component.material = _component.mat_cache = mat13;
                _component.materialCode = code13;

                _component.diameter = diameter;
                // Each pipe is twice the inner diameter long.
                _component.length = diameter_jing * 2;
                // The pipe centre sits one radius above the pier top. For example, with positionY
                // 2.7, distance 0.3 and diameter 600: -2.7 + 0.3 + 0.3 = -2.1.
                positionY_shuiGuan = -positionY + distance + _component.diameter / 1000 / 2;
                if (i == 0)
                {
                    _component.Generate(new Vector3(0, positionY_shuiGuan, 0));
                    _component.transform.localRotation = Quaternion.Euler(0, -90, 0);  // 旋转
                }
                if (i == 1)
                {
                    _component.Generate(new Vector3(0, positionY_shuiGuan, 0));
                    // The second pipe is mirrored in Z and then turned the opposite way to the
                    // first.
                    _component.transform.localScale = new Vector3(1, 1, -1);
                    _component.transform.localRotation = Quaternion.Euler(0, 90, 0);        // 换个方向旋转90度
                    // Pipes and sleeves each get a single list entry: the pipe from the second
                    // pass and the sleeve from the first.
                    MaterialObject objectLst1 = new MaterialObject();
                    MaterialObject objectMat1 = new MaterialObject();   // 转换材料

                    objectLst1.name = objectMat1.name = _component.name;
                    objectLst1.mat = objectMat1.mat = mat13;
                    LstMaterials.Add(objectLst1);
                    LstMats.Add(objectMat1);

                    lstComponents.Add(_component);
                }

                // The sleeve is parented to the pipe, so it inherits that pipe's rotation and
                // mirroring.
                var _shiGuanComponent = Instantiate(shuiGuanPrefabs);
                _shiGuanComponent.transform.SetParent(_component.transform);
                _shiGuanComponent.name = "套管";
                _shiGuanComponent.material = _shiGuanComponent.mat_cache = mat2;
                _shiGuanComponent.materialCode = code2;
                // The sleeve is 4 mm wider than the pipe and 0.06 m longer than the wall
                // thickness, giving 0.30 m.
                _shiGuanComponent.diameter = _component.diameter + 4;
                _shiGuanComponent.length = thickness_jingBi + 0.06f;

                // Offset along the pipe's local X to 0.03 m short of the inner wall face.
                _shiGuanComponent.Generate(new Vector3(diameter_jing /2 - 0.03f, 0, 0));
                _shiGuanComponent.transform.localRotation = Quaternion.Euler(0, 0, 0);
                if (i == 0)
                {
                    MaterialObject objectLst2 = new MaterialObject();
                    MaterialObject objectMat2 = new MaterialObject();   // 转换材料

                    objectLst2.name = objectMat2.name = _shiGuanComponent.name;
                    objectLst2.mat = objectMat2.mat = mat2;
                    LstMaterials.Add(objectLst2);
                    LstMats.Add(objectMat2);

                    lstComponents.Add(_shiGuanComponent);
                }
            }

        }
        /// <summary>
        /// 设置闸阀
        /// </summary>
        private void SetToZhaFa()
        {

        }
        #endregion
        private bool complete = false;
        /// <summary>
        /// 井的生成逻辑模型
        /// </summary>
        /// <param name="uIPosition"></param>
        public override void Generate(Vector3 uIPosition)
        {
            // The lists are cleared after Init, so all index bookkeeping during the build starts
            // from zero.
            Init();
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();

            ModelType = ModelType.BUILD;

            #region 参数化判断
            parmeter = new List<ZhaFaFactroy.ZhaFaPar>();
            parmeter = zhaFaFactory.ParFactroy((diameter ));
            // A null result leaves complete false and the lists empty, so LateUpdate does nothing.
            if (parmeter == null)
            {
                return;
            }
            GetValue(parmeter);
            // The maximum is applied first and the table minimum second.
            if (high_fuTu > high_fuTuMax)
            {
                high_fuTu = high_fuTuMax;
            }
            if (high_fuTu < high_fuTuMin)
            {
                high_fuTu = high_fuTuMin;
            }
            #endregion
            // For example, 2 + 600/1000 + 0.3 = 2.9 m.
            high_jing = high_fuTu + diameter / 1000 + distance;

            // Resetting the cursor matters because each builder reads the value left by the one
            // before. Reordering these calls moves every part below the change.
            positionY = 0;
            SetToJingGai();
            SetToZhiZuo();
            SetToErQiTong();
            SetToJingTong();
            SetToGaiBan();
            SetToJingBi();
            SetToZhiDun();
            SetToShuiGuan();
            SetToZhaFa();
            SetToTaBu();
            SetToDiBan();
            SetToDianCeng();
            SetToJiShuiKeng();
            complete = true;
            // The camera distance below which LateUpdate shows the wall as glass.
            cameraDistance = 10f;
            //标注线
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameter_jing / 2 + thickness_jingBi, positionY_diBan, 0), new Vector3(diameter_jing / 2 + thickness_jingBi, positionY_diBan + depth, 0), new Vector3(0.3f, 0, 0), "井深:" + depth + "m");//标注线垂直，可以标注井深
            // Drawn across the inner diameter at -(0.2 + high_kong), the cover slab's top when a
            // shaft exists.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameter_jing / 2 , - thickness_jingGai * 4 - high_kong, 0), new Vector3(-diameter_jing / 2, - thickness_jingGai * 4 - high_kong, 0), new Vector3(0, high_kong + 1, 0), "内径:" + diameter_jing + "m");
            // Rises from the base slab's top by the pipe clearance, just outside the wall on the Z
            // side.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, positionY_diBan, diameter_jing / 2 + thickness_jingBi), new Vector3(0, positionY_diBan + distance, diameter_jing / 2 + thickness_jingBi), new Vector3(0, 0, 0.3f), "管距:" + distance + "m");//标注距离线水平，可以标注管距
            // Runs from the origin down by the clamped cover depth, offset along Z beyond the
            // wall.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0 , 0), new Vector3(0, 0 - high_fuTu, 0), new Vector3(0, 0, diameter_jing / 2 + thickness_jingBi + 0.3f), "覆土深:" + high_fuTu + "m");//标注覆土深

            //标高线  400501
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(diameter_jing / 2 + 0.7f, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 0), "▽ " + designElevation);

            // The final placement at the requested position is applied after all parts and lines
            // exist.
            SetToPositionRotation(uIPosition);
        }
        private void LateUpdate()
        {
            // Does nothing until a build has completed and the wall exists.
            if (complete == false || jingBi == null)
            {
                return;
            }
            // 监测摄像机距离，调整玻璃是否透明
            var _cameraM = Camera.main.GetComponent<ModelCamera>();
            // While the main camera has no ModelCamera, every frame logs and returns early.
            if (_cameraM == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            // In every view except the component view the wall is reset to mat6 each frame
            // before the distance check. This undoes any glass left over from the previous frame.
            if ((int)CommonUtils.displayStatysEnum != (int)DisplayStatusEnum.COMPONENT)//2005018是否可透明
            {
                lstComponents[touMingId].meshRenderer.material = mat6;//恢复井壁材质
                // On the first frame after leaving component view the flag is still false, so only
                // the reset runs. The distance check takes effect from the next frame.
                if (matIsChangeFlag)
                {
                    // 200612摄像头距离应为实时
                    if (_cameraM.GetDistance() < cameraDistance)
                    {
                        jingBi.meshRenderer.material = mat5;//玻璃
                        // While the wall is glass its MeshCollider is disabled; the far branch
                        // enables it again.
                        jingBi.GetComponent<MeshCollider>().enabled = false;//玻璃不触发反射，解决玻璃井壁切换时不显示井壁的问题
                    }
                    else
                    {
                        lstComponents[touMingId].meshRenderer.material = mat6;
                        jingBi.GetComponent<MeshCollider>().enabled = true;
                    }
                }//处理系统刚开始时，玻璃不显示
                matIsChangeFlag = true;
            }
            else
            {
                // In component view the wall is restored once, and the flag is cleared so later
                // frames here skip this.
                if (matIsChangeFlag)
                {
                    lstComponents[touMingId].meshRenderer.material = mat6;
                    jingBi.GetComponent<MeshCollider>().enabled = true;
                    matIsChangeFlag = false;
                }
            }
            // Runs on every frame that gets past the early returns.
            DestroyModelLine();
        }
        /// <summary>
        /// 检查是否属于井的组件
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>

        public override bool CheckCombineComponents(Component.BaseMultiComponent component)
        {
            // Matching uses the GameObject names set by the builders. Seven part kinds count; the
            // cover, support, pier, sleeve, steps and sump pit do not.
            string _type = component.gameObject.name;
            if (_type == "支座砼" || _type == "井筒" || _type == "盖板" || _type == "井壁"
                 || _type == "底板" || _type == "垫层" || _type == "水管")
            {
                return true;
            }

            return false;
        }
    }
}
