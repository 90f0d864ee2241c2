/*
 * Builds a round well model out of component prefabs. Generate derives depth and the layer
 * thickness from the public dimensions. SetToLiang, SetToDingBai, SetToJingBi, SetToShenKong and
 * SetToLvLiaoCeng then each instantiate a prefab, parent it under this object and call its
 * Generate with a local offset. Every part except the SetToShenKong one is also added to
 * lstComponents, LstMaterials and LstMats in the same order, which lets touMingId find the wall in
 * lstComponents. Once complete is set, LateUpdate swaps the wall between mat3 and mat9 by camera
 * distance while CommonUtils.displayStatysEnum is nonzero. CheckCombineComponents returns true
 * only for the wall and the top slab, matched by name.
 */
using Bim.Component;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.Rendering;
using Vectrosity;

namespace Bim.Model
{
    public class DaKouJingModel : BaseModel
    {
        /// <summary>
        /// Divided by 1000 wherever it becomes geometry or a label, so the default 3000 gives a
        /// bore of 3 in scene units, while the thickness and height fields below are used unscaled.
        /// </summary>
        public float diameter_jing = 3000;          //内径
        public float chuShuiLiang;                  //出水量
        public float shuiWeiZuiDi;                  //水位最低
        public float shenTouRatio;                  //渗透系数
        public float yingXiangRadius;               //影响半径

        [Header("顶板厚h1"), Range(0, 255)]
        public float thickness_dingBan = 0.2f;
        [Header("人孔径"), Range(0, 1000)]
        public float diameter_kong = 800;
        [Header("梁厚h6"), Range(0, 255)]
        public float thickness_liang = 0.2f;
        [Header("梁宽l1"), Range(0, 255)]
        public float width_liang = 0.2f;
        [Header("壁厚e1"), Range(0, 255)]
        public float thickness_jingBi = 0.4f;
        [Header("向上刃脚宽b1"), Range(0, 255)]
        public float width_renJiaoShang = 0.25f;
        [Header("上部高度h2"), Range(0, 255)]
        public float high_jingBiShang = 9;
        [Header("向上刃脚高h3"), Range(0, 255)]
        public float high_renJiaoShang = 1;
        [Header("下部高度h4"), Range(0, 255)]
        public float high_jingBiXia = 6;
        [Header("向下刃脚高h5"), Range(0, 255)]
        public float high_renJiaoXia = 1;
        [Header("向下刃脚宽l2"), Range(0, 255)]
        public float width_renJiaoXia = 0.2f;
        [Header("进水孔内径"), Range(0, 5000)]
        public float diameter_guan = 50;
        [Header("间距"), Range(0, 255)]
        public float distance = 1;
        [Header("倾斜角度"), Range(0, 45)]
        public float angle_kong = 45;
        /// <summary>
        /// Set in Generate to high_jingBiShang + high_renJiaoShang + high_jingBiXia (9 + 1 + 6 = 16
        /// with defaults); the hole ring, the SetToLvLiaoCeng layers and the depth label all hang
        /// from y = -depth.
        /// </summary>
        public float depth;
        private float high_shengKong;               //深孔高度
        /// <summary>
        /// One third of high_renJiaoXia, so the three stacked layers from SetToLvLiaoCeng fill
        /// exactly that height (1/3 each with the default 1).
        /// </summary>
        private float thickness_lvLiao;             //滤料层厚度
        private float diameter_dingBan;             //顶板外径
        private float radius_lv1Top;                //滤料1上径    
        private float radius_lv2Top;                //滤料2上径 
        private float radius_lv3Top;                //滤料3上径   

        [Header("顶板")]
        public Material mat1;
        [Header("梁")]
        public Material mat2;
        [Header("井壁")]
        public Material mat3;
        [Header("渗水孔")]
        public Material mat5;
        [Header("滤料1层")]
        public Material mat6;
        [Header("滤料2层")]
        public Material mat7;
        [Header("滤料3层")]
        public Material mat8;
        [Header("玻璃")]
        public Material mat9;
        /// <summary>
        /// Copied into each part's materialCode: code1 top slab, code2 LaGan part, code3 wall,
        /// code5 hole ring, code6 to code8 layers 1 to 3.
        /// </summary>
        public string code1, code2, code3, code5, code6, code7, code8;

        public LaGanComponent laGuanPrefabs;
        public TongXinYuanComponent dingBaiPrefabs;
        public YuanZhuTiComponent yuanZhuPrefabs;
        /// <summary>
        /// Holds the wall from the latest SetToJingBi; LateUpdate does nothing until it is set, and
        /// changes this instance's material and collider directly.
        /// </summary>
        public JingBiDaKoujingComponent jingBi;
        public JingBiDaKoujingComponent jingBiPrefabs;
        public ShenGuanHuanXingComponent shenKongPrefabs;

