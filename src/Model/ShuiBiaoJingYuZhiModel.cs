/*
 * Builds a parametric 3D pit model under this object by instantiating component prefabs, sizing
 * each from the fields below, and placing it relative to the pit depth and to the pipe level held
 * in pos_zhaFa. Generate runs the SetTo* builders in a fixed order. Each builder adds its
 * component to lstComponents, and most also add a name and material pair to both LstMaterials and
 * LstMats. Several builders fetch code and detail strings from
 * CommonUtils.materialsStandardFactory. LateUpdate then swaps the wall component to boLiMat while
 * the main camera is close in MODEL display status, using the list index stored in touMingId.
 */
using UnityEngine;
using UnityEngine.UI;
using Bim.Component;

namespace Bim.Model{
    public class ShuiBiaoJingYuZhiModel : BaseModel
    {
        [Header("主管直径")]
        [Range(0,2000)]
        public float diameter_zhu = 40;
        /// <summary>
        /// Field initializers set fixed defaults for the branch-pipe diameters, the well geometry
        /// and the support and base sizes; none of them is public, so they can only change in code.
        /// </summary>
        float diameter_xia = 25;
        float diameter_dong = 25;
        public float depth = 2.8f;
        float diameter_jing = 1.26f;
        float thickness_jingBi = 0.1f;
        float thickness_jingGai = 0.05f;
        float diameter_kong = 0.7f;
        float high_jingTong = 1.2f;
        float width_zhiDun = 0.3f;
        float thickness_diBan = 0.1f;
        float diameter_diBan = 1.6f;
        float width_tbBu = 0.3f;
        public float liuLiang;
        public float diJiYingLi; 


        public bool dongGuanIsUse = true;
        public bool xiaGuanIsUse = true;
        public bool shuiLongTouIsUse = true;
        public bool wanTouIsUse = true;
        public bool huoJieIsUse = true;
        public bool guanJiaIsUse = true;
        float pos_zhaFa;
        /// <summary>
        /// Set by SetToJingBi as depth minus high_jingTong (2.8 - 1.2 = 1.6 with the defaults),
        /// then read by Generate for the wall-height label.
        /// </summary>
        float high_jingBi;
        /// <summary>
        /// Index of the wall entry, used by LateUpdate to reach the same component through
        /// lstComponents; it only works because lstComponents and LstMaterials grow in step during
        /// Generate.
        /// </summary>
        int touMingId;
        /// <summary>
        /// False until LateUpdate has passed one frame in MODEL status; it makes the distance test
        /// start on the second such frame and the restore run once on leaving.
        /// </summary>
        bool matIsChangeFlag;
        [Header("井盖")]
        public Material jingGaiMat;

        [Header("井壁")]
        public Material jingBiMat;
        [Header("支墩")]
        public Material zhiDunMat;

        [Header("底板")]
        public Material diBanMat;

        [Header("玻璃")]
        public Material boLiMat;

        [Header("PVC管")]
        public Material PVCMat;

        [Header("钢筋")]
        public Material gangJingMat;
        [Header("钢管")]
        public Material gangGuanMat;
        [Header("铸铁")]
        public Material zhuTieMat;

        public string xiaGuanConnect;
        public string dongGuanConnect;

        public string xiaGuanConditions;
        public string dongGuanConditions;

        //--------------------------------------------------
        //材料缓存
        string fuHeJingMat;
        string dongGuanMat;
        string xiaGuanMat;
        string sanTongMat ;
        string ZhaFaMat ;
        string shuiBiaoMat;
        string wanTouMat;
        string guanJiaMat;
        string shuiLongTouMat;
        string huoJieMat;

        //部件材料名
        string fuHeJingName;
        string dongGuanName;
        string xiaGuanName;
        string sanTongName;
        string ZhaFaName;
        string shuiBiaoName;
        string wanTouName;
        string guanJiaName;
        string shuiLongTouName;
        string huoJieName;

        //部件材料编码
        string jingDiCode = "40289";
        string zhiDunCode = "40250";

