/*
 * Builds a 3D model of a buried water-meter well from a cover depth and a main pipe diameter.
 * Generate clamps the cover depth and derives the well depth from it. It then creates the cover,
 * seat, concrete collar, wall, pier, base slab, meter and pipes from prefab components, working
 * from the top down. Each step reads vertical offsets that earlier steps left in shared fields
 * such as positionY and positionY_shuiGuan. After the parts, dimension and elevation lines are
 * added. Each frame, LateUpdate switches the wall's material and collider according to display
 * mode and camera distance.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Vectrosity;
using Bim.Component;

namespace Bim.Model
{
    public class ShuiBiaoJingModel : BaseModel
    {
        /// <summary>
        /// The Inspector allows 0 to 255, but Generate clamps this value to between high_fuTuMin
        /// and high_fuTuMax (1 to 2.5 m) and writes the clamped value back.
        /// </summary>
        [Header("覆土深")]
        [Range(0f,255f)]
        public float high_fuTu =2f;
        /// <summary>
        /// In millimetres; it is divided by 1000 or 2000 wherever a length or radius in metres is
        /// needed, so 40 gives a 0.02 m pipe radius.
        /// </summary>
        [Header("主管直径")]
        [Range(15f, 40f)]
        public float diameter = 40;
        public float liuLiang;
        public float diJiYingLi = 0f;
        private float high_jiShi;
        private float width_zhiDun;

        /// <summary>
        /// Lengths below are in metres, except the diameter_ fields, which are in millimetres.
        /// </summary>
        private float thickness_jingBi = 0.24f;
        private float thickness_jingGai = 0.02f;
        private float diameter_kong = 600f;
        private float diameter_jing=1200f;
        private float high_kong = 0.375f;
        private float distance = 0.15f;
        private float thickness_diBan = 0.2f;
        private float diameter_diBan=1880f;
        /// <summary>
        /// Well depth in metres, recomputed by Generate; a cover of 2 and a diameter of 40 give 2 +
        /// 0.04 + 0.15 = 2.19.
        /// </summary>
        private float depth = 0;
        private float high_fuTuMin = 1;
        private float high_fuTuMax = 2.5f;
        private float thickness_erQiTong=0.2f;

        /// <summary>
        /// Pipe centre height, set in SetToDiBan and read by SetToShuiBiao and SetToShuiGuan, so
        /// the slab must be built before them.
        /// </summary>
        private float positionY_shuiGuan;
        private float positionY_diBan;//底板
        private float positionY_dingBan;//顶板

        private float length_zhaFa;//闸阀
        private float length_shuiBiao;//水表

        /// <summary>
        /// Index of the wall in LstMaterials. Every registered part is added to lstComponents and
        /// LstMaterials together, so LateUpdate can use the same index to find the wall in
        /// lstComponents.
        /// </summary>
        private int touMingId;

        private int number_zhiZuo=1;
        private int number_taoGuan=2;
        private int number_zhaFa=1;
        private int number_shuiBiao=1;
        /// <summary>
        /// Stays false until LateUpdate has passed one frame outside COMPONENT display, so
        /// close-range switching starts only on the next such frame.
        /// </summary>
        private bool matIsChangeFlag=false;

        /// <summary>
        /// Running depth below the top in metres, used as the downward offset of the next part;
        /// SetToErQiTong sets it and SetToJingBi advances it.
        /// </summary>
        private float positionY;
        /// <summary>
        /// Cleared at the start of Generate and set once all parts are built; LateUpdate does
        /// nothing while it is false.
        /// </summary>
        private bool complete;

        #region 材质
        [Header("井盖")]
        public Material mat1;
        [Header("支座")]
        public Material mat2;

        [Header("二期砼")]
        public Material mat3;
        [Header("井壁")]
        public Material mat4;

        [Header("支墩")]
        public Material mat5;
        [Header("底板")]
        public Material mat6;
        [Header("闸阀")]
        public Material mat7;


        [Header("水表")]
        public Material mat8;

        [Header("水管")]
        public Material mat9;
        [Header("套管")]
        public Material mat10;
        [Header("玻璃")]
        public Material mat11;

        /// <summary>
        /// Each codeN is handed as materialCode to the part that uses matN.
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

        #endregion

        #region Prefabs
        public ShuiGuanComponent shuiGuanPrefabs;
        public LiFangTiComponent liFangTiPrefabs;
        public ZhiZuoJingTongComponent zhiZuoPrefabs;
        public YuanZhuTiComponent yuanZhuTiPrefabs;

        public YuanTong2Component yuanTongPrefabs;
        /// <summary>
        /// Held in a field as well as in lstComponents because LateUpdate changes its material and
        /// collider directly.
        /// </summary>
        public YuanTong2Component jingBi;//井壁
        public ShuiBiaoComponent shuibiaoPrefabs;
        #endregion

        /// <summary>
        /// Cylinder 0.6 m across and 0.02 m thick, flipped 180° about X after generation; its two
        /// material entries are separate objects with the same name and material.
        /// </summary>
        private void SetToJingGai()//井盖
        {
            YuanZhuTiComponent comp = Instantiate(yuanZhuTiPrefabs);
            comp.transform.SetParent(transform);
            comp.name = "井盖";
            comp.material = comp.mat_cache = mat1;
            comp.materialCode = code1;
            comp.diameter = diameter_kong/1000;
            comp.high = thickness_jingGai;
            comp.Generate(new Vector3(0, 0, 0));
            comp.transform.localRotation = Quaternion.Euler(180 , 0.001f , 0);

            MaterialObject obj = new MaterialObject();
            MaterialObject obj2 = new MaterialObject();
            obj.name = obj2.name = comp.name;
            obj.mat = obj2.mat = mat1;
            LstMaterials.Add(obj);
            LstMats.Add(obj2);

            lstComponents.Add(comp);
        }
        /// <summary>
        /// The seat takes its diameter in millimetres (600), while the cylinder parts take metres.
        /// </summary>
        private void SetToZhiZuo()//支座
        {
            ZhiZuoJingTongComponent comp = Instantiate(zhiZuoPrefabs);
            comp.transform.SetParent(transform);
            comp.name = "支座";
            comp.material = comp.mat_cache = mat2;
            comp.materialCode = code2;
            comp.diameter = diameter_kong;
            comp.thickness_jingGai = thickness_jingGai;
            comp.Generate(new Vector3(0, 0, 0));

            MaterialObject obj = new MaterialObject();
            MaterialObject obj2 = new MaterialObject();
            obj.name = obj2.name = comp.name;
            obj.mat = obj2.mat = mat2;
            LstMaterials.Add(obj);
            LstMats.Add(obj2);

            lstComponents.Add(comp);
        }
        /// <summary>
        /// Two-tier collar: the upper ring is 640 mm inside (600 + 0.02 × 2000), 0.22 m thick and
        /// 0.02 m high; the lower ring is 600 mm inside, 0.24 m thick and 0.08 m high.
        /// </summary>
        private void SetToErQiTong()//二期混凝土
        {
            YuanTong2Component comp = Instantiate(yuanTongPrefabs);
            comp.transform.SetParent(transform);
            comp.name = "支座砼";
            comp.material = comp.mat_cache = mat3;
            comp.materialCode = code3;
            comp.lineNames = "内径,外径,高,,,高";
            comp.diameter1 = diameter_kong + thickness_jingGai * 2000;
            comp.thickness1 = thickness_jingBi-thickness_jingGai;
            comp.high1= thickness_jingGai;
            comp.diameter2 = diameter_kong;
            comp.thickness2 = thickness_jingBi;
            comp.high2= 0.1f - thickness_jingGai;
            comp.Generate(new Vector3(0, 0, 0));
            // The wall starts 0.08 m below the top (4 × 0.02).
            positionY = thickness_jingGai * 4;

            MaterialObject obj = new MaterialObject();
            MaterialObject obj2 = new MaterialObject();
            obj.name = obj2.name = comp.name;
            obj.mat = obj2.mat = mat3;
            LstMaterials.Add(obj);
            LstMats.Add(obj2);

            lstComponents.Add(comp);
        }
        /// <summary>
        /// The wall widens from 600 mm to 1200 mm over the 0.375 m neck, then keeps 1200 mm for the
        /// rest of its height.
        /// </summary>
        private void SetToJingBi()//井壁
        {
            jingBi = Instantiate(yuanTongPrefabs);
            jingBi.transform.SetParent(transform);
            jingBi.name = "井壁";
            jingBi.material = jingBi.mat_cache=mat4;
            jingBi.materialCode = code4;
            jingBi.diameter1 = diameter_kong;
            jingBi.diameter1Below = diameter_jing;
            jingBi.diameter2 = diameter_jing;
            jingBi.thickness1 = 0.24f;
            jingBi.thickness2 = 0.24f;
            jingBi.high1 = high_kong;
            // The lower height fills the depth left after the neck and the cover: a depth of 2.19
            // gives 2.19 − 0.375 − 0.02 = 1.795 m, and positionY then becomes 0.08 + 0.375 + 1.795
            // = 2.25.
            jingBi.high2 =high_jiShi= depth - high_kong- thickness_jingGai;
            jingBi.Generate(new Vector3(0, -positionY, 0));
            positionY = positionY + jingBi.high1 + jingBi.high2;

            MaterialObject obj = new MaterialObject();
            MaterialObject obj2 = new MaterialObject();
            obj.name = obj2.name = jingBi.name;
            obj.mat = obj2.mat = mat4;
            LstMaterials.Add(obj);
            LstMats.Add(obj2);

            lstComponents.Add(jingBi);
            // Read after the wall is added; with the cover, seat, collar and wall each adding one
            // entry, this is 3.
            touMingId =LstMaterials.Count-1;
        }

        private void SetToZhiDun()//支墩
        {
            // A square pier 0.1 m wider than the pipe (0.14 m for 40 mm), centred by shifting its
            // origin by half its width; its height equals distance.
            width_zhiDun = diameter / 1000f + 0.1f;//mm to m
            LiFangTiComponent comp = Instantiate(liFangTiPrefabs);
            comp.transform.SetParent(transform);
            comp.name = "支墩";
            comp.material = comp.mat_cache = mat5;
            comp.materialCode = code5;
            comp.lineNames = ",宽,高";
            comp.length = comp.width = width_zhiDun;
            comp.high = distance;
            comp.Generate(new Vector3(-comp.width / 2, -positionY, -comp.width / 2));
          
            MaterialObject obj = new MaterialObject();
            MaterialObject obj2 = new MaterialObject();
            obj.name = obj2.name = comp.name;
            obj.mat = obj2.mat = mat5;
            LstMaterials.Add(obj);
            LstMats.Add(obj2);

            lstComponents.Add(comp);

        }
        private void SetToDiBan()//底板
        {
            YuanZhuTiComponent comp = Instantiate(yuanZhuTiPrefabs);
            comp.transform.SetParent(transform);
            comp.name = "底板";
            comp.material = comp.mat_cache = mat6;
            comp.materialCode = code6;
            comp.diameter = diameter_diBan / 1000;
            comp.high = thickness_diBan;
            // The slab's top sits at −positionY. With positionY at 2.25, the slab bottom is at
            // −2.45 and the pipe centre at −2.45 + 0.2 + 0.15 + 0.02 = −2.08, which is the slab
            // top plus the pier height and the pipe radius.
            positionY_diBan = -positionY - thickness_diBan;
            positionY_shuiGuan = positionY_diBan + thickness_diBan + distance + diameter / 2000;
            comp.Generate(new Vector3(0, positionY_diBan, 0));

            MaterialObject obj = new MaterialObject();
            MaterialObject obj2 = new MaterialObject();
            obj.name = obj2.name = comp.name;
            obj.mat = obj2.mat = mat6;
            LstMaterials.Add(obj);
            LstMats.Add(obj2);

            lstComponents.Add(comp);
        }
        /// <summary>
        /// Two pipes, each twice the inner well diameter long (2.4 m); neither they nor their
        /// sleeves are added to lstComponents or the material lists.
        /// </summary>
        private void SetToShuiGuan()//水管
        {
            for (int i = 0; i < 2; i++)
            {
                ShuiGuanComponent comp = Instantiate(shuiGuanPrefabs);
                comp.transform.SetParent(transform);
                comp.name = "水管";
                comp.material = mat9;
                comp.materialCode = code9;
                comp.diameter = diameter ;
                comp.length = diameter_jing/1000 * 2;
                // The first pipe starts past the valve and meter lengths along Z and is turned
                // −90° about Y; the second starts at the origin, is mirrored by a negative Z scale
                // and is turned +90°.
                if(i == 0)
                {
                    comp.Generate(new Vector3(0, positionY_shuiGuan, length_zhaFa / 2+length_shuiBiao));
                    comp.transform.localRotation = Quaternion.Euler(0, -90, 0);
                }
                if(i == 1)
                {
                    comp.Generate(new Vector3(0, positionY_shuiGuan, 0));
                    comp.transform.localScale = new Vector3(1, 1, -1);
                    comp.transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                // The sleeve is a child of the pipe, 4 mm wider and 0.3 m long (0.24 + 0.06). It
                // sits at 0.57 m along the pipe's local X, which is the inner radius of 0.6 minus
                // 0.03.
                ShuiGuanComponent tGuan = Instantiate(shuiGuanPrefabs);
                tGuan.transform.SetParent(comp.transform);
                tGuan.name = "套管";
                tGuan.material = mat10;
                tGuan.materialCode = code10;
                tGuan.diameter = comp.diameter + 4;
                tGuan.length = thickness_jingBi + 60f / 1000;
                tGuan.Generate(new Vector3(diameter_jing / 2000 - 0.03f, 0, 0));
                // The first pipe's start is shifted by the fitting lengths, so its sleeve is
                // generated again with that shift taken off its local X.
                if(i==0)
                {
                    tGuan.Generate(new Vector3(diameter_jing / 2000 - 0.03f-length_zhaFa/2-length_shuiBiao, 0, 0));
                }
                tGuan.transform.localRotation = Quaternion.Euler(0,0,0);
            }
        }
        private void SetToZhaFa()//闸阀
        {
        }

        /// <summary>
        /// Generated twice: first at the origin only to read its length, which depends on the
        /// diameter, then at pipe height centred on the fittings. length_shuiBiao must be set here
        /// before SetToShuiGuan uses it. The meter is not added to any list.
        /// </summary>
        public void SetToShuiBiao()//水表
        {
            ShuiBiaoComponent comp = Instantiate(shuibiaoPrefabs);
            comp.transform.SetParent(transform);
            comp.name = "水表";
            comp.diameter =(int) diameter;
            comp.Generate(new Vector3(0, 0, 0));
            length_shuiBiao = comp.length_shuiBiao;
            comp.Generate(new Vector3(0, positionY_shuiGuan, (length_zhaFa + length_shuiBiao) / 2));
            comp.transform.localRotation = Quaternion.Euler(0, 90, 0);
        }

        
        /// <summary>
        /// Init runs first, then the three lists are cleared so entries from an earlier call are
        /// not kept.
        /// </summary>
        public override void Generate(Vector3 uIPosition)
        {
            Init();
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.BUILD;

            if (high_fuTu > high_fuTuMax)
            {
                high_fuTu = high_fuTuMax;
            }
            if(high_fuTu < high_fuTuMin)
            {
                high_fuTu = high_fuTuMin;
            }

            depth = high_fuTu + diameter / 1000 + distance;
            // Order matters: each step reads the positionY or pipe height left by the steps before
            // it, and SetToShuiGuan needs length_shuiBiao from SetToShuiBiao.
            SetToJingGai();
            SetToZhiZuo();
            SetToErQiTong();
            SetToJingBi();
            SetToZhiDun();
            SetToDiBan();
            SetToZhaFa();
            SetToShuiBiao();
            SetToShuiGuan();

            complete = true;

            // Lines for well depth along the left inner face, inner diameter at the bottom of the
            // neck, pipe clearance above the slab, cover depth at the centre, and an elevation
            // marker; the labels use the clamped values.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-diameter_jing / 2000, 0, 0), 
                new Vector3(-diameter_jing / 2000, -depth, 0), new Vector3(-thickness_jingBi-0.3f, 0, 0), "井深:" + depth + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameter_jing / 2000, -high_kong,0), 
                new Vector3(-diameter_jing / 2000, -high_kong,0), new Vector3(0, 0.8f, 0), "内径:" + diameter_jing/1000 + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, positionY_diBan+thickness_diBan,- diameter_jing / 2000-thickness_jingBi),
                new Vector3(0, positionY_diBan + thickness_diBan+distance, -diameter_jing / 2000 - thickness_jingBi), new Vector3(0, 0, -0.3f), "管距:" + distance + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0),
                new Vector3(0, -high_fuTu, 0), new Vector3(0, 0, diameter_jing / 2000+thickness_jingBi+0.3f), "覆土深:" + high_fuTu + "m");
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(diameter_jing / 2000+0.7f, 0, 0),
                 new Vector3(0, 1, 0), new Vector3(0, 0, 0),"▽"+ designElevation);

            // Placement comes last, after all parts and lines exist.
            SetToPositionRotation(uIPosition);
        }
        void LateUpdate()
        {
            if((!complete) || jingBi == null)
            {
                return;
            }
            ModelCamera modelCamera = Camera.main.GetComponent<ModelCamera>();
            if (modelCamera == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }

            cameraDistance = 15f;
                if (CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)
                {
                    // Outside COMPONENT mode the wall gets mat3 every frame; the close-range
                    // branch below replaces it with mat8 in the same frame.
                    lstComponents[touMingId].meshRenderer.material = mat3;
                    if (matIsChangeFlag)
                    {
                        // Within 15 units the wall shows mat8 and its MeshCollider is off, so
                        // raycasts no longer hit it; farther away, mat3 and the collider come
                        // back.
                        if (modelCamera.GetDistance() < cameraDistance)
                        {

                            jingBi.meshRenderer.material = mat8;
                            jingBi.GetComponent<MeshCollider>().enabled = false;//关闭碰撞器
                        }
                        else
                        {
                            lstComponents[touMingId].meshRenderer.material = mat3;
                        jingBi.GetComponent<MeshCollider>().enabled = true;
                        }
                    }
                    matIsChangeFlag = true;
                }
                else if (matIsChangeFlag)
                {
                    lstComponents[touMingId].meshRenderer.material = mat3;
                    jingBi.GetComponent<MeshCollider>().enabled = true;
                matIsChangeFlag = false;
            }
           // Called on every frame that gets past the early returns, in any display mode.
           DestroyModelLine();
        }
        /// <summary>
        /// Only the collar, wall, slab and pipe names return true; every other part name returns
        /// false.
        /// </summary>
        public override bool CheckCombineComponents(BaseMultiComponent component)
        {
            string name = component.gameObject.name;
            if (name == "支座砼" ||
                      name == "井壁" ||
                      name == "底板" ||
                      name == "水管")
            {
                return true;
            }
            return false;
        }
    }

}
