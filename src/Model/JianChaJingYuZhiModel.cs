/*
 * Builds a prefabricated inspection-well model out of child components and draws its front view as
 * DXF. Generate clears the component and material lists, works out the valve depth, and then runs
 * the builders in a fixed order: ladder, cover, shaft, support block, valve and base plate. The
 * ladder goes first because it fetches the material code that the shaft then reads. Each builder
 * parents a prefab instance to this object and keeps it in a field. The DXF code later projects
 * those stored components through a matrix built from this object's axes. The shaft's slot in the
 * lists is recorded so that LateUpdate can swap the shaft to glass when the camera comes close
 * outside the component view.
 */
using System;
using UnityEngine;
using Bim.Component;
using netDxf;
using netDxf.Tables;
namespace Bim.Model
{
    public class JianChaJingYuZhiModel : BaseModel
    {
        #region 预制检查井
        /// <summary>
        /// Divided by 1000 for the valve's x offset and by 2000 for the half-diameter in pos_zhaFa,
        /// so the default 40 gives 0.08 and 0.02; the valve itself gets it cast to int, which drops
        /// any fraction.
        /// </summary>
        [Header("主管直径"), Range(0f, 2000f)]
        public float diameter = 40f;
        /// <summary>
        /// Measured down from the model origin; it sets the lower shaft height (depth minus
        /// high_jingTong, 1.6 by default), the ladder height, the level of the support and base
        /// plate, and the valve depth.
        /// </summary>
        public float depth = 2.8f;
        public float liuLiang;
        public float diJiYingLi;

        /// <summary>
        /// Inner diameter of the shaft's lower section. Half of it is the ladder's z offset, and it
        /// is also the inner-diameter label; it is multiplied by 1000 when handed to the shaft.
        /// </summary>
        private float diameter_jing = 1.26f;
        private float thickness_jingBi = 0.1f;
        private float thickness_jingGai = .05f;
        /// <summary>
        /// Sets the cover width, the shaft's top diameter (times 1000) and the ground line length,
        /// which is 1.8 times this value.
        /// </summary>
        private float diameter_kong = 0.7f;
        private float high_jingTong = 1.2f;

        // 井盖
        [Header("井盖")]
        public Material jingGaiMat;

        // 井壁
        [Header("井壁")]
        public Material jingBiMat;
        /// <summary>
        /// Holds the same value as the shaft's high2 and feeds the shaft-height label in Generate.
        /// </summary>
        private float high_jingBi;

        // 支墩
        [Header("支墩")]
        public Material zhiDunMat;
        /// <summary>
        /// Edge length of the cubic support; pos_zhaFa subtracts it so that the valve sits that
        /// much higher.
        /// </summary>
        private float width_zhiDun = 0.3f;

        // 底板
        [Header("底板")]
        public Material diBanMat;
        private float thickness_diBan = 0.1f;
        /// <summary>
        /// Becomes the base plate's diameter and therefore the plate width in the DXF, 1.6 by
        /// default.
        /// </summary>
        private float diameter_diBan = 1.6f;


        // 踏步
        private float width_tbBu = 0.3f;
        [Header("玻璃")]
        public Material boLiMat;

        // 一充三统
        private bool yiChongSanTongIsUse = true;
        [Header("PVC管")]
        public Material PVCMat;
        [Header("钢筋")]
        public Material gangJingMat;
        [Header("钢管")]
        public Material gangGuanMat;
        [Header("铸铁")]
        public Material zhuTieMat;

        // 碗头
        private bool yiShuiWanTouIsUse = true;

        // 闸阀
        private bool chongShaZhaFaIsUse = true;
        /// <summary>
        /// Depth of the valve centre below the model origin, set in Generate before any builder
        /// runs: 2.8 - 0.3 - 40/2000 = 2.48 with the defaults.
        /// </summary>
        private float pos_zhaFa;
        string jingDiCode = "40289";
        string zhiDunCode = "40250";
        /// <summary>
        /// Index of the shaft in LstMaterials, which LateUpdate reuses as an index into
        /// lstComponents. The two agree because every builder that runs before SetToJingBi adds
        /// either one entry to each list or none.
        /// </summary>
        int touMingId;

        public string gongShuiGuanConnect;
        public string yiShuiGuanConnect;
        public string chongShaGuanConnect;

        // 附属构件参数
        public string gongShuiGuanConditions;
        public string yiShuiGuanConditions;
        public string chongShaGuanConditions;

        /// <summary>
        /// Stays false until one frame outside the component view has reset the shaft, so the glass
        /// test starts a frame later; the component view clears it again after restoring the shaft.
        /// </summary>
        bool matIsChangeFlag;