        string fuHeJingCode;
        string dongGuanCode;
        string xiaGuanCode;
        string sanTongCode;
        string ZhaFaCode;
        string shuiBiaoCode;
        string wanTouCode;
        string guanJiaCode;
        string shuiLongTouCode;
        string huoJieCode;
        string jiXieWaTu3Code;
        string renGongZhuKeng3Code;
        string jiXieHangShiCode;

        //部件工程量
        public float jiXieWaTu3Volume     ;
        public float renGongZhuKeng3Volume;
        public float jiXieHangShiVolume   ;

        //prefabs
        public YuanTong2Component jingBiPrefabs;
        public YuanTong2Component jingBi;

        public ShuiGuanComponent shuiGuanPrefabs;
        public LiFangTiComponent liFangTiPrefabs;
        public YuanZhuTiComponent yuanZhuPrefabs;
        public ZhaFaJieZhiComponent zhaFaJieZhiPrefabs;
        public TaBuComponent taBuPrefabs;
        public WanTouComponent wanTouPrefabs;
        public SanTongComponent sanTongPrefabs;
        /// <summary>
        /// 水龙头
        /// </summary>
        public ShuiLongTouComponent shuiLongTouPrefabs;
        /// <summary>
        /// 数字水表
        /// </summary>
        public ShuiBiaoComponent shuiBiaoPrefabs;

        /// <summary>
        /// Cleared at the start of Generate and set once all components exist, so LateUpdate does
        /// nothing during a rebuild.
        /// </summary>
        bool complete = false;

        /// <summary>
        /// 井盖
        /// </summary>
        void SetToJingGai()
        {
            // Two separate MaterialObject instances are filled below, so each list gets its own
            // entry object with the same name and material.
            YuanZhuTiComponent comp = Instantiate(yuanZhuPrefabs);
            comp.transform.SetParent(this.transform);
            comp.name = "井盖";
            comp.ComponentType = ComponentType.StandardComponent;
            comp.material =comp.mat_cache = jingGaiMat;

            comp.diameter = diameter_kong;
            comp.high = thickness_jingGai;
            // Generated one thickness_jingGai below the local origin (y = -0.05 with the
            // defaults).
            comp.Generate(new Vector3(0,-thickness_jingGai,0));

            MaterialObject matObj = new MaterialObject();
            MaterialObject matCopy = new MaterialObject();
            matObj.name = matCopy.name = comp.name;
            matObj.mat = matCopy.mat = jingGaiMat;
            LstMaterials.Add(matObj);
            LstMats.Add(matCopy);

            this.lstComponents.Add(comp);
        }

        /// <summary>
        /// 井筒
        /// </summary>
        void SetToJingBi()
        {
            // With the defaults, 2.8 - 1.2 gives 1.6, the same value passed as high2 below.
            high_jingBi = depth- high_jingTong;

            jingBi = Instantiate(jingBiPrefabs);
            jingBi.transform.SetParent(this.transform);
            jingBi.name= "井壁";
            jingBi.ComponentType = ComponentType.StandardComponent;
            jingBi.material = jingBi.mat_cache = jingBiMat;
            // Holds whatever fuHeJingCode was before this run; SetToTaBu looks the code up again
            // and overwrites this, so it must run after this method.
            jingBi.materialCode = fuHeJingCode;

            // Diameters go to this component multiplied by 1000 (0.7 becomes 700, 1.26 becomes
            // 1260), while thicknesses and heights stay unscaled.
            jingBi.diameter1 = diameter_kong * 1000;
            jingBi.diameter1Below = diameter_jing * 1000;
            jingBi.diameter2 = diameter_jing * 1000;
            jingBi.thickness1 = thickness_jingBi;
            jingBi.thickness2 = thickness_jingBi;
            jingBi.high1 = high_jingTong;
            jingBi.high2 = depth - high_jingTong;
            jingBi.Generate(new Vector3(0,0,0));

            MaterialObject matObj = new MaterialObject();
            MaterialObject matCopy = new MaterialObject();
            matObj.name = matCopy.name = jingBi.name;
            matObj.mat = matCopy.mat = jingBiMat;
            LstMaterials.Add(matObj);
            LstMats.Add(matCopy);

            this.lstComponents.Add(jingBi);

            // The lists were cleared in Generate and SetToJingGai added one entry first, so this
            // is index 1 as long as that call order holds.
            touMingId = LstMaterials.Count - 1;
        }

