/*
 * Builds a model from component prefabs and draws it as three 2D DXF views, then combines them on
 * one sheet. Generate clears the shared component and material lists and creates, in order, a
 * square slab, a long pipe, eight JiaoGangComponent pieces (four vertical posts and four tilted
 * braces), a thin-walled box, a 40-diameter pipe and a bent pipe. It keeps references to each
 * piece so the drawing methods can read their vertices later. GenerateDxf needs Generate to have
 * run first: it builds dxf_matrix from the slab's position, and every view projects component
 * vertices through that matrix. Once building is complete, LateUpdate swaps the box to a
 * see-through material whenever the main camera is closer than cameraDistance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using netDxf.Entities;
using netDxf.Tables;
using netDxf;
using Bim.Component;


namespace Bim.Model
{
    /// <summary>
    /// Configured through public fields before Generate. The diameter field is in thousandths of
    /// the scene unit, since SetToJingTai divides it by 1000 for the slab opening.
    /// </summary>
    public class JiJingModel : BaseModel
    {
        /// <summary>
        /// Index of the box's entry, set in SetToJiXiang. LateUpdate uses it to index
        /// lstComponents.
        /// </summary>
        private int touMingId;                      //透明物质Id
        /// <summary>
        /// Stays false until LateUpdate has run once outside component display. It gates the
        /// camera-distance swap and makes the restore branch run only once after switching back.
        /// </summary>
        private bool matIsChangeFlag;               //材质是否切换

        [Header("透明")]
        public Material touMingMat;
        [Header("PVC管")]
        public Material PVCMat;
        [Header("铁皮")]
        public Material tiePiMat;
        [Header("钢管")]
        public Material gangGuanMat;
        [Header("井台")]
        public Material jingTaiMat;
        /// <summary>
        /// Used as the long pipe's length, and minus 2 as the second pipe's length, so 50 gives 48.
        /// </summary>
        public float depth = 50;
        /// <summary>
        /// 125 becomes 0.125 on the slab, but the long pipe receives it unscaled, and the material
        /// lookup receives it as the string "125".
        /// </summary>
        public float diameter = 125;

        /// <summary>
        /// Material keys passed to materialsStandardFactory.GetComponentMats; lvWangMat and
        /// gangSiShengMat are looked up in SetToWanGuan.
        /// </summary>
        public string jingBiGuanMat;
        public string shuiGuanPEMat;
        public string wanGuanGangMat;
        public string gangSiShengMat;
        public string lvWangMat;
        public string jiXiangMat;

        /// <summary>
        /// Passed to the lookup alongside the diameter string when resolving each pipe's code and
        /// detail.
        /// </summary>
        public string jingBiGuanConnect;
        public string shuiGuanPEConnect;
        public string wanGuanGangConnect;

        /// <summary>
        /// Filled by GetMatConditions during building; the *Conditions fields are its second
        /// argument for the pipes.
        /// </summary>
        public string jingTaiCond;
        public string shuiGuanPECond;
        public string wanGuanGangCond;
        public string jingBiGuanCond;
        public string jingBiGuanConditions;
        public string shuiGuanPEConditions;
        public string wanGuanGangConditions;

        /// <summary>
        /// Copied into the slab's MaterialsObj as Impervious and Freezing.
        /// </summary>
        string jingTaiW;
        string jingTaiF;
        /// <summary>
        /// Name fields hold the lookup's detail text, and code fields its code, both filled while
        /// the pieces are built.
        /// </summary>
        string shuiGuanPEName;                //构件详情
        string wanGuanGangName;                //构件详情
        string jingBiGuanName;                //构件详情

        string jiaoGangName;                //构件详情
        string tiePiName;                //构件详情
        string lvWangName;                //构件详情
        string gangSiShengName;                //构件详情
        string jiXiangName;                //构件详情
        string chouShuiName;                //构件详情

        string jingBiGuanCode;                    //工艺标准
        string shuiGuanPECode;                    //工艺标准
        string wanGuanGangCode;                    //工艺标准

        string jiaoGangCode;                    //工艺标准
        string tiePiCode;                    //工艺标准
        string lvWangCode;                    //工艺标准
        string gangSiShengCode;                    //工艺标准
        string jiXiangCode;                    //工艺标准
        string chouShuiCode;

        /// <summary>
        /// Fixed code handed to the slab's MaterialsObj and its materialCode.
        /// </summary>
        string jingTaiCode = "40298";
        string zaoKongCode = "60025";
        string xiJingCode = "60108";

        /// <summary>
        /// Prefab templates cloned with Instantiate; each SetTo* method sets up the clone's fields
        /// before calling its Generate.
        /// </summary>
        public Bim.Component.DingBanQuanShiComponent jingTaiPrefabs;
        public Bim.Component.ShuiGuanComponent shuiGuanPrefabs;
        public Bim.Component.WanGuanComponent wanGuanPrefabs;
        public Bim.Component.JiaoGangComponent jiaoGangPrefabs;
        public Bim.Component.LiFangTiComponent tiePiPrefabs;
        public Bim.Component.HuiXingTiComponent jiXiangPreabs;

        /// <summary>
        /// Cleared at the start of Generate and set at its end; LateUpdate returns early while it
        /// is false.
        /// </summary>
        private bool complete = false;              //是否搭建结束
        /// <summary>
        /// Slab side and thickness. The thickness also sets the long pipe's start depth and the
        /// hatch and foot depths in the section view.
        /// </summary>
        public float width_jingTai = 1f;
        public float thickness_jingtai = 0.15f;
        private float area_lvWang = 16;             //过滤网面积
        /// <summary>
        /// Set in SetToJiaoGang to the total length of all eight pieces times 0.889.
        /// </summary>
        private float weight_jiaoGang = 0f;             //角钢重量
        private float weight_tiePi = 0f;             //铁皮重量
        private float length_ruanGuan = 0f;             //软管长度
        private float length_wanGuan = 0f;             //弯管长度

        /// <summary>
        /// jiXiang and jiXiangComponent end up pointing at the same box. LateUpdate reads the
        /// public one; the drawing code reads the private one.
        /// </summary>
        public Bim.Component.HuiXingTiComponent jiXiang;
        private Bim.Component.DingBanQuanShiComponent jingTaiComponent = null;
        private Bim.Component.ShuiGuanComponent jingBiGuanComponent = null;
        private Bim.Component.HuiXingTiComponent jiXiangComponent = null;
        private Bim.Component.ShuiGuanComponent ruanGuanComponent = null;
        private Bim.Component.WanGuanComponent wanGuanComponent = null;
        /// <summary>
        /// Filled in creation order by SetToJiaoGang, so indices 0–3 are the length-1 posts and 4–7
        /// the braces. The views read indices 0, 2 and 3 directly.
        /// </summary>
        List<Bim.Component.JiaoGangComponent> jiaoGangComponentList = new List<Bim.Component.JiaoGangComponent>();

        /// <summary>
        /// Order matters. The matrix must exist before any GetWorldPos call, and SetFullDocument
        /// copies the three filled views, so it must come last.
        /// </summary>
        protected override void GenerateDxf()
        {
            SetToCoordinateMatrix();        //设置坐标矩阵

            SetZhuShiTu();
            SetSectionA();
            SetFuShiTu();

            SetFullDocument();

        }

        /// <summary>
        /// Sizes are in drawing units. With a slab about 1 unit wide, 0.08 arrows and 0.05 text
        /// stay small relative to the geometry.
        /// </summary>
        protected override void SetDxfDimensionStyle(DimensionStyle style)
        {
            style.ExtLineExtend = 0.05;    //标注线长度
            style.ExtLineFixedLength = 0.05;    //标注线固定长度
            style.ArrowSize = 0.08;             //箭头大小
            style.TextHeight = 0.05;            //文本高度
        }

        /// <summary>
        /// Lays the three views out on one sheet: front at its default position, section 0.7 to the
        /// right, top 0.5 below. Each is inserted with the factor 0.25, and the sheet's dimension
        /// scale is set to match.
        /// </summary>
        void SetFullDocument()
        {
            // Fetched by the same names the view methods draw into, so these are the documents
            // they filled.
            DxfDocument fu = GetDxfDocument("俯视图");
            DxfDocument sec = GetDxfDocument("A-A");
            DxfDocument zhu = GetDxfDocument("主视图");
            DxfDocument full = GetDxfDocument("合并");
            Insert zhuInsert = GetDocumentEntity("主视图", zhu, 0.25);
            Insert secInsert = GetDocumentEntity("A-A", sec, 0.25);
            secInsert.Position = new Vec3(0.7, 0, 0);
            Insert fuInsert = GetDocumentEntity("俯视图", fu, 0.25);
            fuInsert.Position = new Vec3(0, -0.50, 0);
            // Explode turns each block reference into its entities, so the combined document holds
            // geometry rather than inserts.
            full.AddEntity(zhuInsert.Explode());
            full.AddEntity(secInsert.Explode());
            full.AddEntity(fuInsert.Explode());
            SetDocumentDimScale(full, 0.25);
        }

        /// <summary>
        /// Top view showing the slab outline, a drain made of two rectangles, the four posts, the
        /// bent pipe's end, arrows, a leader and dimensions. It needs at least four entries in
        /// jiaoGangComponentList, because the loop reads indices 0–3.
        /// </summary>
        void SetFuShiTu()
        {
            DxfDocument fu = GetDxfDocument("俯视图");

            string layerName = "";

            //井台
            layerName = "井台";
            // Four slab vertices picked by index and projected through dxf_matrix; b and d later
            // anchor the drain and a dimension.
            Vec2 a = jingTaiComponent.GetWorldPos(42, dxf_matrix, DxfViewType.Top);
            Vec2 b = jingTaiComponent.GetWorldPos(90, dxf_matrix, DxfViewType.Top);
            Vec2 c = jingTaiComponent.GetWorldPos(0, dxf_matrix, DxfViewType.Top);
            Vec2 d = jingTaiComponent.GetWorldPos(138, dxf_matrix, DxfViewType.Top);
            fu.AddEntity(GetDxfFace(layerName, true, a, b, d, c));

            // Drain sizes: h is the depth, sx the outer width, sy the inner width. With
            // width_jingTai 1, sz = (1 - 0.8) / 2 = 0.1, which shifts the rectangle right of b.
            double h = 0.3;
            double sy = 0.5;
            double sx = 0.8;
            double sz = (width_jingTai - sx) * 0.5;
            // Centres the 0.3-deep rectangle in the gap between b and post 2. For a gap of 0.5,
            // the offset is (0.5 - 0.3) / 2 = 0.1.
            double syd = (Math.Abs(b.Y - jiaoGangComponentList[2].GetWorldPos(0, dxf_matrix, DxfViewType.Top).Y) - h) * 0.5;
            // O is the bottom-left corner, A is h above it, B is sx to the right of A, and C is h
            // below B.
            Vec2 shuiJintaiO = b + new Vec2(sz, syd);
            Vec2 shuiJintaiA = shuiJintaiO + new Vec2(0, h);
            Vec2 shuiJintaiB = shuiJintaiA + new Vec2(sx, 0);
            Vec2 shuiJintaiC = shuiJintaiB + new Vec2(0, -h);

            fu.AddEntity(GetDxfFace(layerName, true, shuiJintaiA, shuiJintaiO, shuiJintaiC, shuiJintaiB));


            // The inner rectangle has the same height but is inset szd = (0.8 - 0.5) / 2 = 0.15 on
            // each side, which leaves it 0.5 wide.
            double szd = (sx - sy) * 0.5;
            Vec2 shuiJintaiJ1 = shuiJintaiO + new Vec2(szd, 0);
            Vec2 shuiJintaiJ2 = shuiJintaiA + new Vec2(szd, 0);
            Vec2 shuiJintaiJ3 = shuiJintaiB - new Vec2(szd, 0);
            Vec2 shuiJintaiJ4 = shuiJintaiC - new Vec2(szd, 0);

            fu.AddEntity(GetDxfFace(layerName, true, shuiJintaiJ2, shuiJintaiJ1, shuiJintaiJ4, shuiJintaiJ3));

            //角钢
            layerName = "角钢";
            // Only the four posts appear in plan. Six vertices of each post form its cross-section
            // face.
            for (int i = 0; i < 4; i++)
            {
                var item = jiaoGangComponentList[i];
                Vec2 d1 = item.GetWorldPos(26, dxf_matrix, DxfViewType.Top);
                Vec2 d2 = item.GetWorldPos(0, dxf_matrix, DxfViewType.Top);
                Vec2 d3 = item.GetWorldPos(2, dxf_matrix, DxfViewType.Top);
                Vec2 d4 = item.GetWorldPos(8, dxf_matrix, DxfViewType.Top);
                Vec2 d5 = item.GetWorldPos(14, dxf_matrix, DxfViewType.Top);
                Vec2 d6 = item.GetWorldPos(20, dxf_matrix, DxfViewType.Top);
                fu.AddEntity(GetDxfFace(layerName, true, d1, d2, d3, d4, d5, d6));
            }

            //弯管
            layerName = "弯管";
            // Vertex 0 is the arc centre, and r turns the pipe's diameter of 40 into 0.5 × 40 /
            // 1000 = 0.02.
            Vec2 wangGuanO = wanGuanComponent.GetWorldPos(0, dxf_matrix, DxfViewType.Top);
            double r = 0.5 * wanGuanComponent.diameter / 1000d;
            // Combines one vertex's X with another's Y to mark where the straight sides of the
            // outline stop.
            Vec2 wangGuanA = new Vec2(wanGuanComponent.GetWorldPos(192, dxf_matrix, DxfViewType.Top).X, wanGuanComponent.GetWorldPos(194, dxf_matrix, DxfViewType.Top).Y);
            // The upper half circle is sampled into 8 points, and the loop shifts each by the
            // centre. Reversing them makes the points run from the 180° side to the 0° side, so
            // they join A - r and A + r without crossing.
            List<Vec2> wangGuanList = GetDxfArc(wangGuanO, r, 0, 180, layerName).PolygonalVertexes(8);
            for (int i = 0; i < wangGuanList.Count; i++)
            {
                wangGuanList[i] += wangGuanO;
            }
            wangGuanList.Reverse();
            List<Vec2> wangGuanContent = new List<Vec2>();
            wangGuanContent.Add(wangGuanA - new Vec2(r, 0));
            wangGuanContent.AddRange(wangGuanList);
            wangGuanContent.Add(wangGuanA + new Vec2(r, 0));
            // The wipeout covers the closed outline. The lower half arc is then added on its own
            // as the pipe's bottom edge.
            fu.AddEntity(GetDxfWipeout(layerName, wangGuanContent.ToArray()));
            fu.AddEntity(GetDxfArc(wangGuanO, r, 180, 360, layerName)); //绘制管道底部轮廓线

            #region 箭头
            // Two copies of the 坡比x2 block sit at the midpoints of the drain's short sides,
            // rotated +90 and -90. Each is scaled to a width of 0.3 / 3 = 0.1 by dividing by the
            // block's own width.
            layerName = "标注2";
            Vec2 jt1 = (shuiJintaiA + shuiJintaiO) * 0.5;
            Vec2 jt2 = (shuiJintaiB + shuiJintaiC) * 0.5;
            double oa = Vec2.Distance(shuiJintaiA, shuiJintaiO) / 3;
            BlockPrefab blockPrefab = DxfUtils.LoadBlock("坡比x2");
            Insert btuHouDuInsert_jt1 = new Insert(blockPrefab.block);
            btuHouDuInsert_jt1.Layer = new Layer(layerName);
            btuHouDuInsert_jt1.Position = new Vec3(jt1.X, jt1.Y, 0);
            btuHouDuInsert_jt1.Scale = new Vec3(1, 1, 1) * oa / blockPrefab.width;
            btuHouDuInsert_jt1.Rotation = 90;
            fu.AddEntity(btuHouDuInsert_jt1);

            Insert btuHouDuInsert_jt2 = new Insert(blockPrefab.block);
            btuHouDuInsert_jt2.Layer = new Layer(layerName);
            btuHouDuInsert_jt2.Position = new Vec3(jt2.X, jt2.Y, 0);
            btuHouDuInsert_jt2.Scale = new Vec3(1, 1, 1) * oa / blockPrefab.width;
            btuHouDuInsert_jt2.Rotation = -90;
            fu.AddEntity(btuHouDuInsert_jt2);

            // The leader starts midway between two vertices of post 0, rises 0.2 at 1.2217 rad
            // (70°), then runs 0.08 to the right for the text.
            Vec2 jg1 = (jiaoGangComponentList[0].GetWorldPos(0, dxf_matrix, DxfViewType.Top) + jiaoGangComponentList[0].GetWorldPos(2, dxf_matrix, DxfViewType.Top)) * 0.5;
            Vec2 jg2 = jg1 + Vec2.Rotate(new Vec2(1, 0), 1.2217304763960306) * 0.2;
            Vec2 jg3 = jg2 + new Vec2(0.08, 0);
            fu.AddEntity(GetDxfLeaderDimension(jg1, jg2, jg3, "25x25x3角钢", false, layerName));

            #endregion

            #region 标注
            // J4–J1, C–O and d–b get offsets of 0.15, 0.25 and 0.35, so each dimension sits on its
            // own row.
            layerName = "标注";
            fu.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(shuiJintaiJ4, shuiJintaiJ1, 0.15, "", layerName)));
            fu.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(shuiJintaiC, shuiJintaiO, 0.25, "", layerName)));
            fu.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(d, b, 0.35, "", layerName)));
            fu.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(shuiJintaiO, shuiJintaiA, 0.25, "", layerName)));
            fu.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(c, d, 0.15, "", layerName)));

            #endregion

        }

        /// <summary>
        /// Section A-A, the cut marked in the front view. It shows the slab with two hatched blocks
        /// under the posts, the box, posts 0 and 2 with lines between them, the bend of the bent
        /// pipe as a band, dimensions and three text leaders.
        /// </summary>
        void SetSectionA()
        {
            DxfDocument sec = GetDxfDocument("A-A");
            string layerName = "";
            //井台
            layerName = "井台";
            // Outline of the slab from four vertices projected in the side view.
            LwPolyline jingTai = GetDxfFace(layerName, true, jingTaiComponent.GetWorldVertices(dxf_matrix, DxfViewType.Side, new int[] { 42, 90, 300, 252 }));
            sec.AddEntity(jingTai);

            // Each hatched block runs from a post's vertex 1 down by the slab thickness (0.15 by
            // default), then across to two slab vertices.
            Vec2 jintai1 = jiaoGangComponentList[0].GetWorldPos(1, dxf_matrix, DxfViewType.Side);
            Vec2 jintai2 = jintai1 - new Vec2(0, thickness_jingtai);
            Vec2 jintai3 = jingTaiComponent.GetWorldPos(252, dxf_matrix, DxfViewType.Side);
            Vec2 jintai4 = jingTaiComponent.GetWorldPos(42, dxf_matrix, DxfViewType.Side);
            Vec2 jintai5 = jiaoGangComponentList[2].GetWorldPos(1, dxf_matrix, DxfViewType.Side);
            Vec2 jintai6 = jintai5 - new Vec2(0, thickness_jingtai);
            Vec2 jintai7 = jingTaiComponent.GetWorldPos(300, dxf_matrix, DxfViewType.Side);
            Vec2 jintai8 = jingTaiComponent.GetWorldPos(90, dxf_matrix, DxfViewType.Side);
            sec.AddEntity(GetDxfHatch("acad2", "三角、点混合（混凝土）", 0d, 0.0005, layerName, GetDxfFace(layerName, true, jintai1, jintai2, jintai3, jintai4)));
            sec.AddEntity(GetDxfHatch("acad2", "三角、点混合（混凝土）", 0d, 0.0005, layerName, GetDxfFace(layerName, true, jintai5, jintai6, jintai7, jintai8)));

            // zd_y2 is the margin on each side of a 0.3-wide cut in the right block, and also the
            // cut's depth. A span of 0.5 gives 0.1 margins and a 0.1-deep cut.
            double zd_y2 = (Vec2.Distance(jintai5, jintai8) - 0.3) * 0.5;
            double zd_x2 = 0.3;

            Vec2 zd2 = jintai5 + new Vec2(zd_y2, 0);
            Vec2 zd3 = zd2 - new Vec2(0, zd_y2);
            Vec2 zd4 = zd3 + new Vec2(zd_x2, 0);
            Vec2 zd5 = zd4 + new Vec2(0, zd_y2);
            // The wipeout masks the cut so the hatch does not show through it.
            sec.AddEntity(GetDxfWipeout(layerName, zd2, zd3, zd4, zd5));

            //机箱
            layerName = "机箱";
            LwPolyline jiXiang = GetDxfFace(layerName, true, jiXiangComponent.GetWorldVertices(dxf_matrix, DxfViewType.Side, new int[] { 14, 0, 1, 17 }));
            sec.AddEntity(jiXiang);

            //角钢
            layerName = "角钢";
            // Posts 0 and 2 are the ones drawn in this view; each face uses vertices 1, 0, 26 and
            // 29.
            LwPolyline jiaoGang1 = GetDxfFace(layerName, false, jiaoGangComponentList[0].GetWorldVertices(dxf_matrix, DxfViewType.Side, new int[] { 1, 0, 26, 29 }));
            LwPolyline jiaoGang2 = GetDxfFace(layerName, false, jiaoGangComponentList[2].GetWorldVertices(dxf_matrix, DxfViewType.Side, new int[] { 1, 0, 26, 29 }));
            sec.AddEntity(jiaoGang1);
            sec.AddEntity(jiaoGang2);

            Vec2 a = jiaoGangComponentList[0].GetWorldPos(0, dxf_matrix, DxfViewType.Side);
            Vec2 b = jiaoGangComponentList[0].GetWorldPos(26, dxf_matrix, DxfViewType.Side);
            Vec2 c = jiaoGangComponentList[0].GetWorldPos(1, dxf_matrix, DxfViewType.Side);
            Vec2 d = jiaoGangComponentList[0].GetWorldPos(29, dxf_matrix, DxfViewType.Side);

            Vec2 o = jiaoGangComponentList[2].GetWorldPos(0, dxf_matrix, DxfViewType.Side);
            Vec2 a2 = jiaoGangComponentList[2].GetWorldPos(26, dxf_matrix, DxfViewType.Side);
            Vec2 c2 = jiaoGangComponentList[2].GetWorldPos(1, dxf_matrix, DxfViewType.Side);
            Vec2 d2 = jiaoGangComponentList[2].GetWorldPos(29, dxf_matrix, DxfViewType.Side);
            // x is the distance between vertices 0 and 26 of post 0. It is reused below as the
            // step for offset lines and foot shapes.
            double x = Vec2.Distance(a, b);
            Vec2 jiaogangb1 = b + new Vec2(x, 0);
            Vec2 jiaogangb2 = a2 - new Vec2(x, 0);
            // These three lines join vertices of post 0 to vertices of post 2.
            sec.AddEntity(GetDxfLine(a, o, layerName));
            sec.AddEntity(GetDxfLine(b, d2, layerName));
            sec.AddEntity(GetDxfLine(a2, d, layerName));


            // Each GetDxfLinePoint call gets a point with a connecting-line direction and a second
            // point with a straight-down direction. Its out point becomes the far end of the
            // parallel line drawn from x beside b or a2.
            Vec2 b3;
            GetDxfLinePoint(jiaogangb1, d2 - b, a2, new Vec2(0, -1), out b3);
            Vec2 d3;
            GetDxfLinePoint(jiaogangb2, d - a2, b, new Vec2(0, -1), out d3);
            sec.AddEntity(GetDxfLine(jiaogangb1, b3, layerName));
            sec.AddEntity(GetDxfLine(jiaogangb2, d3, layerName));

            // Six-point wipeout under post 0: from c to d, down 0.6 × thickness (0.09 at 0.15),
            // left 4x, up x, right 3x, then back to c.
            Vec2 sg_a = c;
            Vec2 sg_b = d;
            Vec2 sg_c = d - new Vec2(0, thickness_jingtai * 0.6);
            Vec2 sg_d = sg_c - new Vec2(x * 4, 0);
            Vec2 sg_e = sg_d + new Vec2(0, x);
            Vec2 sg_f = sg_e + new Vec2(x * 3, 0);
            sec.AddEntity(GetDxfWipeout(layerName, sg_a, sg_b, sg_c, sg_d, sg_e, sg_f));

            // Mirror shape for post 2. sg_c2 drops 0.09 - x and sg_e2 drops a further x, so both
            // feet reach the same 0.09 depth.
            Vec2 sg_a2 = d2;
            Vec2 sg_b2 = c2;
            Vec2 sg_c2 = c2 - new Vec2(0, thickness_jingtai * 0.6 - x);
            Vec2 sg_d2 = sg_c2 + new Vec2(x * 3, 0);
            Vec2 sg_e2 = sg_d2 - new Vec2(0, x);
            Vec2 sg_f2 = sg_e2 - new Vec2(x * 4, 0);
            sec.AddEntity(GetDxfWipeout(layerName, sg_a2, sg_b2, sg_c2, sg_d2, sg_e2, sg_f2));

            //弯管
            layerName = "弯管";
            // The bend's centre comes from three vertices treated as points on one circle. The
            // radius is measured from that centre to the first of them.
            Vec2 wgO = GetDxfCircleCenter(wanGuanComponent.GetWorldPos(389, dxf_matrix, DxfViewType.Side), wanGuanComponent.GetWorldPos(395, dxf_matrix, DxfViewType.Side), wanGuanComponent.GetWorldPos(401, dxf_matrix, DxfViewType.Side));      //获取圆心坐标
            double wg_r = Vec2.Distance(wgO, wanGuanComponent.GetWorldPos(389, dxf_matrix, DxfViewType.Side));       //获取半径
            // The inner arc sits 0.04 inside the outer one, the same as the diameter of 40 scaled
            // by 1/1000 as in the top view.
            double wg_r2 = wg_r - 0.04;       //获取半径
            Arc wgA = GetDxfArc(wgO, wg_r, 90, 180, layerName);       //备案外面层
            Arc wgB = GetDxfArc(wgO, wg_r2, 90, 180, layerName);      //备案里面层

            List<Vec2> wgC1 = new List<Vec2>();       //存储外部层点集
            List<Vec2> wgC2 = new List<Vec2>();       //存储里面层点集
            // As in the top view, each sampled arc point is shifted by the centre wgO.
            foreach (Vec2 item in wgA.PolygonalVertexes(8))     //添加外部层点集
            {
                wgC1.Add(item + wgO);       //添加偏移

            }
            foreach (Vec2 item in wgB.PolygonalVertexes(8))     //添加里面层点集
            {
                wgC2.Add(item + wgO);       //添加偏移

            }
            // Only the outer list is reversed. The polygon therefore goes out along the outer edge
            // and back along the inner one, so the wipeout is a single closed band.
            wgC1.Reverse();
            Vec2 wg1_1 = wgO - new Vec2(wg_r, 0);       //左侧外部圆
            Vec2 wg1_6 = wgO - new Vec2(wg_r2, 0);      //左侧里面圆
            // Both left-side points are clipped to this Y, so the vertical leg of the band ends
            // level with slab vertex 252.
            double wg1_3_z = jingTaiComponent.GetWorldPos(252, dxf_matrix, DxfViewType.Side).Y;       //井台z位置

            Vec2 wg1_3 = new Vec2(wg1_1.X, wg1_3_z);       //井台的顶
            Vec2 wg1_4 = new Vec2(wg1_6.X, wg1_3_z);       //井台顶

            Vec2 wg2_1 = wgO + new Vec2(0, wg_r);          //上方外部圆
            Vec2 wg2_6 = wgO + new Vec2(0, wg_r2);         //上方里面圆

            // The horizontal leg ends at the X of vertex 217, on both the outer and the inner
            // edge.
            double wg2_3_x = wanGuanComponent.GetWorldPos(217, dxf_matrix, DxfViewType.Side).X;        //弯管头部z位置
            Vec2 wg2_3 = new Vec2(wg2_3_x, wg2_1.Y);
            Vec2 wg2_4 = new Vec2(wg2_3_x, wg2_6.Y);

            // Order: outer leg bottom, outer arc, outer top to its end, across to the inner edge,
            // then back along the inner arc and down to the inner leg bottom.
            List<Vec2> wanGuanContent = new List<Vec2>();
            wanGuanContent.Add(wg1_3);
            wanGuanContent.Add(wg1_1);
            wanGuanContent.AddRange(wgC1);
            wanGuanContent.Add(wg2_1);
            wanGuanContent.Add(wg2_3);
            wanGuanContent.Add(wg2_4);
            wanGuanContent.Add(wg2_6);
            wanGuanContent.AddRange(wgC2);
            wanGuanContent.Add(wg1_6);
            wanGuanContent.Add(wg1_4);

            sec.AddEntity(GetDxfWipeout(layerName, wanGuanContent.ToArray()));


            //标注
            layerName = "标注";
            // Vertical dimension between two slab vertices, offset 0.21.
            sec.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(jingTaiComponent.GetWorldPos(300, dxf_matrix, DxfViewType.Side), jingTaiComponent.GetWorldPos(252, dxf_matrix, DxfViewType.Side), 0.21, "", layerName)));

            Vec2 allS1 = jingTaiComponent.GetWorldPos(300, dxf_matrix, DxfViewType.Side);
            // Takes only the X of box vertex 1, so this dimension stays horizontal at the height
            // of the slab vertex.
            Vec2 allS2 = new Vec2(jiXiangComponent.GetWorldPos(1, dxf_matrix, DxfViewType.Side).X, allS1.Y);

            sec.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(allS1, allS2, 0.1, "", layerName)));
            // Labels the 0.3 width of the cut.
            sec.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(zd2, zd5, 0.1, "", layerName)));

            Vec2 sup1 = jingTaiComponent.GetWorldPos(90, dxf_matrix, DxfViewType.Side);
            // Keeps the X of slab vertex 90 and uses the Y of post 2's vertex 0, so the dimension
            // is vertical.
            Vec2 sup2 = new Vec2(sup1.X, jiaoGangComponentList[2].GetWorldPos(0, dxf_matrix, DxfViewType.Side).Y);
            sec.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(sup2, sup1, 0.1, "", layerName)));

            Vec2 suh1 = sup1;
            Vec2 suh2 = new Vec2(suh1.X, jiXiangComponent.GetWorldPos(0, dxf_matrix, DxfViewType.Side).Y);
            // Same base point as the dimension above but up to the height of box vertex 0, with a
            // larger offset (0.25 against 0.1) so the two do not overlap.
            sec.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(suh2, suh1, 0.25, "", layerName)));


            Vec2 suA = jiXiangComponent.GetWorldPos(14, dxf_matrix, DxfViewType.Side);
            Vec2 suB = jiXiangComponent.GetWorldPos(0, dxf_matrix, DxfViewType.Side);
            sec.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(suA, suB, 0.1, "", layerName)));

            #region 说明

            //图例_
            layerName = "标注2";
            // Legend block centred on top of the cut. Since zd2 to zd5 is 0.3 long, coop_t_2 is
            // 0.1, and the Y scale is 0.7 of that factor.
            Vec2 zj_2 = (zd2 + zd5) * 0.5;
            double coop_t_2 = Vec2.Distance(zd2, zd5) / 3;
            BlockPrefab btuHouDuInsert = DxfUtils.LoadBlock("坡比x2");
            Insert btuHouDuInsert_2 = new Insert(btuHouDuInsert.block);
            btuHouDuInsert_2.Layer = new Layer(layerName);
            btuHouDuInsert_2.Position = new Vec3(zj_2.X, zj_2.Y, 0);
            btuHouDuInsert_2.Scale = new Vec3(1, 0.7, 1) * coop_t_2 / btuHouDuInsert.width;
            sec.AddEntity(btuHouDuInsert_2);

            //说明：1
            Vec2 sm_1_1 = (zd3 + zd4) * 0.5 - new Vec2(0, thickness_jingtai * 0.25);
            // Leader 1 starts a quarter of the slab thickness below the centre of the cut's
            // bottom, then runs 0.5 at -1.3963 rad (-80°) before a 0.1 text segment.
            Vec2 sm_1_2 = sm_1_1 + Vec2.Rotate(new Vec2(1, 0), -1.3962634015954636) * 0.5;
            Vec2 sm_1_3 = sm_1_2 + new Vec2(1, 0) * 0.1;
            sec.AddEntity(GetDxfLeaderDimension(sm_1_1, sm_1_2, sm_1_3, "井台基础C20混凝土", false, layerName));

            //说明：2
            Vec2 sm_2_1 = jiXiangComponent.GetWorldPos(0, dxf_matrix, DxfViewType.Side) - new Vec2(0, this.jiXiang.high / 6);
            // Leader 2 starts a sixth of the box height below box vertex 0 (1.2 / 6 = 0.2), then
            // runs 0.7 at -0.5236 rad (-30°).
            Vec2 sm_2_2 = sm_2_1 + Vec2.Rotate(new Vec2(1, 0), -0.5235987755982988) * 0.7;
            Vec2 sm_2_3 = sm_2_2 + new Vec2(1, 0) * 0.1;
            sec.AddEntity(GetDxfLeaderDimension(sm_2_1, sm_2_2, sm_2_3, "机井保护箱", false, layerName));



            //说明：3
            Vec2 sm_3_1 = wg1_3 + (wg1_1 - wg1_3) * 5d / 6d;
            // Leader 3 starts five sixths of the way from wg1_3 toward wg1_1 and runs 0.5 at
            // 3.4907 rad (200°). Its text segment goes left, unlike the other two leaders.
            Vec2 sm_3_2 = sm_3_1 + Vec2.Rotate(new Vec2(1, 0), 3.490658503988659) * 0.5;
            Vec2 sm_3_3 = sm_3_2 - new Vec2(1, 0) * 0.1;
            sec.AddEntity(GetDxfLeaderDimension(sm_3_1, sm_3_2, sm_3_3, "DN40钢管", false, layerName));

            #endregion
        }

        /// <summary>
        /// Front view showing the box, the slab with a drain trapezoid, posts 2 and 3 joined by a
        /// line, the bent pipe as a circle, a ring with a lock block, dimensions and the A section
        /// marker that names the SetSectionA drawing.
        /// </summary>
        void SetZhuShiTu()
        {
            DxfDocument zhu = GetDxfDocument("主视图");

            string layerName = "";

            //机箱
            layerName = "机箱";
            zhu.AddEntity(GetDxfFace(layerName, true, jiXiangComponent.GetWorldVertices(dxf_matrix, DxfViewType.Front, new int[] { 0, 1, 5, 2 })));

            //井台
            layerName = "井台";
            // Four slab vertices projected in the front view; a and c also bound the drain.
            Vec2 a = jingTaiComponent.GetWorldPos(90, dxf_matrix, DxfViewType.Front);
            Vec2 b = jingTaiComponent.GetWorldPos(300, dxf_matrix, DxfViewType.Front);
            Vec2 c = jingTaiComponent.GetWorldPos(138, dxf_matrix, DxfViewType.Front);
            Vec2 d = jingTaiComponent.GetWorldPos(348, dxf_matrix, DxfViewType.Front);
            zhu.AddEntity(GetDxfFace(layerName, true, a, b, d, c));

            // Top corners sit 0.1 inside a and c; bottom corners sit 0.25 either side of a point
            // 0.05 below their midpoint. If a and c are 1 apart, the shape is 0.8 wide at the top
            // and 0.5 at the bottom, the same as sx and sy in the top view.
            double shuiShenOffset = 0.05;   //排水孔中心距井台边
            Vec2 shuiShenAO = (a + c) * 0.5 - new Vec2(0, shuiShenOffset);
            Vec2 shuiShenA = a + new Vec2(0.1, 0);
            Vec2 shuiShenB = c - new Vec2(0.1, 0);
            Vec2 shuiShenC = shuiShenAO - new Vec2(0.25, 0);
            Vec2 shuiShenD = shuiShenAO + new Vec2(0.25, 0);
            zhu.AddEntity(GetDxfFace(layerName, false, shuiShenA, shuiShenC, shuiShenD, shuiShenB));

            #region 角钢

            layerName = "角钢";

            // Vertices 0, 2, 5 and 1 form each post's face here. za and zb also anchor the ring
            // and the spacing dimension.
            Vec2 za = jiaoGangComponentList[2].GetWorldPos(0, dxf_matrix, DxfViewType.Front);
            Vec2 za2 = jiaoGangComponentList[2].GetWorldPos(2, dxf_matrix, DxfViewType.Front);
            Vec2 za3 = jiaoGangComponentList[2].GetWorldPos(5, dxf_matrix, DxfViewType.Front);
            Vec2 za4 = jiaoGangComponentList[2].GetWorldPos(1, dxf_matrix, DxfViewType.Front);

            Vec2 zb = jiaoGangComponentList[3].GetWorldPos(0, dxf_matrix, DxfViewType.Front);
            Vec2 zb2 = jiaoGangComponentList[3].GetWorldPos(2, dxf_matrix, DxfViewType.Front);
            Vec2 zb3 = jiaoGangComponentList[3].GetWorldPos(5, dxf_matrix, DxfViewType.Front);
            Vec2 zb4 = jiaoGangComponentList[3].GetWorldPos(1, dxf_matrix, DxfViewType.Front);

            zhu.AddEntity(GetDxfFace(layerName, true, za, za2, za3, za4));
            zhu.AddEntity(GetDxfFace(layerName, true, zb, zb2, zb3, zb4));

            zhu.AddEntity(GetDxfLine(za, zb, layerName));


            #endregion

            #region 弯管备案
            layerName = "弯管";

            // Circle centred on vertex 192, with its radius measured to vertex 229.
            Vec2 wangGuanC = wanGuanComponent.GetWorldPos(192, dxf_matrix, DxfViewType.Front);       //弯管圆心坐标
            double wangGuanR = Vec2.Distance(wanGuanComponent.GetWorldPos(229, dxf_matrix, DxfViewType.Front), wangGuanC);       //获取半径

            zhu.AddEntity(GetDxfCircle(wangGuanC, wangGuanR, layerName));      //标记弯管

            #endregion

            #region 拉环圆
            layerName = "拉环";


            // Ring centred between the posts. Its inner diameter is a sixth of their spacing and
            // its outer diameter 0.01 larger; both are drawn as upper half arcs.
            Vec2 lhC = (za + zb) * 0.5;
            double lh_diameter1 = Vec2.Distance(za, zb) / 6d;
            double lh_diameter2 = lh_diameter1 + 0.01;
            zhu.AddEntity(GetDxfArc(lhC, lh_diameter1 * 0.5, 0, 180, layerName));
            zhu.AddEntity(GetDxfArc(lhC, lh_diameter2 * 0.5, 0, 180, layerName));

            #endregion

            #region 拉环锁

            layerName = "锁";
            BlockPrefab blockPrefab;
            blockPrefab = DxfUtils.LoadBlock("锁");
            Insert lh_suo = new Insert(blockPrefab.block);
            lh_suo.Layer = new Layer(layerName);
            lh_suo.Position = new Vec3(lhC.X, lhC.Y, 0);
            // Scaled so the lock block's width equals the ring's inner radius.
            lh_suo.Scale = new Vec3(1, 1, 1) * (lh_diameter1 * 0.5 / blockPrefab.width);
            zhu.AddEntity(lh_suo);


            #endregion

            #region 标注

            layerName = "标注";
            // Held in a variable so both SetDimensionAutoValue and SetDimensionTextInside can act
            // on it before it is added.
            Dimension dim = null;

            zhu.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(jiXiangComponent.GetWorldPos(0, dxf_matrix, DxfViewType.Front), jiXiangComponent.GetWorldPos(2, dxf_matrix, DxfViewType.Front), 0.11, "", layerName)));
            zhu.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(za, zb, 0.11, "", layerName)));
            zhu.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(shuiShenD, shuiShenC, thickness_jingtai + 0.05, "", layerName)));
            zhu.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(jingTaiComponent.GetWorldPos(348, dxf_matrix, DxfViewType.Front), jingTaiComponent.GetWorldPos(300, dxf_matrix, DxfViewType.Front), 0.23, "", layerName)));
            zhu.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(jingTaiComponent.GetWorldPos(300, dxf_matrix, DxfViewType.Front), jingTaiComponent.GetWorldPos(90, dxf_matrix, DxfViewType.Front), 0.15, "", layerName)));

            dim = GetDxfLinearDimension(jingTaiComponent.GetWorldPos(90, dxf_matrix, DxfViewType.Front), shuiShenA, 0.1, "", layerName);
            SetDimensionAutoValue(dim);
            SetDimensionTextInside(dim);
            zhu.AddEntity(dim);


            // Vertex 138 is the base for two vertical dimensions: down to zb's height at offset
            // 0.08, and to box vertex 2's height at offset 0.2.
            Vec2 zhuStandardB = jingTaiComponent.GetWorldPos(138, dxf_matrix, DxfViewType.Front);    //标注基准
            Vec2 zhuStandardB4 = zhuStandardB;
            Vec2 zhuStandardB3 = new Vec2(zhuStandardB4.X, zb.Y);
            zhu.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(zhuStandardB3, zhuStandardB4, 0.08, "", layerName)));

            Vec2 zhuStandardA = jingTaiComponent.GetWorldPos(138, dxf_matrix, DxfViewType.Front);    //标注基准
            Vec2 zhuStandardA2 = zhuStandardA;
            Vec2 zhuStandardA3 = new Vec2(zhuStandardA2.X, jiXiangComponent.GetWorldPos(2, dxf_matrix, DxfViewType.Front).Y);
            zhu.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(zhuStandardA3, zhuStandardA2, 0.2, "", layerName)));

            Vec2 wangGuanJ1 = wangGuanC + new Vec2(0, wangGuanR);     //弯管交点
            Vec2 wangGuanD1 = (za + zb) * 0.5;     //拉环中心点
            // haohao2 is the distance between box vertices 0 and 3. Half of it plus 0.15 moves
            // this dimension past the box.
            double haohao2 = Vec2.Distance(jiXiangComponent.GetWorldPos(0, dxf_matrix, DxfViewType.Front), jiXiangComponent.GetWorldPos(3, dxf_matrix, DxfViewType.Front));
            zhu.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(wangGuanD1, wangGuanJ1, haohao2 * 0.5 + 0.15, "", layerName)));


            #region 剖切

            // The section line runs from 0.5 above the box's midpoint to 0.5 below the slab's
            // midpoint, and its label A matches the A-A document.
            Vec2 pqz1 = (jiXiangComponent.GetWorldPos(0, dxf_matrix, DxfViewType.Front) + jiXiangComponent.GetWorldPos(2, dxf_matrix, DxfViewType.Front)) * 0.5;
            Vec2 pqz2 = (jingTaiComponent.GetWorldPos(300, dxf_matrix, DxfViewType.Front) + jingTaiComponent.GetWorldPos(348, dxf_matrix, DxfViewType.Front)) * 0.5;
            pqz1 = pqz1 + new Vec2(0, 0.5);
            pqz2 = pqz2 - new Vec2(0, 0.5);
            zhu.AddEntity(GetDxfSectionDimension(pqz1, pqz2, 0.1, "A", layerName));


            #endregion

            #endregion
        }

        /// <summary>
        /// 设置为坐标矩阵
        /// </summary>
        void SetToCoordinateMatrix()
        {
            // The origin is the slab's world position and the axes are this model's right, up and
            // forward at unit scale. Every GetWorldPos call in the views uses this matrix, and it
            // needs jingTaiComponent from Generate.
            Vector3 o = jingTaiComponent.transform.position;
            Vector3 x = this.transform.right;
            Vector3 y = this.transform.up;
            Vector3 z = this.transform.forward;
            dxf_matrix = GetCoordinateMatrix(o, x, y, z, Vector3.one);

        }

        /// <summary>
        /// Builds the slab and registers it first in LstMaterials, LstMats and lstComponents.
        /// SetToJiXiang depends on that position when it sets touMingId.
        /// </summary>
        void SetToJingTai()
        {
            DingBanQuanShiComponent jingTai = Instantiate(jingTaiPrefabs) as DingBanQuanShiComponent;
            jingTai.transform.SetParent(this.transform);
            jingTai.name = "井台";
            jingTai.length = width_jingTai;
            jingTai.width = width_jingTai;
            jingTai.thickness = thickness_jingtai;
            // The slab takes metres-style values: 125 becomes 0.125.
            jingTai.diameter = diameter / 1000f;
            // The slab's centre: (0.5, 0.5) for a width of 1.
            jingTai.positionN = new Vector2(width_jingTai / 2, width_jingTai / 2);

            MaterialsObj mats = new MaterialsObj();
            mats.Mat = jingTaiMat;
            mats.Name = jingTaiMat.name;

            mats.Code = this.jingTaiCode;
            mats.Impervious = jingTaiW;
            mats.Freezing = jingTaiF;

            jingTai.materialsObj = mats;
            jingTai.material = jingTaiMat;
            jingTai.materialCode = jingTaiCode;

            // Passes the material's name and an empty conditions string, unlike the pipes, which
            // pass their *Conditions fields.
            jingTaiCond = GetMatConditions(jingTaiMat.name, "");

            // Shifted by half the length on x and z, which is (-0.5, 0, -0.5) for a width of 1.
            jingTai.Generate(new Vector3(-jingTai.length / 2, 0, -jingTai.length / 2));

            // Two separate objects, so each list holds its own entry.
            MaterialObject materialObject = new MaterialObject();
            MaterialObject materialObject2 = new MaterialObject();

            materialObject.name = materialObject2.name = jingTai.name;
            materialObject.mat = materialObject2.mat = jingTaiMat;

            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);

            lstComponents.Add(jingTai);

            jingTaiComponent = jingTai;
        }

        /// <summary>
        /// Builds the long pipe. It is not added to lstComponents or either material list, so it
        /// leaves touMingId unchanged.
        /// </summary>
        void SetToJingBiGuan()
        {
            ShuiGuanComponent jingBiGuan = Instantiate(shuiGuanPrefabs) as ShuiGuanComponent;
            jingBiGuan.transform.SetParent(this.transform);
            jingBiGuan.name = "井壁管";
            jingBiGuan.diameter = diameter;
            jingBiGuan.length = depth;
            jingBiGuan.material = PVCMat;
            jingBiGuan.lineNames = "管径,";

            // Starts thickness_jingtai below the origin (0.15 by default), then is rotated -90°
            // about z.
            jingBiGuan.Generate(new Vector3(0, -thickness_jingtai, 0));

            jingBiGuan.transform.localRotation = Quaternion.Euler(0, 0, -90);

            string strdiameter = diameter.ToString();
            // The lookup runs twice with the same arguments, once for code and once for detail.
            // Its keys are the material, the diameter string and the connection.
            jingBiGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(jingBiGuanMat, null, new string[] { strdiameter, jingBiGuanConnect }).code;
            jingBiGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(jingBiGuanMat, null, new string[] { strdiameter, jingBiGuanConnect }).detail;

            jingBiGuanCond = GetMatConditions(jingBiGuanMat, jingBiGuanConditions);
            jingBiGuanComponent = jingBiGuan;
        }

        /// <summary>
        /// Creates the eight pieces, each 0.025 × 0.025 × 0.003. Four posts of length 1 sit at the
        /// corners of a 0.25 square, and four braces of length l are tilted about x.
        /// </summary>
        void SetToJiaoGang()
        {
            float j = 0;
            float w = 0.25f;    //角钢向量
            // The brace tilt comes from a rise of 1 over a run of w minus the 0.025 flange width.
            // That gives atan(1/0.225) ≈ 77.3°, converted from radians with CommonUtils.DU.
            float sh = Mathf.Atan(1 / (w - 0.025f)) * CommonUtils.DU;
            // l = √(1 + 0.0625) ≈ 1.031.
            float l = Mathf.Sqrt(1 + w * w);
            for (int i = 0; i < 8; i++)
            {
                JiaoGangComponent jiaoGang = Instantiate(jiaoGangPrefabs) as JiaoGangComponent;
                jiaoGang.transform.SetParent(this.transform);
                jiaoGang.name = "角钢";
                jiaoGang.width1 = jiaoGang.width2 = 0.025f;
                jiaoGang.thickness = 0.003f;

                // Posts: i = 0 at (-w/2, w/2), 1 at (w/2, w/2), 2 at (-w/2, -w/2), 3 at (w/2,
                // -w/2). All are rotated -90° about x, and the -1 scales mirror pieces 1–3 across
                // x, y or both.
                if (i == 0)
                {
                    jiaoGang.length = 1f;
                    jiaoGang.Generate(new Vector3(-w / 2f, 0, w / 2f));
                    jiaoGang.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
                }
                if (i == 1)
                {
                    jiaoGang.length = 1f;
                    jiaoGang.Generate(new Vector3(w / 2f, 0, w / 2f));
                    jiaoGang.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
                    jiaoGang.transform.localScale = new Vector3(-1, 1, 1);
                }
                if (i == 2)
                {
                    jiaoGang.length = 1f;
                    jiaoGang.Generate(new Vector3(-w / 2f, 0, -w / 2f));
                    jiaoGang.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
                    jiaoGang.transform.localScale = new Vector3(1, -1, 1);
                }
                if (i == 3)
                {
                    jiaoGang.length = 1f;
                    jiaoGang.Generate(new Vector3(w / 2f, 0, -w / 2f));
                    jiaoGang.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
                    jiaoGang.transform.localScale = new Vector3(-1, -1, 1);
                }
                // Braces reuse the corners of posts 0, 2, 1 and 3 and tilt by ±(sh - 90°), about
                // ±12.7° given the 77.3° above.
                if (i == 4)
                {
                    jiaoGang.length = l;
                    jiaoGang.Generate(new Vector3(-w / 2f, 0, w / 2f));
                    jiaoGang.transform.localRotation = Quaternion.Euler(-90f + (sh - 90f), 0f, 0f);
                }
                if (i == 5)
                {
                    jiaoGang.length = l;
                    jiaoGang.Generate(new Vector3(-w / 2f, 0, -w / 2f));
                    jiaoGang.transform.localRotation = Quaternion.Euler(-90f - (sh - 90f), 0f, 0f);
                    jiaoGang.transform.localScale = new Vector3(1, -1, 1);
                }
                if (i == 6)
                {
                    jiaoGang.length = l;
                    jiaoGang.Generate(new Vector3(w / 2f, 0, w / 2f));
                    jiaoGang.transform.localRotation = Quaternion.Euler(-90f + (sh - 90f), 0f, 0f);
                    jiaoGang.transform.localScale = new Vector3(-1, 1, 1);
                }
                if (i == 7)
                {
                    jiaoGang.length = l;
                    jiaoGang.Generate(new Vector3(w / 2f, 0, -w / 2f));
                    jiaoGang.transform.localRotation = Quaternion.Euler(-90f - (sh - 90f), 0f, 0f);
                    jiaoGang.transform.localScale = new Vector3(-1, -1, 1);
                }
                // j sums all eight lengths: 4 × 1 + 4 × 1.031 ≈ 8.12.
                j += jiaoGang.length;

                jiaoGangComponentList.Add(jiaoGang);
            }

            jiaoGangCode = CommonUtils.materialsStandardFactory.GetComponentMats("角钢", "钢", new string[] { "25", "25", "3" }).code;
            jiaoGangName = CommonUtils.materialsStandardFactory.GetComponentMats("角钢", "钢", new string[] { "25", "25", "3" }).detail;
            // Gives about 8.12 × 0.889 ≈ 7.22.
            weight_jiaoGang = 0.889f * j;

        }

        /// <summary>
        /// Builds a 0.6 × 0.6 × 1.2 box with 0.0002 walls in tiePiMat, and registers it second in
        /// all three lists.
        /// </summary>
        void SetToJiXiang()
        {
            jiXiang = Instantiate(jiXiangPreabs) as HuiXingTiComponent;
            jiXiang.transform.SetParent(this.transform);
            jiXiang.name = "机箱";
            // mat_cache also gets tiePiMat.
            jiXiang.material = jiXiang.mat_cache = this.tiePiMat;
            jiXiang.high = 1.2f;
            jiXiang.length = jiXiang.width = 0.6f;
            jiXiang.thickness_bian = jiXiang.thickness_di = 0.0002f;
            jiXiang.Generate(new Vector3(-jiXiang.length / 2, jiXiang.high, -jiXiang.length / 2));
            // The negative y scale mirrors the generated box vertically.
            jiXiang.transform.localScale = new Vector3(1f, -1f, 1f);

            jiXiangCode = CommonUtils.materialsStandardFactory.GetComponentMats("机箱", "铁皮").code;
            jiXiangName = CommonUtils.materialsStandardFactory.GetComponentMats("机箱", "铁皮").detail;


            MaterialObject materialObject = new MaterialObject();
            MaterialObject materialObject2 = new MaterialObject();

            materialObject.name = materialObject2.name = jiXiang.name;
            materialObject.mat = materialObject2.mat = tiePiMat;

            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);

            lstComponents.Add(jiXiang);

            // After the slab and this box, LstMats has 2 entries, so touMingId is 1. LateUpdate
            // applies it to lstComponents, which also holds the box at index 1 because both lists
            // gain entries in the same calls.
            touMingId = LstMats.Count - 1;

            jiXiangComponent = jiXiang;

        }

        /// <summary>
        /// Builds a pipe of diameter 40 and length depth - 2 (48 for 50), generated at the origin
        /// and rotated like the long pipe.
        /// </summary>
        void SetToRuanGuan()
        {
            ShuiGuanComponent ruanGuan = Instantiate(shuiGuanPrefabs) as ShuiGuanComponent;
            ruanGuan.transform.SetParent(this.transform);
            ruanGuan.name = "软管";
            ruanGuan.material = PVCMat;
            ruanGuan.diameter = 40;
            ruanGuan.length = depth - 2;
            ruanGuan.Generate(new Vector3(0, 0, 0));
            ruanGuan.transform.localRotation = Quaternion.Euler(0, 0, -90);

            string strdiameter = "40";
            shuiGuanPECode = CommonUtils.materialsStandardFactory.GetComponentMats(shuiGuanPEMat, null, new string[] { strdiameter, shuiGuanPEConnect }).code;
            shuiGuanPEName = CommonUtils.materialsStandardFactory.GetComponentMats(shuiGuanPEMat, null, new string[] { strdiameter, shuiGuanPEConnect }).detail;
            shuiGuanPECond = GetMatConditions(shuiGuanPEMat, shuiGuanPEConditions);

            // Set separately from the modelled length: depth + 5, which is 55 for 50.
            length_ruanGuan = depth + 5;

            ruanGuanComponent = ruanGuan;
        }

        /// <summary>
        /// Builds a bent pipe with a 0.5 rise, a 0.2 run and no second segment, placed at (0, 0.5,
        /// -0.2) and turned -90° about y. It also looks up the codes for the lvWangMat and
        /// gangSiShengMat materials.
        /// </summary>
        void SetToWanGuan()
        {
            WanGuanComponent wanGuan = Instantiate(wanGuanPrefabs) as WanGuanComponent;
            wanGuan.transform.SetParent(this.transform);
            wanGuan.name = "弯管";
            wanGuan.material = gangGuanMat;
            wanGuan.diameter = 40;
            wanGuan.high1 = 0.5f;
            wanGuan.length1 = 0.2f;
            wanGuan.high2 = wanGuan.length2 = 0;
            wanGuan.Generate(new Vector3(0, 0.5f, -0.2f));
            wanGuan.transform.localRotation = Quaternion.Euler(0, -90, 0);

            string strdiameter = "40";
            wanGuanGangCode = CommonUtils.materialsStandardFactory.GetComponentMats(wanGuanGangMat, null, new string[] { strdiameter, wanGuanGangConnect }).code;
            wanGuanGangName = CommonUtils.materialsStandardFactory.GetComponentMats(wanGuanGangMat, null, new string[] { strdiameter, wanGuanGangConnect }).detail;
            wanGuanGangCond = GetMatConditions(wanGuanGangMat, wanGuanGangConditions);
            // A fixed value, not derived from high1 or length1.
            length_wanGuan = 1.5f;

            lvWangCode = CommonUtils.materialsStandardFactory.GetComponentMats("滤网", lvWangMat).code;
            lvWangName = CommonUtils.materialsStandardFactory.GetComponentMats("滤网", lvWangMat).detail;

            gangSiShengCode = CommonUtils.materialsStandardFactory.GetComponentMats("钢丝绳", gangSiShengMat).code;
            gangSiShengName = CommonUtils.materialsStandardFactory.GetComponentMats("钢丝绳", gangSiShengMat).detail;

            wanGuanComponent = wanGuan;
        }




        /// <summary>
        /// The lists are emptied so indices such as touMingId and jiaoGangComponentList[2] point at
        /// this build's objects. The order of the SetTo* calls fixes list positions, so reordering
        /// them changes touMingId.
        /// </summary>
        public override void Generate(Vector3 uIPosition)
        {
            Init();

            complete = false;
            lstComponents.Clear();
            jiaoGangComponentList.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            this.ModelType = ModelType.BUILD;
            SetToJingTai();
            SetToJingBiGuan();
            SetToJiaoGang();
            SetToJiXiang();
            SetToRuanGuan();
            SetToWanGuan();

            complete = true;
            // LateUpdate compares the camera distance against this value.
            cameraDistance = 5f;        //摄像机碰撞距离
        }


        /// <summary>
        /// Outside component display, the box gets tiePiMat each frame. From the second such frame
        /// on, it switches to touMingMat with its collider off whenever the camera is nearer than
        /// cameraDistance. Back in component display, the first frame restores the material and
        /// collider and clears the flag.
        /// </summary>
        private void LateUpdate()
        {
            if (!complete || jiXiang == null) { return; }
            // Camera.main must carry a ModelCamera; otherwise the frame is logged and skipped,
            // including DestroyModelLine.
            ModelCamera modelCamera = Camera.main.GetComponent<ModelCamera>();
            if (modelCamera == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            if (CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)
            {
                //设置透明
                Renderer renderer = lstComponents[this.touMingId].meshRenderer;
                // Resetting first lets the distance check below decide the final material for this
                // frame.
                renderer.material = this.tiePiMat;

                if (this.matIsChangeFlag)
                {
                    if (modelCamera.GetDistance() < cameraDistance)
                    {
                        jiXiang.meshRenderer.material = touMingMat;
                        jiXiang.GetComponent<MeshCollider>().enabled = false;
                    }
                    else
                    {
                        renderer.material = this.tiePiMat;
                        jiXiang.GetComponent<MeshCollider>().enabled = true;
                    }
                }

                // Set after the check, so the first frame in this mode only resets the material.
                this.matIsChangeFlag = true;    //设置matIsChangeFlag=true,材质已经切换
            }
            else
            {
                //构件模型 恢复透明
                if (this.matIsChangeFlag)
                {
                    // Restores tiePiMat and re-enables the collider once, when leaving the
                    // see-through mode.
                    Renderer renderer = lstComponents[this.touMingId].meshRenderer;
                    renderer.material = this.tiePiMat;
                    jiXiang.GetComponent<MeshCollider>().enabled = true;
                    this.matIsChangeFlag = false;
                }
            }

            // Runs each frame once building is complete and a ModelCamera exists.
            DestroyModelLine();
        }

        /// <summary>
        /// Returns true only for a component whose game object is named 井壁管, the name
        /// SetToJingBiGuan gives the long pipe.
        /// </summary>
        public override bool CheckCombineComponents(BaseMultiComponent component)
        {
            if (component.gameObject.name == "井壁管")
            {
                return true;
            }
            return false;
        }



    }

}