        /// <summary>
        /// False while Generate rebuilds, true only after the last part is built; LateUpdate checks
        /// it first.
        /// </summary>
        private bool complete = false;                   //是否生成完成
        /// <summary>
        /// Index of the wall in LstMats; because each registering SetTo method adds one entry to
        /// every list, the same index finds the wall in lstComponents.
        /// </summary>
        int touMingId;                                  //透明赋值材质
        /// <summary>
        /// Remembers whether the previous LateUpdate ran in the nonzero display mode, so the first
        /// frame in that mode only resets the wall and the return to mode 0 restores it once.
        /// </summary>
        private bool matIsChangeFlag;

        //梁
        void SetToLiang()
        {
            // With D = 3000 the width is 3000/6000·√35 ≈ 2.96, which is the chord of a circle of
            // diameter D taken D/12 from its center, and distance is D/3000 = 1; the start offset
            // is (-0.7, -0.2, -1.5).
            LaGanComponent lg = Instantiate(laGuanPrefabs);
            lg.transform.SetParent(transform);
            lg.name = "顶梁";
            lg.material = lg.mat_cache = mat2;
            lg.materialCode = code2;
            lg.lineNames = "宽l,,厚h,";
            lg.number = 2;
            lg.length = width_liang;
            lg.high = thickness_liang;
            lg.width = diameter_jing / 6000 * Mathf.Sqrt(35);
            lg.distance = diameter_jing / 3000;
            lg.Generate(new Vector3(-diameter_jing / 6000 - width_liang, -thickness_liang, -diameter_jing / 2000));

            // Two separate MaterialObject entries with the same name and material go to the two
            // lists, keeping both in step with lstComponents.
            MaterialObject mat = new MaterialObject();
            MaterialObject matCache = new MaterialObject();
            mat.name = matCache.name = lg.name;
            mat.mat = matCache.mat = mat2;
            LstMaterials.Add(mat);
            LstMats.Add(matCache);
            lstComponents.Add(lg);
        }
        //顶板
        void SetToDingBai()
        {
            // Outer wall diameter: 3000/1000 + 0.4·2 = 3.8 with defaults.
            diameter_dingBan = diameter_jing / 1000 + thickness_jingBi * 2;
            TongXinYuanComponent dingBan = Instantiate(dingBaiPrefabs);
            dingBan.transform.SetParent(transform);
            dingBan.name = "顶板";
            dingBan.material = dingBan.mat_cache = mat1;
            dingBan.materialCode = code1;
            dingBan.lineNames = "厚h,内径d2,外径d1,,定位";
            dingBan.thickness = thickness_dingBan;
            dingBan.diameterN = diameter_kong / 1000;
            dingBan.diameterW = diameter_dingBan;
            // Shifts the hole center by (D − d)/2000 toward -y in the slab plane; with defaults
            // that is 1.1, and 1.1 plus the 0.4 hole radius gives 1.5, the inner wall radius, so
            // the hole touches the wall.
            dingBan.positionN = new Vector2(0, -(diameter_jing - diameter_kong) / 2000);
            dingBan.Generate(new Vector3(0, thickness_dingBan, 0));

            MaterialObject mat = new MaterialObject();
            MaterialObject matCache = new MaterialObject();
            mat.name = matCache.name = dingBan.name;
            mat.mat = matCache.mat = mat1;
            LstMaterials.Add(mat);
            LstMats.Add(matCache);
            lstComponents.Add(dingBan);
        }
        //井壁
        void SetToJingBi()
        {
            // Stored in the field rather than a local because LateUpdate later changes this
            // instance's material and collider.
            jingBi = Instantiate(jingBiPrefabs);
            jingBi.transform.SetParent(transform);
            jingBi.name = "井壁";
            jingBi.material = jingBi.mat_cache = mat3;
            jingBi.materialCode = code3;
            jingBi.diameter_jing = diameter_jing;
            jingBi.thickness_jingBi = thickness_jingBi;
            jingBi.width_renJiaoShang = width_renJiaoShang;
            jingBi.width_renJiaoXia = width_renJiaoXia;
            jingBi.high_jingBiShang = high_jingBiShang;
            jingBi.high_renJiaoShang = high_renJiaoShang;
            jingBi.high_jingBiXia = high_jingBiXia;
            jingBi.high_renJiaoXia = high_renJiaoXia;
            jingBi.Generate(new Vector3(0, 0, 0));
            //把属性赋值给列表
            MaterialObject mat = new MaterialObject();
            MaterialObject matCache = new MaterialObject();
            mat.name = matCache.name = jingBi.name;
            mat.mat = matCache.mat = mat3;
            LstMaterials.Add(mat);
            LstMats.Add(matCache);
            lstComponents.Add(jingBi);
            // Read right after the wall's own Add, giving 2 with the current call order (beam,
            // slab, wall); moving SetToJingBi in Generate, or adding entries before it, changes
            // which component LateUpdate recolors.
            touMingId = LstMats.Count - 1;
        }
        //渗孔
        void SetToShenKong()
        {
            //如果渗水孔内径为0
            if (diameter_kong == 0)
            {
                return;
            }
            // This part is parented and generated but never added to lstComponents, LstMaterials
            // or LstMats, so LateUpdate and touMingId never see it.
            ShenGuanHuanXingComponent shenKong = Instantiate(shenKongPrefabs);
            shenKong.transform.SetParent(transform);
            shenKong.name = "渗孔";
            shenKong.material = shenKong.mat_cache = mat5;
            shenKong.materialCode = code5;
            shenKong.distanceX = distance;
            shenKong.distanceY = distance;
            shenKong.diameter = diameter_guan;
            // Length is thickness_jingBi + width_renJiaoShang measured along the tilt, plus 0.02:
            // (0.4 + 0.25) / cos 45° + 0.02 ≈ 0.94 with defaults. angle_kong is multiplied by
            // CommonUtils.DEGREE because Mathf.Cos takes radians.
            shenKong.length = (thickness_jingBi + width_renJiaoShang) / Mathf.Cos(angle_kong * CommonUtils.DEGREE) + 0.02f;
            shenKong.angle_qingXie = angle_kong;
            shenKong.high_total = high_jingBiXia;
            shenKong.diameter_huan = diameter_jing / 1000;
            // Starts at y = -depth + high_renJiaoXia (-15 with defaults), just above the bottom
            // band that SetToLvLiaoCeng fills.
            shenKong.Generate(new Vector3(0, -depth + high_renJiaoXia, 0));
        }
        //滤料层
        void SetToLvLiaoCeng()
        {
            // Keeps the division in ratio below from running with a zero height; in that case no
            // layers are built.
            if (high_renJiaoXia == 0)
            {
                return;
            }
            // Inward step per unit height across the bottom band: (0.4 + 0.25 − 0.2) / 1 = 0.45
            // with defaults.
            float ratio = (thickness_jingBi + width_renJiaoShang - width_renJiaoXia) / high_renJiaoXia;
            float preRadius = 0;
            // Builds three tapered layers from the bottom up; each layer's bottom diameter is the
            // previous layer's top, and each layer narrows by 2·thickness_lvLiao·ratio.
            for (int i = 0; i < 3; i++)
            {
                YuanZhuTiComponent lvLiaoCeng = Instantiate(yuanZhuPrefabs);
                lvLiaoCeng.transform.SetParent(transform);
                MaterialObject mat = new MaterialObject();
                MaterialObject matCache = new MaterialObject();
                if (i == 0)
                {
                    lvLiaoCeng.name = "滤料层3";
                    lvLiaoCeng.material = lvLiaoCeng.mat_cache = mat8;
                    lvLiaoCeng.materialCode = code8;
                    lvLiaoCeng.high = thickness_lvLiao;
                    // With defaults the bottom layer goes from 3 + 2·0.45 = 3.9 to 3.6, and the
                    // next two go 3.6→3.3 and 3.3→3.0. The three steps sum to
                    // 2·ratio·high_renJiaoXia, so the top layer always ends at D/1000, floating
                    // rounding aside.
                    lvLiaoCeng.diameterDi = diameter_jing / 1000 + (thickness_jingBi + width_renJiaoShang - width_renJiaoXia) * 2;
                    lvLiaoCeng.diameter = lvLiaoCeng.diameterDi - thickness_lvLiao * ratio * 2;
                    lvLiaoCeng.Generate(new Vector3(0, -depth, 0));
                    // preRadius carries the top diameter of the layer just built into the next
                    // pass.
                    preRadius = lvLiaoCeng.diameter;
                    mat.mat = matCache.mat = mat8;
                }
                else if (i == 1)
                {
                    lvLiaoCeng.name = "滤料层2";
                    lvLiaoCeng.material = lvLiaoCeng.mat_cache = mat7;
                    lvLiaoCeng.materialCode = code7;
                    lvLiaoCeng.high = thickness_lvLiao;
                    lvLiaoCeng.diameterDi = preRadius;
                    lvLiaoCeng.diameter = lvLiaoCeng.diameterDi - thickness_lvLiao * ratio * 2;
                    lvLiaoCeng.Generate(new Vector3(0, -depth + thickness_lvLiao, 0));
                    preRadius = lvLiaoCeng.diameter;
                    mat.mat = matCache.mat = mat7;
                }
                else
                {
                    lvLiaoCeng.name = "滤料层1";
                    lvLiaoCeng.material = lvLiaoCeng.mat_cache = mat6;
                    lvLiaoCeng.materialCode = code6;
                    lvLiaoCeng.high = thickness_lvLiao;
                    lvLiaoCeng.diameterDi = preRadius;
                    lvLiaoCeng.diameter = lvLiaoCeng.diameterDi - thickness_lvLiao * ratio * 2;
                    lvLiaoCeng.Generate(new Vector3(0, -depth + thickness_lvLiao * 2, 0));
                    mat.mat = matCache.mat = mat6;
                }
                mat.name = matCache.name = lvLiaoCeng.name;
                LstMaterials.Add(mat);
                LstMats.Add(matCache);
                lstComponents.Add(lvLiaoCeng);
            }
        }