        void LateUpdate()
        {
            // Ignores frames until Generate has built everything and the shaft exists.
            if (!complete || jingBi == null)
                return;
            var camera = Camera.main.GetComponent<ModelCamera>();
            if (camera == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            // Outside the component view the shaft is reset to its own material every frame before
            // the distance test picks glass again.
            if (CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)
            {
                lstComponents[touMingId].meshRenderer.material = jingBiMat; // 井筒
                if (matIsChangeFlag)
                {
                    // cameraDistance is set to 10 by Generate. Closer than that the shaft turns to
                    // glass and its collider is disabled, so raycasts no longer hit it.
                    if (camera.GetDistance() < cameraDistance)
                    {
                        jingBi.meshRenderer.material = boLiMat;
                        jingBi.GetComponent<MeshCollider>().enabled = false;
                    }
                    else
                    {
                        lstComponents[touMingId].meshRenderer.material = jingBiMat;
                        jingBi.GetComponent<MeshCollider>().enabled = true;
                    }
                }
                // Set after the test, so the first frame after leaving the component view only
                // resets the material.
                matIsChangeFlag = true;
            }
            else
            {
                // Restores the material and collider once on entering the component view, then
                // does nothing until the view changes.
                if (matIsChangeFlag)
                {
                    lstComponents[touMingId].meshRenderer.material = jingBiMat;
                    jingBi.GetComponent<MeshCollider>().enabled = true;
                    matIsChangeFlag = false;
                }
            }

            // Runs on every frame that passes the early returns, in either view.
            DestroyModelLine();
        }

        private string fuHeJingMat;//附属_复合井mat
        private string gongShuiGuanMat;//附属_一充三统mat
        private string yiShuiGuanMat;//附属_碗头mat
        private string chongShaGuanMat;//附属_闸阀mta
        private string wanTouMat;
        private string sanTongMat;
        private string chongShaZhaFaMat;
        private string gongShuiZhaFaMat;

        private string fuHeJingName;//附属_复合井mat
        private string gongShuiGuanName;//附属_一充三统mat
        private string yiShuiGuanName;//附属_碗头mat
        private string chongShaGuanName;//附属_闸阀mat

        private string wanTouName;
        private string sanTongName;
        private string chongShaZhaFaName;
        private string gongShuiZhaFaName;


        private string fuHeJingCode;   //附属_复合井mat
        private string gongShuiGuanCode;   //附属_一充三统mat
        private string yiShuiGuanCode;      //附属_碗头mat
        private string chongShaGuanCode;      //附属_闸阀mat

        private string wanTouCode;      //附属_碗头mat
        private string sanTongCode;
        private string chongShaZhaFaCode;
        private string gongShuiZhaFaCode;

        private string jiXieWaTu3Code;
        private string renGongZhuKeng3Code;
        private string jiXieHangShiCode;

        public float jiXieWaTu3Volume;
        public float renGongZhuKeng3Volume;
        public float jiXieHangShiVolume;

        #region 模型组件
        // 井筒预制件
        [Header("预制井筒")]
        public YuanTong2Component jingBiPrefabs;
        public YuanTong2Component jingBi;
        // 管道预制件
        [Header("管道")]
        public ShuiGuanComponent shuiGuanPrefabs;
        // 立方体预制件
        [Header("立方体")]
        public LiFangTiComponent liFangTiPrefabs;
        // 圆筒预制件
        [Header("圆筒")]
        public YuanZhuTiComponent yuanZhuPrefabs;
        // 闸阀预制件
        [Header("闸阀及井池")]
        public ZhaFaJieZhiComponent zhaFaJieZhiPrefabs;
        // 踏步预制件
        [Header("踏步")]
        public TaBuComponent taBuPrefabs;
        // 碗头预制件
        [Header("碗头")]
        public WanTouComponent wanTouPrefabs;
        // 一充三通预制件
        [Header("一充三统")]
        public SanTongComponent sanTongPrefabs;

        #endregion

        bool complete = false;
        #region 模型label提示组件
        YuanZhuTiComponent jingGaiComponent;
        YuanTong2Component jingBiComponent;
        LiFangTiComponent zhiDunComponent;
        TaBuComponent paTiComponent;
        YuanZhuTiComponent diBanComponent;
        ZhaFaJieZhiComponent zhaFaComponent;
        #endregion

        #endregion
        #region 生成Dxf
        /// <summary>
        /// The valve is moved to the origin before the matrix is built and put back once the
        /// drawing is done; the front view is then projected through dxf_matrix from the model's
        /// own axes.
        /// </summary>
        protected override void GenerateDxf()
        {
            var zhaFaPosition = zhaFaComponent.transform.position;
            zhaFaComponent.transform.position = Vector3.zero;
            SetToCoordinateMatrix();
            SetZhuShiTu();
            zhaFaComponent.transform.position = zhaFaPosition;
        }
        /// <summary>
        /// Sizes are in the same units as the projected geometry, so arrows and text of 0.05 are
        /// half the 0.1 wall thickness.
        /// </summary>
        protected override void SetDxfDimensionStyle(DimensionStyle style)
        {
            style.ExtLineExtend = 0.05;
            style.ExtLineFixedLength = 0.05;
            style.ExtLineOffset = 0;
            style.ArrowSize = 0.05;
            style.TextOffset = 0.015;
            style.TextHeight = 0.05;
        }
        void SetZhuShiTu()
        {
            var dxfDocument = GetDxfDocument("主视图");

            string layer = "";
            layer = "井盖";
            // Two vertices of the cover mesh give the cover's two horizontal lines in the front
            // view. The width comes from diameter_kong, giving x offsets of ±0.35 by default.
            var position1 = jingGaiComponent.GetWorldPos(186, dxf_matrix, DxfViewType.Front);
            var position2 = jingGaiComponent.GetWorldPos(0, dxf_matrix, DxfViewType.Front);
            double radius = 0.5 * diameter_kong;
            var ji1 = position1 - new Vec2(radius, 0);
            var ji2 = position1 + new Vec2(radius, 0);
            var ji3 = position2 - new Vec2(radius, 0);
            var ji4 = position2 + new Vec2(radius, 0);
            // The corners are listed around the perimeter, so the closed face does not cross
            // itself.
            dxfDocument.AddEntity(GetDxfFace(layer, true, new[] { ji1, ji3, ji4, ji2 }));

            layer = "井壁";
            // The shaft outline hangs from the same cover vertex. The top section ends high1 lower
            // and the bottom section high2 below that, 1.2 and 1.6 by default.
            var jingBi1 = position1;
            var jingBi2 = jingBi1 - new Vec2(0, jingBiComponent.high1);
            var jingBi3 = jingBi2 - new Vec2(0, jingBiComponent.high2);

            // The shaft stores diameters multiplied by 1000, so each is divided back and halved: a
            // top of 700 gives 0.35 inside and 0.45 outside with the 0.1 wall.
            double diameterJingBi1Top = 0.5 * jingBiComponent.diameter1 / 1000;
            double diameterJingBi1TopThickness = diameterJingBi1Top + jingBiComponent.thickness1;

            double diameterJingBi1Bottom = 0.5 * jingBiComponent.diameter1Below / 1000;
            double diameterJingBi1BottomThickness = diameterJingBi1Bottom + jingBiComponent.thickness1;

            double diameterJingBi2Bottom = 0.5 * jingBiComponent.diameter2Below / 1000;
            double diameterJingBi2BottomThickness = diameterJingBi2Bottom + jingBiComponent.thickness2;
            var jingBiTop1 = jingBi1 - new Vec2(diameterJingBi1Top, 0);
            var jingBiTop2 = jingBi1 + new Vec2(diameterJingBi1Top, 0);
            var jingBiTop3 = jingBi1 - new Vec2(diameterJingBi1TopThickness, 0);
            var jingBiTop4 = jingBi1 + new Vec2(diameterJingBi1TopThickness, 0);
            var jingBiMiddle1 = jingBi2 - new Vec2(diameterJingBi1Bottom, 0);
            var jingBiMiddle2 = jingBi2 + new Vec2(diameterJingBi1Bottom, 0);
            var jingBiMiddle3 = jingBi2 - new Vec2(diameterJingBi1BottomThickness, 0);
            var jingBiMiddle4 = jingBi2 + new Vec2(diameterJingBi1BottomThickness, 0);
            var jingBiBottom1 = jingBi3 - new Vec2(diameterJingBi2Bottom, 0);
            var jingBiBottom2 = jingBi3 + new Vec2(diameterJingBi2Bottom, 0);
            var jingBiBottom3 = jingBi3 - new Vec2(diameterJingBi2BottomThickness, 0);
            var jingBiBottom4 = jingBi3 + new Vec2(diameterJingBi2BottomThickness, 0);
            // Each side of the wall is one closed six-point outline: the inner edge going down,
            // then the outer edge coming back up.
            dxfDocument.AddEntity(GetDxfFace(layer, true, new[] { jingBiTop1, jingBiMiddle1, jingBiBottom1, jingBiBottom3, jingBiMiddle3, jingBiTop3 }));
            dxfDocument.AddEntity(GetDxfFace(layer, true, new[] { jingBiTop2, jingBiMiddle2, jingBiBottom2, jingBiBottom4, jingBiMiddle4, jingBiTop4 }));

            layer = "底板";
            // Uses the same two vertex indices as the cover, with a half width of 0.8 for the
            // default 1.6 plate. The face is wrapped in a concrete hatch.
            var position3 = diBanComponent.GetWorldPos(186, dxf_matrix, DxfViewType.Front);
            var position4 = diBanComponent.GetWorldPos(0, dxf_matrix, DxfViewType.Front);
            double radius2 = diBanComponent.diameter * 0.5;
            var diBan1 = position3 - new Vec2(radius2, 0);
            var diBan2 = position3 + new Vec2(radius2, 0);
            var diBan3 = position4 - new Vec2(radius2, 0);
            var diBan4 = position4 + new Vec2(radius2, 0);
            dxfDocument.AddEntity(GetDxfHatch("acad2", "三角、点混合（混凝土）", 0.0005, layer
                , GetDxfFace(layer, true, new[] { diBan1, diBan3, diBan4, diBan2 })));

            layer = "支墩";
            // Four vertices of the support cube make its front rectangle. The linear dimensions
            // further down measure zd1 to zd3 and zd3 to zd4.
            var zd1 = zhiDunComponent.GetWorldPos(5, dxf_matrix, DxfViewType.Front);
            var zd2 = zhiDunComponent.GetWorldPos(2, dxf_matrix, DxfViewType.Front);
            var zd3 = zhiDunComponent.GetWorldPos(8, dxf_matrix, DxfViewType.Front);
            var zd4 = zhiDunComponent.GetWorldPos(11, dxf_matrix, DxfViewType.Front);
            dxfDocument.AddEntity(GetDxfHatch("acad2", "三角、点混合（混凝土）", 0.0005, layer
                , GetDxfFace(layer, true, new[] { zd1, zd2, zd4, zd3 })));

            layer = "闸阀";
            double zhiDunWidth = zhiDunComponent.width;
            // The valve block is centred over the zd1–zd3 edge and lifted 0.15. It is scaled so
            // that its width equals the support width: with a width of 0.3 and a block 1.5 wide,
            // the scale is 0.2.
            var zhaFaPosition = (zd1 + zd3) * 0.5 + new Vec2(0, 0.15);
            var blcokData = DxfUtils.LoadBlock("闸阀");
            var zhaFaInsert = new netDxf.Entities.Insert(blcokData.block);
            zhaFaInsert.Layer = new netDxf.Tables.Layer(layer);
            zhaFaInsert.Position = new Vec3(zhaFaPosition.X, zhaFaPosition.Y, 0);
            zhaFaInsert.Scale = new Vec3(1, 1, 1) * zhiDunWidth / blcokData.width;
            dxfDocument.AddEntity(zhaFaInsert);

            layer = "爬梯";
            double paTiDistance = paTiComponent.distance_qiang;
            // One line stands for the ladder. It starts 0.1 below the right-hand joint between the
            // shaft sections and runs left by distance_qiang, 0.2.
            var paTi2 = jingBiMiddle2 - new Vec2(0, 0.1);
            var paTi1 = paTi2 - new Vec2(paTiDistance, 0);
            dxfDocument.AddEntity(GetDxfLine(paTi1, paTi2, layer));


            layer = "路面";
            // Each ground line runs outward from a cover edge for 1.8 times the opening, 1.26 with
            // the defaults.
            double diMianLength = diameter_kong * 1.8;
            var diMianFarLeft = ji1;
            var diMianNearLeft = diMianFarLeft - new Vec2(diMianLength, 0);
            var diMianFarRight = ji2;
            var diMianNearRight = diMianFarRight + new Vec2(diMianLength, 0);
            dxfDocument.AddEntity(GetDxfLine(diMianNearLeft, diMianFarLeft, layer));
            dxfDocument.AddEntity(GetDxfLine(diMianFarRight, diMianNearRight, layer));
            //标注
            layer = "标注2";
            var leftLenDimPos = (diMianFarLeft + diMianNearLeft) * 0.5;
            var rightLenDimPos = (diMianNearRight + diMianFarRight) * 0.5;
            // The ground symbols span 80% of each ground line, 1.008 by default, centred on it.
            double diMianDimLength = diMianLength * 0.8;
            var blcokData2 = DxfUtils.LoadBlock("地面线");
            var blcokData3 = blcokData2.Clone();
            var diMianInsert1 = new netDxf.Entities.Insert(blcokData2.block);
            diMianInsert1.Layer = new netDxf.Tables.Layer(layer);
            diMianInsert1.Position = new Vec3(leftLenDimPos.X, leftLenDimPos.Y, 0);
            diMianInsert1.Scale = new Vec3(1, 1, 1) * diMianDimLength / blcokData2.width;
            dxfDocument.AddEntity(diMianInsert1);
            var diMianInsert2 = new netDxf.Entities.Insert(blcokData3.block);
            diMianInsert2.Layer = new netDxf.Tables.Layer(layer);
            diMianInsert2.Position = new Vec3(rightLenDimPos.X, rightLenDimPos.Y, 0);
            diMianInsert2.Scale = new Vec3(1, 1, 1) * diMianDimLength / blcokData3.width;
            dxfDocument.AddEntity(diMianInsert2);

            // The same symbol goes along the diBan3–diBan4 edge and spans 80% of it, 1.28 for a
            // 1.6 plate.
            var pileLenDimPos = (diBan3 + diBan4) * 0.5;
            var pileDimLength = Vec2.Distance(diBan3, diBan4) * 0.8;
            var blcokData4 = DxfUtils.LoadBlock("地面线");
            var pileInsert = new netDxf.Entities.Insert(blcokData4.block);
            pileInsert.Layer = new netDxf.Tables.Layer(layer);
            pileInsert.Position = new Vec3(pileLenDimPos.X, pileLenDimPos.Y, 0);
            pileInsert.Scale = new Vec3(1, 1, 1) * pileDimLength / blcokData4.width;
            dxfDocument.AddEntity(pileInsert);

            var majItemDimPos = (diMianFarRight + diMianNearRight) * 0.5;
            // Leaders turn the unit x vector by a fixed angle and scale it. PI/2 gives a rise of
            // 0.2 straight up, followed by a 0.2 run to the right for the text.
            var majLeaderDimPos1 = majItemDimPos + Vec2.Rotate(new Vec2(1, 0), Math.PI * 0.5) * 0.2;
            var majLeaderDimPos2 = majLeaderDimPos1 + new Vec2(0.2, 0);
            dxfDocument.AddEntity(GetDxfLeaderDimension(majItemDimPos, majLeaderDimPos1, majLeaderDimPos2
                , "路面或地面", false, layer, false));

            var jingGaiLeaderDimPos1 = diMianFarLeft + new Vec2(0.05, 0);
            // 0.75 PI points up and to the left at 135°, starting 0.05 inside the left cover edge.
            var jingGaiLeaderDimPos2 = jingGaiLeaderDimPos1 + Vec2.Rotate(new Vec2(1, 0), Math.PI * 0.75) * 0.25;
            var jingGaiLeaderDimPos3 = jingGaiLeaderDimPos2 - new Vec2(0.2, 0);
            dxfDocument.AddEntity(GetDxfLeaderDimension(jingGaiLeaderDimPos1, jingGaiLeaderDimPos2, jingGaiLeaderDimPos3
                , "井盖", false, layer, false));

            // Anchored a quarter of the way down the lower section's left outer edge, and pointing
            // down-left at 225°.
            var jingBiMiddleLeaderDimPos1 = jingBiMiddle3 + (jingBiBottom3 - jingBiMiddle3) / 4;
            var jingBiMiddleLeaderDimPos2 = jingBiMiddleLeaderDimPos1 + Vec2.Rotate(new Vec2(1, 0), Math.PI * 1.25) * 0.25;
            var jingBiMiddleLeaderDimPos3 = jingBiMiddleLeaderDimPos2 - new Vec2(0.2, 0);
            dxfDocument.AddEntity(GetDxfLeaderDimension(jingBiMiddleLeaderDimPos1, jingBiMiddleLeaderDimPos2, jingBiMiddleLeaderDimPos3
                , "拼装井筒", false, layer, false));

            var zhaFaLeaderDimPos1 = zhaFaPosition;
            // -5PI/6 points down and to the left, 30° below the negative x axis.
            var zhaFaLeaderDimPos2 = zhaFaLeaderDimPos1 + Vec2.Rotate(new Vec2(1, 0), -Math.PI * 5 / 6) * 0.25;
            var zhaFaLeaderDimPos3 = zhaFaLeaderDimPos2 - new Vec2(0.1, 0);
            dxfDocument.AddEntity(GetDxfLeaderDimension(zhaFaLeaderDimPos1, zhaFaLeaderDimPos2, zhaFaLeaderDimPos3
                , "闸阀", false, layer, false));

            var paTiLeaderDimPos1 = (paTi1 + paTi2) * 0.5;
            // Drops 0.25 straight down from the middle of the ladder line, then runs 0.3 to the
            // right.
            var paTiLeaderDimPos2 = paTiLeaderDimPos1 + Vec2.Rotate(new Vec2(1, 0), -Math.PI * 0.5) * 0.25;
            var paTiLeaderDimPos3 = paTiLeaderDimPos2 + new Vec2(0.3, 0);
            dxfDocument.AddEntity(GetDxfLeaderDimension(paTiLeaderDimPos1, paTiLeaderDimPos2, paTiLeaderDimPos3
                , "PE爬梯", false, layer, false));

            var zhidunLeaderDimPos1 = (zd1 + zd2) * 0.5;
            // Stays horizontal: it runs 0.7 left from the middle of zd1–zd2 and then another 0.1,
            // with no bend.
            var zhidunLeaderDimPos2 = zhidunLeaderDimPos1 - new Vec2(0.7, 0);
            var zhidunLeaderDimPos3 = zhidunLeaderDimPos2 - new Vec2(0.1, 0);
            dxfDocument.AddEntity(GetDxfLeaderDimension(zhidunLeaderDimPos1, zhidunLeaderDimPos2, zhidunLeaderDimPos3
                , "混凝土支墩", false, layer, false));

            layer = "标注";
            // The third argument is the offset of each dimension line. The vertical chain at the
            // base plate's right edge uses 0.5, and the overall depth at 0.65 sits outside that
            // chain.
            dxfDocument.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(zd1, zd3, 0.05, "", layer), 0));
            dxfDocument.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(zd3, zd4, 0.08, "", layer), 0));
            dxfDocument.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(jingBiBottom2, jingBiBottom1, 0.35, "", layer), 0));
            dxfDocument.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(diBan4, diBan3, 0.4, "", layer), 0));
            // The short vertical span between diBan2 and diBan4 has its text placed by
            // SetDimensionTextInside.
            dxfDocument.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(
                diBan2 , diBan4 , 0.5 , "", layer), 0)));
            dxfDocument.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(
                new Vec2(diBan2.X, jingBiMiddle4.Y), diBan2, 0.5, "", layer), 0));
            dxfDocument.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(
                new Vec2(diBan2.X, jingBiTop4.Y), new Vec2(diBan2.X, jingBiMiddle4.Y), 0.5, "", layer), 0));
            dxfDocument.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(
                new Vec2(diBan2.X, ji4.Y), diBan2, 0.65, "", layer), 0));

            /////标题

            layer = "标题";
            // The title sits 0.5 above the midpoint between the two cover edges.
            var titlePos = (diMianFarLeft + diMianFarRight) * 0.5 + new Vec2(0, 0.5);
            dxfDocument.AddEntity(GetDxfTitle(titlePos, "预制检查井", "", layer));
        }
        void SetToCoordinateMatrix()
        {
            // The DXF axes follow this object's forward, up and negated right vectors at unit
            // scale, so the drawing turns with the model.
            var position = transform.position;
            var forward = transform.forward;
            var up = transform.up;
            var left = -transform.right;
            dxf_matrix = GetCoordinateMatrix(position, forward, up, left, Vector3.one);
        }
        #endregion
        #region 生成3D

        // 井盖
        void SetToJingGai()
        {
            string layer = "井盖";
            YuanZhuTiComponent jingGai;
            jingGai = Instantiate<YuanZhuTiComponent>(yuanZhuPrefabs);
            jingGai.transform.SetParent(transform);
            jingGai.name = layer;
            jingGai.ComponentType = ComponentType.StandardComponent;
            jingGai.material = jingGai.mat_cache = jingGaiMat;
            jingGai.diameter = diameter_kong;
            jingGai.high = thickness_jingGai;
            // Placed thickness_jingGai (0.05) below the origin, the level where the depth label in
            // Generate begins.
            jingGai.Generate(new Vector3(0, -thickness_jingGai, 0));
            // Two separate MaterialObject instances with the same name and material go into
            // LstMaterials and LstMats. The shaft, support and base plate builders add to both
            // lists the same way.
            MaterialObject matObj = new MaterialObject();
            MaterialObject matObj2 = new MaterialObject();
            matObj.name = matObj2.name = jingGai.name;
            matObj.mat = matObj2.mat = jingGaiMat;
            LstMaterials.Add(matObj);
            LstMats.Add(matObj2);
            lstComponents.Add(jingGai);
            jingGaiComponent = jingGai;
        }
        // 井壁
        void SetToJingBi()
        {

            // 2.8 - 1.2 = 1.6 with the defaults, the same value given to high2 below.
            high_jingBi = depth - high_jingTong;

            string layer = "井壁";
            jingBi = Instantiate<YuanTong2Component>(jingBiPrefabs);
            jingBi.transform.SetParent(transform);
            jingBi.name = layer;
            jingBi.ComponentType = ComponentType.StandardComponent;
            jingBi.material = jingBi.mat_cache = jingBiMat;
            jingBi.materialCode = fuHeJingCode;

            // Diameters go in multiplied by 1000 (700 and 1260 by default), while thicknesses and
            // heights stay in model units. SetZhuShiTu divides by 1000 when drawing.
            jingBi.diameter1 = diameter_kong * 1000;
            jingBi.diameter1Below = diameter_jing * 1000;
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
            lstComponents.Add(jingBi);

            // Read after the shaft's entry is added; the cover was added before it, so this is 1.
            touMingId = LstMaterials.Count - 1;

            jingBiComponent = jingBi;
        }
        // 支墩
        void SetToZhiDun()
        {
            string layer = "支墩";
            LiFangTiComponent zhidun = Instantiate<LiFangTiComponent>(liFangTiPrefabs);
            zhidun.transform.SetParent(transform);
            zhidun.name = layer;
            zhidun.lineNames = ",宽,高";
            // A 0.3 cube. The -width/2 offsets in x and z make it straddle the shaft axis, at the
            // level -depth.
            zhidun.length = zhidun.width = zhidun.high = width_zhiDun;
            MaterialsObj materialsObj = new MaterialsObj();
            materialsObj.Mat = zhiDunMat;
            materialsObj.Name = zhiDunMat.name;
            materialsObj.Code = zhiDunCode;
            materialsObj.Impervious = "W4";
            materialsObj.Freezing = "F200";
            zhidun.materialsObj = materialsObj;
            zhidun.material = zhidun.mat_cache = zhiDunMat;
            zhidun.materialCode = zhiDunCode;
            zhidun.Generate(new Vector3(-zhidun.width / 2, -depth, -zhidun.width / 2));
            MaterialObject matObj = new MaterialObject();
            MaterialObject matObj2 = new MaterialObject();
            matObj.name = matObj2.name = zhidun.name;
            matObj.mat = matObj2.mat = zhiDunMat;
            LstMaterials.Add(matObj);
            LstMats.Add(matObj2);
            lstComponents.Add(zhidun);
            zhiDunComponent = zhidun;
        }
        // 踏步
        void SetToTaBu()
        {
            TaBuComponent tapu = Instantiate<TaBuComponent>(taBuPrefabs);
            tapu.transform.SetParent(transform);
            tapu.name = "爬梯";
            tapu.material = gangJingMat;
            tapu.diameter = 12;
            // 2.8 - 0.5 = 2.3 with the default depth.
            tapu.high = depth - 0.5f;
            tapu.distance_qiang = 0.2f;
            tapu.distance_Y = 0.3f;
            tapu.width = 0.3f;
            tapu.Generate(new Vector3(0, -depth, diameter_jing / 2));
            // Mirroring in x and then turning 90° about y carries a point at local z 0.63 onto the
            // parent's x 0.63, the same side as the ladder line in the DXF.
            tapu.transform.localScale = new Vector3(-1f, 1f, 1f);
            tapu.transform.localRotation = Quaternion.Euler(0, 90, 0);
            string res = 1200.ToString();
            string high = depth.ToString();
            // The shaft is built after this runs, so the code assigned to jingBi.materialCode in
            // SetToJingBi comes from this call.
            fuHeJingCode = CommonUtils.materialsStandardFactory.
                GetComponentMats("复合拼装井", null, new string[] { res, high }).code;
            // Repeats the same lookup to get the detail text instead of the code.
            fuHeJingName = CommonUtils.materialsStandardFactory.
                GetComponentMats("复合拼装井", null, new string[] { res, high }).detail;
            paTiComponent = tapu;
        }
        // 底板
        void SetToDiBan()
        {
            string layer = "底板";
            YuanZhuTiComponent diBan;
            diBan = Instantiate<YuanZhuTiComponent>(yuanZhuPrefabs);
            diBan.transform.SetParent(transform);
            diBan.name = layer;
            diBan.lineNames = "直径,厚";
            diBan.high = thickness_diBan;
            diBan.diameter = diameter_diBan;
            MaterialsObj materialsObj = new MaterialsObj();
            materialsObj.Mat = diBanMat;
            materialsObj.Name = diBanMat.name;
            materialsObj.Code = jingDiCode;
            materialsObj.Impervious = "W4";
            materialsObj.Freezing = "F200";
            diBan.materialsObj = materialsObj;
            diBan.material = diBan.mat_cache = diBanMat;
            diBan.materialCode = jingDiCode;
            diBan.Generate(new Vector3(0, -depth - thickness_diBan, 0));
            MaterialObject matObj = new MaterialObject();
            MaterialObject matObj2 = new MaterialObject();
            matObj.name = matObj2.name = diBan.name;
            matObj.mat = matObj2.mat = diBanMat;
            LstMaterials.Add(matObj);
            LstMats.Add(matObj2);
            lstComponents.Add(diBan);
            diBanComponent = diBan;
        }
        // 闸阀
        void SetToZhaFa()
        {
            string layer = "闸阀";
            ZhaFaJieZhiComponent zhaFa = Instantiate<ZhaFaJieZhiComponent>(zhaFaJieZhiPrefabs);
            zhaFa.transform.SetParent(transform);
            zhaFa.name = layer;
            zhaFa.diameter = (int)diameter;
            // The x offset is twice the diameter in thousandths, 0.08 for 40. The y value is the
            // pos_zhaFa depth, so Generate has to set it before this builder runs.
            zhaFa.Generate(new Vector3(diameter / 1000.0f * 2, -pos_zhaFa, 0));
            string ss = diameter.ToString();
            // The lookup key is gongShuiZhaFaMat, with the diameter as text, "40" by default.
            gongShuiZhaFaCode = CommonUtils.materialsStandardFactory.
                GetComponentMats(gongShuiZhaFaMat, null, new string[] { ss }).code;
            gongShuiZhaFaName = CommonUtils.materialsStandardFactory.
                GetComponentMats(gongShuiZhaFaMat, null, new string[] { ss }).detail;
            zhaFaComponent = zhaFa;
        }
        //设置世界坐标旋转
        public override void Generate(Vector3 uIPosition)
        {
            // Clearing the lists before building keeps touMingId pointing at the shaft on a
            // rebuild. complete stays false until every builder has run, so LateUpdate leaves a
            // half-built model alone.
            Init();
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.BUILD;
            // Placed above the support's top face by half the pipe diameter in thousandths: 2.8 -
            // 0.3 - 0.02 = 2.48.
            pos_zhaFa = depth - width_zhiDun - diameter / 2000.0f;
            // The ladder builds first because it fills fuHeJingCode for the shaft, and the valve
            // relies on pos_zhaFa computed just above.
            SetToTaBu();
            SetToJingGai();
            SetToJingBi();
            SetToZhiDun();
            SetToZhaFa();
            SetToDiBan();

            complete = true;
            cameraDistance = 10;
            float height = depth + thickness_jingGai;
            // With the defaults this is a vertical line at x 0.73 from -0.05 down to -2.85,
            // labelled with the depth of 2.8 m.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameter_jing / 2 + thickness_jingBi, -thickness_jingGai, 0),
                new Vector3(diameter_jing / 2 + thickness_jingBi, -height, 0), new Vector3(0.3f, 0, 0), "井深:" + depth + "m");
            // Drawn on the left at x -0.73 from -2.85 + 1.6 = -1.25 down to -2.85, covering the
            // lower shaft section.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-diameter_jing / 2 - thickness_jingBi, -height + high_jingBi, 0),
                new Vector3(-diameter_jing / 2 - thickness_jingBi, -height, 0), new Vector3(-0.3f, 0, 0), "井筒高:" + high_jingBi + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameter_jing / 2, -depth, 0),
                new Vector3(-diameter_jing / 2, -depth, 0), new Vector3(0, 0.5f, 0), "内径:" + diameter_jing + "m");

            // An elevation marker at the valve level, -2.48 by default, labelled with
            // designElevation.
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(diameter_jing / 2 + 0.7f, -pos_zhaFa, 0), new Vector3(0, -pos_zhaFa + 1, 0),
                new Vector3(0, -pos_zhaFa, 0), "▽ " + designElevation);
            // The requested y is raised by pos_zhaFa, the depth at which the valve was placed
            // below the origin.
            SetToPositionRotation(new Vector3(uIPosition.x, uIPosition.y + pos_zhaFa, uIPosition.z), 0);
        }

        //检测合并模块
        public override bool CheckCombineComponents(BaseMultiComponent component)
        {
            // Returns true only for game object names 支座砼, 井壁 and 底板; the shaft and base plate
            // builders set their names from matching layer strings.
            string layer = component.gameObject.name;
            if (layer == "支座砼" || layer == "井壁" || layer == "底板")
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