        /// <summary>
        /// 支墩
        /// </summary>
        void SetToZhiDun()
        {
            LiFangTiComponent comp = Instantiate(liFangTiPrefabs);
            comp.transform.SetParent(this.transform);
            comp.name = "支墩";
            comp.lineNames = ",宽,高";
            comp.length = comp.width = comp.high = width_zhiDun;

            MaterialsObj matObj = new MaterialsObj();

            matObj.Mat = zhiDunMat;
            matObj.Name=zhiDunMat.name;
            matObj.Code = zhiDunCode;
            matObj.Impervious = "W4";
            matObj.Freezing = "F200";

            comp.materialsObj = matObj;
            comp.material = comp.mat_cache = zhiDunMat;
            comp.materialCode = zhiDunCode;
            // The cube has side 0.3; it is offset by -0.15 on x and z and set at y = -depth, the
            // floor level the base plate sits under.
            comp.Generate(new Vector3(-comp.width / 2, -depth, -comp.width / 2));

            MaterialObject matObjT = new MaterialObject();
            MaterialObject matObjC = new MaterialObject();
            matObjT.name = matObjC.name = comp.name;
            matObjT.mat = matObjC.mat = zhiDunMat;
            LstMaterials.Add(matObjT);
            LstMats.Add(matObjC);

            this.lstComponents.Add(comp);
        }

        /// <summary>
        /// Builds the ladder against the wall, then resolves the wall material code, so it depends
        /// on jingBi already existing from SetToJingBi.
        /// </summary>
        void SetToTaBu()
        {
            TaBuComponent comp = Instantiate(taBuPrefabs);
            comp.transform.SetParent(this.transform);
            comp.name = "爬梯";
            comp.material = gangJingMat;
            comp.diameter = 12;
            comp.high = depth - 0.5f;
            comp.distance_qiang = 0.2f;
            comp.distance_Y = 0.3f;
            comp.width = 0.3f;
            // Height is depth - 0.5 (2.3 with the defaults), placed at z = diameter_jing / 2
            // (0.63), then mirrored on x and turned 90 degrees about y.
            comp.Generate(new Vector3(0, -depth, diameter_jing / 2));
            comp.transform.localScale = new Vector3(-1, 1, 1);
            comp.transform.localRotation = Quaternion.Euler(0, 90, 0);

            //固定材料
            string w = 1200 + "";
            string h = depth + "";

            // The same lookup runs twice, once for the code and once for the detail text.
            fuHeJingCode = CommonUtils.materialsStandardFactory.GetComponentMats("复合拼装井", null, w, h).code  ;
            fuHeJingName = CommonUtils.materialsStandardFactory.GetComponentMats("复合拼装井", null, w, h).detail;
            jingBi.materialCode = fuHeJingCode;
        }

        /// <summary>
        /// 底板
        /// </summary>
        void SetToDiBan()
        {
            YuanZhuTiComponent comp = Instantiate(yuanZhuPrefabs);
            comp.transform.SetParent(this.transform);
            comp.name = "底板";
            comp.lineNames = "直径,厚";
            comp.high = thickness_diBan;
            comp.diameter = diameter_diBan;

            MaterialsObj matObj = new MaterialsObj();

            matObj.Mat = diBanMat;
            matObj.Name=diBanMat.name;
            matObj.Code = jingDiCode;
            matObj.Impervious = "W4";
            matObj.Freezing = "F200";

            comp.materialsObj = matObj;
            comp.material = comp.mat_cache = diBanMat;
            comp.materialCode = jingDiCode;
            // Set at y = -depth - thickness_diBan (-2.9 by default), directly under the floor
            // level used by the support.
            comp.Generate(new Vector3(0, -depth - thickness_diBan, 0));

            MaterialObject matObjT = new MaterialObject();
            MaterialObject matObjC = new MaterialObject();
            matObjT.name = matObjC.name = comp.name;
            matObjT.mat = matObjC.mat = diBanMat;
            LstMaterials.Add(matObjT);
            LstMats.Add(matObjC);

            this.lstComponents.Add(comp);
        }

