/*
 * Builds a well model in code from prefab components. Generate clears the component and material
 * lists, works out how deep the pipe axis sits, then calls the builders in a fixed order. Each
 * builder instantiates a prefab under this transform, sets its sizes and materials and calls its
 * Generate. The cover, wall, pier and base plate are also appended to lstComponents and given one
 * entry each in LstMaterials and LstMats. Generate then draws dimension and elevation lines and
 * places the model, and once complete is set LateUpdate swaps the shaft wall between its solid and
 * glass material by camera distance.
 */
using UnityEngine;
using Vectrosity;
using Bim.Component;
namespace Bim.Model
{
	public class FenShuiJingYuZhiModel : BaseModel
    {
        [Header("主管直径")]
        [Range(0, 2000)] public float diameter_zhu = 40;
        [Header("分水管径")]
        [Range(0, 2000)] public float diameter_fen = 32;
        public float liuLiang;
        /// <summary>
        /// Metres. Drives the floor level, the lower wall height, the ladder height, the pipe depth
        /// and the depth dimension label.
        /// </summary>
        public float depth = 2.8f;          //井深
        /// <summary>
        /// Metres here, but passed to the wall component multiplied by 1000, so the default becomes
        /// 1260.
        /// </summary>
        private float diameter_jing = 1.26f;         //整井内径
        private float thickness_jingBi = 0.1f;      //井筒壁厚
        private float thickness_jingGai = 0.05f;      //井盖壁厚
        private float diameter_kong = 0.7f;     //通孔内径
        /// <summary>
        /// Height of the upper wall section; the lower section gets depth minus this, 2.8 - 1.2 =
        /// 1.6 with the defaults.
        /// </summary>
        private float high_jingTong = 1.2f;        //井台高度
        private float width_zhiDun = 0.3f;//支墩宽度
        public float diJiYingLi;

        private float thickness_diBan = 0.1f; //底板厚度
        private float diameter_diBan = 1.6f; //底板直径
        private float width_tbBu = 0.3f; //爬梯宽度

        public bool zuoFenShuiIsUse = true; //是否使用左边水管
        public bool youFenShuiIsUse = true; //是否使用右边水管

        public bool sanTongIsUse = true;
        public bool siTongIsUse = false;

        /// <summary>
        /// Set by SetToJingBi and used by LateUpdate as an index into lstComponents, so it only
        /// works while both lists receive entries in the same order.
        /// </summary>
        private int touMingId;
        private float high_jingBi;
        /// <summary>
        /// Distance of the pipe axis below the model origin, set at the start of Generate and
        /// shared by the pipe, fitting and elevation-line code.
        /// </summary>
        private float pos_shuiGuan;
        /// <summary>
        /// False until the first LateUpdate outside the component view, so the distance swap starts
        /// one frame after that view is left.
        /// </summary>
        private bool matIsChangeFlag = false;

        [Header("井盖")] public Material jingGaiMat;
        [Header("井壁")] public Material jingBiMat;
        [Header("支墩")] public Material zhiDunMat;
    
        [Header("底板")] public Material diBanMat;
        [Header("玻璃")] public Material boLiMat;
        [Header("PVC管")] public Material PVCMat;
        [Header("钢筋")] public Material gangJingMat;
        [Header("钢管")] public Material gangGuanMat;
        [Header("铸铁")] public Material zhuTieMat;
        string fuHeJingMat;
        string gongShuiGuanMat;
        string fenShuiGuanMat;
        string sanTongMat;
        string siTongMat;
        string fengShaZhaFaMat;
        string gongShuiZhaFaMat;

        string fuHeJingName;
        string gongShuiGuanName;
        string fenShuiGuanName;
        string sanTongName;
        string siTongName;
        string fenShaZhaFaName;
        string gongShuiZhaFaName;

        string jingDiCode = "40289";
        string zhiDunCode = "40250";

        string fuHeJingCode;
        string gongShuiGuanCode;
        string fenShuiGuanCode;
        string sanTongCode;
        string siTongCode;
        string fenShaZhaFaCode;
        string gongShuiZhaFaCode;