        public override void Generate(Vector3 uIPosition)
        {
            ModelType = ModelType.BUILD;
            // Returns before Init and before the lists are cleared when all five values are zero,
            // so any earlier build stays as it was; any single nonzero value lets the build go
            // ahead.
            if (high_jingBiShang == 0 && high_jingBiXia == 0 &&
                width_renJiaoXia == 0 && diameter_kong == 0 && diameter_jing == 0)
            {
                return;
            }
            Init();
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            // These derived values must be set before the SetTo calls, because SetToShenKong and
            // SetToLvLiaoCeng read depth and thickness_lvLiao.
            depth = high_jingBiShang + high_renJiaoShang + high_jingBiXia;
            high_shengKong = high_jingBiXia - high_renJiaoXia;
            thickness_lvLiao = high_renJiaoXia / 3;

            SetToLiang();
            SetToDingBai();
            SetToJingBi();
            SetToShenKong();
            SetToLvLiaoCeng();
            complete = true;

            // The threshold LateUpdate compares against the camera's GetDistance.
            cameraDistance = 30;
            // Dimension lines in scene units: the bore line spans ±D/2000 (±1.5) at y = 0, the
            // depth line runs down at x = D/2000 to -depth with an offset of depth·0.1 (1.6), and
            // the elevation mark sits 2 to the left of the bore.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-diameter_jing / 2000f, 0, 0), new Vector3(diameter_jing / 2000f, 0, 0), new Vector3(0, 1f, 0), "内径D:" + (diameter_jing / 1000f).ToString() + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameter_jing / 2000f, 0, 0), new Vector3(diameter_jing / 2000f, -depth, 0), new Vector3(depth * 0.1f, 0, 0), "井深H:" + depth.ToString() + "m");
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(-diameter_jing / 2000f - 2, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 0), "▽ " + designElevation);
            SetToPositionRotation(uIPosition);
        }

