/*
 * Builds a parametric zhenDun block from a prefab, with optional dianCeng and huanJi slabs stacked
 * beneath it. It records material and cost data for each part and exports three DXF drawings: a
 * top view, an I-I section and a Ⅱ-Ⅱ section. Generate must run before GenerateCost and
 * GenerateDxf, because it creates the zhenDun, dianCeng and huanJi instances and sets the shared
 * fields radius, depthInport and posHuanJiY. The dianCengIsUse and huanJiIsUse flags act twice:
 * they collapse a slab's thickness and edge to zero in the model, and they decide whether its
 * hatch and dimensions are drawn. GenerateDxf draws the top view and I-I through one coordinate
 * matrix, then replaces dxf_matrix with a mirrored one before drawing Ⅱ-Ⅱ.
 */
using netDxf;
using netDxf.Entities;
using netDxf.Tables;
using System;
using System.Collections.Generic;
using UnityEngine;
using Bim.Component;

namespace Bim.Model
{
    /// <summary>
    /// 镇墩模型（镇墩+垫层+换基）
    /// </summary>
    public class ZhenDun2Model : BaseModel
    {

        /// <summary>
        /// Filled by SetToZhenDunCost from GetMatConditions on the zhenDun material name.
        /// </summary>
        private string zhenDunCond;         // 自锚式镇墩
        /// <summary>
        /// Filled by SetToDiBanCost in the same way, from the dianCeng material name.
        /// </summary>
        private string dianCengCond;        // 垫层
        /// <summary>
        /// Set by SetToZhiTuiHuanCost from the standards factory entry for "加劲环" / "钢".
        /// </summary>
        private string zhiTuiHuanCode;      // 止锚环编码

        // 工程量计算
        public float volume_kaiWai3Ji;
        public float volume_huiTianHangShi;
        public float volume_yuanJiHangShi;
        /// <summary>
        /// Computed in SetToZhiTuiHuanCost from the ring area, CommonUtils.metalDensity and a
        /// factor of 5.
        /// </summary>
        private float weight_zhiTuiHuan;
        private float weight_jinAn;

        #region 材质/混凝土耐久性
        /// <summary>
        /// The W and F grades are copied into MaterialsObj.Impervious and MaterialsObj.Freezing for
        /// zhenDun; the next pair does the same for dianCeng, and huanJi gets neither.
        /// </summary>
        private string zhenDunW = "W6";
        private string zhenDunF = "F200";
        private string dianCengW = "W6";
        private string dianCengF = "F200";

        #endregion

        #region 编码/规格型号
        /// <summary>
        /// These code strings go unchanged into MaterialsObj.Code or stay public for cost use; keep
        /// them exactly as written, including the "*3" suffix.
        /// </summary>
        private string zhenDunCode = "40251";     // 自锚式镇墩
        private string dianCengCode = "40298";    // 垫层
        private string huanJiCode = "30002";    // 混凝土
        public string kaiWai3JiCode = "10087";     // 人工开挖
        public string huiTianHangShiCode = "10891";     // 回填砖砌
        public string yuanJiHangShiCode = "10885*3";  // 浆砌石
        private string jinAnZhiZuoCode = "40358";     // 制作钢材
        #endregion

        // 参数
        public float diameter = 1000f;              // 管径
        public float width = 3f;                    // 镇墩宽度
        public float length = 3f;                   // 镇墩长度
        /// <summary>
        /// Degrees: used with Mathf.Deg2Rad, with Quaternion.AngleAxis, and as 90 - angle for the
        /// I-I pipe direction.
        /// </summary>
        public float angle = 30f;                   // 夹角
        public float distanceBottom = 0.6f;         // 距离底部距离
        public float distanceTop = 0.8f;            // 距离上部距离
        public float depth = 2f;                    // 镇墩深度
        /// <summary>
        /// Read back from zhenDun after its Generate, then used to place the slabs below it.
        /// </summary>
        private float depthInport;

        /// <summary>
        /// Becomes length4 of both slabs and is subtracted from their length3/length5, so the slab
        /// length still totals length + 2 × edge.
        /// </summary>
        public float dropBottom = 0.6f;             // 掉到底部距离
        public float thickness_dianCeng = 0.1f;     // 垫层厚度
        public float edge_dianCeng = 0.1f;          // 垫层边长
        public float thickness_huanJi = 0.3f;       // 换基厚度
        public float edge_huanJi = 0.5f;            // 换基边长
        /// <summary>
        /// When false, SetToDianCeng still builds the component but with zero thickness and zero
        /// edge, and every drawing skips its hatch and dimensions.
        /// </summary>
        public bool dianCengIsUse = true;           // 垫层使用状态
        /// <summary>
        /// Same rule for huanJi, in SetToHuanJi and in the three drawing methods.
        /// </summary>
        public bool huanJiIsUse = true;             // 换基使用状态

        private int touMingId;                      // 透明材质ID
        private bool matIsChangeFlag;               // 透明替换状态

        /// <summary>  镇墩材质  </summary>
        [Header("镇墩")]
        public Material zhenDunMat;
        /// <summary>  垫层材质  </summary>
        [Header("垫层")]
        public Material dianCengMat;
        /// <summary>  换基材质  </summary>
        [Header("换基")]
        public Material huanJiMat;

        // 构件
        public ZhenDunZPYDComponent zhenDunPrefabs;
        /// <summary>
        /// The live instance cloned from zhenDunPrefabs in SetToZhenDun; the drawing methods read
        /// vertex positions from it.
        /// </summary>
        public ZhenDunZPYDComponent zhenDun;
        public DianCengChiQiangComponent dianCengPrefabs;
        public DianCengChiQiangComponent dianCeng;
        public DianCengChiQiangComponent huanJiPrefabs;
        /// <summary>
        /// The huanJi instance is built from the same component type as dianCeng, with a separate
        /// prefab.
        /// </summary>
        public DianCengChiQiangComponent huanJi;

        /// <summary>
        /// Stays false until Generate has built all three parts, so LateUpdate does nothing before
        /// the first build.
        /// </summary>
        private bool complete = false;
        /// <summary>
        /// Running y for the top of the next slab: set and lowered by SetToDianCeng, then consumed
        /// by SetToHuanJi, which places huanJi directly under dianCeng.
        /// </summary>
        private float posHuanJiY;

        /// <summary>
        /// Pipe radius cached by SetToZhenDun and reused by SetToDianCeng and SetToZhiTuiHuanCost,
        /// so it is 0 if those run before Generate.
        /// </summary>
        private float radius;

        /// <summary>
        /// Order matters: the top view and I-I read positions through the first matrix; dxf_matrix
        /// is then overwritten with the mirrored matrix, which only Ⅱ-Ⅱ uses.
        /// </summary>
        protected override void GenerateDxf()
        {
            // Fixes dxf_matrix to the model transform before SetFuShiTu and SetToSection1_1
            // project any vertex.
            SetToCoordinateMatrix();

            SetFuShiTu();
            SetToSection1_1();

            // Must come after the two drawings above, because it replaces the shared dxf_matrix
            // they depend on.
            SetToCoordinateMatrix2_2();
            SetToSection2_2();
        }


        /// <summary>  生成Ⅱ-Ⅱ剖面图  </summary>
        private void SetToSection2_2()
        {
            // The Ⅱ-Ⅱ side section; every GetWorldPos call here uses the Side view through the
            // mirrored matrix.
            DxfDocument dxf = GetDxfDocument("Ⅱ-Ⅱ");
            string layer = "";


            // 镇墩
            layer = "镇墩";
            // The numbers are vertex indices into the zhenDun component; each is projected through
            // dxf_matrix into 2D side-view coordinates.
            Vec2 p11 = zhenDun.GetWorldPos(11, dxf_matrix, DxfModel.DxfViewType.Side);
            Vec2 p27 = zhenDun.GetWorldPos(27, dxf_matrix, DxfModel.DxfViewType.Side);
            Vec2 p3 = zhenDun.GetWorldPos(3, dxf_matrix, DxfModel.DxfViewType.Side);
            Vec2 p23 = zhenDun.GetWorldPos(23, dxf_matrix, DxfModel.DxfViewType.Side);
            Vec2 p7 = zhenDun.GetWorldPos(7, dxf_matrix, DxfModel.DxfViewType.Side);
            Vec2 p25 = zhenDun.GetWorldPos(25, dxf_matrix, DxfModel.DxfViewType.Side);
            Vec2 p1 = zhenDun.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Side);
            Vec2 p19 = zhenDun.GetWorldPos(19, dxf_matrix, DxfModel.DxfViewType.Side);