        /// <summary>
        /// 灯笼管 3条
        /// </summary>
        void SetToShuiGuan()
        {
            // Each pass builds one pipe: pass 0 the main run, pass 1 the branch guarded by
            // xiaGuanIsUse, pass 2 the branch guarded by dongGuanIsUse. A disabled branch skips
            // its Generate call through continue, but the instance made just above is still
            // created and parented.
            for (int i = 0; i < 3; i++)
            {
                ShuiGuanComponent comp = Instantiate(shuiGuanPrefabs);
                comp.transform.SetParent(this.transform);
                comp.ComponentType = ComponentType.StandardComponent;
                comp.length = diameter_jing / 2 + thickness_jingBi * 2;

                if (i==0)
                {
                    comp.name = "干管";
                    comp.material = gangGuanMat;
                    comp.diameter = diameter_zhu;
                    comp.length = diameter_diBan;
                    // Main pipe of length diameter_diBan (1.6), starting at x = width_zhiDun * 0.7
                    // = 0.21 and y = -pos_zhaFa, then mirrored on x so it runs the other way.
                    comp.Generate(new Vector3(width_zhiDun * 0.7f, -pos_zhaFa, 0));
                    comp.transform.localScale = new Vector3(-1, 1, 1);
                }
                else if (i==1)
                {
                    if (xiaGuanIsUse==false)
                    {
                        // These public flags are set to false and nothing here sets them back to
                        // true, so they stay false on later Generate calls even if xiaGuanIsUse is
                        // turned on again.
                        shuiLongTouIsUse = false;
                        wanTouIsUse = false;
                        huoJieIsUse = false;
                        continue;
                    }
                    comp.name = "夏管";
                    comp.material = gangGuanMat;
                    comp.diameter = diameter_xia;
                    // Length is depth + 1 (3.8 by default); the 90 degree z rotation below turns
                    // it from the tee point toward the surface.
                    comp.length = depth + 1f;

                    comp.Generate(new Vector3(width_zhiDun * 0.7f, -pos_zhaFa, 0));
                    comp.transform.localRotation = Quaternion.Euler(0, 0, 90);

                    //固件
                    string d = diameter_xia + "";
                    xiaGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(xiaGuanMat, null, d, xiaGuanConnect).code  ;
                    xiaGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(xiaGuanMat, null, d, xiaGuanConnect).detail;


                    //--弯头
                    WanTouComponent wanTou = Instantiate(wanTouPrefabs);
                    // Parented to the pipe, so its local x = length + diameter_xia / 1000 (3.8 +
                    // 0.025 = 3.825) follows the pipe's rotation to its far end.
                    wanTou.transform.SetParent(comp.transform);
                    wanTou.name = "弯头";
                    wanTou.material = gangGuanMat;
                    wanTou.diameter = (int)diameter_xia;
                    wanTou.Generate(new Vector3(comp.length + diameter_xia / 1000f, 0, 0));
                    wanTou.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

                    //固件
                    string w = diameter_xia + "";
                    string name = "弯头";
                    wanTouCode = CommonUtils.materialsStandardFactory.GetComponentMats(wanTouMat, name, w, w).code  ;
                    wanTouName = CommonUtils.materialsStandardFactory.GetComponentMats(wanTouMat, name, w, w).detail;


                    //--水龙头
                    ShuiLongTouComponent shuiLongtou = Instantiate(shuiLongTouPrefabs);
                    shuiLongtou.transform.SetParent(comp.transform);
                    shuiLongtou.name = "水龙头";
                    shuiLongtou.diameter = diameter_xia;
                    // Same end point as the elbow, offset on local y by -diameter_xia / 1000 * 1.1
                    // (-0.0275 with the default 25).
                    shuiLongtou.Generate(new Vector3(comp.length + diameter_xia / 1000f, -diameter_xia / 1000f * 1.1f, 0));

                    //固件
                    
                    name = "水龙头滤网";
                    // This lookup puts the fixed name first and the material string second, unlike
                    // the pipe lookups above, and passes only the diameter string.
                    shuiLongTouCode = CommonUtils.materialsStandardFactory.GetComponentMats(name, shuiLongTouMat, w).code  ;
                    shuiLongTouName = CommonUtils.materialsStandardFactory.GetComponentMats(name, shuiLongTouMat, w).detail;

                }else if (i==2)
                {
                    if (dongGuanIsUse==false)
                    {
                        // When this branch is off, the coupling code and detail are still looked
                        // up from diameter_dong before skipping, so those fields are filled either
                        // way.
                        guanJiaIsUse = false;
                        huoJieCode = CommonUtils.materialsStandardFactory.GetComponentMats("活接", huoJieMat, diameter_dong + "").code        ;
                        huoJieName = CommonUtils.materialsStandardFactory.GetComponentMats("活接", huoJieMat, diameter_dong + "").detail      ;
                        continue;
                    }
                    comp.name = "冬管";
                    comp.material = PVCMat;
                    comp.diameter = diameter_dong;
                    comp.length = diameter_jing / 2 ;
                    // Starts at the origin on x, at the pipe level, with length diameter_jing / 2
                    // (0.63).
                    comp.Generate(new Vector3(0, -pos_zhaFa, 0));
                    comp.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    //固件

                    string d = diameter_dong + "";
                    dongGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(dongGuanMat, null, d, dongGuanConnect).code  ;
                    dongGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(dongGuanMat, null, d, dongGuanConnect).detail;

                    huoJieCode = CommonUtils.materialsStandardFactory.GetComponentMats("活接", huoJieMat, d).code        ;
                    huoJieName = CommonUtils.materialsStandardFactory.GetComponentMats("活接", huoJieMat, d).detail      ;
                }
            }
        }
        