        private void LateUpdate()
        {
            if (complete == true && jingBi != null)
            {
                ModelCamera modelCamera = Camera.main.GetComponent<ModelCamera>();

                //判断主相机是否存在
                if (modelCamera == null)
                {
                    Debug.Log("主摄像头未找到");
                    return;
                }
                //透明度
                if (CommonUtils.displayStatysEnum != 0)
                {
                    // In the nonzero mode the wall gets mat3 at the start of every frame. From the
                    // second such frame on it then gets mat9, with its collider off, whenever the
                    // camera is closer than cameraDistance. lstComponents[touMingId] and jingBi
                    // are the same wall object.
                    lstComponents[touMingId].meshRenderer.material = mat3;
                    if (matIsChangeFlag == true)
                    {
                        if (modelCamera.GetDistance() < cameraDistance)
                        {

                            jingBi.meshRenderer.material = mat9;
                            jingBi.GetComponent<MeshCollider>().enabled = false;
                        }
                        else
                        {
                            lstComponents[touMingId].meshRenderer.material = mat3;
                            jingBi.GetComponent<MeshCollider>().enabled = true;
                        }
                    }
                    // Set after the distance check, so the first frame in this mode leaves the
                    // wall on mat3.
                    matIsChangeFlag = true;
                }
                else
                {
                    // Back in mode 0, this restores mat3 and the collider once and clears the
                    // flag, so later frames skip it.
                    if (matIsChangeFlag == true)
                    {
                        lstComponents[touMingId].meshRenderer.material = mat3;
                        jingBi.GetComponent<MeshCollider>().enabled = true;
                        matIsChangeFlag = false;
                    }
                }
                //销毁注释
                DestroyModelLine();
            }
        }

        //透明调用的方法
        public override bool CheckCombineComponents(BaseMultiComponent component)
        {
            // Matches the GameObject names given in SetToJingBi and SetToDingBai, so renaming
            // either part there makes this return false for it; the LaGan part and the layers
            // always get false.
            string compName = component.gameObject.name;
            if (compName == "井壁" || compName == "顶板")
            {
                return true;
            }
            return false;
        }
    }
}