            // A closed outline through p11, p27, p19 and p1 forms the hatch boundary of the
            // zhenDun cross-section.
            LwPolyline lwpoly = GetDxfFace(layer, true, p11, p27, p19, p1);

            // Two patterns are layered on one boundary: ANSI31 at scale 0.1 and the concrete
            // pattern at 0.005.
            HatchPattern harchPatt0 = DxfUtils.LoadHatchPattern("acad2", "ANSI31");
            HatchPattern harchPatt = DxfUtils.LoadHatchPattern("acad2", "三角、点混合（混凝土）");
            harchPatt0.Scale = 0.1;
            harchPatt.Scale = 0.005;
            dxf.AddEntity(GetDxfHatch(harchPatt0, layer, lwpoly));
            // The second hatch gets a clone of the outline, not the same polyline object already
            // used by the first hatch.
            dxf.AddEntity(GetDxfHatch(harchPatt, layer, lwpoly.Clone()));

            // Two inner edges are drawn as plain lines across the section.
            dxf.AddEntity(GetDxfLine(p3, p23, layer));
            dxf.AddEntity(GetDxfLine(p7, p25, layer));


            // 管道圆环
            double r = 0.5 * diameter / 1000f;
            // The pipe circle is built in 3D world space, not in drawing space, and is only
            // projected to the side view point by point.
            Vector3 p = zhenDun.GetWorldPos(731);
            // The axis runs from vertex 19 to vertex 23 and is then tilted by the pipe angle; up3
            // is the unit direction from vertex 1 to vertex 19.
            Vector3 dir = zhenDun.GetWorldPos(23) - zhenDun.GetWorldPos(19);
            Vector3 up3 = Vector3.Normalize(zhenDun.GetWorldPos(19) - zhenDun.GetWorldPos(1));

            // Rotating by -angle about up3 aligns dir with the inclined pipe before it is
            // normalised.
            dir = Quaternion.AngleAxis(-angle, up3) * dir;
            dir = dir.normalized;
            // p0 is the circle centre, one radius along dir from p; p_ is the far edge at 2r; pr
            // and pl lie one radius either side along up3.
            Vector3 p0 = p + dir * (float)r;
            Vector3 p_ = p0 + dir * (float)r;
            Vector3 pr = p0 - up3 * (float)r;
            Vector3 pl = p0 + up3 * (float)r;
            // Shear amount over the full diameter, e.g. r = 0.5 and angle = 30 → 1 × tan 30° ≈
            // 0.577.
            float r2 = (float)r * 2 * Mathf.Tan(angle * Mathf.Deg2Rad);
            // 16 segments of 2π/16 = 22.5° each approximate the circle.
            int num = 16;
            float radPerSegment = 2 * Mathf.PI / num;
            // _up is dir turned 90° about up3; _q90 maps the local XZ circle so its normal points
            // along _up.
            Vector3 _up = Quaternion.AngleAxis(90, up3) * dir;
            Quaternion _q90 = Quaternion.FromToRotation(Vector3.up, _up);
            // dirZ equals dir, so each point's projection length on it runs from 0 at p to 2r at
            // p_.
            Vector3 dirZ = Vector3.Normalize(p_ - p);
            List<Vec2> ps = new List<Vec2>();
            for (int i = 0; i < num; i++)
            {
                float u = radPerSegment * i;
                Vector3 p_u = new Vector3(Mathf.Cos(u), 0, Mathf.Sin(u)) * (float)r;
                p_u = _q90 * p_u;
                p_u += p0;
                // Each sample is shifted along _up in proportion to how far it lies along dirZ,
                // from 0 at p to r2 at p_. This shears the circle into the oblique cut a tilted
                // pipe makes through the section.
                Vector3 p_projZ = Vector3.Project(p_u - p, dirZ);
                p_u += _up * r2 * p_projZ.magnitude / ((float)r * 2);
                ps.Add(GetDxfPosition(p_u, DxfModel.DxfViewType.Side));
            }

            // The same shear is applied to the four key points. p - p projects to zero, so ppp
            // ends up equal to p.
            Vector3 p_proj = Vector3.Project(p_ - p, dirZ);
            Vector3 pr_proj = Vector3.Project(p - p, dirZ);
            Vector3 pl_proj = Vector3.Project(pr - p, dirZ);
            Vector3 pR_proj = Vector3.Project(pl - p, dirZ);
            Vector3 pp = p_ + _up * r2 * p_proj.magnitude / ((float)r * 2);
            Vector3 ppp = p + _up * r2 * pr_proj.magnitude / ((float)r * 2);
            Vector3 pppp = pr + _up * r2 * pl_proj.magnitude / ((float)r * 2);
            Vector3 ppppp = pl + _up * r2 * pR_proj.magnitude / ((float)r * 2);

            // The wipeout masks the concrete hatch inside the sheared pipe outline.
            dxf.AddEntity(GetDxfWipeout(layer, ps.ToArray()));


            // The side-view positions of the sheared key points supply the vertical and horizontal
            // dimension breakpoints below.
            Vec2 p0_0 = GetDxfPosition(pp, DxfModel.DxfViewType.Side);
            Vec2 p0_ = GetDxfPosition(ppp, DxfModel.DxfViewType.Side);
            Vec2 pr_ = GetDxfPosition(pppp, DxfModel.DxfViewType.Side);
            Vec2 pl_ = GetDxfPosition(ppppp, DxfModel.DxfViewType.Side);

            // 垫层和换基
            bool dcIsUse = dianCengIsUse;
            bool hjIsUse = huanJiIsUse;
            double disX = 0;
            double disY = 0;

            layer = "垫层";
            Vec2 dc1 = Vec2.Zero, dc0 = Vec2.Zero;
            Vec2 dc5 = Vec2.Zero, dc2 = Vec2.Zero;
            if (dcIsUse)
            {
                dc1 = dianCeng.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Side);
                dc0 = dianCeng.GetWorldPos(0, dxf_matrix, DxfModel.DxfViewType.Side);
                dc5 = dianCeng.GetWorldPos(5, dxf_matrix, DxfModel.DxfViewType.Side);
                dc2 = dianCeng.GetWorldPos(2, dxf_matrix, DxfModel.DxfViewType.Side);

                LwPolyline lwpolyDc = GetDxfFace(layer, true, dc1, dc0, dc2, dc5);
                HatchPattern harchPattDc = DxfUtils.LoadHatchPattern("acad2", "卵石");

                harchPattDc.Scale = 0.5;
                dxf.AddEntity(GetDxfHatch(harchPattDc, layer, lwpolyDc));

                // Horizontal and vertical overhang of dianCeng past p19, used to push dimension
                // lines clear of the slab.
                disX = Math.Abs(dc5.X - p19.X);
                disY = Math.Abs(dc2.Y - p19.Y);
            }

            layer = "换基";
            Vec2 hj1 = Vec2.Zero, hj0 = Vec2.Zero;
            Vec2 hj5 = Vec2.Zero, hj2 = Vec2.Zero;
            if (hjIsUse)
            {
                hj1 = huanJi.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Side);
                hj0 = huanJi.GetWorldPos(0, dxf_matrix, DxfModel.DxfViewType.Side);
                hj5 = huanJi.GetWorldPos(5, dxf_matrix, DxfModel.DxfViewType.Side);
                hj2 = huanJi.GetWorldPos(2, dxf_matrix, DxfModel.DxfViewType.Side);