        string jiXieWaTu3Code;
        string renGongZhuKeng3Code;
        string jiXieHangShiCode;
        public float jiXieWaTu3Volume;
        public float renGongZhuKeng3Volume;
        public float jiXieHangShiVolume;

        #region 组件预制

        public YuanTong2Component jingBiPrefabs;
        /// <summary>
        /// Holds the wall instance built last; LateUpdate does nothing while it is null.
        /// </summary>
        public YuanTong2Component jingBi;
        public ShuiGuanComponent shuiGuanPrefabs;
        public LiFangTiComponent liFangTiPrefabs;
        public YuanZhuTiComponent yuanZhuPrefabs;
        public ZhaFaJieZhiComponent zhaFaJieZhiPrefabs;
        public TaBuComponent taBuPrefabs;
        public WanTouComponent wanTouPrefabs;
        public SanTongComponent sanTongPrefabs;
        public SiTongComponent siTongPrefabs;

        #endregion

        /// <summary>
        /// 生成井盖
        /// </summary>
        void SetToJingGai()
        {
            YuanZhuTiComponent jingGai = Instantiate(yuanZhuPrefabs);
            jingGai.transform.SetParent(this.transform);
            jingGai.name = "井盖";
            jingGai.ComponentType = ComponentType.StandardComponent;
            jingGai.material = jingGai.mat_cache = jingGaiMat;
            jingGai.diameter = diameter_kong;
            jingGai.high = thickness_jingGai;
            // Shifted down by its own thickness, 0.05 m with the defaults. Its diameter of 0.7 m
            // matches the wall's upper diameter of 700 mm.
            jingGai.Generate(new Vector3(0, -thickness_jingGai,0));
            MaterialObject matObj = new MaterialObject();
            MaterialObject matObj2 = new MaterialObject();
            matObj.name = matObj2.name = jingGai.name;
            matObj.mat = matObj2.mat = jingGaiMat;
            LstMaterials.Add(matObj);
            LstMats.Add(matObj2);
            this.lstComponents.Add(jingGai);
        }

        /// <summary>
        /// 生成井壁
        /// </summary>
        void SetToJingBi()
        {
            // Kept in a field because Generate reuses it for the second dimension line.
            high_jingBi = depth - high_jingTong;
            jingBi = Instantiate(jingBiPrefabs);
            jingBi.transform.SetParent(this.transform);
            jingBi.name = "井壁";
            jingBi.ComponentType = ComponentType.StandardComponent;
            jingBi.material = jingBi.mat_cache = jingBiMat;
            // Empty or stale unless SetToTaBu has run earlier in the same Generate.
            jingBi.materialCode = fuHeJingCode;
            // The wall component takes diameters in millimetres but thicknesses and heights in
            // metres, so with the defaults it gets 700 above, 1260 below, 0.1 thick, and heights
            // of 1.2 and 1.6.
            jingBi.diameter1 = diameter_kong * 1000;
            jingBi.diameter1Below = diameter_jing * 1000; ;
            jingBi.diameter2 = diameter_jing * 1000;
            jingBi.thickness1 = thickness_jingBi;
            jingBi.thickness2 = thickness_jingBi;
            jingBi.high1 = high_jingTong;
            jingBi.high2 = depth - high_jingTong;
            jingBi.Generate(new Vector3(0, 0, 0));
            MaterialObject matObj = new MaterialObject();
            MaterialObject matObj2 = new MaterialObject();
            matObj.name = matObj2.name = jingBi.name;
            matObj.mat = matObj2.mat = jingBiMat;
            LstMaterials.Add(matObj);
            LstMats.Add(matObj2);
            this.lstComponents.Add(jingBi);
            // The cover is added first and the wall second, so this is 1. lstComponents has the
            // same order, which lets LateUpdate use the value as an index there too; a builder
            // called earlier must add to both lists alike.
            touMingId = LstMaterials.Count - 1;
        }

