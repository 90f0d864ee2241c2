/*
 * Builds a rectangular water reservoir as a tree of prefab components under this object, records
 * the material, code and condition data of each part, and exports a plan view and an A-A section
 * as DXF drawings. Generate clears the shared lists, picks the inside width from volume and then
 * runs the builders in a fixed order, because later builders read values that earlier ones set:
 * high_tongFeng, high_jinRenKong, chiBi, chiBiCode and the pos_* pipe heights. Every builder that
 * appends to LstMaterials, LstMats or lstComponents appends to all three in step, so one index
 * finds the same part in each and touMingId1/touMingId2 stay valid. GenerateDxf reads chiBi and
 * width, which Generate sets, and then takes all its reference points from the wall mesh vertices.
 * LateUpdate switches the wall and the insulation shell to a see-through material and turns off
 * their colliders while the camera is close.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Bim.Component;
using netDxf;
using netDxf.Entities;

namespace Bim.Model
{
/// <summary>
/// 矩形蓄水池
/// </summary>
public class JuXingXuShuiChiModel : BaseModel
{
    #region Dxf图纸的成员变量
    /// <summary>
    /// Outlines kept from the drawing pass: faceTop1 and faceTop2 are the inner and outer wall
    /// squares of the plan, faceFront1 and faceFront2 the inner and outer section outlines, and
    /// faceFront3 the bedding; clones of them are the hatch boundaries.
    /// </summary>
    LwPolyline faceTop1;
    LwPolyline faceTop2;
    LwPolyline faceFront1;
    LwPolyline faceFront2;
    LwPolyline faceFront3;
    /// <summary>
    /// World vertices of the wall mesh mapped through dxf_matrix in GenerateDxf; both drawing
    /// methods take their positions as offsets from fixed indexes into this array.
    /// </summary>
    Vector3[] vertices;
    #endregion
    #region 配置参数
    /// <summary>
    /// Only the exact values 20 and 30 are mapped to an inside width in Generate (3.5 m and 4 m);
    /// any other value leaves width as it already was.
    /// </summary>
    public float volume = 20;//蓄水池的容积
    /// <summary>
    /// In millimetres. SetShuiGuan puts the inlet value on the inlet joint's F side and the outlet
    /// value on the outlet joint's H side, and both go into the joint code lookups after the pipe
    /// loop.
    /// </summary>
    public float diameterPE_jin = 75;//PE进水管的直径
    public float diameterPE_chu = 75;//PE出水管的直径
    /// <summary>
    /// Wall thickness of the manhole cylinder in metres; the section drawing insets the inner
    /// manhole outline by it and labels it in millimetres, 0.2 giving 200.
    /// </summary>
    public float thickness_kong = 0.2f;//进人孔墙的厚度
    #endregion
    #region 计算参数
    public float diJiYingLi;//地基应力
    #endregion
    #region 材质
    [Header("检修孔")]
    public Material jinRenKongMat;
    [Header("顶盖")]
    public Material chiDingMat;
    [Header("池壁")]
    public Material chiBiMat;
    [Header("底板")]
    public Material chiDiMat;
    [Header("垫层")]
    public Material dianCengMat;
    [Header("集水坑")]
    public Material jiShuiKengMat;
    [Header("透明")]
    public Material touMingMat;
    [Header("PE管")]
    public Material PEMat;
    [Header("PVC管")]
    public Material PVCMat;
    [Header("钢筋")]
    public Material gangJingMat;
    [Header("钢管")]
    public Material gangGuanMat;
    [Header("铸铁")]
    public Material zhuTieMat;
    #endregion
    #region 绘画参数
    /// <summary>
    /// Inside water depth in metres; the wall, base, sump and ladder placements and the outlet and
    /// flush pipe heights are all measured down from the roof top with it.
    /// </summary>
    float depth=2.8f;
    /// <summary>
    /// Inside width in metres, set in Generate from volume; the plan is square because the builders
    /// give this one value to both width and length.
    /// </summary>
    float width ;
    /// <summary>
    /// Thickness in metres used for the walls, the roof slab and the sump's walls and floor; it
    /// also selects the wall material code in SetChiBi.
    /// </summary>
    float thickness_bi=0.2f;//池壁的厚度
    float thickness_di=0.25f;//池底的厚度 
    float thickness_dianCeng=0.1f;//垫层的厚度
    /// <summary>
    /// Sump plan size and depth in metres; the sump is square, placed against the +x wall and
    /// centred on z, and the base and bedding get a matching hole.
    /// </summary>
    float width_keng=0.8f;
    float high_keng=0.5f;
    /// <summary>
    /// In millimetres like the pipe diameters; geometry divides by 1000 for metres (1000 gives 1 m)
    /// or by 2000 for a radius, while labels print the millimetre value.
    /// </summary>
    float diameter_kong=1000;//孔盖的直径
    /// <summary>
    /// Set by SetToJingRenKong as 0.7 + high_fuTu + 0.25, which is 1.95 m with the default cover
    /// depth, and read only by the section drawing.
    /// </summary>
    float high_jinRenKong;
    /// <summary>
    /// Soil cover depth in metres; it feeds both high_tongFeng and high_jinRenKong, and the section
    /// draws the ground line and its 1:1.15 slope ends from it.
    /// </summary>
    public float high_fuTu=1;//进人孔覆土高度
    public float diameter_tongFeng=200;//通风管直径
    /// <summary>
    /// Set by SetToTongFengGuan as high_fuTu + thickness_bi + 0.25 + 0.7, 2.15 m by default; the
    /// ladder, cover and manhole builders and the section title offset read it, so it must be set
    /// before them.
    /// </summary>
    float high_tongFeng;
    /// <summary>
    /// Steel pipe diameters in millimetres; SetShuiGuan turns them into radii by dividing by 2000
    /// (40 gives 0.02 m) and passes the millimetre values to the pipe components.
    /// </summary>
    float diameter_jin=40;//进水管直径
    float diameter_chu=40;//出水管直径
    float diameter_yi=80;//溢流管直径
    float diameter_chong=80;//冲砂管直径
    float diameterPE_yi=75;//PE溢流管直径
    float diameterPE_chong=75;//PE冲砂管直径
    /// <summary>
    /// Lengths of the four steel stubs in metres; each pipe's joint, and the PE pipes that follow
    /// it, are placed at local x equal to this length.
    /// </summary>
    float length_jin=1;
    float length_chu=1;
    float length_yi=1;
    float length_chong=1;
    /// <summary>
    /// lengthPE_yi is overwritten by SetShuiGuan with the total length of the PE overflow bend;
    /// lengthPE_chong plus 2 gives the PE flush pipe length.
    /// </summary>
    float lengthPE_yi=1;
    float lengthPE_chong=1;
    /// <summary>
    /// Distance in metres along the PE flush pipe to the tee; the gate valve sits just before it,
    /// and the two horizontal legs of the PE overflow bend add up to this same value.
    /// </summary>
    float distance_zhaFa=1;
    /// <summary>
    /// Radii and centre heights filled by SetShuiGuan. The heights are negative because the roof
    /// top is y = 0 and every pipe lies below it; Generate reads them for its scale lines and to
    /// set the final height.
    /// </summary>
    float radius_jing;
    float radius_chu;
    float radius_yi;
    float radius_chong;
    float pos_jin;
    float pos_yi;
    float pos_chu;
    float pos_chong;
    /// <summary>
    /// Insulation weight: the summed volume of the insulation shell and top times the factor looked
    /// up for the insulation code.
    /// </summary>
    float weight_baoWen;
    /// <summary>
    /// Indexes of the wall and the insulation shell, taken from LstMats.Count right after each is
    /// added; LateUpdate uses them on lstComponents, which works because the builders append to
    /// both lists in step.
    /// </summary>
    int touMingId1;
    int touMingId2;
    /// <summary>
    /// Becomes true after the first LateUpdate outside component display; it gates the
    /// camera-distance swap and tells the component-display branch that materials need restoring
    /// once.
    /// </summary>
    bool matIsChangeFlag;
    /// <summary>
    /// Cleared at the start of Generate and set only after every builder has run, so LateUpdate
    /// does nothing while the model is half built.
    /// </summary>
    bool complete;
    //配件模型
    public TongFengGuanComponent tongFengGuanPrefabs;
    public TaBuComponent PaTiPrefabs;
    /// <summary>
    /// The insulation shell is also instantiated from jiShuiKengPrefabs, so three parts share this
    /// component type: wall, sump and shell.
    /// </summary>
    public HuiXingTiComponent chiBiPrefabs;
    public HuiXingTiComponent jiShuiKengPrefabs;
    //组件配件
    public HuiXingTiComponent chiBi;
    /// <summary>
    /// Set by the first pass of SetBaoWenCeng; LateUpdate swaps its material and collider together
    /// with the wall's.
    /// </summary>
    public HuiXingTiComponent baoWenBi;
    /// <summary>
    /// The base and the bedding slab are both slabs with a square hole; dingBanPrefabs builds both
    /// the roof slab and the insulation top, each with the manhole opening.
    /// </summary>
    public DianCengLangDaoComponent diBanPrefabas;
    public DianCengLangDaoComponent dianCeng1Prefabs;
    public DingBanQuanShiComponent dingBanPrefabs;
    public LaBaKouComponent laBaKouPrefabs;
    public ShuiGuanComponent shuiGuanPrefabs;
    public LiFangTiComponent dianCeng2Prefabs;
    public YuanZhuTiComponent yuanZhuTiPrefabs;
    public YuanTong2Component jingRenKongPrefabs;
    public FangShuiTaoGuanComponent taoGuanPrefabs;
    public JieTouComponent jieTouPrefabs;
    public ZhaFaJieZhiComponent zhaFaPrefabs;
    public WanTouComponent wanTouPrefabs;
    public WanGuanComponent wanGuanPrefabs;
    public SanTongComponent sanTongPrefabs;
    //名称
    string gangTiName="铝合金爬梯";
    string tongFengGuanName="通风管DN200";
    string kongGaiName="铸铁盖板DN1000";
    string shuiWeiJiName="水位传示仪";
    //编码
    string jingAnZhiZuoCode = "40358";//膨胀螺栓
    string tieJianJiaGongCode = "40358";//铁件加工制作
    string chiDingCode = "40295";//复合预制承插框HHY-ZC-2
    /// <summary>
    /// Holds both candidate codes until SetChiBi replaces it with one chosen by wall thickness;
    /// SetJiShuiKeng then reuses whichever was chosen.
    /// </summary>
    string chiBiCode = "40293,40294";//抗渗现浇钢筋混凝土M≤10
    string chiDiCode = "40289";//抗渗现浇钢筋混凝土
    string jinRenKongCode = "40656";//人力顶推安装进人孔圆筒(D=800)
    string dianCengCode = "40137";//碎石垫层工程量
    string kongGaiCode = "ZTGB0001";//铸铁孔盖
    string tongFengGuanCode = "TFG0001";//通风管
    string gangTiCode = "PT0001";//爬梯
    string shuiWeiJiCode = "CHS0001";//水位传示仪
    string renGongWaTuⅣCode = "";//人工挖土方IV类土
    #endregion
    #region 图纸材料选项参数
    /// <summary>
    /// 孔盖材料
    /// </summary>
    public string kongGaiMat;
    /// <summary>
    /// 钢梯材料
    /// </summary>
    public string gangTiMat;
    /// <summary>
    /// 通风管材料
    /// </summary>
    public string tongFengGuanMat;
    /// <summary>
    /// 进水钢管材料
    /// </summary>
    public string jinShuiGuanMat;
    /// <summary>
    /// 溢水钢管材料
    /// </summary>
    public string yiShuiGuanMat;
    /// <summary>
    /// 出水钢管材料
    /// </summary>
    public string chuShuiGuanMat;
    /// <summary>
    /// 冲砂钢管材料
    /// </summary>
    public string chongShaGuanMat;
    /// <summary>
    /// 进水套管材料
    /// </summary>
    public string jinShuiTaoGuanMat;
    /// <summary>
    /// 溢水套管材料
    /// </summary>
    public string yiShuiTaoGuanMat;
    /// <summary>
    /// 出水套管材料
    /// </summary>
    public string chuShuiTaoGuanMat;
    /// <summary>
    /// 冲砂套管材料
    /// </summary>
    public string chongShaTaoGuanMat;
    /// <summary>
    /// 溢水管弯头材料
    /// </summary>
    public string yiShuiWanTouMat;
    /// <summary>
    /// 溢水管喇叭口材料
    /// </summary>
    public string yiShuiLaBaKouMat;
    /// <summary>
    /// 溢水管喇叭口支座材料
    /// </summary>
    public string yiShuiLaBaZhiZuoMat;
    /// <summary>
    /// 出水管弯头材料
    /// </summary>
    public string chuShuiWanTouMat;
    /// <summary>
    /// 出水管喇叭口材料
    /// </summary>
    public string chuShuiLaBaKouMat;
    /// <summary>
    /// 出水管喇叭口支座材料
    /// </summary>
    public string chuShuiLaBaZhiZuoMat;
    /// <summary>
    /// 柔性防腐保温层材料
    /// </summary>
    public string baoWenCengMat;
    /// <summary>
    /// 溢流PE管材料
    /// </summary>
    public string yiShuiGuanPEMat;
    /// <summary>
    /// 冲砂PE管材料
    /// </summary>
    public string chongShaGuanPEMat;
    /// <summary>
    /// 进水连接头材料
    /// </summary>
    public string jinShuiJieTouMat;
    /// <summary>
    /// 溢水连接头材料
    /// </summary>
    public string yiShuiJieTouMat;
    /// <summary>
    /// 出水连接头材料
    /// </summary>
    public string chuShuiJieTouMat;
    /// <summary>
    /// 冲沙连接头材料
    /// </summary>
    public string chongShaJieTouMat;
    /// <summary>
    /// 闸阀材料
    /// </summary>
    public string zhaFaMat;
    /// <summary>
    /// 弯头材料
    /// </summary>
    public string wanTouMat;
    /// <summary>
    /// 三通材料
    /// </summary>
    public string sanTongMat;
    /// <summary>
    /// 进水钢管连接方式
    /// </summary>
    public string jinShuiGuanConnect;
    /// <summary>
    /// 溢水钢管连接方式
    /// </summary>
    public string yiShuiGuanConnect;
    /// <summary>
    /// 出水钢管连接方式
    /// </summary>
    public string chuShuiGuanConnect;
    /// <summary>
    /// 冲水钢管连接方式
    /// </summary>
    public string chongShaGuanConnect;
    /// <summary>
    /// 溢水PE管连接方式
    /// </summary>
    public string yiShuiGuanPEConnect;
    /// <summary>
    /// 冲砂PE管连接方式
    /// </summary>
    public string chongShaGuanPEConnect;
    /// <summary>
    /// 进人孔材料
    /// </summary>
    public string jinRenKongCond;
    /// <summary>
    /// 池顶材料
    /// </summary>
    public string chiDingCond;
    /// <summary>
    /// 池壁材料
    /// </summary>
    public string chiBiCond;
    /// <summary>
    /// 池底材料
    /// </summary>
    public string chiDiCond;
    /// <summary>
    /// 垫层材料
    /// </summary>
    public string dianCengCond;
    /// <summary>
    /// 集水坑材料
    /// </summary>
    public string jiShuiKengCond;
    /// <summary>
    /// 进水钢管材料实际应用条件
    /// </summary>
    public string jinShuiGuanCond;
    /// <summary>
    /// 溢水钢管材料实际应用条件
    /// </summary>
    public string yiShuiGuanCond;
    /// <summary>
    /// 出水钢管材料实际应用条件
    /// </summary>
    public string chuShuiGuanCond;
    /// <summary>
    /// 冲沙管材料实际应用条件
    /// </summary>
    public string chongShaGuanCond;
    /// <summary>
    /// 溢水管PE材料实际应用条件
    /// </summary>
    public string yiShuiGuanPECond;
    /// <summary>
    /// 冲砂管PE材料实际应用条件
    /// </summary>
    public string chongShaGuanPECond;
    /// <summary>
    /// 进水钢管条件材料参数
    /// </summary>
    public string jinShuiGuanConditions;
    /// <summary>
    /// 溢水钢管条件材料参数
    /// </summary>
    public string yiShuiGuanConditions;
    /// <summary>
    /// 出水钢管条件材料参数
    /// </summary>
    public string chuShuiGuanConditions;
    /// <summary>
    /// 冲水钢管条件材料参数
    /// </summary>
    public string chongShaGuanConditions;
    /// <summary>
    /// 溢水PE管条件材料参数
    /// </summary>
    public string yiShuiGuanPEConditions;
    /// <summary>
    /// 冲砂PE管条件材料参数
    /// </summary>
    public string chongShaGuanPEConditions;
    #endregion
    #region 实际应用条件
    //池体抗渗条件
    string jinRenKongW;//预埋件与混凝土之间
    string chiDingW;
    string chiBiW;
    string chiDiW;
    //垫层抗渗条件
    string dianCengW;
    string jiShuiKengW;
    //池体抗冻条件
    string jinRenKongF;
    string chiDingF;
    string chiBiF;
    string chiDiF;
    //垫层冻层条件
    string dianCengF;
    string jiShuiKengF;
    #endregion
    #region 材料名称
    //进水钢管名称
    string jinShuiGuanName;
    //溢水钢管名称
    string yiShuiGuanName;
    //出水钢管名称
    string chuShuiGuanName;
    //冲砂管名称
    string chongShaGuanName;
    //进水套管名称
    string jinShuiTaoGuanName;
    //溢水套管名称
    string yiShuiTaoGuanName;
    //出水套管名称
    string chuShuiTaoGuanName;
    //冲砂套管名称
    string chongShaTaoGuanName;
    //溢水管弯头名称
    string yiShuiWanTouName;
    //溢水管喇叭口名称
    string yiShuiLaBaKouName;
    //溢水管喇叭口支座名称
    string yiShuiLaBaZhiZuoName;
    //出水管弯头名称
    string chuShuiWanTouName;
    //出水管喇叭口名称
    string chuShuiLaBaKouName;
    //出水管喇叭口支座名称
    string chuShuiLaBaZhiZuoName;
    //柔性防腐保温层名称
    string baoWenCengName;
    //溢流PE管名称
    string yiShuiGuanPEName;
    //冲沙PE管名称
    string chongShaGuanPEName;
    //进水连接头名称
    string jinShuiJieTouName;
    //溢水连接头名称
    string yiShuiJieTouName;
    //出水连接头名称
    string chuShuiJieTouName;
    //冲沙连接头名称
    string chongShaJieTouName;
    //闸阀名称
    string zhaFaName;
    //弯头名称
    string wanTouName;
    //三通名称
    string sanTongName;
    #endregion
    #region 材料编码
    //进水钢管编码
    string jinShuiGuanCode;
    //出水钢管编码
    string chuShuiGuanCode;
    //溢水钢管编码
    string yiShuiGuanCode;
    //冲沙管编码
    string chongShaGuanCode;
    //进水套管编码
    string jinShuiTaoGuanCode;
    //出水套管编码
    string chuShuiTaoGuanCode;
    //溢水套管编码
    string yiShuiTaoGuanCode;
    //冲砂套管编码
    string chongShaTaoGuanCode;
    //溢水管弯头编码
    string yiShuiWanTouCode;
    //溢水管喇叭口编码
    string yiShuiLaBaKouCode;
    //溢水管喇叭口支座编码
    string yiShuiLaBaZhiZuoCode;
    //出水管弯头编码
    string chuShuiWanTouCode;
    //出水管喇叭口编码
    string chuShuiLaBaKouCode;
    //出水管喇叭口支座编码
    string chuShuiLaBaZhiZuoCode;
    //进水连接头编码
    string jinShuiJieTouCode;
    //溢水连接头编码
    string yiShuiJieTouCode;
    //出水连接头编码
    string chuShuiJieTouCode;
    //冲沙连接头编码
    string chongShaJieTouCode;
    //柔性防腐保温层编码
    string baoWenCengCode;
    //溢流PE管编码
    string yiShuiGuanPECode;
    //冲沙PE管编码
    string chongShaGuanPECode;
    //闸阀编码
    string zhaFaCode;
    //弯头编码
    string wanTouCode;
    //三通编码
    string sanTongCode;
    //原土回填编码
    string yuanTuHuiTianCode;
    #endregion
    public float volume_KaiWa;//开挖土方方量
    public float volume_HuiTian;//回填土方方量
    public string codeKaiWa;//开挖土方编码
    public string codeHuiTian;//回填土方编码

    /// <summary>
    /// 生成Dxf图纸
    /// </summary>
    protected override void GenerateDxf()
    {
        // dxf_matrix is built from the wall's current placement and is then the input to
        // GetWorldVertices, so this call has to come first.
        SetToCoordinateMatrix();
        // Both views read this array, so it must be filled before either drawing method runs.
        vertices = chiBi.GetWorldVertices(dxf_matrix);
        SetToFuShiTu();
        SetToZhuShiTu();
    }

    /// <summary>
    /// 创建构件坐标矩阵
    /// </summary>
    private void SetToCoordinateMatrix()
    {
        // Vertices 0, 2, 8 and 14 of the wall are averaged into the drawing origin, while the axes
        // are this object's own right, up and forward rather than world axes.
        Vector3 origin = chiBi.GetWorldPos(0);
        Vector3 pointX = chiBi.GetWorldPos(2);
        Vector3 pointY = chiBi.GetWorldPos(8);
        Vector3 pointZ = chiBi.GetWorldPos(14);
        Vector3 center = (origin + pointX + pointY + pointZ) * 0.25f;
        Vector3 vectorX = base.transform.right;
        Vector3 vectorY = base.transform.up;
        Vector3 vectorZ = base.transform.forward;
        Vector3 scale = new Vector3(1, 1, 1);
        dxf_matrix = GetCoordinateMatrix(center, vectorX, vectorY, vectorZ, scale);
    }
    /// <summary>
    /// 绘制矩形蓄水池的俯视图
    /// </summary>
    private void SetToFuShiTu()
    {
        // Plan view. Positions are in metres in model space, while dimension texts print
        // millimetres.
        DxfDocument document = GetDxfDocument("俯视图");
        // Same four vertex indexes as the matrix origin, now in drawing space; every position in
        // the plan is an offset from this centre or from a vertex.
        Vector3 center = (vertices[0] + vertices[2] + vertices[8] + vertices[14]) * 0.25f;
        string layerStr, tagStr;
        layerStr = "标题";
        // The title sits beyond the outer wall by 1 m: with width 3.5 and a 0.2 wall that is 1.75
        // + 0.2 + 1 = 2.95 m forward of the centre.
        float offset = width / 2 + thickness_bi + 1;
        List<EntityObject> titleLst = GetDxfTitle(center + Vector3.forward * offset, DxfModel.DxfViewType.Top, "平面图", "1：50", layerStr);
        document.AddEntity(titleLst);
        layerStr = "池壁";
        tagStr = "标注";
        float grossWidth = width + thickness_bi * 2;
        // Inner and outer wall squares, width and width + 2 × wall, 3.5 m and 3.9 m across by
        // default; both are kept in fields for the hatch.
        faceTop1 = GetDxfStandardShuiGuan(center, DxfModel.DxfViewType.Top, width, width, layerStr, 0);
        faceTop2 = GetDxfStandardShuiGuan(center, DxfModel.DxfViewType.Top, grossWidth, grossWidth, layerStr, 0);
        document.AddEntity(faceTop1);
        document.AddEntity(faceTop2);
        // SACNCR hatch at scale 0.05 filling the ring between the two wall squares; it is given
        // clones rather than the outlines already added to the document.
        document.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05f, layerStr, faceTop1.Clone(), faceTop2.Clone()));

        // Bedding and insulation outlines are concentric squares 0.1 m and 0.25 m outside the
        // wall: 4.1 m and 4.4 m across for width 3.5.
        layerStr = "垫层";
        grossWidth = width + (thickness_bi + 0.1f) * 2;
        document.AddEntity(GetDxfStandardShuiGuan(center, DxfModel.DxfViewType.Top, grossWidth, grossWidth, layerStr, 0));
        layerStr = "保温层";
        grossWidth = width + (thickness_bi + 0.25f) * 2;
        document.AddEntity(GetDxfStandardShuiGuan(center, DxfModel.DxfViewType.Top, grossWidth, grossWidth, layerStr, 0));
        //开始绘制集水坑
        layerStr = "集水坑";
        // The sump square is pushed to +x so its outer edge meets the inner wall: centre offset
        // width/2 − width_keng/2 = 1.75 − 0.4 = 1.35 m.
        grossWidth = width_keng;
        float radius = width_keng / 2;
        float radiusChiBi = width / 2;
        Vector3 posKeng = center + Vector3.right * (radiusChiBi - radius);
        document.AddEntity(GetDxfStandardShuiGuan(posKeng, DxfModel.DxfViewType.Top, grossWidth, grossWidth, layerStr, 0));
        //绘制人孔
        layerStr = "进人孔";
        // Radius in metres is diameter_kong/2000, 0.5 m for 1000; the circle centre is stepped in
        // from vertex 26 by one radius on x and z.
        float radiusKong = diameter_kong / 2000;
        Vector3 posKong = vertices[26] + new Vector3(-radiusKong, 0, radiusKong);
        document.AddEntity(GetDxfCircle(posKong, radiusKong, DxfModel.DxfViewType.Top, layerStr));
        //绘制进水管溢水管冲砂管
        Vector3 posWater = center + Vector3.left * (radiusChiBi + 0.4f);
        Vector3 posWaterChu = posKeng;
        Vector3 posWaterChu1 = posWaterChu + Vector3.right * 0.5f;
        Vector3 posWaterYiChong = posWaterChu + Vector3.back * (radius / 2);
        Vector3 posWaterYi = posWaterYiChong + Vector3.right * 0.5f;
        Vector3 posWaterChong = posWaterYiChong + Vector3.right * radius + Vector3.right * 0.5f;
        // Plan pipe runs use diameter/2000 as their second size, 0.02 m for DN40, and a fixed
        // length of 1 m.
        float radiusJug = diameter_jin / 2000;
        document.AddEntity(GetDxfStandardShuiGuan(posWater, DxfModel.DxfViewType.Top, 1, radiusJug, layerStr, 0));
        float radiusChong = diameter_chong / 2000;
        document.AddEntity(GetDxfStandardShuiGuan(posWaterChong, DxfModel.DxfViewType.Top, 1, radiusChong, layerStr, 0));
        float radiusChu = diameter_chu / 2000;
        document.AddEntity(GetDxfCircle(posWaterChu, 0.15f, DxfModel.DxfViewType.Top, layerStr));
        document.AddEntity(GetDxfStandardShuiGuan(posWaterChu1, DxfModel.DxfViewType.Top, 1, radiusChu, layerStr, 0));
        float radiusYi = diameter_yi / 2000;
        document.AddEntity(GetDxfCircle(posWaterYiChong, 0.15f, DxfModel.DxfViewType.Top, layerStr));
        document.AddEntity(GetDxfCircle(posWaterYiChong, 0.1f, DxfModel.DxfViewType.Top, layerStr));
        document.AddEntity(GetDxfStandardShuiGuan(posWaterYi, DxfModel.DxfViewType.Top, 1, radiusYi, layerStr, 0));
        //绘制中心线
        document.AddEntity(GetDxfFace(DxfModel.DxfViewType.Top, layerStr, false, center + Vector3.forward * radiusChiBi, center - Vector3.forward * radiusChiBi));
        document.AddEntity(GetDxfFace(DxfModel.DxfViewType.Top, layerStr, false, center + Vector3.right * radiusChiBi, center - Vector3.right * radiusChiBi));

        // Ladder symbol: a 0.2 × 0.1 m rectangle traced corner to corner from a point 0.1 m inside
        // the manhole circle's left edge, measured from vertex 26.
        List<Vector3> vertsGang = new List<Vector3>();
        vertsGang.Add(vertices[26] + Vector3.left * (radiusKong - 0.1f));
        vertsGang.Add(vertsGang[0] + Vector3.forward * 0.1f);
        vertsGang.Add(vertsGang[1] + Vector3.left * 0.2f);
        vertsGang.Add(vertsGang[2] + Vector3.back * 0.1f);
        document.AddEntity(GetDxfFace(DxfModel.DxfViewType.Top, "钢梯", false, vertsGang.ToArray()));

        //绘制标注线
        document.AddEntity(GetDxfLinearDimension(posKong, posKong + Vector3.right * radiusKong, DxfModel.DxfViewType.Top, 1f * 0.001f, 0, "R" + diameter_kong / 2, tagStr));
        List<EntityObject> list = GetDxfLeaderDimension(posKong, posKong + new Vector3(-radiusKong + 0.1f, 0, radiusKong),
            posKong + new Vector3(-radiusKong - 0.2f, 0, radiusKong), DxfModel.DxfViewType.Top, "进人孔", false, "进人孔", false);
        document.AddEntity(list);
        // Section mark A, 2.5 × width long, drawn through the plan centre; the front view is
        // titled as this section.
        document.AddEntity(GetDxfSectionDimension(center, DxfModel.DxfViewType.Top, width * 2.5f, 0, 0.5f, "A", tagStr));//绘制剖开线
        //第一列标注线
        radius = width_keng / 2;
        string str = (radius * 1000).ToString();
        Vector3 firstPos = posKeng + new Vector3(-radius, 0, radius);
        LinearDimension linearDimensionX = GetDxfLinearDimension(firstPos, firstPos + Vector3.back * radius, DxfModel.DxfViewType.Top, 0.1f, 90, str, tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(firstPos + Vector3.back * radius, firstPos + Vector3.back * 2 * (radius), DxfModel.DxfViewType.Top, 0.1f, 90, str, tagStr);
        document.AddEntity(linearDimensionX);
        //第二列标注线
        linearDimensionX = GetDxfLinearDimension(firstPos, firstPos + Vector3.right * radius, DxfModel.DxfViewType.Top, 0.1f, 00, str, tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(firstPos + Vector3.right * radius, firstPos + Vector3.right * (radius * 2), DxfModel.DxfViewType.Top, 0.1f, 00, str, tagStr);
        document.AddEntity(linearDimensionX);
        //第三列标注线
        linearDimensionX = GetDxfLinearDimension(vertices[8], vertices[8] + Vector3.right * 0.25f, DxfModel.DxfViewType.Top, 0.35f, 0f, "250", tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(vertices[8], vertices[8] + Vector3.forward * 0.25f, DxfModel.DxfViewType.Top, 0.01f, 90, "250", tagStr);
        document.AddEntity(linearDimensionX);
        //绘制标签
        Vector3 labelPos = vertices[14] + new Vector3(1, 0, 0.2f);
        list = GetDxfLeaderDimension(labelPos, labelPos + new Vector3(-0.3f, 0, 0.4f),
           labelPos + new Vector3(-0.6f, 0, 0.4f), DxfModel.DxfViewType.Top, "保温层", false, "保温层", false);
        document.AddEntity(list);

        //绘制出水管的尺寸线
        str = $"DN{diameter_chu}出水管";
        // Pipe labels are linear dimensions whose text is the DN string, for example DN40出水管 for
        // the default outlet.
        linearDimensionX = GetDxfLinearDimension(posWaterChu + Vector3.right * radius, posWaterChu + Vector3.right * 1.4f, DxfModel.DxfViewType.Top, 0.01f, 0f, str, tagStr, false);
        document.AddEntity(linearDimensionX);
        str = $"DN{diameter_chong}冲砂管/DN{diameter_yi}溢流管";
        linearDimensionX = GetDxfLinearDimension(posWaterYiChong + Vector3.right * radius, posWaterYiChong + Vector3.right * 1.4f, DxfModel.DxfViewType.Top, 0.01f, 0f, str, tagStr, false);
        document.AddEntity(linearDimensionX);
        str = $"DN{diameter_jin}进水管";
        linearDimensionX = GetDxfLinearDimension(posWater, posWater + Vector3.right * 0.7f, DxfModel.DxfViewType.Top, 0.01f, 0f, str, tagStr, false);
        document.AddEntity(linearDimensionX);
        #region 绘制总体尺寸
        // Overall chain built leftwards from vertex 5: 0.1 m, 0.2 m, two half widths, 0.2 m, 0.1
        // m. With width 3.5 that is 0.1 + 0.2 + 1.75 + 1.75 + 0.2 + 0.1 = 4.1 m end to end.
        List<Vector3> verts = new List<Vector3>();
        verts.Add(new Vector3(vertices[5].x + 0.1f, 0, vertices[5].z));
        verts.Add(vertices[5]);
        verts.Add(verts[1] + Vector3.left * 0.2f);
        verts.Add(verts[2] + Vector3.left * width / 2);
        verts.Add(verts[3] + Vector3.left * width / 2);
        verts.Add(verts[4] + Vector3.left * 0.2f);
        verts.Add(verts[5] + Vector3.left * 0.1f);
        linearDimensionX = GetDxfLinearDimension(verts[0], verts[1], DxfModel.DxfViewType.Top, 0.45f, 180, "100", tagStr);
        document.AddEntity(linearDimensionX);
        str = (thickness_bi * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(verts[1], verts[2], DxfModel.DxfViewType.Top, 0.6f, 180, str, tagStr);
        document.AddEntity(linearDimensionX);
        str = (width / 2f * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(verts[2], verts[3], DxfModel.DxfViewType.Top, 0.6f, 180, str, tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(verts[3], verts[4], DxfModel.DxfViewType.Top, 0.6f, 180, str, tagStr);
        document.AddEntity(linearDimensionX);
        str = (thickness_bi * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(verts[4], verts[5], DxfModel.DxfViewType.Top, 0.6f, 180, str, tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(verts[5], verts[6], DxfModel.DxfViewType.Top, 0.45f, 180, "100", tagStr);
        document.AddEntity(linearDimensionX);
        // Total text width + 2 × wall + 0.2, about 4100 for the default sizes, drawn 0.2 m behind
        // the chain.
        str = ((width + thickness_bi * 2 + 0.2f) * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(verts[0] + Vector3.back * 0.2f, verts[6] + Vector3.back * 0.2f, DxfModel.DxfViewType.Top, 0.6f, 180, str, tagStr);
        document.AddEntity(linearDimensionX);
        // Swapping x and z mirrors each point across the x = z line, so the same segment lengths
        // serve for the chain along the other plan axis drawn at 90°; y is zeroed.
        for (int i = 0; i < verts.Count; i++)
        {
            verts[i] = new Vector3(verts[i].z, 0, verts[i].x);
        }
        linearDimensionX = GetDxfLinearDimension(verts[0] - Vector3.left * 0.1f, verts[1] - Vector3.left * 0.1f
            , DxfModel.DxfViewType.Top, 0.5f, 90, "100", tagStr);
        document.AddEntity(linearDimensionX);
        str = (thickness_bi * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(verts[1], verts[2], DxfModel.DxfViewType.Top, 0.6f, 90, str, tagStr);
        document.AddEntity(linearDimensionX);
        str = (width / 2f * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(verts[2], verts[3], DxfModel.DxfViewType.Top, 0.6f, 90, str, tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(verts[3], verts[4], DxfModel.DxfViewType.Top, 0.6f, 90, str, tagStr);
        document.AddEntity(linearDimensionX);
        str = (thickness_bi * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(verts[4], verts[5], DxfModel.DxfViewType.Top, 0.6f, 90, str, tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(verts[5] + Vector3.left * 0.15f, verts[6] + Vector3.left * 0.15f, DxfModel.DxfViewType.Top, 0.2f, 90, "100", tagStr);
        document.AddEntity(linearDimensionX);
        str = ((width + thickness_bi * 2 + 0.2f) * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(verts[0] + Vector3.left * 0.2f, verts[6] + Vector3.left * 0.2f, DxfModel.DxfViewType.Top, 0.6f, 90, str, tagStr);
        document.AddEntity(linearDimensionX);
        #endregion
    }

    /// <summary>
    /// 绘制矩形蓄水池的主视图
    /// </summary>
    private void SetToZhuShiTu()
    {
        // Section A-A. The outlines are built from wall vertices, with the sump, base, bedding and
        // insulation stepped out from them by the slab thicknesses.
        DxfDocument document = GetDxfDocument("主视图");
        Vector3 center =( vertices[0]+vertices[2]+vertices[8]+vertices[14])*0.25f;
        string layerStr, tagStr;
        layerStr = "标题";
        // Title height above centre is depth/2 + wall + 0.25 + vent height + 2: 1.4 + 0.2 + 0.25 +
        // 2.15 + 2 = 6.0 m at the defaults, so high_tongFeng must already be set.
        float offset = depth/2 +thickness_bi+0.25f+high_tongFeng+2;
        List<EntityObject> titleLst = GetDxfTitle(center + Vector3.up * offset, DxfModel.DxfViewType.Front, "A-A剖面图", "1：50", layerStr);
        document.AddEntity(titleLst);
        layerStr = "池壁";
        tagStr = "标注";
        //面1
        List<Vector3> verts = new List<Vector3>();
        // Inner outline: vertex 25, a point width_keng to −x of vertex 29, that point lowered by
        // high_keng, vertex 29 lowered by high_keng, vertex 29, then vertices 26 and 24; the two
        // lowered points form the sump pocket.
        verts.Add(vertices[25]);
        verts.Add(vertices[29] + Vector3.left * width_keng);
        verts.Add(verts[1] + Vector3.down * high_keng);
        verts.Add(vertices[29] + Vector3.down * high_keng);
        verts.Add(vertices[29]);
        verts.Add(vertices[26]);
        verts.Add(vertices[24]);
        faceFront1 = GetDxfFace(DxfModel.DxfViewType.Front, layerStr, true, verts.ToArray());
        document.AddEntity(faceFront1);
        //面2 底部面
        List<Vector3> vertsF2 = new List<Vector3>();
        // Outer outline: the inner points pushed out by the base or wall thickness, with the step
        // before the sump set 0.4 m further out; clones of both outlines bound the concrete hatch.
        vertsF2.Add((vertices[0] + Vector3.down * thickness_di));
        vertsF2.Add(verts[1] + new Vector3(-thickness_bi - 0.4f, -thickness_di, 0f));
        vertsF2.Add(verts[2] + new Vector3(-thickness_bi, -thickness_bi, 0f));
        vertsF2.Add(vertices[2] + new Vector3(0f, -high_keng - thickness_bi, 0f));
        vertsF2.Add(vertices[5] + new Vector3(0f, thickness_bi, 0f));
        vertsF2.Add(vertices[1] + new Vector3(0f, thickness_bi, 0f));
        faceFront2 = GetDxfFace(DxfModel.DxfViewType.Front, layerStr, true, vertsF2.ToArray());
        document.AddEntity(faceFront2);
        document.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05f, layerStr, faceFront1.Clone(), faceFront2.Clone()));
        //绘制垫层
        layerStr = "垫层";
        // Bedding outline under the base and sump, thickness_dianCeng deep and 0.1 m past the
        // walls. Its bottom step back from the sump is 2 × wall + width_keng + thickness_dianCeng
        // + 0.1 = 0.4 + 0.8 + 0.1 + 0.1 = 1.4 m at the defaults.
        List<Vector3> verts1 = new List<Vector3>();
        verts1.Add(vertices[0]+new Vector3(-0.1f, -thickness_di, 0));
        verts1.Add(vertsF2[1]);
        verts1.Add(vertsF2[2]);
        verts1.Add(vertsF2[3]+Vector3.right*0.1f);
        verts1.Add(verts1[3]+Vector3.down*thickness_dianCeng);
        verts1.Add(verts1[4]+Vector3.left*(thickness_bi*2+width_keng+thickness_dianCeng+0.1f));
        verts1.Add(verts[1]+new Vector3(-thickness_bi-0.5f,-thickness_di-thickness_dianCeng,0));
        verts1.Add(verts1[0]+Vector3.down*thickness_dianCeng);
        faceFront3 = GetDxfFace(DxfModel.DxfViewType.Front, layerStr, true, verts1.ToArray());
        document.AddEntity(faceFront3);
        // The bedding hatch uses the AR-CONC pattern at scale 0.001 instead of the SACNCR concrete
        // pattern.
        document.AddEntity(GetDxfHatch("acadiso", "AR-CONC", 0, 0.001f, "垫层", faceFront3.Clone()));

        //绘制保温层
        layerStr = "保温层";
        // Insulation trace: an open polyline 0.25 m outside the wall on the left, across 0.25 m
        // above the roof, and down the right side to 0.25 m past the sump floor.
        List<Vector3> verts2 = new List<Vector3>();
        verts2.Add(vertices[0] + Vector3.down * thickness_di);
        verts2.Add(vertices[0] + new Vector3(-0.25f, -thickness_di, 0));
        verts2.Add(vertices[1] + new Vector3(-0.25f, 0.25f + thickness_bi, 0));
        verts2.Add(vertices[5] + new Vector3(0.25f, 0.25f + thickness_bi, 0));
        verts2.Add(vertices[2] + new Vector3(0.25f, -high_keng - thickness_bi, 0));
        verts2.Add(verts2[4] + Vector3.left * 0.25f);
        LwPolyline face = GetDxfFace(DxfModel.DxfViewType.Front, layerStr, false, verts2.ToArray());
        document.AddEntity(face);
        List<EntityObject> list = GetDxfLeaderDimension(vertices[24] + new Vector3(0.5f, 0.3f, 0),
            vertices[24] + new Vector3(0.3f, 0.6f, 0), vertices[24] + new Vector3(0, 0.6f, 0),
            DxfModel.DxfViewType.Front, "保温层", false, layerStr, false);
        document.AddEntity(list);
        //绘制进人孔
        layerStr = "进人孔";
        // Manhole in section: an outer rectangle diameter_kong/1000 wide (1 m) rising
        // high_jinRenKong above the roof.
        float diameter = diameter_kong / 1000f;
        List<Vector3> vertsBottom = new List<Vector3>();
        vertsBottom.Add(vertices[26] + Vector3.up * thickness_bi);
        vertsBottom.Add(vertsBottom[0] + Vector3.up * high_jinRenKong);
        vertsBottom.Add(vertsBottom[1] + Vector3.left * diameter);
        vertsBottom.Add(vertsBottom[0] + Vector3.left * diameter);
        LwPolyline jinRenKong = GetDxfFace(DxfModel.DxfViewType.Front, layerStr, true, vertsBottom.ToArray());
        document.AddEntity(jinRenKong);

        // Inner rectangle inset by thickness_kong on both sides; the hatch fills the ring between
        // the two manhole outlines.
        LwPolyline jinRenKong1 = GetDxfFace(DxfModel.DxfViewType.Front, layerStr, true, vertsBottom[0] + Vector3.right * thickness_kong,
            vertsBottom[1] + Vector3.right * thickness_kong, vertsBottom[2] + Vector3.left * thickness_kong, vertsBottom[3] + Vector3.left * thickness_kong);
        document.AddEntity(jinRenKong1);
        document.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05f, layerStr, jinRenKong.Clone(), jinRenKong1.Clone()));
        list = GetDxfLeaderDimension(vertsBottom[1] + new Vector3(-0.2f, -0.1f, 0),
            vertsBottom[1] + new Vector3(0.0f, 0.1f, 0), vertsBottom[1] + new Vector3(0.3f, 0.1f, 0),
            DxfModel.DxfViewType.Front, "进人孔", false, layerStr, false);
        document.AddEntity(list);
        //遮罩face
        LwPolyline face1 = GetDxfFace(DxfModel.DxfViewType.Front, layerStr, true, vertsBottom[1] +
            new Vector3(thickness_kong + 0.02f, 0, 0), vertsBottom[1] + new Vector3(thickness_kong + 0.02f, 0.02f, 0),
            vertsBottom[2] + new Vector3(-thickness_kong - 0.02f, 0.02f, 0), vertsBottom[2] + new Vector3(-thickness_kong - 0.02f, 0f, 0));
        // A 0.02 m high strip across the manhole top, reaching 0.02 m inside the inner wall line
        // on each side.
        document.AddEntity(face1);

        //绘制通风管
        layerStr = "通风管";
        // The two vents split the width left after the manhole into thirds: (3.5 − 1.0)/3 ≈ 0.833
        // m, at vertex 24's x plus one and two such steps.
        float distance = (width - diameter) /3f;
        // This radius is diameter/1000, so DN200 gives 0.2.
        float radius = diameter_tongFeng / 1000f;
        List<Vector3> verts3 = new List<Vector3>();
        for (int i = 0; i < 2; i++)
        {
            verts3.Add(new Vector3(vertices[24].x + distance * (i + 1), vertices[24].y, 0));
            // Each vent is drawn from its base point at vertex 24's height with the full vent
            // height.
            List<EntityObject> lst = GetDxfStandardTongFengGuan_Wan(verts3[i], DxfModel.DxfViewType.Front, radius, high_tongFeng, layerStr, false);
            document.AddEntity(lst);
        }
        list = GetDxfLeaderDimension(verts3[0] + Vector3.up * high_tongFeng, 
            verts3[0] + new Vector3(0.2f, high_tongFeng + 0.5f, 0), verts3[0] + new Vector3(0.4f, high_tongFeng + 0.5f, 0),
            DxfModel.DxfViewType.Front, $"{diameter_tongFeng}", false , layerStr, false);
        document.AddEntity(list);
        //绘制水管
        layerStr = "水管";
        //进水管
        Vector3 posJin = vertices[1] + Vector3.down * 1;
        // Section pipe points: inlet 1 m below vertex 1, outlet 0.2 m left and 0.4 m up from
        // vertex 29, overflow 0.2 m left and 0.6 m down from vertex 26, flush 0.4 m right and 0.05
        // m up from the sump floor point verts[3]; each sleeve point is 0.1 to 0.3 m from its
        // pipe.
        Vector3 posJin2 = posJin + Vector3.right * 0.1f;
        Vector3 posChu = vertices[29] + new Vector3(-0.2f, 0.4f, 0);
        Vector3 posChu1 = posChu + Vector3.right * 0.3f;
        Vector3 posYi = vertices[26] + new Vector3(-0.2f, -0.6f, 0);
        Vector3 posYi1 = posYi + Vector3.right * 0.3f;
        Vector3 posChong = verts[3] + new Vector3(0.4f, 0.05f, 0);
        Vector3 posChong1 = verts[3] + new Vector3(0.1f, 0.05f, 0);
        // Section pipe sizes use diameter/1000, so DN40 gives 0.04.
        float radiusJug = diameter_jin / 1000f;
        document.AddEntity(GetDxfStandardShuiGuan(posJin, DxfModel.DxfViewType.Front, 1, radiusJug, layerStr, 0));
        float radiusChong = diameter_chong / 1000f;
        document.AddEntity(GetDxfStandardShuiGuan(posChong, DxfModel.DxfViewType.Front, 1, radiusChong, layerStr, 0));
        float radiusYi = diameter_yi / 1000f;
        // Overflow and outlet ends are drawn as elbow-and-bellmouth symbols; the overflow passes
        // true and the outlet false as the first flag.
        list = GetDxfStandardWanTouLaBaKou(posYi, DxfModel.DxfViewType.Front, layerStr, 1, radiusYi, true, false);
        document.AddEntity(list);
        float radiusChu = diameter_chu / 1000f;
        list = GetDxfStandardWanTouLaBaKou(posChu, DxfModel.DxfViewType.Front, layerStr,
            1, radiusChu, false, false);
        document.AddEntity(list);
        // Every sleeve is drawn 0.8 × wall thick around its pipe's size.
        face1 = GetDxfStandardFangShuiTaoGuan(posJin2, DxfModel.DxfViewType.Front, layerStr, thickness_bi * 0.8f, radiusJug, 0.2f, 0.05f, 0);
        document.AddEntity(face1);
        face1 = GetDxfStandardFangShuiTaoGuan(posChong1, DxfModel.DxfViewType.Front, layerStr, thickness_bi * 0.8f, radiusChong, 0.2f, 0.05f, 0);
        document.AddEntity(face1);
        face1 = GetDxfStandardFangShuiTaoGuan(posYi1, DxfModel.DxfViewType.Front, layerStr, thickness_bi * 0.8f, radiusYi, 0.2f, 0.05f, 0);
        document.AddEntity(face1);
        face1 = GetDxfStandardFangShuiTaoGuan(posChu1, DxfModel.DxfViewType.Front, layerStr, thickness_bi * 0.8f, radiusChu, 0.2f, 0.05f, 0);
        document.AddEntity(face1); 
        //绘制标签
        string str = $"DN{diameter_chu}出水管";
        LinearDimension linearDimensionX = GetDxfLinearDimension(posChu1, posChu1 + Vector3.right * 1, DxfModel.DxfViewType.Front, 0.01f, 0, str, tagStr, false);
        document.AddEntity(linearDimensionX);
        str = $"DN{diameter_chong}冲砂管";
        linearDimensionX = GetDxfLinearDimension(posChong1, posChong1 + Vector3.right * 1, DxfModel.DxfViewType.Front, 0.01f, 0, str, tagStr, false);
        document.AddEntity(linearDimensionX);
        str = $"DN{diameter_yi}溢流管";
        linearDimensionX = GetDxfLinearDimension(posYi1, posYi1 + Vector3.right * 1, DxfModel.DxfViewType.Front, 0.01f, 0, str, tagStr, false);
        document.AddEntity(linearDimensionX);
        str = $"DN{diameter_jin}进水管";
        linearDimensionX = GetDxfLinearDimension(posJin2 + Vector3.left * 1.4f, posJin2 + Vector3.left * 0.5f, DxfModel.DxfViewType.Front, 0.01f, 0, str, tagStr, false);
        document.AddEntity(linearDimensionX);

        // Water-level marks: fixed 1000 and 300 mm drops below vertex 24 and a 500 mm rise above
        // vertex 25, with the level lines between vertices 24–26 and 25–29.
        linearDimensionX = GetDxfLinearDimension(vertices[24]+Vector3.down, vertices[24], DxfModel.DxfViewType.Front, 0.2f, -90, "1000", tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(vertices[24], vertices[26], DxfModel.DxfViewType.Front, 0.3f, 180, "▽最高水位线", tagStr, false, false);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(vertices[24]+Vector3.down*0.3f, vertices[24], DxfModel.DxfViewType.Front, 0.5f, -90, "300", tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(vertices[25], vertices[29], DxfModel.DxfViewType.Front, 0.5f, 0, "▽最低水位线", tagStr, false, false);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(vertices[25],vertices[25]+Vector3.up*0.5f, DxfModel.DxfViewType.Front, 0.5f, -90, "500", tagStr);
        document.AddEntity(linearDimensionX);
        // Sump depth and sump floor thickness in millimetres, 500 and 200 by default.
        str = (high_keng * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(verts[1], verts[2], DxfModel.DxfViewType.Front, 0.2f, -90, str, tagStr);
        document.AddEntity(linearDimensionX);
        str = (thickness_bi * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(verts[2],verts[2]+Vector3.down*thickness_bi, DxfModel.DxfViewType.Front, 0.2f, -90, str, tagStr);
        document.AddEntity(linearDimensionX);
        // Inside width split into the part before the sump and the sump: (3.5 − 0.8) × 1000 ≈ 2700
        // and 800.
        str = ((width - width_keng) * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(vertices[25], verts[1], DxfModel.DxfViewType.Front, 1f, 0, str, tagStr);
        document.AddEntity(linearDimensionX);
        str = (width_keng * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(vertices[29], verts[1], DxfModel.DxfViewType.Front, 1f, 0, str, tagStr);
        document.AddEntity(linearDimensionX);
        //绘制下面的标注线
        for (int i = 6; i < verts1.Count; i++)
        {
            // Points 6 and 7 of the bedding trace are moved to point 4's height so the bottom
            // dimensions lie on one line; the outline is already drawn, so only the dimensions see
            // this.
            verts1[i] = new Vector3(verts1[i].x, verts1[4].y, 0);
        }
        linearDimensionX = GetDxfLinearDimension(verts1[4] + Vector3.down * 0.3f, verts1[4] + new Vector3(-0.1f, -0.3f, 0), DxfModel.DxfViewType.Front, 0.1f, 0, "100", tagStr);
        document.AddEntity(linearDimensionX);
        // Bottom chain: 100 end, sump block (0.4 + 0.1 + 0.8) × 1000 = 1300, a fixed 400, the rest
        // (width − width_keng − 0.5) × 1000 = 2200, 100 end, and the total of about 4100.
        str = ((thickness_bi * 2 + 0.1f + width_keng) * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(verts1[4] + Vector3.left * 0.1f, verts1[5], DxfModel.DxfViewType.Front, 0.2f, 180, str, tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(verts1[5], verts1[6], DxfModel.DxfViewType.Front, 0.2f, 180, "400", tagStr);
        document.AddEntity(linearDimensionX);
        str = ((width - width_keng - 0.5f) * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(verts1[6], verts1[7]+Vector3.right*0.1f, DxfModel.DxfViewType.Front, 0.2f, 180, str, tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(verts1[7], verts1[7]+Vector3.right*0.1f, DxfModel.DxfViewType.Front, 0.2f, 180, "100", tagStr);
        document.AddEntity(linearDimensionX);
        str = ((width + thickness_bi * 2 + 0.2f) * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(verts1[4], verts1[7], DxfModel.DxfViewType.Front, 0.4f, 180, str, tagStr);
        document.AddEntity(linearDimensionX);
        //绘制左边的标注线
        List<Vector3> verts4 = new List<Vector3>();
        // Left-side height stack from vertex 0: bedding, base, water depth, roof, 250 insulation,
        // then base + depth + roof = 0.25 + 2.8 + 0.2 = 3.25 m, labelled 3250.
        verts4.Add(vertices[0] + Vector3.down * (thickness_di + 0.1f));
        verts4.Add(vertices[0]+Vector3.down*thickness_di);
        verts4.Add(vertices[0]);
        verts4.Add(vertices[1]);
        verts4.Add(vertices[1]+Vector3.up*thickness_bi);
        verts4.Add(vertices[1]+Vector3.up*( thickness_bi+0.25f));
        str = (thickness_dianCeng * 1000).ToString();
        //"垫层厚度"
        linearDimensionX = GetDxfLinearDimension(verts4[0]+Vector3.left*0.3f, verts4[1] + Vector3.left*0.3f, DxfModel.DxfViewType.Front, 0.1f, -90, str, tagStr);
        document.AddEntity(linearDimensionX);
        str = (thickness_di * 1000).ToString();
        //池底厚度
        linearDimensionX = GetDxfLinearDimension(verts4[1],verts4[2], DxfModel.DxfViewType.Front, 0.4f, 90, str, tagStr);
        document.AddEntity(linearDimensionX);
        //池身水深度
        str = (depth * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(verts4[2], verts4[3], DxfModel.DxfViewType.Front, 0.4f, 90, str, tagStr);
        document.AddEntity(linearDimensionX);
        //池顶厚度
        str = (thickness_bi * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(verts4[3], verts4[4], DxfModel.DxfViewType.Front, 0.4f, 90, str, tagStr);
        document.AddEntity(linearDimensionX);
        //保温层厚度
        linearDimensionX = GetDxfLinearDimension(verts4[4],verts4[5], DxfModel.DxfViewType.Front, 0.4f, 90, "250", tagStr);
        document.AddEntity(linearDimensionX);
        //整体厚度
        str = ((thickness_bi + thickness_di + depth) * 1000f).ToString();
        linearDimensionX = GetDxfLinearDimension(verts4[1],verts4[4], DxfModel.DxfViewType.Front, 0.6f, 90, str, tagStr);
        document.AddEntity(linearDimensionX);
        //垫层厚度
        str = (thickness_dianCeng * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(vertsF2[3],vertsF2[3]+Vector3.down*0.1f, DxfModel.DxfViewType.Front, 0.8f, -90, str, tagStr);
        document.AddEntity(linearDimensionX);
        //池身高度
        str = ((thickness_bi * 2 + depth + high_keng) * 1000).ToString();
        // Right-side height from sump floor to roof: 2 × wall + depth + high_keng = 0.4 + 2.8 +
        // 0.5 = 3.7 m (3700); the manhole height is stacked above it.
        linearDimensionX = GetDxfLinearDimension(vertsF2[4], vertsF2[3], DxfModel.DxfViewType.Front, 0.8f, -90, str, tagStr);
        document.AddEntity(linearDimensionX);
        str = (high_jinRenKong * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(vertsF2[4]+Vector3.up*high_jinRenKong, vertsF2[4], DxfModel.DxfViewType.Front, 0.8f, -90, str, tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(vertsF2[4] + new Vector3(1f, high_jinRenKong, 0),
            vertsF2[4] + new Vector3(1f, high_jinRenKong + 0.02f, 0), DxfModel.DxfViewType.Front, 0.2f, 90, "20", tagStr);
        document.AddEntity(linearDimensionX);
        str = (thickness_kong * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(vertsBottom[1], vertsBottom[1] + Vector3.right * thickness_kong, DxfModel.DxfViewType.Front, 0.2f, 180, str, tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(vertsF2[4],vertsF2[4]+Vector3.right*0.25f, DxfModel.DxfViewType.Front, 0.001f, 0, "250", tagStr);
        document.AddEntity(linearDimensionX);
        str = (thickness_bi * 1000).ToString();
        linearDimensionX = GetDxfLinearDimension(vertsF2[4], vertsF2[4] + Vector3.left*0.2f, DxfModel.DxfViewType.Front, 0.001f, 0, str, tagStr);
        document.AddEntity(linearDimensionX);
        //孔盖直径标注线
        verts3[0] = verts3[0] + Vector3.up * 0.2f;
        // Vent points are raised 0.2 m, then a chain is drawn across the top: cover diameter, vent
        // spacings of distance × 1000 (about 833) and the 200 and 250 edge steps, all
        // high_jinRenKong − 0.2 above their points.
        verts3[1] = verts3[1] + Vector3.up * 0.2f;
        linearDimensionX = GetDxfLinearDimension(vertsF2[4] + Vector3.left * 0.2f, verts3[1]+ Vector3.right*distance,
            DxfModel.DxfViewType.Front, high_jinRenKong-0.2f, 0, $"{diameter_kong}", tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(verts3[1] + Vector3.right * distance, verts3[1],
            DxfModel.DxfViewType.Front, high_jinRenKong - 0.2f, 0, $"{distance * 1000}", tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(verts3[0], verts3[1],
            DxfModel.DxfViewType.Front, high_jinRenKong - 0.2f, 0, $"{distance * 1000}", tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(vertsF2[5] + Vector3.right * 0.2f, verts3[0],
            DxfModel.DxfViewType.Front, high_jinRenKong - 0.2f, 0, $"{distance * 1000}", tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(vertsF2[5], vertsF2[5] + Vector3.right * 0.2f,
           DxfModel.DxfViewType.Front, high_jinRenKong - 0.2f, 0, "200", tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(vertsF2[5], vertsF2[5] + Vector3.left * 0.25f,
           DxfModel.DxfViewType.Front, high_jinRenKong - 0.2f, 0, "250", tagStr);
        document.AddEntity(linearDimensionX);
        //绘制覆土高度线
        //绘制水平线
        layerStr = "覆土高";
        Vector3 start = vertsF2[5] + new Vector3(-0.6f, 1.25f, 0);
        Vector3 end = vertsF2[4] + new Vector3(0.6f, 1.25f, 0);
        Vector3 start2 = start + new Vector3(-high_fuTu * 1.15f, -high_fuTu, 0);
        Vector3 end2 = end + new Vector3(high_fuTu * 1.15f, -high_fuTu, 0);
        document.AddEntity(GetDxfLine(start, end, DxfModel.DxfViewType.Front, layerStr));
        document.AddEntity(GetDxfFuTuDimension(start + Vector3.right * 0.5f, DxfModel.DxfViewType.Front, layerStr, 0.05f));
        document.AddEntity(GetDxfFuTuDimension(start2 + Vector3.left * 0.5f, DxfModel.DxfViewType.Front, layerStr, 0.05f));
        list = GetDxfLeaderDimension(start, start2, start2 + Vector3.left * 0.3f,
             DxfModel.DxfViewType.Front, "地面设计", false, layerStr, false);
        document.AddEntity(list);
        list = GetDxfLeaderDimension(end2 + Vector3.right*0.3f, end2, end, DxfModel.DxfViewType.Front, "1:1.15", false, layerStr, true);
        document.AddEntity(list);
        // Cover depth in millimetres and then a fixed 700 stacked above the second vent point.
        linearDimensionX = GetDxfLinearDimension(verts3[1]+Vector3.up*0.25f, 
            verts3[1] + Vector3.up * (0.25f+high_fuTu), DxfModel.DxfViewType.Front, 0.4f, 90, $"{high_fuTu * 1000}", tagStr);
        document.AddEntity(linearDimensionX);
        linearDimensionX = GetDxfLinearDimension(verts3[1]+Vector3.up*(0.25f+high_fuTu), 
            verts3[1]+Vector3.up*(0.25f+high_fuTu+0.7f), DxfModel.DxfViewType.Front, 0.4f, 90, 
            $"700", tagStr);
        document.AddEntity(linearDimensionX);
    }
    /// <summary>
    /// Sets high_tongFeng, which later builders read, and places two vents at the roof, at x =
    /// width/4 + wall and width/2 + wall (1.075 and 1.95 m for width 3.5), y = −thickness_bi.
    /// </summary>
    private void SetToTongFengGuan()
    {
        // With 1 m cover and a 0.2 m roof: 1 + 0.2 + 0.25 + 0.7 = 2.15 m; 0.25 equals the
        // insulation thickness SetBaoWenCeng uses.
        high_tongFeng = high_fuTu+thickness_bi+0.25f+0.7f;
        for (int i = 0; i < 2; i++)
        {
            TongFengGuanComponent tongFengGuanComponet = GameObject.Instantiate(tongFengGuanPrefabs);
            tongFengGuanComponet.transform.SetParent(transform);
            tongFengGuanComponet.name = "通风管";
            tongFengGuanComponet.material = gangJingMat;
            tongFengGuanComponet.diameter_guan = 200;
            tongFengGuanComponet.radius_huan = 0.1f;
            tongFengGuanComponet.high = high_tongFeng;
            if (i==0)
            {
                tongFengGuanComponet.Generate(new Vector3(width / 4 + thickness_bi, -thickness_bi, 0));
            }
            else
            {
                tongFengGuanComponet.Generate(new Vector3(width / 2 + thickness_bi, -thickness_bi, 0));
            }          
        }
    }
    /// <summary>
    /// Ladder height depth + vent height + roof = 2.8 + 2.15 + 0.2 = 5.15 m, started at x = width −
    /// cover radius + wall (3.2 m), y = −depth, z = −width/2; the 90° turn about y is set after
    /// Generate.
    /// </summary>
    private void SetToGangTi()
    {
        TaBuComponent paTiComponent = GameObject.Instantiate(PaTiPrefabs);
        paTiComponent.name = "爬梯";
        paTiComponent.transform.SetParent(transform);
        paTiComponent.material = gangJingMat;
        paTiComponent.high = depth + high_tongFeng + thickness_bi;
        paTiComponent.Generate(new Vector3(width - diameter_kong / 2000 + thickness_bi, -depth, -width / 2));
        paTiComponent.transform.localRotation = Quaternion.Euler(0, 90, 0);
    }
    /// <summary>
    /// Cover plate 0.02 m thick, sized in metres from diameter_kong, placed at the vent height over
    /// the manhole centre, (3.2, 2.15, −1.25) by default; it records no material entry.
    /// </summary>
    private void SetToKongGai()
    {
        float diameter = diameter_kong / 1000f;
        YuanZhuTiComponent componet = GameObject.Instantiate(yuanZhuTiPrefabs);
        componet.transform.SetParent(transform);
        componet.name = "孔盖";
        componet.ComponentType = ComponentType.StandardComponent;
        componet.high = 0.02f;
        componet.diameter = diameter;
        componet.material = zhuTieMat;
        componet.Generate(new Vector3(width - diameter / 2 + thickness_bi, high_tongFeng, -width / 2 + diameter / 2));       
    }
    /// <summary>
    /// Manhole cylinder at the cover's centre; it also sets high_jinRenKong for the section drawing
    /// and registers its material like the concrete builders.
    /// </summary>
    private void SetToJingRenKong()
    {
        float diameter = diameter_kong / 1000f;
        high_jinRenKong = 0.7f + high_fuTu + 0.25f;
        YuanTong2Component componet = GameObject.Instantiate(jingRenKongPrefabs);
        componet.transform.SetParent(transform);
        componet.name = "进人孔";
        // The cylinder receives the millimetre diameter and a metre wall thickness, while the
        // cover builder converts the diameter to metres first.
        componet.diameter1 = componet.diameter2 = diameter_kong;
        componet.thickness1 = componet.thickness2 = thickness_kong;
        componet.high1 = high_tongFeng;
        componet.high2 = 0;
        // MaterialsObj carries material, name, code and the freezing and impervious condition
        // strings into the component.
        MaterialsObj obj = new MaterialsObj();
        obj.Mat = jinRenKongMat;
        obj.Name = jinRenKongMat.name;
        obj.Code = jinRenKongCode;
        obj.Freezing = jinRenKongF;
        obj.Impervious = jinRenKongW;
        componet.materialsObj = obj;
        componet.material =componet.mat_cache= jinRenKongMat;
        componet.materialCode = jinRenKongCode;
        // Condition text for the material name with an empty parameter string, kept in the public
        // jinRenKongCond field.
        jinRenKongCond = GetMatConditions(jinRenKongMat.name, "");
        componet.Generate(new Vector3(width - diameter / 2 + thickness_bi, high_tongFeng, -width / 2 + diameter / 2));       
        // Two separate MaterialObject instances with equal content go into LstMaterials and
        // LstMats, and the component into lstComponents; every builder that registers a part
        // repeats this, so the three lists keep the same length and order.
        MaterialObject materialObject1 = new MaterialObject();
        MaterialObject materialObject2 = new MaterialObject();
        materialObject1.name = materialObject2.name = componet.name;
        materialObject1.mat = materialObject2.mat = jinRenKongMat;
        LstMaterials.Add(materialObject1);
        LstMats.Add(materialObject2);
        lstComponents.Add(componet);
    }
    /// <summary>
    /// Roof slab: outer plan width + 2 × wall (3.9 m square), wall-thick, with a circular opening
    /// for the manhole.
    /// </summary>
    private void SetDingGai()
    {
        float diameter = diameter_kong / 1000f;
        DingBanQuanShiComponent componet = GameObject.Instantiate(dingBanPrefabs);
        componet.transform.SetParent(transform);
        componet.name = "池顶";
        componet.width =componet.length=width + thickness_bi * 2;
        componet.thickness = thickness_bi;
        componet.diameter = diameter;
        // Opening centre from the slab's corner, (3.2, 0.7) by default; the slab starts at z =
        // −1.95, so 0.7 lands at z = −1.25, the manhole centre.
        componet.positionN = new Vector2(width - diameter / 2 + thickness_bi, diameter / 2 + thickness_bi);
        MaterialsObj obj = new MaterialsObj();
        obj.Mat = chiDingMat;
        obj.Name = chiDingMat.name;
        obj.Code = chiDingCode;
        obj.Impervious = chiDingW;
        obj.Freezing = chiDingF;
        componet.materialsObj = obj;
        componet.material =componet.mat_cache= chiDingMat;
        componet.materialCode = chiDingCode;
        chiDingCond = GetMatConditions(chiDingMat.name, "");
        // Starts at x 0, y 0 and z −1.95, the same x and z as the wall's start.
        componet.Generate(new Vector3(0, 0, -componet.width / 2));       
        MaterialObject materialObject1 = new MaterialObject();
        MaterialObject materialObject2 = new MaterialObject();
        materialObject1.name = materialObject2.name = componet.name;
        materialObject1.mat = materialObject2.mat = chiDingMat;
        LstMaterials.Add(materialObject1);
        LstMats.Add(materialObject2);
        lstComponents.Add(componet);
    }
    /// <summary>
    /// Builds the wall and keeps it in chiBi; its name 池壁 is one of the two that
    /// CheckCombineComponents groups.
    /// </summary>
    private void SetChiBi()
    {
        chiBi = GameObject.Instantiate(chiBiPrefabs);
        chiBi.transform.SetParent(transform);
        chiBi.name = "池壁";
        chiBi.high = depth;
        chiBi.width = width;
        chiBi.length = width;
        // The wall gets no bottom thickness here; SetDiBan builds the base as its own part.
        chiBi.thickness_di =0;
        chiBi.thickness_bian = thickness_bi;
        //材料编码
        if (thickness_bi < 0.15f)
        {
            chiBiCode = "40293";
        }
        else
        {
            chiBiCode = "40294";
        }
        MaterialsObj obj = new MaterialsObj();
        obj.Mat = chiBiMat;
        obj.Name = chiBiMat.name;
        obj.Code = chiBiCode;
        obj.Impervious = chiBiW;
        obj.Freezing = chiBiF;
        chiBi.materialsObj = obj;
        chiBi.material = chiBi.mat_cache = chiBiMat;
        chiBi.materialCode = chiBiCode;
        chiBiCond= GetMatConditions(chiBiMat.name, "");
        // Placed down by depth + wall and back by half the outer width: (0, −3.0, −1.95) by
        // default, so the tank is centred on z.
        chiBi.Generate(new Vector3(0, -depth- thickness_bi, -width / 2-thickness_bi));
        MaterialObject materialObject1 = new MaterialObject();
        MaterialObject materialObject2 = new MaterialObject();
        materialObject1.name = materialObject2.name = chiBi.name;
        materialObject1.mat = materialObject2.mat = chiBiMat;
        LstMaterials.Add(materialObject1);
        LstMats.Add(materialObject2);
        lstComponents.Add(chiBi);
        // Index of the wall in LstMats; with the builder order in Generate it is 2, and the same
        // index finds the wall in lstComponents.
        touMingId1 = LstMats.Count - 1;
    }
    /// <summary>
    /// Base slab with a square hole for the sump. The local width is the outer width, 3.9 m, while
    /// this.width stays the inside width.
    /// </summary>
    private void SetDiBan()
    {
        float width = this.width + thickness_bi * 2;
        DianCengLangDaoComponent componet = GameObject.Instantiate(diBanPrefabas);
        componet.transform.SetParent(transform);
        componet.name = "池底";
        componet.width =componet.length= width;
        componet.thickness = thickness_di;
        componet.lengthKong = componet.widthKong= width_keng + thickness_bi * 2;
        MaterialsObj obj = new MaterialsObj();
        obj.Mat = chiDiMat;
        obj.Name = chiDiMat.name;
        obj.Code = chiDiCode;
        obj.Impervious = chiDiW;
        obj.Freezing = chiDiF;
        componet.materialsObj = obj;
        componet.material =componet.mat_cache= chiBiMat;
        componet.materialCode = chiDiCode;
        // Hole corner (2.7, 1.35) from the slab corner; since the slab starts at z −1.95, the hole
        // starts at x 2.7, z −0.6, where SetJiShuiKeng puts the sump.
        componet.positionN = new Vector2(this.width - width_keng, (width - componet.lengthKong) / 2);
        chiDiCond = GetMatConditions(chiDiMat.name, "");
        // (0, −2.8 − 0.2 − 0.25, −1.95) = (0, −3.25, −1.95) at the defaults.
        componet.Generate(new Vector3(0, -depth-thickness_bi-thickness_di, -this.width/2 - thickness_bi));       
        MaterialObject materialObject1 = new MaterialObject();
        MaterialObject materialObject2 = new MaterialObject();
        materialObject1.name= materialObject2.name= componet.name;
        materialObject1.mat = materialObject2.mat = chiDiMat;
        LstMaterials.Add(materialObject1);
        LstMats.Add(materialObject2);
        lstComponents.Add(componet);
    }
    /// <summary>
    /// Sump box. The locals shadow fields: width is the outer tank width (3.9) and width_keng the
    /// sump plus walls (1.2), while the component gets the inside sump size from this.width_keng
    /// (0.8).
    /// </summary>
    private void SetJiShuiKeng()
    {
        float width = this.width + thickness_bi*2;
        float width_keng =this.width_keng + thickness_bi*2;
        HuiXingTiComponent componet = GameObject.Instantiate(jiShuiKengPrefabs);
        componet.transform.SetParent(transform);
        componet.name = "集水坑";
        componet.high = high_keng;
        componet.width =componet.length= this.width_keng;   
        componet.thickness_bian= thickness_bi;
        componet.thickness_di= thickness_bi;
        MaterialsObj obj = new MaterialsObj();
        obj.Mat = chiBiMat;
        obj.Name = chiBiMat.name;
        // Uses the wall's material object fields and the code chosen in SetChiBi, so SetChiBi must
        // run first; the rendered material is jiShuiKengMat.
        obj.Code = chiBiCode;
        obj.Impervious = jiShuiKengW;
        obj.Freezing = jiShuiKengF;
        componet.materialsObj = obj;
        componet.material=componet.mat_cache = jiShuiKengMat;
        componet.materialCode = chiBiCode;
        jiShuiKengCond= GetMatConditions(jiShuiKengMat.name, "");
        // (3.9 − 1.2, −2.8 − 0.2 − 0.5, −0.6) = (2.7, −3.5, −0.6): against the +x outer face and
        // centred on z.
        componet.Generate(new Vector3(width - width_keng, -depth-thickness_bi-high_keng, -width_keng / 2));
        MaterialObject materialObject1 = new MaterialObject();
        MaterialObject materialObject2 = new MaterialObject();
        materialObject1.name = materialObject2.name = componet.name;
        materialObject1.mat = materialObject2.mat = jiShuiKengMat;
        LstMaterials.Add(materialObject1);
        LstMats.Add(materialObject2);
        lstComponents.Add(componet);
    }
    /// <summary>
    /// Bedding in two pieces, a slab under the base with the sump hole and a block under the sump;
    /// both share one MaterialsObj and both are registered, adding two entries to each list.
    /// </summary>
    private void SetDianCeng()
    {
        float d = this.width - width_keng+0.1f;
        // Bedding depth below the roof top: roof + base + depth + bedding = 0.2 + 0.25 + 2.8 + 0.1
        // = 3.35 m.
        float y = thickness_bi+thickness_di+depth+thickness_dianCeng;
        float width = this.width + thickness_bi * 2;     
        DianCengLangDaoComponent componet = GameObject.Instantiate(dianCeng1Prefabs);
        componet.transform.SetParent(transform);
        componet.name = "垫层";     
        // The slab is 0.1 m wider on each side than the outer walls (4.1 m) and its hole corner
        // shifts by 0.1 m to match: (2.8, 1.45) from a start at (−0.1, −2.05) lands at x 2.7, z
        // −0.6 like the sump.
        componet.width = componet.length= width + 0.2f;
        componet.thickness = thickness_dianCeng;        
        componet.lengthKong = componet.widthKong = width_keng + thickness_bi * 2;
        MaterialsObj obj = new MaterialsObj();
        obj.Mat = dianCengMat;
        obj.Name = dianCengMat.name;
        obj.Code = dianCengCode;
        obj.Impervious = dianCengW;
        obj.Freezing = dianCengF;
        componet.materialsObj = obj;
        componet.material =componet.mat_cache= dianCengMat;
        componet.materialCode = dianCengCode;   
        componet.positionN = new Vector2(this.width + 0.1f - width_keng, (width - componet.lengthKong) / 2+0.1f);
        dianCengCond = GetMatConditions(dianCengMat.name, "");
        // Started 0.1 m out from the wall's start in x and z: (−0.1, −3.35, −2.05) by default.
        componet.Generate(new Vector3(-0.1f, -y, -this.width / 2 - thickness_bi-0.1f));      
        width = this.width + thickness_bi * 2;
        d = width_keng + thickness_bi * 2;
        y = -thickness_bi * 2 - depth - high_keng - 0.1f;
        LiFangTiComponent componet2 = GameObject.Instantiate(dianCeng2Prefabs);
        componet2.transform.SetParent(transform);
        componet2.name = "垫层";
        componet2.high = thickness_dianCeng;
        componet2.width =componet2.length= width_keng + thickness_bi * 2;
        componet2.Generate(new Vector3(-0.1f, -y, -this.width / 2 - thickness_bi-0.1f));     
        componet2.materialsObj = obj;
        componet2.material =componet2.mat_cache= dianCengMat;
        componet2.materialCode = dianCengCode;
        // The block is placed at x = 3.9 − 1.2 = 2.7, y = −(0.4 + 2.8 + 0.5 + 0.1) = −3.8, z =
        // −0.6, the sump's x and z.
        componet2.Generate(new Vector3(width - d, y, -d/2));       
        MaterialObject materialObject1 = new MaterialObject();
        MaterialObject materialObject2 = new MaterialObject();
        materialObject1.name = materialObject2.name = componet.name;
        materialObject1.mat = materialObject2.mat = dianCengMat;
        LstMaterials.Add(materialObject1);
        LstMats.Add(materialObject2);
        lstComponents.Add(componet);
        MaterialObject materialObject11 = new MaterialObject();
        MaterialObject materialObject21 = new MaterialObject();
        materialObject11.name = materialObject21.name = componet2.name;
        materialObject11.mat = materialObject21.mat = dianCengMat;
        LstMaterials.Add(materialObject11);
        LstMats.Add(materialObject21);
        lstComponents.Add(componet2);
    }
    /// <summary>
    /// Insulation in two parts, a shell around the walls and a top over the roof, both rendered
    /// with PVCMat; their volumes are summed into weight_baoWen.
    /// </summary>
    private void SetBaoWenCeng()
    {
        float weight = 0;
        for (int i = 0; i < 2; i++)
        {
            if (i==0)
            {
                baoWenBi = GameObject.Instantiate(jiShuiKengPrefabs);
                baoWenBi.transform.SetParent(transform);
                baoWenBi.ComponentType = ComponentType.StandardComponent;
                baoWenBi.name = "保温壁";
                baoWenBi.material =baoWenBi.mat_cache= PVCMat;
                // Shell height depth + 2 × base + 0.25 = 2.8 + 0.5 + 0.25 = 3.55 m, 0.25 m thick
                // around the 3.9 m walls, started at (−0.25, −3.3, −2.2).
                baoWenBi.high = depth + thickness_di * 2+0.25f;
                baoWenBi.width =baoWenBi.length= width + thickness_bi * 2;
                baoWenBi.thickness_bian = 0.25f;
                baoWenBi.thickness_di = 0;
                baoWenBi.Generate(new Vector3(-0.25f,-depth-thickness_di*2, -width / 2 - thickness_bi-0.25f));
                MaterialObject materialObject1 = new MaterialObject();
                MaterialObject materialObject2 = new MaterialObject();
                materialObject1.name =materialObject2.name = baoWenBi.name;
                materialObject1.mat =materialObject2.mat = PVCMat;
                LstMaterials.Add(materialObject1);
                LstMats.Add(materialObject2);
                lstComponents.Add(baoWenBi);
                // Index of the shell in LstMats; with the builder order in Generate it is 7, and
                // like touMingId1 it indexes lstComponents in LateUpdate.
                touMingId2 = LstMats.Count - 1;
                weight = baoWenBi.GetVolume();
            }
            else
            {
                float diameter = diameter_kong / 1000;
                DingBanQuanShiComponent comonent = GameObject.Instantiate(dingBanPrefabs);
                comonent.transform.SetParent(transform);
                comonent.name = "保温层顶";
                comonent.ComponentType = ComponentType.StandardComponent;
                comonent.material = comonent.mat_cache=PVCMat;
                comonent.width =comonent.length= width + thickness_bi * 2;
                comonent.thickness = 0.25f;
                comonent.diameter = diameter;
                // Same opening position as the roof slab, so the manhole passes through; the top
                // is generated 0.25 m higher, above the roof.
                comonent.positionN = new Vector2(width - diameter / 2 + thickness_bi, diameter / 2 + thickness_bi);
                comonent.Generate(new Vector3(0,0.25f, -comonent.width / 2));
                MaterialObject materialObject11 = new MaterialObject();
                MaterialObject materialObject21 = new MaterialObject();
                materialObject11.name= materialObject21.name = comonent.name;
                materialObject11.mat = materialObject21.mat = PVCMat;
                LstMaterials.Add(materialObject11);
                LstMats.Add(materialObject21);
                lstComponents.Add(comonent);
                weight += comonent.GetVolume();
            }                     
            // The insulation code is looked up with the fixed option "A". The weight factor for
            // that code then multiplies the summed volume.
            baoWenCengCode = CommonUtils.materialsStandardFactory.GetComponentMats(baoWenCengMat, null, new string[] { "A" }).code;
            baoWenCengName = CommonUtils.materialsStandardFactory.GetComponentMats(baoWenCengMat, null, new string[] { "A" }).detail;
            //计算柔性防腐保温层重量
            float xiShu = CommonUtils.materialsStandardFactory.GetBaoWenWeightRatio(baoWenCengCode);
            weight_baoWen = weight * xiShu;
        }
    }
    /// <summary>
    /// Builds the inlet, overflow, outlet and flush steel pipes for i = 0 to 3, each with a wall
    /// sleeve and a steel-to-PE joint, and looks up codes and names; the pos_* heights set here are
    /// read by Generate afterwards.
    /// </summary>
    private void SetShuiGuan()
    {
        radius_jing = diameter_jin / 2000;
        radius_chu = diameter_chu / 2000;
        radius_yi = diameter_yi / 2000;
        radius_chong = diameter_chong / 2000;
        // Centre heights below the roof top: inlet −0.2 − 1 + 0.02 = −1.18, overflow −0.2 − 0.5 +
        // 0.04 = −0.66, outlet −0.2 − 2.8 − 0.5 + 0.3 + 0.02 = −3.18, flush −0.2 − 2.8 − 0.5 +
        // 0.04 = −3.46 m.
        pos_jin = -thickness_bi - 1 + diameter_jin / 2000;
        pos_yi = -thickness_bi - 0.5f + diameter_yi / 2000;
        pos_chu = -thickness_bi - depth -high_keng+0.3f + diameter_chu / 2000;
        pos_chong = -thickness_bi - depth -high_keng+diameter_chong / 2000;
        for (int i = 0; i < 4; i++)
        {
            ShuiGuanComponent component = GameObject.Instantiate(shuiGuanPrefabs);
            component.transform.SetParent(transform);
            component.length = 1;
            // z offset for the overflow and flush pipes, −(80 + 80)/2000 = −0.08 m, placing them
            // beside the outlet at z 0.
            float d1 = -diameter_chong / 2000 - diameter_yi / 2000;
            if (i == 0)
            {
                component.name = "进水钢管";
                component.material = gangGuanMat;
                component.diameter = diameter_jin;
                component.length = length_jin;
                string diameter = diameter_jin.ToString();
                // Each factory lookup is made twice, once for code and once for detail, keyed by
                // the chosen material option plus diameter and connection text.
                jinShuiGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(jinShuiGuanMat, null, new string[] { diameter, jinShuiGuanConnect }).code;
                jinShuiGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(jinShuiGuanMat, null, new string[] { diameter, jinShuiGuanConnect }).detail;
                jinShuiGuanCond = GetMatConditions(jinShuiGuanMat, jinShuiGuanConditions);        
                component.Generate(new Vector3(thickness_bi + thickness_bi / 2, pos_jin, 0));
                // Mirroring x makes children placed at positive local x, the sleeve and joint,
                // extend toward −x; this is the only pipe on the x = 0 side.
                component.transform.localScale = new Vector3(-1, 1, 1);
                jinShuiTaoGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(jinShuiTaoGuanMat, null, new string[] { diameter }).code;
                jinShuiTaoGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(jinShuiTaoGuanMat, null, new string[] { diameter }).detail;
                               
            }
            else if (i == 1)
            {
                component.name = "溢水钢管";
                component.material = gangGuanMat;
                component.diameter = diameter_yi;
                component.length = length_yi;
                // Overflow stub in the +x wall at width + wall/2 (3.6 m), offset d1 on z.
                component.Generate(new Vector3(width + thickness_bi / 2, pos_yi, d1));
                component.transform.localRotation = Quaternion.Euler(0, 0, 0);
                string diameter = diameter_yi.ToString();
                yiShuiGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiGuanMat, null, new string[] { diameter, yiShuiGuanConnect }).code;
                yiShuiGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiGuanMat, null, new string[] { diameter, yiShuiGuanConnect }).detail;
                yiShuiGuanCond = GetMatConditions(yiShuiGuanMat, yiShuiGuanConditions);
                //添加弯头                              
                WanTouComponent wanTou = GameObject.Instantiate(wanTouPrefabs);
                wanTou.transform.SetParent(component.transform);
                wanTou.name = "钢制弯头";
                wanTou.material = PVCMat;
                // The elbow is 10 mm larger than the pipe (90 for DN80); the local radius is that
                // size /1000, 0.09 m, and both the elbow and the bellmouth are offset by it and
                // flipped with negative scale.
                wanTou.diameter = diameter_yi + 10;
                float radius = wanTou.diameter / 1000;
                wanTou.Generate(new Vector3(-radius, 0, 0));
                wanTou.transform.localScale = new Vector3(-1,-1,1);
                //添加喇叭口
                LaBaKouComponent laBaKou = GameObject.Instantiate(laBaKouPrefabs);
                laBaKou.transform.SetParent(component.transform);
                laBaKou.name = "喇叭口";
                laBaKou.material = PVCMat;
                laBaKou.length = 0.1f;
                laBaKou.diameter = diameter_yi;
                laBaKou.Generate(new Vector3(-radius,radius,0));
                laBaKou.transform.localScale = new Vector3(1, -1, 1);
                //添加溢水管
                WanGuanComponent wanGuanComponent = GameObject.Instantiate(wanGuanPrefabs);
                wanGuanComponent.transform.SetParent(component.transform);
                wanGuanComponent.name = "PE溢水管";
                wanGuanComponent.diameter = diameterPE_yi;
                wanGuanComponent.length1 = 0.3f;
                // The two horizontal legs add to distance_zhaFa (0.3 + 0.7 = 1) and the vertical
                // legs to the drop to the flush pipe: high1 = |−3.46 − (−0.66)| − 0.3 = 2.5 m, so
                // the bend ends level with the flush pipe at the tee's distance.
                wanGuanComponent.length2 = distance_zhaFa-wanGuanComponent.length1;
                wanGuanComponent.high2 =0.3f;
                wanGuanComponent.high1 = Mathf.Abs(pos_chong-pos_yi) -wanGuanComponent.high2;
                wanGuanComponent.material = PVCMat;
                wanGuanComponent.Generate(new Vector3(component.length, 0, 0));
                wanGuanComponent.transform.localRotation = Quaternion.Euler(0, 0, 0);
                // Total PE overflow length 0.3 + 0.7 + 2.5 + 0.3 = 3.8 m at the defaults.
                lengthPE_yi =(float)( wanGuanComponent.length1 + wanGuanComponent.length2 + wanGuanComponent.high1 + wanGuanComponent.high2);
                string diameterPE = diameterPE_yi.ToString();
                yiShuiGuanPECode = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiGuanPEMat, null, new string[] { diameterPE, yiShuiGuanPEConnect }).code;
                yiShuiGuanPEName = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiGuanPEMat, null, new string[] { diameterPE, yiShuiGuanPEConnect }).detail;
                yiShuiGuanPECond = GetMatConditions(yiShuiGuanPEMat, yiShuiGuanPEConditions);
                // The PE elbow lookup repeats the PE diameter for both ends; the steel overflow
                // elbow below repeats the steel diameter.
                wanTouCode = CommonUtils.materialsStandardFactory.GetComponentMats(wanTouMat, "弯头", new string[] { diameterPE, diameterPE }).code;
                wanTouName = CommonUtils.materialsStandardFactory.GetComponentMats(wanTouMat, "弯头", new string[] { diameterPE, diameterPE }).detail;
                yiShuiTaoGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiTaoGuanMat, null, new string[] { diameter }).code;
                yiShuiTaoGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiTaoGuanMat, null, new string[] { diameter }).detail;
                string str = "弯头";
                yiShuiWanTouCode = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiWanTouMat, str, new string[] { diameter, diameter }).code;
                yiShuiWanTouName = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiWanTouMat, str, new string[] { diameter, diameter }).detail;
                yiShuiLaBaKouCode = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiLaBaKouMat, "喇叭口", new string[] { diameter }).code;
                yiShuiLaBaKouName = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiLaBaKouMat, "喇叭口", new string[] { diameter }).detail;
                yiShuiLaBaZhiZuoCode = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiLaBaZhiZuoMat, "支座", new string[] { diameter }).code;
                yiShuiLaBaZhiZuoName = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiLaBaZhiZuoMat, "支座", new string[] { diameter }).detail;
                
            }
            else if (i == 2)
            {
                component.name = "出水管";
                component.material = gangGuanMat;
                component.diameter = diameter_chu;
                component.length = length_chu;
                // Outlet stub on the +x wall at the outlet height, z = 0.
                component.Generate(new Vector3(width + thickness_bi / 2, pos_chu, 0));
                string diameter = diameter_chu.ToString();
                chuShuiGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(chuShuiGuanMat, null, new string[] { diameter, chuShuiGuanConnect }).code;
                chuShuiGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(chuShuiGuanMat, null, new string[] { diameter, chuShuiGuanConnect }).detail;
                chuShuiGuanCond = GetMatConditions(chuShuiGuanMat, chuShuiGuanConditions);
                //添加弯头         
                WanTouComponent wanTou = GameObject.Instantiate(wanTouPrefabs);
                wanTou.transform.SetParent(component.transform);
                wanTou.name = "弯头";
                wanTou.material = PVCMat;
                wanTou.diameter = diameter_chu+10;
                float radius = wanTou.diameter / 1000;
                wanTou.Generate(new Vector3(-radius, 0, 0));
                wanTou.transform.localScale = new Vector3(-1, 1, 1); 
                //添加喇叭口
                LaBaKouComponent laBaKou = GameObject.Instantiate(laBaKouPrefabs);
                laBaKou.transform.SetParent(component.transform);
                laBaKou.name = "喇叭口";
                laBaKou.material = PVCMat;
                laBaKou.length = 0.1f;
                laBaKou.diameter = diameter_chu+10;
                // The outlet bellmouth is offset down by the radius where the overflow one is
                // offset up, and the outlet elbow flips only x.
                laBaKou.Generate(new Vector3(-radius,-radius,0));
                chuShuiTaoGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(chuShuiTaoGuanMat, null, new string[] { diameter }).code;
                chuShuiTaoGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(chuShuiTaoGuanMat, null, new string[] { diameter }).detail;
                string str = "弯头";
                chuShuiWanTouCode = CommonUtils.materialsStandardFactory.GetComponentMats(chuShuiWanTouMat, str, new string[] { diameter, diameter }).code;
                chuShuiWanTouName = CommonUtils.materialsStandardFactory.GetComponentMats(chuShuiWanTouMat, str, new string[] { diameter, diameter }).detail;
                chuShuiLaBaKouCode = CommonUtils.materialsStandardFactory.GetComponentMats(chuShuiLaBaKouMat, "喇叭口", new string[] { diameter }).code;
                chuShuiLaBaKouName = CommonUtils.materialsStandardFactory.GetComponentMats(chuShuiLaBaKouMat, "喇叭口", new string[] { diameter }).detail;
                chuShuiLaBaZhiZuoCode = CommonUtils.materialsStandardFactory.GetComponentMats(chuShuiLaBaZhiZuoMat, "支座", new string[] { diameter }).code;
                chuShuiLaBaZhiZuoName = CommonUtils.materialsStandardFactory.GetComponentMats(chuShuiLaBaZhiZuoMat, "支座", new string[] { diameter }).detail;
            }
            else if (i == 3)
            {
                component.name = "冲砂管";
                component.material = gangGuanMat;
                component.diameter = diameter_chong;
                component.length = length_chong;
                string diameter = diameter_chong.ToString();
                chongShaGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaGuanMat, null, new string[] { diameter, chongShaGuanConnect }).code;
                chongShaGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaGuanMat, null, new string[] { diameter, chongShaGuanConnect }).detail;
                chongShaGuanCond = GetMatConditions(chongShaGuanMat, chongShaGuanConditions);
                chongShaTaoGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaTaoGuanMat, null, new string[] { diameter }).code;
                chongShaTaoGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaTaoGuanMat, null, new string[] { diameter }).detail;
                // Flush stub at the lowest height on the +x wall, beside the overflow at z = d1.
                component.Generate(new Vector3(width + thickness_bi / 2, pos_chong, d1));
                //添加冲砂管
                ShuiGuanComponent shui = GameObject.Instantiate(shuiGuanPrefabs);
                shui.transform.SetParent(component.transform);
                shui.diameter = diameterPE_chong;
                shui.name = "PE冲砂管";
                // The PE flush pipe continues from the stub's end and is lengthPE_chong + 2 = 3 m
                // long by default.
                shui.length =(float)(lengthPE_chong +2);
                shui.material = PVCMat;
                shui.Generate(new Vector3(component.length, 0, 0));
                shui.transform.localRotation = Quaternion.Euler(0, 0, 0);
                diameter = diameterPE_chong.ToString();
                chongShaGuanPECode = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaGuanPEMat, null, new string[] { diameter, chongShaGuanPEConnect }).code;
                chongShaGuanPEName = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaGuanPEMat, null, new string[] { diameter, chongShaGuanPEConnect }).detail;
                chongShaGuanPECond = GetMatConditions(chongShaGuanPEMat, chongShaGuanPEConditions);
                //添加三通
                SanTongComponent sanTong = GameObject.Instantiate(sanTongPrefabs);
                sanTong.transform.SetParent(shui.transform);
                sanTong.name = "三通";
                // Tee main size is the PE flush diameter and branch size the PE overflow diameter;
                // it sits at distance_zhaFa along the PE pipe, turned −90° about x.
                sanTong.diameter_G =diameterPE_chong;
                sanTong.diameter_Z = diameterPE_yi;
                sanTong.Generate(new Vector3(distance_zhaFa, 0, 0));
                sanTong.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                string str = $"{diameterPE_chong}";
                string str1 = $"{diameterPE_yi}";
                // For the tee the part type comes first and the material option second, with sizes
                // main, main, branch.
                sanTongCode = CommonUtils.materialsStandardFactory.GetComponentMats("三通", sanTongMat, new string[] { str, str, str1 }).code;
                sanTongName = CommonUtils.materialsStandardFactory.GetComponentMats("三通", sanTongMat, new string[] { str, str, str1 }).detail;
                //添加闸阀
                ZhaFaJieZhiComponent zhafa = GameObject.Instantiate(zhaFaPrefabs);
                zhafa.transform.SetParent(shui.transform);
                zhafa.name = "闸阀";
                zhafa.diameter = (int)diameterPE_chong;
                // The valve sits two PE diameters before the tee: 1 − 0.075 × 2 = 0.85 m along the
                // PE pipe.
                zhafa.Generate(new Vector3(distance_zhaFa - diameterPE_chong / 1000f * 2, 0, 0));
                zhafa.transform.localRotation = Quaternion.Euler(0, 0, 0);
                zhaFaCode = CommonUtils.materialsStandardFactory.GetComponentMats(zhaFaMat, null, new string[] { str }).code;
                zhaFaName = CommonUtils.materialsStandardFactory.GetComponentMats(zhaFaMat, null, new string[] { str }).detail;
            }
            //添加套管
            FangShuiTaoGuanComponent taoguan = GameObject.Instantiate(taoGuanPrefabs);
            // Every pipe gets a sleeve 0.08 m along its own axis and a joint at local x = its
            // length.
            taoguan.transform.SetParent(component.transform);
            taoguan.name = "套管";
            taoguan.diameter = component.diameter;
            taoguan.Generate(new Vector3(0.08f, 0, 0));
            taoguan.transform.localScale = new Vector3(1, 1, 1);
            //添加接头
            JieTouComponent jieTou = GameObject.Instantiate(jieTouPrefabs);
            jieTou.transform.SetParent(component.transform);
            jieTou.name = "接头";
            // The joint's F side takes the steel size and H the PE size, except the inlet, where F
            // takes the PE inlet size and H the steel size.
            jieTou.diameter_F = component.diameter;
            //通过判断输出水管口的直径
            if (i == 0)
            {
                jieTou.diameter_F = diameterPE_jin;
                jieTou.diameter_H = component.diameter;
            }
            else if (i == 1)
            {
                jieTou.diameter_H = diameterPE_yi;
            }
            else if (i == 2)
            {
                jieTou.diameter_H = diameterPE_chu;
            }
            else
            {
                jieTou.diameter_H = diameterPE_chong;
            }           
            jieTou.Generate(new Vector3(component.length, 0, 0));
            jieTou.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        // Joint codes are looked up after the loop, one per pipe, keyed by steel size then PE
        // size.
        string str2 = diameter_jin.ToString();
        string str3 = diameterPE_jin.ToString();
        jinShuiJieTouCode = CommonUtils.materialsStandardFactory.GetComponentMats("接头", jinShuiJieTouMat, new string[] { str2, str3 }).code;
        jinShuiJieTouName = CommonUtils.materialsStandardFactory.GetComponentMats("接头", jinShuiJieTouMat, new string[] { str2, str3 }).detail;
        str2 = diameter_yi.ToString();
        str3 = diameterPE_yi.ToString();
        yiShuiJieTouCode = CommonUtils.materialsStandardFactory.GetComponentMats("接头", yiShuiJieTouMat, new string[] { str2, str3 }).code;
        yiShuiJieTouName = CommonUtils.materialsStandardFactory.GetComponentMats("接头", yiShuiJieTouMat, new string[] { str2, str3 }).detail;
        str2 = diameter_chu.ToString();
        str3 = diameterPE_chu.ToString();
        chuShuiJieTouCode = CommonUtils.materialsStandardFactory.GetComponentMats("接头", chuShuiJieTouMat, new string[] { str2, str3 }).code;
        chuShuiJieTouName = CommonUtils.materialsStandardFactory.GetComponentMats("接头", chuShuiJieTouMat, new string[] { str2, str3 }).detail;
        str2 = diameter_chong.ToString();
        str3 = diameterPE_chong.ToString();
        chongShaJieTouCode = CommonUtils.materialsStandardFactory.GetComponentMats("接头", chongShaJieTouMat, new string[] { str2, str3 }).code;
        chongShaJieTouName = CommonUtils.materialsStandardFactory.GetComponentMats("接头", chongShaJieTouMat, new string[] { str2, str3 }).detail;


    }
    /// <summary>
    /// Rebuilds the whole model: resets state, picks width, runs the builders in dependency order,
    /// adds scale lines and then moves the model to the given position.
    /// </summary>
    public override void Generate(Vector3 uIPosition)
    {
        Init();
        // complete stays false until every builder has finished, and the three lists are cleared
        // together so the indexes taken later start from zero.
        complete = false;
        lstComponents.Clear();
        LstMaterials.Clear();
        LstMats.Clear();
        ModelType = ModelType.BUILD;
        // Exact float comparison: only 20 and 30 match, and anything else leaves width at its
        // previous value.
        if(volume ==20)
        {
            width = 3.5f;//取方根剩余一定的余量
        }
        else if(volume ==30)
        {
            width = 4;
        }       
        // Order matters: SetToTongFengGuan sets high_tongFeng before the ladder, cover and manhole
        // read it; SetChiBi picks chiBiCode before SetJiShuiKeng uses it; SetShuiGuan sets the
        // pos_* values read below.
        SetDingGai();
        SetToTongFengGuan();
        SetToGangTi();
        SetToKongGai();
        SetToJingRenKong();
        SetChiBi();
        SetDiBan();
        SetJiShuiKeng();
        SetDianCeng();
        SetBaoWenCeng();
        SetShuiGuan();
        complete = true;
        // LateUpdate makes the wall see-through once the camera is nearer than this distance.
        cameraDistance = 20;
        // Scale lines for inside width along the roof and inside depth down the −x side, with
        // texts in metres.
        CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(thickness_bi, 0, 0), new Vector3(thickness_bi + width, 0, 0), new Vector3(0, 1, 0), "池宽:" + width + "m", null);
        CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, -thickness_bi, 0), new Vector3(0, -depth -thickness_bi, 0), new Vector3(-1, 0, 0), "池深:" + depth + "m", null);
        CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(1.5f, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 0), "▽ " + designElevation, null);
        CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(width + thickness_bi*4, 0, 0), new Vector3(width + thickness_bi*4, pos_yi, 0), new Vector3(0, 0, 0.4f), "" + -pos_jin + "m", null);
        // Outlet and flush height lines from the roof top down to pos_chu and pos_chong, labelled
        // with their negated values, 3.18 and 3.46 m by default.
        CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(width + thickness_bi*4, 0, 0), new Vector3(width + thickness_bi*4, pos_chu, 0), new Vector3(0,0, -0.4f), "" + -pos_chu + "m", null);
        CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(width + thickness_bi * 2, 0, 0), new Vector3(width + thickness_bi * 2, pos_chong, 0), new Vector3(1.5f, 0, 0), "" + -pos_chong + "m", null);
        // Valve-distance line along the PE flush pipe from x = width + wall + length_chong (4.7 m)
        // for distance_zhaFa metres, at z = −(75 + 75)/2000 = −0.075.
        float d1 = -diameterPE_yi / 2000 - diameterPE_chu / 2000;
        float x = width + thickness_bi+length_chong;
        CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(x, pos_chong, d1), new Vector3(x+distance_zhaFa, pos_chong, d1), new Vector3(0, -0.5f, 0), $"闸阀远距:{distance_zhaFa}m", null);
        // Passes a height raised by −pos_chu, 3.18 m at the defaults; with the outlet at local
        // −3.18 m, the outlet centre comes to uIPosition's height if the position is applied
        // directly.
        SetToPositionRotation(new Vector3(uIPosition.x, uIPosition.y - pos_chu, uIPosition.z), 0);
    }


    /// <summary>
    /// Each frame outside component display, shows the wall and insulation shell normally or, with
    /// the camera close, in touMingMat with colliders off; entering component display restores them
    /// once.
    /// </summary>
    private void LateUpdate()
    {
        // Waits until Generate has finished and the wall exists.
        if (!complete || chiBi == null)
        {
            return;
        }
        ModelCamera modelCamera = Camera.main.GetComponent<ModelCamera>();
        if (modelCamera == null)
        {
            Debug.Log("主摄像头未找到");
            return;
        }
        if (CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)
        {
            // Materials are reset every frame first; the branch below overrides them only when the
            // flag is set and the camera is close.
            lstComponents[touMingId1].meshRenderer.material = chiBiMat;
            lstComponents[touMingId2].meshRenderer.material = PVCMat;
            // The flag is only true from the second frame in this mode, so the first frame after
            // leaving component display shows the normal materials.
            if (matIsChangeFlag)
            {
                if (modelCamera.GetDistance() < cameraDistance)
                {
                    // Colliders are turned off along with the transparency, so the see-through
                    // wall and shell no longer take raycasts.
                    chiBi.meshRenderer.material = touMingMat;
                    chiBi.GetComponent<MeshCollider>().enabled = false;
                    baoWenBi.meshRenderer.material = touMingMat;
                    baoWenBi.GetComponent<MeshCollider>().enabled = false;
                }
                else
                {
                    lstComponents[touMingId1].meshRenderer.material = chiBiMat;
                    chiBi.GetComponent<MeshCollider>().enabled = true;
                    lstComponents[touMingId2].meshRenderer.material = PVCMat;
                    baoWenBi.GetComponent<MeshCollider>().enabled = true;
                }
            }
            matIsChangeFlag = true;
        }
        else if (matIsChangeFlag)
        {
            // Runs once on entering component display: restores materials and colliders, then
            // clears the flag so later frames skip it.
            lstComponents[touMingId1].meshRenderer.material = chiBiMat;
            chiBi.GetComponent<MeshCollider>().enabled = true;
            lstComponents[touMingId2].meshRenderer.material = PVCMat;
            baoWenBi.GetComponent<MeshCollider>().enabled = true;
            matIsChangeFlag = false;
        }
        // Reached on every frame that passes the checks above, whatever the display mode.
        DestroyModelLine();
    }

    /// <summary>
    /// 批量处理，验证是否两个构件，实现分组处理
    /// </summary>
    /// <param name="component"></param>
    /// <returns></returns>
    public override bool CheckCombineComponents(BaseMultiComponent component)
    {
        // Only the wall and the insulation shell, by the names SetChiBi and SetBaoWenCeng give
        // them, are grouped; every other name returns false.
        string name = component.gameObject.name;
        if (name == "池壁" || name == "保温壁")
        {
            return true;
        }
        return false;
    }
}
}