                LwPolyline lwpolyHj = GetDxfFace(layer, true, hj1, hj0, hj2, hj5);
                HatchPattern harchPattHj = DxfUtils.LoadHatchPattern("acad2", "砂卵石及砂砾石");

                harchPattHj.Scale = 0.5;
                dxf.AddEntity(GetDxfHatch(harchPattHj, layer, lwpolyHj));

                // Runs after the dianCeng branch, so when huanJi is on its overhang replaces the
                // dianCeng one.
                disX = Math.Abs(hj5.X - p19.X);
                disY = Math.Abs(hj2.Y - p19.Y);
            }

            layer = "标注2";

            // The ground line sits distanceBottom below the pipe point p0_; each ground tick is
            // lenH = 0.5 long.
            double horH = distanceBottom;
            double lenH = 0.5;
            // v5/v6 are on the left (p1) and right (p19) faces; v7/v8 extend outward by lenH, and
            // v9/v10 are the tick midpoints where the labels go.
            Vec2 v5 = new Vec2(p1.X, p0_.Y - horH);
            Vec2 v6 = new Vec2(p19.X, p0_.Y - horH);
            Vec2 v7 = v5 + new Vec2(-lenH, 0);
            Vec2 v8 = v6 + new Vec2(lenH, 0);

            Vec2 v9 = (v5 + v7) * 0.5;
            Vec2 v10 = (v6 + v8) * 0.5;
            dxf.AddEntity(GetDxfLine(v5, v7, layer));
            dxf.AddEntity(GetDxfLine(v6, v8, layer));

            dxf.AddEntity(GetDxfText(v9, "原地面", layer, 0.15, 0, TextAlignment.BaselineCenter));
            dxf.AddEntity(GetDxfText(v10, "原地面", layer, 0.15, 0, TextAlignment.BaselineCenter));


            // 地面符号
            BlockPrefab blockPrefab1 = DxfUtils.LoadBlock("地面线");
            BlockPrefab blockPrefab2 = DxfUtils.LoadBlock("地面线");
            Insert insert1 = new Insert(blockPrefab1.block);
            insert1.Layer = new Layer(layer);
            insert1.Position = new Vec3(v9.X, v9.Y, 0);
            insert1.Rotation = 0;
            insert1.Scale = new Vec3(1, 1, 1) * lenH / blockPrefab1.width;

            Insert insert2 = new Insert(blockPrefab2.block);
            insert2.Layer = new Layer(layer);
            insert2.Position = new Vec3(v10.X, v10.Y, 0);
            insert2.Rotation = 0;
            insert2.Scale = new Vec3(1, 1, 1) * lenH / blockPrefab2.width;

            dxf.AddEntity(insert1);
            dxf.AddEntity(insert2);

            // 半坡比符号
            BlockPrefab blockPrefab = DxfUtils.LoadBlock("坡比");
            // The slope symbol sits midway along the p11–p27 edge; its scale r × 2 × 0.5 / width
            // makes it one radius wide, squashed to 0.8 in y.
            Vec2 vMid = 0.5 * (p11 + p27);

            Insert insert = new Insert(blockPrefab.block);
            insert.Layer = new Layer(layer);
            insert.Position = new Vec3(vMid.X, vMid.Y, 0);
            insert.Scale = new Vec3(1, 0.8, 1) * r * 2 * 0.5 / blockPrefab.width;
            insert.Rotation = 0;

            dxf.AddEntity(insert);


            layer = "标注";

            // 尺寸标注
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(pl_.X, p1.Y), new Vec2(p1.X, p1.Y), disY + 0.2, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(pr_.X, p1.Y), new Vec2(pl_.X, p1.Y), disY + 0.2, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p19.X, p1.Y), new Vec2(pr_.X, p1.Y), disY + 0.2, "", layer)));

            // oldv1 and oldv2 track the current outer left and right edges; each enabled slab adds
            // the band from the previous edge to its own.
            double oldv1 = p1.X;
            double oldv2 = p19.X;

            if (dcIsUse)
            {
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(oldv1, p1.Y), new Vec2(dc0.X, p1.Y), disY + 0.2, "", layer))));
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(dc2.X, p1.Y), new Vec2(oldv2, p1.Y), disY + 0.2, "", layer))));
                oldv1 = dc0.X;
                oldv2 = dc2.X;
            }
            if (hjIsUse)
            {
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(oldv1, p1.Y), new Vec2(hj0.X, p1.Y), disY + 0.2, "", layer))));
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(hj2.X, p1.Y), new Vec2(oldv2, p1.Y), disY + 0.2, "", layer))));
                oldv1 = hj0.X;
                oldv2 = hj2.X;
            }

            // Overall width across the outermost enabled edges, set farther out at disY + 0.45.
            // With no slabs it spans p19 to p1.
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(oldv2, p1.Y), new Vec2(oldv1, p1.Y), disY + 0.45, "", layer)));  // 总范围

            // Vertical chains sit to the side at disX + 0.6; the overall height is pushed out to
            // disX + 0.9.
            double offSideDis = disX + 0.6;
            double offSideDis1 = disX + 0.9;
            // Top to bottom along p19: the top edge, vertex 23, the sheared pipe top and centre,
            // the ground line v6, vertex 25, and down to p19.
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p19.X, p27.Y), new Vec2(p19.X, p23.Y), offSideDis, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p19.X, p23.Y), new Vec2(p19.X, p0_0.Y), offSideDis, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p19.X, p0_0.Y), new Vec2(p19.X, p0_.Y), offSideDis, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p19.X, p0_.Y), new Vec2(p19.X, v6.Y), offSideDis, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p19.X, v6.Y), new Vec2(p19.X, p25.Y), offSideDis, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p19.X, p25.Y), new Vec2(p19.X, p19.Y), offSideDis, "", layer)));

            // oldd2 moves down through each enabled slab's bottom, so the final dimension runs
            // from the top p27 to the lowest enabled level.
            double oldd1 = p27.Y;
            double oldd2 = p19.Y;
            if (dcIsUse)
            {
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p19.X, oldd2), new Vec2(p19.X, dc2.Y), offSideDis, "", layer))));
                oldd2 = dc2.Y;
            }
            if (hjIsUse)
            {
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p19.X, oldd2), new Vec2(p19.X, hj2.Y), offSideDis, "", layer))));
                oldd2 = hj2.Y;
            }
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p19.X, oldd1), new Vec2(p19.X, oldd2), offSideDis1, "", layer)));
        }

        /// <summary>  生成Ⅰ-Ⅰ剖面图  </summary>
        private void SetToSection1_1()
        {
            // The I-I front section; every GetWorldPos call here uses the Front view through the
            // first matrix.
            DxfDocument dxf = GetDxfDocument("I-I");

            string layer = "";


            // 镇墩
            layer = "镇墩";
            Vec2 p12 = zhenDun.GetWorldPos(12, dxf_matrix, DxfModel.DxfViewType.Front);
            Vec2 p11 = zhenDun.GetWorldPos(11, dxf_matrix, DxfModel.DxfViewType.Front);
            Vec2 p3 = zhenDun.GetWorldPos(3, dxf_matrix, DxfModel.DxfViewType.Front);
            Vec2 p1 = zhenDun.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Front);
            Vec2 p2 = zhenDun.GetWorldPos(2, dxf_matrix, DxfModel.DxfViewType.Front);
            Vec2 p0 = zhenDun.GetWorldPos(0, dxf_matrix, DxfModel.DxfViewType.Front);
            Vec2 p7 = zhenDun.GetWorldPos(7, dxf_matrix, DxfModel.DxfViewType.Front);


            // A seven-vertex closed outline of the zhenDun front profile, hatched twice as in Ⅱ-Ⅱ.
            LwPolyline lwpoly = GetDxfFace(layer, true, p12, p11, p3, p1, p2, p0, p7);

            HatchPattern harchPatt0 = DxfUtils.LoadHatchPattern("acad2", "ANSI31");
            HatchPattern harchPatt = DxfUtils.LoadHatchPattern("acad2", "三角、点混合（混凝土）");

            harchPatt0.Scale = 0.1;
            harchPatt.Scale = 0.005;
            dxf.AddEntity(GetDxfHatch(harchPatt0, layer, lwpoly));
            dxf.AddEntity(GetDxfHatch(harchPatt, layer, lwpoly.Clone()));


            // 管道圆环
            Vec2 p80 = zhenDun.GetWorldPos(80, dxf_matrix, DxfModel.DxfViewType.Front);
            Vec2 p731 = zhenDun.GetWorldPos(731, dxf_matrix, DxfModel.DxfViewType.Front);

            double r = 0.5 * diameter / 1000f;
            double anglegl = angle;
            // The outgoing direction is measured from vertical, e.g. angle 30 → xa = 60° → dir2 =
            // (0.5, 0.866).
            double xa = (90 - anglegl) * Mathf.Deg2Rad;

            // dir1 points from p80 toward p12; dir3 is dir1 turned -90° and v10 is dir2 turned
            // +90°. These are the tangent directions of the two straight pipe legs.
            Vec2 dir1 = Vec2.Normalize(p12 - p80);
            Vec2 dir2 = new Vec2(Math.Cos(xa), Math.Sin(xa));
            Vec2 dir3 = Vec2.Rotate(dir1, -Math.PI / 2);

            Vec2 v10 = Vec2.Rotate(dir2, Math.PI * 0.5);

            // v1 and v2 are the centreline points, offset one radius from the anchors.
            Vec2 v1 = p80 + dir1 * r;
            Vec2 v2 = p731 + dir2 * r;

            Vec2 v4;

            // GetDxfLinePoint receives the lines through v1 along dir3 and through v2 along v10
            // and returns v4. v4 is the corner that the fillet and the angle dimension are built
            // around.
            GetDxfLinePoint(v1, dir3, v2, v10, out v4);

            // The three points are taken with the vertical through p731 and the line along v10,
            // once at v2 and once shifted ±r along dir2. They give the pipe centre and both edges
            // at that vertical for the end cap and the dimensions.
            GetDxfLinePoint(v2, v10, p731, new Vec2(0, 1), out Vec2 v2_);
            GetDxfLinePoint(v2 + dir2 * r, v10, p731, new Vec2(0, 1), out Vec2 v1_);
            GetDxfLinePoint(v2 - dir2 * r, v10, p731, new Vec2(0, 1), out Vec2 v3_1);


            Vec2 v14 = v1 + dir1 * r;
            Vec2 v15 = v1 - dir1 * r;

            // Fillet size passed to GetCircleCornerParameter: three pipe diameters, e.g. r = 0.5 →
            // 3.0.
            double dis = r * 2 * 3;
            // The loop below treats v7 as the arc centre and v5, v6 as the arc ends.
            GetCircleCornerParameter(v1, v4, v2, dis, out var v5, out var v6, out var v7);

            // plane arc
            List<Vec2> vs = new List<Vec2>();
            List<Vec2> dirs = new List<Vec2>();

            vs.Add(v1);
            dirs.Add(dir1);

            // inter = 8 gives 9 samples at u = 0, 0.125, …, 1. With v1 first and v2 last, vs holds
            // 11 centreline points, each paired with its offset direction in dirs.
            int inter = 8;
            for (int i = 0; i <= inter; i++)
            {
                double u = i * 1f / inter;

                Vec2 v16 = Vec2Slerp(v5 - v7, v6 - v7, u);
                Vec2 v17 = v7 + v16;
                vs.Add(v17);
                dirs.Add(Vec2.Normalize(v16));
            }

            vs.Add(v2);
            dirs.Add(dir2);


            // One edge of the pipe is the centreline pushed +r along each direction; the other
            // edge is added in reverse below, giving a closed 22-point outline.
            List<Vec2> ps = new List<Vec2>();
            for (int i = 0; i < vs.Count; i++)
            {
                ps.Add(vs[i] + dirs[i] * r);
            }

            // The last outer point is swapped for v1_, the edge on the vertical through p731, and
            // the short gap from the original end is drawn as a line.
            Vec2 pl_ = ps[ps.Count - 1];
            ps[ps.Count - 1] = v1_;

            dxf.AddEntity(GetDxfLine(pl_, v1_, layer));

            for (int i = vs.Count - 1; i >= 0; i--)
            {
                ps.Add(vs[i] - dirs[i] * r);
            }

            // The wipeout masks the hatch where the bent pipe passes through the section.
            dxf.AddEntity(GetDxfWipeout(layer, ps.ToArray()));


            BlockPrefab blockPrefabL = DxfUtils.LoadBlock("管道左");
            BlockPrefab blockPrefabR = DxfUtils.LoadBlock("管道右");

            Insert insertR = new Insert(blockPrefabR.block);
            insertR.Layer = new Layer(layer);
            insertR.Position = new Vec3(v2.X, v2.Y, 0);
            // Block rotations follow each leg's direction minus 90°; x is scaled by 0.5 and the
            // rest by pipe diameter over block height.
            insertR.Rotation = Vec2.Angle(dir2) * Mathf.Rad2Deg - 90;
            insertR.Scale = new Vec3(0.5, 1, 1) * r * 2 / blockPrefabR.height;
            dxf.AddEntity(insertR);

            Insert insertL = new Insert(blockPrefabL.block);
            insertL.Layer = new Layer(layer);
            insertL.Position = new Vec3(v1.X, v1.Y, 0);
            insertL.Rotation = Vec2.Angle(dir1) * Mathf.Rad2Deg - 90;
            insertL.Scale = new Vec3(0.5, 1, 1) * r * 2 / blockPrefabR.height;
            dxf.AddEntity(insertL);



            // The centreline end is moved onto the vertical through p731 before the tick marks are
            // measured along it.
            vs[vs.Count - 1] = v2_;

            List<double> s = new List<double>();
            List<double> d = new List<double>();
            // s receives the start distance of each segment and d its length; disTol is the total
            // length.
            double disTol = GetPointsDistance(vs, s, d);

            // Five cross ticks at equal spacing disTol / 6 along the centreline, each reaching r +
            // 0.2 to either side, e.g. 0.7 for r = 0.5.
            int insDis = 5;
            double gap = disTol / (insDis + 1);
            int pIndex = 0;
            double offCross = r + 0.2;

            // Distances only increase, so pIndex is passed by ref and each LerpPoint call resumes
            // from the segment the previous one stopped at.
            for (int i = 0; i < insDis; i++)
            {
                double dis3 = (i + 1) * gap;
                if (LerpPoint(vs, s, d, disTol, ref pIndex, dis3, out Vec2 vp, out Vec2 dp))
                {
                    Vec2 vp1 = vp + dp * offCross;
                    Vec2 vp2 = vp - dp * offCross;
                    dxf.AddEntity(GetDxfLine(vp1, vp2, layer));
                }
            }

            // 垫层和换基
            bool dcIsUse = dianCengIsUse;
            bool hjIsUse = huanJiIsUse;
            double disX = 0;
            double disY = 0;

            layer = "垫层";
            Vec2 dcl1 = Vec2.Zero, dcl0 = Vec2.Zero;
            Vec2 dcr1 = Vec2.Zero, dcr0 = Vec2.Zero;
            Vec2 vdcl = Vec2.Zero, vdcr = Vec2.Zero;
            Vec2 vdc1 = Vec2.Zero, vdc0 = Vec2.Zero;
            // The front view hatches two quadrilaterals for the slab, as one hatch with two
            // boundaries.
            if (dcIsUse)
            {
                dcl1 = dianCeng.GetWorldPos(42, dxf_matrix, DxfModel.DxfViewType.Front);
                dcl0 = dianCeng.GetWorldPos(43, dxf_matrix, DxfModel.DxfViewType.Front);
                dcr1 = dianCeng.GetWorldPos(37, dxf_matrix, DxfModel.DxfViewType.Front);
                dcr0 = dianCeng.GetWorldPos(36, dxf_matrix, DxfModel.DxfViewType.Front);
                vdcl = dianCeng.GetWorldPos(6, dxf_matrix, DxfModel.DxfViewType.Front);
                vdcr = dianCeng.GetWorldPos(7, dxf_matrix, DxfModel.DxfViewType.Front);
                vdc1 = dianCeng.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Front);
                vdc0 = dianCeng.GetWorldPos(0, dxf_matrix, DxfModel.DxfViewType.Front);

                LwPolyline lwpolyl = GetDxfFace(layer, true, dcl1, dcl0, dcr0, dcr1);
                LwPolyline lwpolyr = GetDxfFace(layer, true, vdcl, vdcr, vdc0, vdc1);
                HatchPattern harchPattDcl = DxfUtils.LoadHatchPattern("acad2", "卵石");

                harchPattDcl.Scale = 0.5;
                dxf.AddEntity(GetDxfHatch(harchPattDcl, layer, lwpolyl, lwpolyr));

                // Here disX takes the vertical overhang below p1 and disY the horizontal one
                // beside p1, the reverse of the Ⅱ-Ⅱ usage.
                disX = Math.Abs(vdc0.Y - p1.Y);
                disY = Math.Abs(vdc0.X - p1.X);
            }

            layer = "换基";
            Vec2 hjl1 = Vec2.Zero, hjl0 = Vec2.Zero;
            Vec2 hjr1 = Vec2.Zero, hjr0 = Vec2.Zero;
            Vec2 vhjl = Vec2.Zero, vhjr = Vec2.Zero;
            Vec2 vhj1 = Vec2.Zero, vhj0 = Vec2.Zero;
            if (hjIsUse)
            {
                hjl1 = huanJi.GetWorldPos(42, dxf_matrix, DxfModel.DxfViewType.Front);
                hjl0 = huanJi.GetWorldPos(43, dxf_matrix, DxfModel.DxfViewType.Front);
                hjr1 = huanJi.GetWorldPos(37, dxf_matrix, DxfModel.DxfViewType.Front);
                hjr0 = huanJi.GetWorldPos(36, dxf_matrix, DxfModel.DxfViewType.Front);
                vhjl = huanJi.GetWorldPos(6, dxf_matrix, DxfModel.DxfViewType.Front);
                vhjr = huanJi.GetWorldPos(7, dxf_matrix, DxfModel.DxfViewType.Front);
                vhj1 = huanJi.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Front);
                vhj0 = huanJi.GetWorldPos(0, dxf_matrix, DxfModel.DxfViewType.Front);

                LwPolyline lwpolyl = GetDxfFace(layer, true, hjl1, hjl0, hjr0, hjr1);
                LwPolyline lwpolyr = GetDxfFace(layer, true, vhjl, vhjr, vhj0, vhj1);
                HatchPattern harchPattHjl = DxfUtils.LoadHatchPattern("acad2", "砂卵石及砂砾石");

                harchPattHjl.Scale = 0.5;
                dxf.AddEntity(GetDxfHatch(harchPattHjl, layer, lwpolyl, lwpolyr));

                // When huanJi is on, its overhang overrides the dianCeng values, as in Ⅱ-Ⅱ.
                disX = Math.Abs(vhj0.Y - p1.Y);
                disY = Math.Abs(vhj0.X - p1.X);
            }


            layer = "标注2";

            double horH = distanceBottom;
            double lenH = 0.6;
            // The ground line is drawn distanceBottom below the pipe's lower edge at each end: v1
            // - dir1·r on the left and v3_1 on the right. Each tick is lenH = 0.6 long.
            Vec2 v18 = v1 - dir1 * r - new Vec2(0, horH);
            Vec2 v19 = v3_1 - new Vec2(0, horH);
            Vec2 v20 = v18 + new Vec2(-lenH, 0);
            Vec2 v21 = v19 + new Vec2(lenH, 0);

            Vec2 v22 = (v18 + v20) * 0.5;
            Vec2 v23 = (v19 + v21) * 0.5;
            dxf.AddEntity(GetDxfLine(v18, v20, layer));
            dxf.AddEntity(GetDxfLine(v19, v21, layer));

            dxf.AddEntity(GetDxfText(v22, "原地面", layer, 0.15, 0, TextAlignment.BaselineCenter));
            dxf.AddEntity(GetDxfText(v23, "原地面", layer, 0.15, 0, TextAlignment.BaselineCenter));

            // 地面符号
            BlockPrefab blockPrefab1 = DxfUtils.LoadBlock("地面线");
            BlockPrefab blockPrefab2 = DxfUtils.LoadBlock("地面线");
            Insert insert1 = new Insert(blockPrefab1.block);
            insert1.Layer = new Layer(layer);
            insert1.Position = new Vec3(v22.X, v22.Y, 0);
            insert1.Rotation = 0;
            insert1.Scale = new Vec3(1, 1, 1) * lenH / blockPrefab1.width;

            Insert insert2 = new Insert(blockPrefab2.block);
            insert2.Layer = new Layer(layer);
            insert2.Position = new Vec3(v23.X, v23.Y, 0);
            insert2.Rotation = 0;
            insert2.Scale = new Vec3(1, 1, 1) * lenH / blockPrefab2.width;

            dxf.AddEntity(insert1);
            dxf.AddEntity(insert2);


            // Angle annotation: the dimension measures from horizontal at v4 toward v2 with radius
            // 3, beside a 3.5-long horizontal reference line.
            layer = "标注-角度";
            dxf.AddEntity(GetDxfAngular2LineDimension(v4, v2, v4, v4 + new Vec2(1, 0), 3, "", layer));

            // A dashed open polyline traces the pipe centreline, extended 2 units beyond v1
            // against dir3 and 2 units beyond v2 against v10.
            List<Vec2> vsf = new List<Vec2>();
            vsf.Add(v1 - dir3 * 2);
            vsf.Add(v1);
            vsf.AddRange(vs);
            vsf.Add(v2);
            vsf.Add(v2 - v10 * 2);
            dxf.AddEntity(GetDxfFace(layer, false, vsf.ToArray()));
            dxf.AddEntity(GetDxfLine(v4, v4 + new Vec2(1, 0) * 3.5, layer));

            // The layer is set to dashed linetype and ACI colour 20 after all its entities exist.
            SetDocumentLayer(dxf, layer, Linetype.Dashed);
            SetDocumentLayer(dxf, layer, new AciColor(20));


            layer = "标注";

            // Left-side vertical dimensions sit at disY + 2 along p1.X; right-side ones at disY +
            // 1 along p7.X.
            double offSideDis = disY + 2;
            double offSideDis1 = disY + 1;
            // Down the left side: the top p11, vertex 3, the pipe edges v1_ and v3_1, the ground
            // line v23, then vertices 0 and 2.
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p1.X, p11.Y), new Vec2(p1.X, p3.Y), offSideDis, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p1.X, p3.Y), new Vec2(p1.X, v1_.Y), offSideDis, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p1.X, v1_.Y), new Vec2(p1.X, v3_1.Y), offSideDis, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p1.X, v3_1.Y), new Vec2(p1.X, v23.Y), offSideDis, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p1.X, v23.Y), new Vec2(p1.X, p0.Y), offSideDis, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p1.X, p0.Y), new Vec2(p1.X, p2.Y), offSideDis, "", layer)));
            // Right side: the left pipe leg's edges v14 and v15 split the height between p12 and
            // p7.
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p7.X, v14.Y), new Vec2(p7.X, p12.Y), offSideDis1, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p7.X, v15.Y), new Vec2(p7.X, v14.Y), offSideDis1, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p7.X, p7.Y), new Vec2(p7.X, v15.Y), offSideDis1, "", layer)));

            // tmpd1 and tmpd4 step down through each enabled slab's bottom on the left and right
            // sides respectively.
            double tmpd1 = p1.Y;
            double tmpd4 = p7.Y;
            if (dcIsUse)
            {
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p1.X, tmpd1), new Vec2(p1.X, vdc0.Y), offSideDis, "", layer))));
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p7.X, dcl0.Y), new Vec2(p7.X, tmpd4), offSideDis1, "", layer))));
                tmpd1 = vdc0.Y;
                tmpd4 = dcl0.Y;
            }
            if (hjIsUse)
            {
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p1.X, tmpd1), new Vec2(p1.X, vhj0.Y), offSideDis, "", layer))));
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p7.X, hjl0.Y), new Vec2(p7.X, tmpd4), offSideDis1, "", layer))));
                tmpd1 = vhj0.Y;
                tmpd4 = hjl0.Y;
            }


            // Horizontal dimensions run below at disX + 0.3; the overall width is drawn at disX +
            // 0.55.
            double offHorDis = disX + 0.3;
            double offHorDis1 = disX + 0.55;
            // The top-edge dimensions use a fixed 0.3 offset, unaffected by the slabs.
            double oldc2 = 0.3;
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p1.X, p1.Y), new Vec2(p2.X, p1.Y), offHorDis, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p0.X, p1.Y), new Vec2(p7.X, p1.Y), offHorDis, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p12.X, p11.Y), new Vec2(p11.X, p11.Y), oldc2, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p11.X, p11.Y), new Vec2(p3.X, p11.Y), oldc2, "", layer)));

            // oldv1 starts at the right edge p7 and oldv2 at the left edge p1; each enabled slab
            // widens them, so the final dimension spans the outermost edges.
            double oldv1 = p7.X;
            double oldv2 = p1.X;
            if (dcIsUse)
            {
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(vdc0.X, p1.Y), new Vec2(oldv2, p1.Y), offHorDis, "", layer))));
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(oldv1, p1.Y), new Vec2(dcl0.X, p1.Y), offHorDis, "", layer))));
                oldv1 = dcl0.X;
                oldv2 = vdc0.X;
            }
            if (hjIsUse)
            {
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(vhj0.X, p1.Y), new Vec2(oldv2, p1.Y), offHorDis, "", layer))));
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(oldv1, p1.Y), new Vec2(hjl0.X, p1.Y), offHorDis, "", layer))));
                oldv1 = hjl0.X;
                oldv2 = vhj0.X;
            }
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(oldv2, p1.Y), new Vec2(oldv1, p1.Y), offHorDis1, "", layer)));
        }

        /// <summary>  按距离在折线上插值取点及其法线方向  </summary>
        private bool LerpPoint(List<Vec2> points, List<double> startList, List<double> distanceList, double totalDistance, ref int index, double distance, out Vec2 point, out Vec2 direction)
        {
            point = Vec2.Zero;
            direction = Vec2.Zero;

            // False when distance exceeds totalDistance or no segment is left, leaving point and
            // direction zero.
            if (distance > totalDistance) { return false; }
            if (index >= points.Count - 1) { return false; }

            double start = startList[index];
            double end = start + distanceList[index];

            // The interval is half-open, so a distance equal to a segment's end falls into the
            // next segment. A zero-length segment never matches, which avoids dividing by zero.
            if (distance >= start && distance < end)
            {
                // Example: start 2, segment length 4, distance 3 → u = 0.25, so the point lies a
                // quarter of the way along.
                double u = (distance - start) / (end - start);
                point = Vec2Lerp(points[index], points[index + 1], u);
                // The returned direction is the segment turned by π/2 and normalised, i.e.
                // perpendicular to the centreline; the tick marks are drawn along it.
                direction = Vec2.Normalize(Vec2.Rotate(points[index + 1] - points[index], Math.PI / 2));
                return true;
            }
            else
            {
                // Moves to the next segment and retries. Recursion depth grows by one per skipped
                // segment.
                index++;
                return LerpPoint(points, startList, distanceList, totalDistance, ref index, distance, out point, out direction);
            }
        }

        /// <summary>  生成俯视图  </summary>
        private void SetFuShiTu()
        {
            // The top view; the zhenDun vertices here are fetched without dxf_matrix, while the
            // slab vertices below pass it.
            DxfDocument dxf = GetDxfDocument("俯视图");
            string layer = "";

            // 镇墩
            layer = "镇墩";
            Vec2 p30 = zhenDun.GetWorldPos(30, DxfModel.DxfViewType.Top);
            Vec2 p12 = zhenDun.GetWorldPos(12, DxfModel.DxfViewType.Top);
            Vec2 p23 = zhenDun.GetWorldPos(23, DxfModel.DxfViewType.Top);
            Vec2 p3 = zhenDun.GetWorldPos(3, DxfModel.DxfViewType.Top);
            Vec2 p27 = zhenDun.GetWorldPos(27, DxfModel.DxfViewType.Top);
            Vec2 p11 = zhenDun.GetWorldPos(11, DxfModel.DxfViewType.Top);
            // Two closed quadrilaterals share the p30–p12 edge and outline the zhenDun plan.
            dxf.AddEntity(GetDxfFace(layer, true, p30, p12, p3, p23));
            dxf.AddEntity(GetDxfFace(layer, true, p30, p12, p11, p27));


            // 管道圆环
            double r = 0.5 * diameter / 1000f;
            Vec2 p80 = zhenDun.GetWorldPos(80, DxfModel.DxfViewType.Top);
            // The pipe runs horizontally from p80 to p73, a copy shifted by the width of p30–p23.
            // Points ±r in y give a pipe band one diameter wide.
            Vec2 p73 = p80 + new Vec2(p23.X - p30.X, 0);
            Vec2 p80_1 = p80 + new Vec2(0, r);
            Vec2 p80_2 = p80 - new Vec2(0, r);
            Vec2 p73_1 = p73 + new Vec2(0, r);
            Vec2 p73_2 = p73 - new Vec2(0, r);
            dxf.AddEntity(GetDxfFace(layer, true, p80_1, p80_2, p73_2, p73_1));


            BlockPrefab blockPrefabL = DxfUtils.LoadBlock("管道左");
            BlockPrefab blockPrefabR = DxfUtils.LoadBlock("管道右");
            Insert insert1 = new Insert(blockPrefabL.block);
            insert1.Layer = new Layer(layer);
            insert1.Position = new Vec3(p80.X, p80.Y, 0);
            // The end blocks use x scale 0.7 and diameter over block height.
            insert1.Scale = new Vec3(0.7, 1, 1) * r * 2 / blockPrefabL.height;
            dxf.AddEntity(insert1);

            Insert insert2 = new Insert(blockPrefabR.block);
            insert2.Layer = new Layer(layer);
            insert2.Position = new Vec3(p73.X, p73.Y, 0);
            insert2.Scale = new Vec3(0.7, 1, 1) * r * 2 / blockPrefabL.height;
            dxf.AddEntity(insert2);

            BlockPrefab blockPrefabLRC = DxfUtils.LoadBlock("止推环");
            Insert insert3 = new Insert(blockPrefabLRC.block);
            insert3.Layer = new Layer(layer);
            insert3.Position = new Vec3(0, 0, 0);
            // This block is placed at the origin and scaled so its height is 2.5 radii, e.g. 1.25
            // for r = 0.5.
            insert3.Scale = new Vec3(1, 1, 1) * r * 2.5f / blockPrefabLRC.height;
            dxf.AddEntity(insert3);

            // 半坡比
            BlockPrefab blockPrefab = DxfUtils.LoadBlock("坡比");
            Vec2 vMid = 0.5 * (p27 + p11);

            Insert insert6 = new Insert(blockPrefab.block);
            insert6.Layer = new Layer(layer);
            insert6.Position = new Vec3(vMid.X, vMid.Y, 0);
            insert6.Scale = new Vec3(1, 0.8, 1) * r * 2 * 0.5 / blockPrefab.width;
            // Rotated 90° from the Ⅱ-Ⅱ placement so it lines up with the p27–p11 edge in plan.
            insert6.Rotation = 90;

            dxf.AddEntity(insert6);


            // 垫层和换基
            bool dcIsUse = dianCengIsUse;
            bool hjIsUse = huanJiIsUse;
            double disX = 0;
            double disY = 0;

            Vec2 dcr1 = Vec2.Zero, dcr0 = Vec2.Zero;
            Vec2 vdcr = Vec2.Zero, vdci = Vec2.Zero;
            Vec2 hjr1 = Vec2.Zero, hjr0 = Vec2.Zero;
            Vec2 vhjr = Vec2.Zero, vhji = Vec2.Zero;

            // Each enabled slab adds one outline. huanJi is processed last, so its overhang
            // decides disX and disY when both are on.
            if (dcIsUse)
            {
                layer = "垫层";
                dcr1 = dianCeng.GetWorldPos(44, dxf_matrix, DxfModel.DxfViewType.Top);
                dcr0 = dianCeng.GetWorldPos(42, dxf_matrix, DxfModel.DxfViewType.Top);
                vdcr = dianCeng.GetWorldPos(5, dxf_matrix, DxfModel.DxfViewType.Top);
                vdci = dianCeng.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Top);

                dxf.AddEntity(GetDxfFace(layer, true, dcr1, dcr0, vdci, vdcr));

                disX = Math.Abs(vdci.Y - p3.Y);
                disY = Math.Abs(vdci.X - p3.X);
            }

            if (hjIsUse)
            {
                layer = "换基";
                hjr1 = huanJi.GetWorldPos(44, dxf_matrix, DxfModel.DxfViewType.Top);
                hjr0 = huanJi.GetWorldPos(42, dxf_matrix, DxfModel.DxfViewType.Top);
                vhjr = huanJi.GetWorldPos(5, dxf_matrix, DxfModel.DxfViewType.Top);
                vhji = huanJi.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Top);
                dxf.AddEntity(GetDxfFace(layer, true, hjr1, hjr0, vhji, vhjr));
                disX = Math.Abs(vhji.Y - p3.Y);
                disY = Math.Abs(vhji.X - p3.X);
            }

            layer = "标注";

            // 尺寸标注
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p11.X, p3.Y), new Vec2(p12.X, p3.Y), disX + 0.2, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p3.X, p3.Y), new Vec2(p11.X, p3.Y), disX + 0.2, "", layer)));


            double oldv1 = p12.X;
            double oldv2 = p3.X;
            if (dcIsUse)
            {
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(vdci.X, p3.Y), new Vec2(oldv2, p3.Y), disX + 0.2, "", layer))));
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(oldv1, p3.Y), new Vec2(dcr0.X, p3.Y), disX + 0.2, "", layer))));
                oldv1 = dcr0.X;
                oldv2 = vdci.X;
            }
            if (hjIsUse)
            {
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(vhji.X, p3.Y), new Vec2(oldv2, p3.Y), disX + 0.2, "", layer))));
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(oldv1, p3.Y), new Vec2(hjr0.X, p3.Y), disX + 0.2, "", layer))));
                oldv1 = hjr0.X;
                oldv2 = vhji.X;
            }
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(oldv2, p3.Y), new Vec2(oldv1, p3.Y), disX + 0.45, "", layer)));


            // Vertical chain at disY + 1.2 split at the pipe edges p73_1 and p73_2; the overall
            // height goes at +0.3 more.
            double offHorDis = disY + 1.2;
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p3.X, p23.Y), new Vec2(p3.X, p73_1.Y), offHorDis, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p3.X, p73_1.Y), new Vec2(p3.X, p73_2.Y), offHorDis, "", layer)));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p3.X, p73_2.Y), new Vec2(p3.X, p3.Y), offHorDis, "", layer)));

            // oldd1 moves up to each slab's upper edge and oldd2 down to each lower edge, so the
            // last dimension covers the whole footprint.
            double oldd1 = p23.Y;
            double oldd2 = p3.Y;
            if (dcIsUse)
            {
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p3.X, vdcr.Y), new Vec2(p3.X, oldd1), offHorDis, "", layer))));
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p3.X, oldd2), new Vec2(p3.X, vdci.Y), offHorDis, "", layer))));
                oldd1 = vdcr.Y;
                oldd2 = vdci.Y;
            }
            if (hjIsUse)
            {
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p3.X, vhjr.Y), new Vec2(p3.X, oldd1), offHorDis, "", layer))));
                dxf.AddEntity(SetDimensionTextInside(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p3.X, oldd2), new Vec2(p3.X, vhji.Y), offHorDis, "", layer))));
                oldd1 = vhjr.Y;
                oldd2 = vhji.Y;
            }
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(new Vec2(p3.X, oldd1), new Vec2(p3.X, oldd2), offHorDis + 0.3, "", layer)));


            layer = "标注2";

            // 断面图
            dxf.AddEntity(GetDxfSectionDimension(Vec2.Zero, width + (disY * 2) + 4, 0, 0.2, "I", layer));
            dxf.AddEntity(GetDxfSectionDimension((p23 + p3) * 0.5, Vec2.Distance(p23, p3) + (disX * 2) + 2, -90, 0.2, "Ⅱ", layer));

        }

        /// <summary>  设置图纸坐标矩阵  </summary>
        private void SetToCoordinateMatrix()
        {
            // Uses the model's own position and axes, so the top view and I-I follow the object's
            // placement and rotation.
            Vector3 p = transform.position;
            Vector3 dir1 = transform.right;
            Vector3 dir2 = transform.up;
            Vector3 dir3 = transform.forward;

            dxf_matrix = GetCoordinateMatrix(p, dir1, dir2, dir3, Vector3.one);
        }

        private void SetToCoordinateMatrix2_2()
        {
            // Negating right and forward mirrors the view, so Ⅱ-Ⅱ is drawn as seen from the
            // opposite side with up unchanged.
            Vector3 p = transform.position;
            Vector3 dir1 = -transform.right;
            Vector3 dir2 = transform.up;
            Vector3 dir3 = -transform.forward;

            dxf_matrix = GetCoordinateMatrix(p, dir1, dir2, dir3, Vector3.one);
        }

        /// <summary>  设置镇墩材料信息  </summary>
        private void SetToZhenDunCost()
        {
            // Needs zhenDunMat and the zhenDun instance to be set, so Generate must have run
            // before GenerateCost.
            MaterialsObj mObj = new MaterialsObj();
            mObj.Mat = zhenDunMat;
            mObj.Name = zhenDunMat.name;
            mObj.Code = zhenDunCode;
            mObj.Freezing = zhenDunF;
            mObj.Impervious = zhenDunW;
            zhenDun.materialsObj = mObj;

            zhenDunCond = GetMatConditions(zhenDunMat.name, "");
        }

        /// <summary>  设置垫层材料信息  </summary>
        private void SetToDiBanCost()
        {
            // Same pattern for dianCeng. The object is filled even when dianCengIsUse is false,
            // because the component always exists.
            MaterialsObj mObj = new MaterialsObj();
            mObj.Mat = dianCengMat;
            mObj.Name = dianCengMat.name;
            mObj.Code = dianCengCode;
            mObj.Freezing = dianCengF;
            mObj.Impervious = dianCengW;
            dianCeng.materialsObj = mObj;

            dianCengCond = GetMatConditions(dianCengMat.name, "");
        }

        /// <summary>  设置换基材料信息  </summary>
        private void SetToHuanJiCost()
        {
            // huanJi gets a name and code but no freeze or impervious grade, and no conditions
            // string.
            MaterialsObj mObj = new MaterialsObj();
            mObj.Mat = huanJiMat;
            mObj.Name = huanJiMat.name;
            mObj.Code = huanJiCode;

            huanJi.materialsObj = mObj;
        }

        /// <summary>  计算止推环重量并设置编码  </summary>
        private void SetToZhiTuiHuanCost()
        {
            // Outer radius = pipe radius + 0.15 × diameter. Example: diameter 1000 → 0.5 + 0.15 =
            // 0.65. The ring area is π(0.65² - 0.5²) × 0.01 ≈ 0.00542, then it is multiplied by
            // metal density and 5.
            float right_r = diameter * 0.15f / 1000 + radius;
            float area_zhiTuiHuan = Mathf.PI * (right_r * right_r - radius * radius) * 0.01f;
            weight_zhiTuiHuan = area_zhiTuiHuan * CommonUtils.metalDensity * 5;
            zhiTuiHuanCode = CommonUtils.materialsStandardFactory.GetComponentMats("加劲环", "钢").code;
        }

        /// <summary>  生成造价信息  </summary>
        public override void GenerateCost()
        {
            // Each step reads an instance created by Generate; radius must already be set for the
            // ring weight.
            SetToZhenDunCost();
            SetToDiBanCost();
            SetToHuanJiCost();
            SetToZhiTuiHuanCost();
        }

        /// <summary>  生成自锚式镇墩并设置参数  </summary>
        private void SetToZhenDun()
        {
            // Cached here so SetToDianCeng and SetToZhiTuiHuanCost can reuse it.
            radius = diameter * 0.5f / 1000f;

            // A new clone parented to this model; mat_cache receives the same material as
            // material.
            zhenDun = Instantiate(zhenDunPrefabs);
            zhenDun.transform.SetParent(transform);
            zhenDun.name = "镇墩";

            zhenDun.material = zhenDun.mat_cache = zhenDunMat;

            zhenDun.diameter = diameter;
            zhenDun.depth = depth;
            zhenDun.width = width;
            zhenDun.length = length;
            zhenDun.distanceTop = distanceTop;
            zhenDun.distanceBottom = distanceBottom;
            zhenDun.dropBottom = dropBottom;
            zhenDun.angle = angle;

            // Every shape parameter must be assigned before this call, since the component builds
            // its geometry from them.
            zhenDun.Generate(new Vector3(0, 0, 0));

            // Read back only after Generate, because the component produces the value itself.
            depthInport = zhenDun.depthInport;

            // Two separate records with the same name and material go into LstMaterials and
            // LstMats.
            MaterialObject mObj = new MaterialObject();
            MaterialObject mObj1 = new MaterialObject(); //统一工程量的数据结构
            mObj.name = mObj1.name = zhenDun.name;
            mObj.mat = mObj1.mat = zhenDunMat;
            LstMaterials.Add(mObj);
            LstMats.Add(mObj1);

            lstComponents.Add(zhenDun);
        }

        /// <summary>  生成垫层并设置参数  </summary>
        private void SetToDianCeng()
        {
            // When the slab is disabled, thickness and edge become 0, so it still exists but adds
            // no size and no offset to huanJi.
            float H = thickness_dianCeng;
            float e = edge_dianCeng;

            if (!dianCengIsUse)
            {
                H = 0;
                e = 0;
            }

            dianCeng = Instantiate(dianCengPrefabs);
            dianCeng.transform.SetParent(transform);
            dianCeng.name = "垫层";

            dianCeng.material = dianCeng.mat_cache = dianCengMat;

            dianCeng.length1 = dianCeng.length2 = 0f;
            // length3 + length4 + length5 = length + 2e. Example: length 3, dropBottom 0.6, e 0.1
            // → 1.3 + 0.6 + 1.3 = 3.2, and width becomes 3.2.
            dianCeng.length3 = dianCeng.length5 = length / 2 - dropBottom / 2 + e;
            dianCeng.length4 = dropBottom;
            dianCeng.width = width + e * 2;
            dianCeng.thickness = H;
            dianCeng.ratioR = 1;
            // The slab top sits below the pipe: -radius - distanceBottom - depthInport. With the
            // defaults and radius 0.5 that is -1.1 - depthInport.
            posHuanJiY = -radius - distanceBottom - depthInport;
            // The start point is pulled back by half the length plus e in x and by half the width
            // plus e in z.
            dianCeng.Generate(new Vector3(-length / 2 - e, posHuanJiY, -width / 2 - e));
            // Lowered by the slab thickness so huanJi starts at dianCeng's bottom, e.g. 0.1 lower.
            // If dianCeng is off, H is 0 and huanJi starts at dianCeng's top level.
            posHuanJiY -= H;
            MaterialObject mObj = new MaterialObject();
            MaterialObject mObj1 = new MaterialObject(); //统一工程量的数据结构
            mObj.name = mObj1.name = dianCeng.name;
            mObj.mat = mObj1.mat = dianCengMat;
            LstMaterials.Add(mObj);
            LstMats.Add(mObj1);

            lstComponents.Add(dianCeng);
        }

        /// <summary>  生成换基并设置参数  </summary>
        private void SetToHuanJi()
        {
            // Same collapse rule as dianCeng, using the huanJi thickness and edge.
            float H = thickness_huanJi;
            float e = edge_huanJi;

            if (!huanJiIsUse)
            {
                H = 0;
                e = 0;
            }

            huanJi = Instantiate(huanJiPrefabs);
            huanJi.transform.SetParent(transform);
            huanJi.name = "换基";

            huanJi.material = huanJi.mat_cache = huanJiMat;

            // The footprint follows the dianCeng formulas with the huanJi edge, e.g. e = 0.5 gives
            // 1.7 + 0.6 + 1.7 = 4.0 long and 4.0 wide.
            huanJi.length1 = huanJi.length2 = 0f;
            huanJi.length3 = huanJi.length5 = length / 2 - dropBottom / 2 + e;
            huanJi.length4 = dropBottom;
            huanJi.width = width + e * 2;
            huanJi.thickness = H;
            huanJi.ratioR = 1;
            // Placed at posHuanJiY, so SetToDianCeng must have run first in the same Generate.
            huanJi.Generate(new Vector3(-length / 2 - e, posHuanJiY, -width / 2 - e));

            MaterialObject mObj = new MaterialObject();
            MaterialObject mObj1 = new MaterialObject(); //统一工程量的数据结构
            mObj.name = mObj1.name = huanJi.name;
            mObj.mat = mObj1.mat = huanJiMat;
            LstMaterials.Add(mObj);
            LstMats.Add(mObj1);

            lstComponents.Add(huanJi);
        }

        /// <summary>  生成模型  </summary>
        /// <param name="uIPosition">模型默认在视图中的位置</param>
        public override void Generate(Vector3 uIPosition)
        {
            // The lists are emptied before rebuilding so repeated calls do not pile up entries
            // from earlier runs.
            Init();

            // Held false while the parts are rebuilt and set true once all three exist.
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.BUILD;

            // 生成模型
            SetToZhenDun();
            // Fixed order: SetToZhenDun sets radius and depthInport, SetToDianCeng uses them and
            // sets posHuanJiY, and SetToHuanJi reads that.
            SetToDianCeng();
            SetToHuanJi();

            complete = true;

            cameraDistance = 20;

            // The width label line sits at y = radius + distanceTop, e.g. 0.5 + 0.8 = 1.3, along
            // the +x end. Its text reads e.g. "宽:3m".
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, diameter / 2000 + distanceTop, width / 2), new Vector3(length / 2, diameter / 2000 + distanceTop, -width / 2), new Vector3(0, 1, 0), "宽:" + width + "m");
            // The length label line runs along the -z side at y = 0 and points in -z.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, 0, -width / 2), new Vector3(-length / 2, 0, -width / 2), new Vector3(0, 0, -1), "长:" + length + "m");

            // Placement happens last, after the geometry and label lines are built around the
            // local origin.
            SetToPositionRotation(new Vector3(uIPosition.x, uIPosition.y, uIPosition.z), 0);

        }

        void LateUpdate()
        {
            if (!complete) { return; }

            // When the main camera has no ModelCamera component, logs and returns without removing
            // lines.
            if (Camera.main.GetComponent<ModelCamera>() == null) { Debug.Log("主摄像头未找到"); return; }

            // Runs every frame once complete is true and the camera check passes.
            DestroyModelLine();
        }

        /// <summary>  是否允许合并构建  </summary>
        public override bool CheckCombineComponents(BaseMultiComponent component)
        {
            // The check is by exact game object name, so only the two listed names allow
            // combining.
            string name = component.gameObject.name;
            if (name == "池壁" || name == "截水墙")
            {
                return true;
            }

            return false;
        }
    }
}