        /// <summary>
        /// 生成支墩
        /// </summary>
        void SetToZhiDun()
        {
            LiFangTiComponent zhiDunDB = Instantiate(liFangTiPrefabs);
            zhiDunDB.transform.SetParent(this.transform);
            zhiDunDB.name = "支墩";
            zhiDunDB.lineNames = ",宽,高";
            // A 0.3 m cube in every dimension.
            zhiDunDB.length = zhiDunDB.width = zhiDunDB.high = width_zhiDun;
            MaterialsObj mat = new MaterialsObj();
            mat.Mat = zhiDunMat;
            mat.Name = zhiDunMat.name;
            mat.Code = zhiDunCode;
            mat.Impervious = "W4";
            mat.Freezing = "F200";
            zhiDunDB.materialsObj = mat;
            zhiDunDB.material = zhiDunDB.mat_cache = zhiDunMat;
            zhiDunDB.materialCode = zhiDunCode;
            // Offsetting x and z by half the width centres the pier on the well axis at floor
            // level, -depth.
            zhiDunDB.Generate(new Vector3(-zhiDunDB.width / 2, -depth, -zhiDunDB.width / 2));
            MaterialObject matObj = new MaterialObject();
            MaterialObject matObj2 = new MaterialObject();
            matObj.name = matObj2.name = zhiDunDB.name;
            matObj.mat = matObj2.mat = zhiDunMat;
            LstMaterials.Add(matObj);
            LstMats.Add(matObj2);
            this.lstComponents.Add(zhiDunDB);
        }

        /// <summary>
        /// 生成爬梯
        /// </summary>
        void SetToTaBu()
        {
            TaBuComponent taBu = Instantiate(taBuPrefabs);
            taBu.transform.SetParent(this.transform);
            taBu.name = "爬梯";
            taBu.material = gangJingMat;
            taBu.diameter = 12;
            // The ladder stops 0.5 m short of the full depth, 2.3 m with the defaults. It starts
            // at the floor on the wall side at z = 0.63 and is then mirrored in x and turned 90°.
            taBu.high = depth - 0.5f;
            taBu.distance_qiang = 0.2f;
            taBu.distance_Y = 0.3f;
            taBu.width = 0.3f;
            taBu.Generate(new Vector3(0,-depth,diameter_jing/2));
            taBu.transform.localScale = new Vector3(-1, 1, 1);
            taBu.transform.localRotation = Quaternion.Euler(0, 90f, 0);
            // The diameter key is the fixed text "1200", whatever diameter_jing holds. The height
            // key is depth as text, for example "2.8".
            string diameter1 = 1200.ToString();
            string high1 = depth.ToString();
            // Code and detail come from two identical lookups, one for each field of the result.
            fuHeJingCode = CommonUtils.materialsStandardFactory.GetComponentMats("复合拼装井", null, new string[] { diameter1, high1 }).code;
            fuHeJingName = CommonUtils.materialsStandardFactory.GetComponentMats("复合拼装井", null, new string[] { diameter1, high1 }).detail;
        }

        /// <summary>
        /// 生成底板
        /// </summary>
        void SetToDiBan()
        {
            YuanZhuTiComponent diBan = Instantiate(yuanZhuPrefabs);
            diBan.transform.SetParent(this.transform);
            diBan.name = "底板";
            diBan.lineNames = "直径,厚";
            diBan.high = thickness_diBan;
            diBan.diameter = diameter_diBan;
            MaterialsObj matObj = new MaterialsObj();
            matObj.Mat = diBanMat;
            matObj.Name = diBanMat.name;
            matObj.Code = jingDiCode;
            matObj.Impervious = "W4";
            matObj.Freezing = "F200";
            diBan.materialsObj = matObj;
            diBan.material = diBan.mat_cache = diBanMat;
            diBan.materialCode = jingDiCode;
            // Placed one plate thickness below the floor level, at -2.9 with the defaults.
            diBan.Generate(new Vector3(0, -depth - thickness_diBan, 0));

            MaterialObject matObj2 = new MaterialObject();
            MaterialObject matObj3 = new MaterialObject();
            matObj2.name = matObj3.name = diBan.name;
            matObj2.mat = matObj3.mat = diBanMat;
            LstMaterials.Add(matObj2);
            LstMats.Add(matObj3);
            this.lstComponents.Add(diBan);
        }