        /// <summary>
        /// 闸阀
        /// </summary>
        void SetToSanTong()
        {
            // The valve, meter and tee sit on the pipe level at x = -0.21, 0 and 0.21; the tee
            // shares x = 0.21 with the start points of the main pipe and the first branch.
            ZhaFaJieZhiComponent comp = Instantiate(zhaFaJieZhiPrefabs);
            comp.transform.SetParent(this.transform);
            comp.name = "闸阀";
            // The cast truncates, so a main diameter of 40.9 reaches the valve and meter as 40.
            comp.diameter = (int)diameter_zhu;
            comp.Generate(new Vector3(-width_zhiDun * 0.7f, -pos_zhaFa, 0));

            string d = diameter_zhu + "";

            ZhaFaCode = CommonUtils.materialsStandardFactory.GetComponentMats(ZhaFaMat, null, d).code  ;
            ZhaFaName = CommonUtils.materialsStandardFactory.GetComponentMats(ZhaFaMat, null, d).detail;

            //--水表
            ShuiBiaoComponent shuiBiao = Instantiate(shuiBiaoPrefabs);
            shuiBiao.transform.SetParent(this.transform);
            shuiBiao.name = "水表";
            shuiBiao.diameter = (int)diameter_zhu;
            shuiBiao.Generate(new Vector3(0, -pos_zhaFa, 0));

            //固件
            
            shuiBiaoCode = CommonUtils.materialsStandardFactory.GetComponentMats("数字水表", null, d).code  ;
            shuiBiaoName = CommonUtils.materialsStandardFactory.GetComponentMats("数字水表", null, d).detail;



            //--三通
            SanTongComponent sanTong = Instantiate(sanTongPrefabs);
            sanTong.transform.SetParent(this.transform);
            sanTong.name = "三通";
            sanTong.material = PVCMat;
            sanTong.diameter_G = diameter_zhu;
            sanTong.diameter_Z = diameter_xia;
            sanTong.Generate(new Vector3(width_zhiDun * 0.7f, -pos_zhaFa, 0));
            sanTong.transform.localRotation = Quaternion.Euler(-90, 0, 0);

            //固件使用
            string m = diameter_zhu + "";
            string n = diameter_xia + "";
            
            // The main diameter string is passed twice and the branch diameter once.
            sanTongCode = CommonUtils.materialsStandardFactory.GetComponentMats("三通", sanTongMat, m, m, n).code  ;
            sanTongName = CommonUtils.materialsStandardFactory.GetComponentMats("三通", sanTongMat, m, m, n).detail;
        }

