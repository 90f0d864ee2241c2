/*
 * Builds a parametric square tank model in Unity from sizes set in the Inspector, and swaps its
 * cover for a see-through material while the camera is close. Generate resets the shared component
 * and material lists and derives the wall thickness from the outer and inner widths. It then calls
 * the builders in order: wall, cover, base slab, cushion, vent pipe, ladder, and three pipes with
 * sleeves, before adding dimension lines and placing the model. Each builder instantiates a prefab
 * component, sets its sizes and calls its Generate with a local origin; only the wall, cover, slab
 * and cushion are also recorded in the lists. LateUpdate then drives the cover's material and
 * collider each frame from the display status and the camera distance.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Model
{
    /// <summary>
    /// Heights are measured down from the cover top at y = 0. With the defaults (cover 0.15, depth
    /// 2.7, slab 0.2, cushion 0.15), the wall origin sits at -2.85, the slab at -3.05 and the
    /// cushion at -3.2.
    /// </summary>
    public class JianYaChiModel : BaseModel
    {
        #region 尺寸参数
        /// <summary>
        /// 池外宽
        /// </summary>
        [Header("池外宽")]
        [Range(0,300)]
        public float lengthW = 2.8f;
        /// <summary>
        /// 池内宽
        /// </summary>
        [Header("池内宽")]
        [Range(0, 255)]
        public float lengthN = 2.5f;
        /// <summary>
        /// 池深度
        /// </summary>
        [Header("池深")]
        [Range(0, 255)]
        public float depth = 2.7f;
        /// <summary>
        /// 刃脚高度
        /// </summary>
        [Header("刃脚高")]
        [Range(0, 255)]
        public float highRenJiao = 0.1f;
        /// <summary>
        /// 底板厚度
        /// </summary>
        [Header("底厚")]
        [Range(0, 255)]
        public float thicknessDi = 0.2f;
        /// <summary>
        /// 盖板厚
        /// </summary>
        [Header("盖厚")]
        [Range(0, 255)]
        public float thicknessGai = 0.15f;
        /// <summary>
        /// 垫层厚
        /// </summary>
        [Header("垫层厚")]
        [Range(0, 255)]
        public float thicknessDianCeng = 0.15f;
        /// <summary>
        /// 进水管径
        /// </summary>
        [Header("进水管")]
        [Range(0, 255)]
        public float diameter_jin = 150;
        /// <summary>
        /// 出水管径
        /// </summary>
        [Header("出水管")]
        [Range(0, 255)]
        public float diameter_chu = 150;
        /// <summary>
        /// 溢水管径
        /// </summary>
        [Header("溢水管")]
        [Range(0, 255)]
        public float diameter_yi = 200;
        /// <summary>
        /// 钢梯位置
        /// </summary>
        private float distance_gangTi_qiang = 0.2f;
        /// <summary>
        /// 钢梯之间距离
        /// </summary>
        private float distanve_gangTi = 0.3f;
        /// <summary>
        /// 钢梯宽度
        /// </summary>
        private float width_gangTi = 0.6f;
        /// <summary>
        /// 套管数量
        /// </summary>
        private int number_taoGuan = 3;
        /// <summary>
        /// 通风管数量
        /// </summary>
        private int number_tongFengGuan = 1;
        /// <summary>
        /// 通风管高度
        /// </summary>
        private float high_tongFengGuan = 2f;
        /// <summary>
        /// 通风管直径
        /// </summary>
        private float diameter_tongFengGuan = 150f;
        public float liuLiang;
        public float diJiYingLi;
        /// <summary>
        /// 池底口可透明时灯光孔id
        /// </summary>
        private int touMingId;
        /// <summary>
        /// 池口和池底口 材质轮询
        /// </summary>
        private bool matIsChangeFlag = false;
        #endregion
        #region 材质
        /// <summary>
        /// 池壁材质
        /// </summary>
        [Header("池壁")]
        public Material mat1;
        /// <summary>
        /// 顶盖材质
        /// </summary>
        [Header("顶盖")]
        public Material mat2;
        /// <summary>
        /// 底板材质
        /// </summary>
        [Header("底板")]
        public Material mat3;
        /// <summary>
        /// 通风管材质
        /// </summary>
        [Header("通风管")]
        public Material mat4;
        /// <summary>
        /// 钢梯材质
        /// </summary>
        [Header("钢梯")]
        public Material mat5;
        /// <summary>
        /// 水管材质--主体，进出管，溢流管
        /// </summary>
        [Header("水管")]
        public Material mat6;
        /// <summary>
        /// 套管材质
        /// </summary>
        [Header("套管")]
        public Material mat7;
        /// <summary>
        /// 垫层材质
        /// </summary>
        [Header("垫层")]
        public Material mat8;
        /// <summary>
        /// 池壁 池顶 底板
        /// </summary>
        public string code1;
        /// <summary>
        /// Passed as materialCode to the cover, base slab and cushion, the same way code1 goes to
        /// the wall.
        /// </summary>
        public string code2;
        public string code3;
        public string code8;
        #endregion
        /// <summary>
        /// 是否已完成
        /// </summary>
        private bool complete = false;
        /// <summary>
        /// 壁厚
        /// </summary>
        private float thicknessBi;
        /// <summary>
        /// 通风管预制体
        /// </summary>
        public TongFengGuanComponent tongFengGuanPrafabs;
        /// <summary>
        /// 盖板
        /// </summary>
        public LiFangTiComponent gaiBan;
        /// <summary>
        /// 盖板预制体
        /// </summary>
        public LiFangTiComponent LiFangTiPrefabs;
        /// <summary>
        /// 惠星体预制体
        /// </summary>
        public HuiXingTiRenJiaoComponent HuiXingTiRenJiaoPrefabs;
        /// <summary>
        /// 水管预制体
        /// </summary>
        public ShuiGuanComponent shuiGuanPrefabs;
        /// <summary>
        /// 钢梯预制体
        /// </summary>
        public GangTiComponent gangTiPrefabs;
        /// <summary>
        /// 构建池壁
        /// </summary>
        void SetToChiBi()
        {
            // A zero depth skips the wall alone; the cover, slab and cushion are still built.
            if (depth == 0)
            {
                return;
            }
            HuiXingTiRenJiaoComponent chiBi = Instantiate(HuiXingTiRenJiaoPrefabs);
            chiBi.transform.SetParent(transform);
            chiBi.name = "池壁";
            chiBi.material = chiBi.mat_cache = mat1;
            chiBi.materialCode = code1;
            // The wall is split into a foot of height highRenJiao and a body above it, so the two
            // add up to depth: the defaults give 2.6 + 0.1 = 2.7.
            chiBi.high = depth - highRenJiao;
            chiBi.highBase = highRenJiao;
            // Half the difference between outer and inner width, the same value Generate stores in
            // thicknessBi: (2.8 - 2.5) / 2 = 0.15 with the defaults.
            chiBi.thickness = (lengthW - lengthN) / 2;
            chiBi.length = chiBi.width = lengthW;
            chiBi.angleN = 45;
            // The origin x = 0, z = -lengthW / 2 is shared with the cover and base slab so the
            // pieces line up in plan; y puts the wall bottom depth plus cover thickness below the
            // top.
            chiBi.Generate(new Vector3(0, -depth - thicknessGai, (-lengthW / 2)));
            // One entry per list per component keeps LstMaterials and LstMats aligned with
            // lstComponents, which the touMingId index depends on.
            MaterialObject r = new MaterialObject();
            MaterialObject m = new MaterialObject();
            r.name = m.name = chiBi.name;
            r.mat = m.mat = mat1;
            LstMaterials.Add(r);
            LstMats.Add(m);
            lstComponents.Add(chiBi);
        }
        /// <summary>
        /// 构建盖板
        /// </summary>
        void SetToGaiBan()
        {
            // With zero thickness no cover is created and gaiBan is not assigned here; LateUpdate
            // checks gaiBan before touching the cover.
            if (thicknessGai == 0)
            {
                return;
            }
            gaiBan = Instantiate(LiFangTiPrefabs);
            gaiBan.transform.SetParent(transform);
            gaiBan.name = "盖板";
            gaiBan.material = gaiBan.mat_cache = mat2;
            gaiBan.materialCode = code2;
            gaiBan.lineNames = ",,厚d";
            gaiBan.high = thicknessGai;
            gaiBan.length = lengthW;
            gaiBan.width = lengthW;
            // Starting at -thicknessGai with height thicknessGai puts the cover top at y = 0, the
            // reference the other builders subtract from.
            gaiBan.Generate(new Vector3(0, -thicknessGai, (-lengthW / 2)));
            MaterialObject r = new MaterialObject();
            MaterialObject m = new MaterialObject();
            r.name = m.name = gaiBan.name;
            r.mat = m.mat = mat2;
            LstMaterials.Add(r);
            LstMats.Add(m);
            lstComponents.Add(gaiBan);
            // Records the cover's index in LstMats. Every builder that adds to LstMats also adds
            // to lstComponents in the same order, so the same index selects the cover in
            // lstComponents for LateUpdate.
            touMingId = LstMats.Count - 1;
        }
        /// <summary>
        /// 构建底板
        /// </summary>
        void SetToDiBan()
        {
            if (thicknessDi == 0)
            {
                return;
            }
            LiFangTiComponent diBan = Instantiate(LiFangTiPrefabs);
            diBan.transform.SetParent(transform);
            diBan.name = "底板";
            diBan.material = diBan.mat_cache = mat3;
            diBan.materialCode = code3;
            diBan.lineNames = ",,厚d";
            diBan.length = lengthW;
            diBan.width = lengthW;
            diBan.high = thicknessDi;
            // The slab's origin lies thicknessDi below the wall bottom, so the slab sits directly
            // under the wall.
            diBan.Generate(new Vector3(0, -thicknessDi - depth - thicknessGai, (-lengthW / 2)));
            MaterialObject r = new MaterialObject();
            MaterialObject m = new MaterialObject();
            r.name = m.name = diBan.name;
            r.mat = m.mat = mat3;
            LstMaterials.Add(r);
            LstMats.Add(m);
            lstComponents.Add(diBan);
        }
        /// <summary>
        /// 构建垫层
        /// </summary>
        void SetToDianCeng()
        {
            if (thicknessDianCeng == 0)
            {
                return;
            }
            LiFangTiComponent dianCeng = Instantiate(LiFangTiPrefabs);
            dianCeng.transform.SetParent(transform);
            dianCeng.name = "垫层";
            dianCeng.material = dianCeng.mat_cache = mat8;
            dianCeng.materialCode = code8;
            dianCeng.lineNames = ",,厚d";
            // The extra 0.3 in size and the 0.15 shift in x and z split the widening evenly, so
            // the cushion overhangs the slab by 0.15 on each side: 3.1 wide with the defaults.
            dianCeng.length = lengthW + 0.3f;
            dianCeng.width = lengthW + 0.3f;
            dianCeng.high = thicknessDianCeng;
            dianCeng.Generate(new Vector3(-0.15f, -thicknessDi - thicknessDianCeng - depth - thicknessGai, (-lengthW / 2) - 0.15f));
            MaterialObject r = new MaterialObject();
            MaterialObject m = new MaterialObject();
            r.name = m.name = dianCeng.name;
            r.mat = m.mat = mat8;
            LstMaterials.Add(r);
            LstMats.Add(m);
            lstComponents.Add(dianCeng);
        }
        /// <summary>
        /// 通风管
        /// </summary>
        void SetToTongFengGuan()
        {
            // The vent pipe, ladder and pipes are not added to lstComponents or the material
            // lists, so they do not disturb the index stored in touMingId.
            TongFengGuanComponent tongFengGuan = Instantiate(tongFengGuanPrafabs);
            tongFengGuan.transform.SetParent(transform);
            tongFengGuan.material = mat4;
            tongFengGuan.name = "通风管";
            tongFengGuan.radius_huan = 0.2f;
            tongFengGuan.diameter_guan = diameter_tongFengGuan;
            tongFengGuan.high = high_tongFengGuan;
            tongFengGuan.Generate(new Vector3((thicknessBi + 0.075f), -thicknessGai, 0f));
        }
        /// <summary>
        /// 构建钢梯
        /// </summary>
        void SetToGangTi()
        {
            GangTiComponent gangTi = Instantiate(gangTiPrefabs);
            gangTi.name = "钢梯";
            gangTi.transform.SetParent(transform);
            gangTi.material = mat5;
            gangTi.high = depth;
            // The ladder spans the full depth from the wall bottom, sits at mid-width in x, and is
            // two wall thicknesses in from the +z edge: 1.4 - 0.3 = 1.1 with the defaults.
            gangTi.Generate(new Vector3(lengthW / 2, -depth - thicknessGai, (lengthW / 2) - thicknessBi * 2f));
        }
        /// <summary>
        /// 构建水管
        /// </summary>
        void SetToShuiGuan()
        {
            // A fixed count of three, where index 0 is the inlet, 1 the outlet and 2 the overflow;
            // each pass also builds a sleeve parented to that pipe.
            for (int i = 0; i < 3; i++)
            {
                ShuiGuanComponent shuiGuan = Instantiate(shuiGuanPrefabs);
                shuiGuan.transform.SetParent(transform);
                shuiGuan.name = "水管";
                shuiGuan.material = mat6;
                if (i == 0)
                {
                    shuiGuan.lineNames = "进水管径";
                    shuiGuan.diameter = diameter_jin;
                    shuiGuan.length = 2;
                    // The inlet sits two wall thicknesses in from x = 0, at diameter_jin / 2000 +
                    // 0.1 above the wall bottom: 0.075 + 0.1 = 0.175 with 150.
                    shuiGuan.Generate(new Vector3(thicknessBi * 2f, (diameter_jin / 2000f) + 0.1f - depth - thicknessGai, 0));
                    // The negative x scale mirrors the inlet along x relative to the outlet.
                    shuiGuan.transform.localScale = new Vector3(-1, 1, 1);
                }
                else if (i == 1)
                {
                    shuiGuan.lineNames = "出水管径";
                    shuiGuan.diameter = diameter_chu;
                    shuiGuan.length = 2;
                    // The outlet sits two wall thicknesses in from x = lengthW, and its height is
                    // also computed from diameter_jin: 0.075 + 0.2 = 0.275 above the wall bottom
                    // with the defaults.
                    shuiGuan.Generate(new Vector3(lengthW - thicknessBi * 2f, (diameter_jin / 2000f) - depth - thicknessGai + 0.2f, 0));
                }
                else if (i == 2)
                {
                    shuiGuan.lineNames = "溢水管径";
                    shuiGuan.diameter = diameter_yi;
                    shuiGuan.length = 2;
                    // The overflow sits 0.2 below the cover underside and is turned -90 degrees
                    // about Y relative to the other two pipes.
                    shuiGuan.Generate(new Vector3(lengthW - thicknessBi - 0.2f, -thicknessGai - 0.2f, ((lengthW / 2) - thicknessBi * 2f)));
                    shuiGuan.transform.localRotation = Quaternion.Euler(0, -90, 0);
                }
                ShuiGuanComponent taoGuan = Instantiate(shuiGuanPrefabs);
                // As a child, the sleeve inherits the pipe's mirror or rotation; resetting its own
                // local rotation and scale after Generate leaves only the parent's transform in
                // effect.
                taoGuan.transform.SetParent(shuiGuan.transform);
                taoGuan.name = "套管";
                taoGuan.material = mat7;
                // The sleeve is 10 wider than its pipe and as long as the wall thickness plus
                // 0.08, which is 0.23 with the defaults.
                taoGuan.diameter = shuiGuan.diameter + 10;
                taoGuan.length = thicknessBi + 0.08f;
                taoGuan.Generate(new Vector3(0.1f, 0, 0));
                taoGuan.transform.localRotation = Quaternion.Euler(0, 0, 0);
                taoGuan.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        public override void Generate(Vector3 uIPosition)
        {
            Init();
            // Keeping complete false while building makes LateUpdate skip partly built models.
            // Clearing the lists first makes each call start indexing from zero, so touMingId
            // matches the new entries.
            complete = false;//是否已完成构建
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.BUILD;
            // Must be computed before the builders run, since the vent pipe, ladder and pipes read
            // it.
            thicknessBi = (lengthW - lengthN) / 2;
            SetToChiBi();//构建池壁
            SetToGaiBan();//构建盖板
            SetToDiBan();//构建底板
            SetToDianCeng();//构建垫层
            SetToTongFengGuan();
            SetToGangTi();//构建钢梯
            SetToShuiGuan();//构建水管
            complete = true;//已完成构建
            // This is the threshold LateUpdate compares the camera distance against to make the
            // cover transparent.
            cameraDistance = 20f;
            // The depth line runs from the wall top at -thicknessGai down to the wall bottom,
            // offset along -x.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, -thicknessGai, 0), new Vector3(0, -thicknessGai - depth, 0), new Vector3(-1, 0, 0), "池深:" + depth.ToString() + "m");//构建池深标注线
            // The line spans the inner faces, from thicknessBi to lengthW - thicknessBi, and is
            // labelled with lengthN, which equals that span: 2.8 - 0.3 = 2.5.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(thicknessBi, -thicknessGai, 0), new Vector3(lengthW - thicknessBi, -thicknessGai, 0), new Vector3(0, 1, 0), "池宽:" + lengthN.ToString() + "m");//构建池宽标注线
            // The elevation marker is placed at x = -lengthN and labelled with designElevation.
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(-lengthN, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 0), "▽ " + designElevation.ToString());//构建标高标注线
            // Placement runs last, once all children and lines exist.
            SetToPositionRotation(uIPosition, 0);
        }

        private void LateUpdate()
        {
            // Nothing runs until Generate has finished and a cover exists.
            if (complete == false || gaiBan == null)
            {
                return;
            }
            // The camera component is looked up every frame; if it is missing, a message is logged
            // and the frame is skipped.
            ModelCamera camera = Camera.main.GetComponent<ModelCamera>();
            if (camera == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            if (CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)//模型是否为透明状态
            {
                // The first frame outside the component view only sets the flag. The cover
                // switches to transparent from the next frame on, once the camera is within
                // cameraDistance.
                lstComponents[touMingId].meshRenderer.material = mat2;
                if(matIsChangeFlag == true)
                {
                    // Closer than cameraDistance, the cover gets transparentMat and its
                    // MeshCollider is disabled so physics raycasts stop hitting it; otherwise mat2
                    // and the collider are restored.
                    if (camera.GetDistance() < cameraDistance)
                    {
                        gaiBan.meshRenderer.material = transparentMat;
                        gaiBan.GetComponent<MeshCollider>().enabled = false;
                    }
                    else
                    {
                        // lstComponents[touMingId] is the cover itself, the same object as gaiBan.
                        lstComponents[touMingId].meshRenderer.material = mat2;
                        gaiBan.GetComponent<MeshCollider>().enabled = true;
                    }
                }
                matIsChangeFlag = true;
            }
            else if (matIsChangeFlag == true)
            {
                // Back in component view, the cover is restored once and the flag is cleared, so
                // the next exit starts the one-frame delay again.
                lstComponents[touMingId].meshRenderer.material = mat2;
                gaiBan.GetComponent<MeshCollider>().enabled = true;
                matIsChangeFlag = false;
            }
            // Runs on every frame that gets past the guards, in both branches.
            DestroyModelLine();
        }
    }
}