        /// <summary>
        /// 生成水管
        /// </summary>
        void SetToShuiGuan()
        {

            // Index 0 and 1 are the two main pipe pieces, 2 the left branch and 3 the right. A
            // branch whose flag is off still gets an instantiated pipe, but the rest of its setup
            // is skipped.
            for (int i = 0; i < 4; i++)
            {
                ShuiGuanComponent shuiGuan = Instantiate(shuiGuanPrefabs);
                shuiGuan.transform.SetParent(this.transform);
                shuiGuan.ComponentType = ComponentType.StandardComponent;
                // All four segments take their length from the main diameter, diameter_zhu / 1000
                // * 2, even the branches.
                shuiGuan.length = diameter_zhu / 1000 * 2;

                if (i == 0)
                {
                    shuiGuan.name = "干管";
                    shuiGuan.material = gangGuanMat;
                    shuiGuan.diameter = diameter_zhu;
                    shuiGuan.Generate(new Vector3(0, -pos_shuiGuan, 0));
                    // The negative x scale makes this piece extend the opposite way to piece 1, so
                    // the two main pieces lie on both sides of the fitting.
                    shuiGuan.transform.localScale = new Vector3(-1, 1, 1);
                    string diameter = diameter_zhu.ToString();
                    gongShuiZhaFaCode = CommonUtils.materialsStandardFactory.GetComponentMats(gongShuiZhaFaMat, null, new string[] {diameter}).code;
                    gongShuiZhaFaName = CommonUtils.materialsStandardFactory.GetComponentMats(gongShuiZhaFaMat, null, new string[] { diameter }).detail;
                }

                if (i == 1)
                {
                    shuiGuan.name = "干管";
                    shuiGuan.material = gangGuanMat;
                    shuiGuan.diameter = diameter_zhu;
                    shuiGuan.Generate(new Vector3(0, -pos_shuiGuan, 0));
                    ZhaFaJieZhiComponent zhaFa = Instantiate(zhaFaJieZhiPrefabs);
                    zhaFa.transform.SetParent(shuiGuan.transform);
                    zhaFa.name = "主管闸阀";
                    // The valve diameter is an int, so a fractional pipe size is truncated, for
                    // example 40.7 becomes 40.
                    zhaFa.diameter = (int) diameter_zhu;
                    // The offset equals the segment length and is taken in the pipe's local space,
                    // so the valve sits at the pipe's far end.
                    zhaFa.Generate(new Vector3(diameter_zhu/1000*2,0,0));
                }

                if (i == 2)
                {
                    if(!zuoFenShuiIsUse)
                        continue;

                    shuiGuan.name = "左分水管";
                    shuiGuan.material = gangGuanMat;
                    shuiGuan.diameter = diameter_fen;
                    shuiGuan.Generate(new Vector3(0, -pos_shuiGuan, 0));
                    // The left branch turns -90° and the right branch +90° about y, so both run at
                    // right angles to the main line.
                    shuiGuan.transform.localRotation = Quaternion.Euler(0, -90, 0);
                    ZhaFaJieZhiComponent zhaFa = Instantiate(zhaFaJieZhiPrefabs);
                    zhaFa.transform.SetParent(shuiGuan.transform);
                    zhaFa.name = "左分水闸阀";
                    zhaFa.diameter = (int)diameter_fen;
                    zhaFa.Generate(new Vector3(diameter_zhu / 1000 * 2,0,0));
                    zhaFa.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    string diameter = diameter_fen.ToString();
                    fenShaZhaFaCode = CommonUtils.materialsStandardFactory.GetComponentMats(fengShaZhaFaMat, null, new string[] { diameter }).code;
                    fenShaZhaFaName = CommonUtils.materialsStandardFactory.GetComponentMats(fengShaZhaFaMat, null, new string[] { diameter }).detail;
                }

                if (i == 3)
                {
                    if(!youFenShuiIsUse)
                        continue;

                    shuiGuan.name = "右分水管";
                    shuiGuan.material = gangGuanMat;
                    shuiGuan.diameter = diameter_fen;
                    shuiGuan.Generate(new Vector3(0, -pos_shuiGuan, 0));
                    shuiGuan.transform.localRotation = Quaternion.Euler(0, 90, 0);
                    ZhaFaJieZhiComponent zhaFa = Instantiate(zhaFaJieZhiPrefabs);
                    zhaFa.transform.SetParent(shuiGuan.transform);
                    zhaFa.name = "右分水闸阀";
                    zhaFa.diameter = (int)diameter_fen;
                    zhaFa.Generate(new Vector3(diameter_zhu / 1000 * 2,0,0));
                    zhaFa.transform.localRotation = Quaternion.Euler(Vector3.zero);
                }
            }
        }