        public override void Generate(Vector3 uIPosition)
        {
            // Init runs before the lists are cleared; complete stays false until every builder has
            // finished, so LateUpdate cannot index a half-filled list.
            Init();
            complete = false;
            this.lstComponents.Clear();
            this.LstMaterials.Clear();
            this.LstMats.Clear();

            //--
            pos_zhaFa = depth - width_zhiDun - diameter_zhu / 2000;

            this.ModelType = ModelType.BUILD;
            //--
            SetToJingGai();//井盖
            // Must come before SetToTaBu, which writes into jingBi, and right after SetToJingGai
            // so touMingId is 1.
            SetToJingBi();
            SetToZhiDun();//支墩

            // SetToShuiGuan and SetToSanTong both read pos_zhaFa, which is computed above.
            SetToShuiGuan();
            SetToSanTong();
            SetToTaBu();//爬梯
            SetToDiBan();//底板

            // Everything built; LateUpdate may now start handling the wall material.
            complete = true;

            //can set
            cameraDistance = 10f;

            //--标注
            float posY = this.depth + thickness_jingGai;
            
            CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(diameter_jing / 2 + thickness_jingBi, -thickness_jingGai, 0),
                new Vector3(diameter_jing / 2 + thickness_jingBi, -posY, 0),
                                new Vector3(0.3f, 0, 0), "井深:" + depth + "m");

            //综合井筒高
            CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(-diameter_jing / 2 - thickness_jingBi, -posY + high_jingBi, 0),
                new Vector3(-diameter_jing / 2 - thickness_jingBi, -posY, 0),
                                new Vector3(-0.3f, 0, 0), "井筒高:" + high_jingBi + "m");

            //综合井内径
            CreateLineObject(
                DrawlineStyleEnum.scaleLine,
                new Vector3(diameter_jing / 2, -depth, 0),
                new Vector3(-diameter_jing / 2, -depth, 0),
                new Vector3(0, 0.5f, 0),
                "内径:" + diameter_jing + "m");

            //道路标高
            CreateLineObject(DrawlineStyleEnum.altitudeLine,
                new Vector3(diameter_jing / 2 + 0.7f,
                -pos_zhaFa, 0),
                new Vector3(0, -pos_zhaFa + 1, 0),
                new Vector3(0, -pos_zhaFa, 0), "▽ " + designElevation);
            //--

            SetToPositionRotation(new Vector3(uIPosition.x, uIPosition.y + pos_zhaFa, uIPosition.z), 0);
        }

        private void LateUpdate()
        {
            if(!complete) return;
            //overLine
            if (jingBi == null) return;
            // Looked up every frame; without a ModelCamera on the main camera the frame is logged
            // and skipped, and DestroyModelLine is not reached.
            Bim.ModelCamera modelCamera = Camera.main.GetComponent<Bim.ModelCamera>();
            if (modelCamera == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            if (CommonUtils.displayStatysEnum == DisplayStatusEnum.MODEL)
            {

                // Each MODEL frame first restores jingBiMat, then may replace it with boLiMat
                // below, so the glass material lasts only while the camera stays within
                // cameraDistance (10).
                lstComponents[touMingId].meshRenderer.material = jingBiMat;
                if (matIsChangeFlag)
                {
                    if (modelCamera.GetDistance() < cameraDistance)
                    {

                        jingBi.meshRenderer.material = boLiMat;
                        // The collider is turned off while the wall is shown as glass and back on
                        // when the camera moves out of range.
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
                // Runs once after leaving MODEL status: restore the material and collider, then
                // clear the flag so later frames skip this.
                if (matIsChangeFlag)
                {
                    lstComponents[touMingId].meshRenderer.material = jingBiMat;
                    jingBi.GetComponent<MeshCollider>().enabled = true;
                    matIsChangeFlag = false;
                }
            }
            DestroyModelLine();
        }

        public override bool CheckCombineComponents(BaseMultiComponent component)
        {
            string name = component.gameObject.name;
            // Exact, case-sensitive comparison on the GameObject name; only these three names
            // return true.
            if (name == "支座砼" || name == "井壁" || name == "底板") return true;
            return false;
        }
    }
}