        /// <summary>
        /// 生成三通
        /// </summary>
        void SetToSanTong()
        {
            // With both branches enabled a cross is built; otherwise a tee is built and the usage
            // flags are overwritten to match.
            if (youFenShuiIsUse && zuoFenShuiIsUse)
            {
                siTongIsUse = true;
                sanTongIsUse = false;
                SiTongComponent siTong = Instantiate(siTongPrefabs);
                siTong.transform.SetParent(this.transform);
                siTong.name = "四通";
                siTong.material = PVCMat;
                siTong.diameter_G = diameter_zhu;
                siTong.diameter_Z = diameter_fen;
                siTong.Generate(new Vector3(0, -pos_shuiGuan, 0));

                string name = "四通";
                string diameter1 = diameter_zhu.ToString();
                string diameter2 = diameter_fen.ToString();
                siTongCode = CommonUtils.materialsStandardFactory.GetComponentMats(name, siTongMat, new string[]{diameter1, diameter1,diameter2}).code;
                siTongName = CommonUtils.materialsStandardFactory.GetComponentMats(name, siTongMat, new string[] { diameter1, diameter1, diameter2 }).detail;
                return;
            }

            sanTongIsUse = true;
            siTongIsUse = false;
            SanTongComponent sanTong = Instantiate(sanTongPrefabs);
            sanTong.transform.SetParent(this.transform);
            sanTong.name = "三通";
            sanTong.material = PVCMat;
            sanTong.diameter_G = diameter_zhu;
            sanTong.diameter_Z = diameter_fen;
            sanTong.Generate(new Vector3(0, -pos_shuiGuan, 0));
            // With only the right branch, the tee is turned 180° about x. With only the left
            // branch or none, it keeps its default orientation.
            if (youFenShuiIsUse) sanTong.transform.localRotation = Quaternion.Euler(180, 0, 0);
            string name1 = "三通";
            string diameter11 = diameter_zhu.ToString();
            string diameter21 = diameter_fen.ToString();
            sanTongCode = CommonUtils.materialsStandardFactory.GetComponentMats(name1, sanTongMat, new string[] { diameter11, diameter11, diameter21 }).code;
            sanTongName = CommonUtils.materialsStandardFactory.GetComponentMats(name1, sanTongMat, new string[] { diameter11, diameter11, diameter21 }).detail;
        }

        /// <summary>
        /// Set only after every builder returns, so if a builder throws, LateUpdate keeps skipping
        /// the model.
        /// </summary>
        bool complete = false;   //是否生成完成
        public override void Generate(Vector3 uIPosition)
        {
            Init();
            complete = false;
            // Clearing before building keeps indices such as touMingId and the material lists from
            // piling up over repeated Generate calls.
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            // With the defaults, 2.8 - 0.3 - 0.04 / 2 = 2.48. The pipe axis sits one pier width
            // plus half the main diameter above the floor.
            pos_shuiGuan = depth - width_zhiDun - diameter_zhu / 1000 / 2;
            this.ModelType = ModelType.BUILD;

            SetToJingGai();
            // SetToTaBu also looks up the shaft material code, so it runs before SetToJingBi
            // reads fuHeJingCode.
            SetToTaBu();
            SetToJingBi();
            SetToZhiDun();
            SetToShuiGuan();
            SetToSanTong();
            SetToDiBan();

            complete = true;

            cameraDistance = 10f;

            //标尺
            float high_jing = depth + thickness_jingGai;
            // Vertical line just outside the wall at x = 0.63 + 0.1 = 0.73, running from -0.05 to
            // -2.85, so its length equals depth.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameter_jing / 2 + thickness_jingBi, -thickness_jingGai, 0), new Vector3(diameter_jing / 2 + thickness_jingBi, -high_jing, 0), new Vector3(0.3f, 0, 0), "井深:" + depth + "m");
            // Left-side line covering the lower wall section, from -2.85 + 1.6 = -1.25 down to
            // -2.85.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-diameter_jing / 2 - thickness_jingBi, -high_jing + high_jingBi, 0), new Vector3(-diameter_jing / 2 - thickness_jingBi, -high_jing, 0), new Vector3(-0.3f, 0, 0), "井筒高:" + high_jingBi + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameter_jing / 2, -depth, 0), new Vector3(-diameter_jing / 2, -depth, 0), new Vector3(0, 0.5f, 0), "内径:" + diameter_jing + "m");

            //标高
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(diameter_jing / 2 + 0.7f, -pos_shuiGuan, 0), new Vector3(0, -pos_shuiGuan + 1.0f, 0), new Vector3(0, -pos_shuiGuan, 0), "▽ " + designElevation);
            // The y offset equals the distance the pipes sit below the local origin.
            SetToPositionRotation(new Vector3(uIPosition.x, uIPosition.y + pos_shuiGuan, uIPosition.z), 0f);
        }

        private void LateUpdate()
        {
            // Skips the material swap until Generate has built every part and the wall exists.
            if (this.complete == false) return;
            if (jingBi == null) return;
            // The camera component is looked up on every frame; without it the method returns
            // before any material or line cleanup.
            ModelCamera camera = Camera.main.GetComponent<ModelCamera>();
            if (camera == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            if (CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)
            {
                // Outside the component view the shaft is reset to its solid material every frame
                // before the distance check, so the glass material only stays while the camera is
                // within cameraDistance.
                lstComponents[touMingId].meshRenderer.material = jingBiMat;
                // The distance check is skipped on the first frame after leaving the component
                // view, because the flag is still false.
                if (matIsChangeFlag)
                {
                    if (camera.GetDistance() < this.cameraDistance)
                    {
                        jingBi.meshRenderer.material = boLiMat;
                        // The collider is turned off together with the glass material and back on
                        // with the solid one.
                        jingBi.GetComponent<MeshCollider>().enabled = false;
                    }
                    else
                    {
                        lstComponents[touMingId].meshRenderer.material = jingBiMat;
                        jingBi.GetComponent<MeshCollider>().enabled = true;
                    }
                }
                matIsChangeFlag = true;
            }
            else
            {
                // In the component view the solid material and collider are restored once, on the
                // first frame, and then left alone.
                if (matIsChangeFlag == true)
                {
                    lstComponents[touMingId].meshRenderer.material = jingBiMat;
                    jingBi.GetComponent<MeshCollider>().enabled = true;
                    matIsChangeFlag = false;
                }
            }
            // Runs every frame that passes the early returns, whichever view is active.
            this.DestroyModelLine();
        }

        /// <summary>
        /// Exact, case-sensitive name match: true only for the three listed names, false for every
        /// other component.
        /// </summary>
        public override bool CheckCombineComponents(BaseMultiComponent component)
        {
            string name = component.gameObject.name;
            if (name == "支座砼" || name == "井壁" || name == "底板")
            {
                return true;
            }
            return false;
        }
    }
}
