/*
 * Builds a parametric structure out of child components: a notched wall body standing on a box
 * foundation, plus two slabs, each with a cutoff wall. One slab is mirrored and placed at negative
 * x, and the other sits at positive x. Generate clears the component and material lists and then
 * runs the SetTo steps in a fixed order, because each slab step stores edge angles that the
 * following cutoff-wall step reads. Each step registers its part in lstComponents and one
 * MaterialObject in each of LstMaterials and LstMats. Generate then draws dimension lines and
 * places the model. After a completed build, LateUpdate calls DestroyModelLine every frame.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Model {
    public class GuFangModel : BaseModel {

        public float diJiYingLi;

        public float shuiLiuLiang;

        public float depthShui;

        /// <summary>
        /// The notch length, height and side slope are copied onto the wall-body component, and the
        /// length and height also size the notch dimension lines drawn in Generate.
        /// </summary>
        [Header("隘口长b2")]
        [Range(0, 255)]
        public float length_yiKou = 2;

        [Header("隘口高h")]
        [Range(0, 255)]
        public float high_yiKou = 1;

        [Header("隘口边坡系数i1")]
        [Range(0, 255)]
        public float ratio_yiKou = 0.5f;

        /// <summary>
        /// Wall height gates the wall body, which is skipped when it is zero, and is added to
        /// high_jiChu for the total-height label: the defaults give 2 + 3 = "5m".
        /// </summary>
        [Header("墙高H")]
        [Range(0, 255)]
        public float high_qiang = 2;

        [Header("墙身左坡比i2")]
        [Range(0, 255)]
        public float ratio_leftPo = 1;

        [Header("墙身右坡比i3")]
        [Range(0, 255)]
        public float ratio_rightPo = 1;

        [Header("迎水面坡比i4")]
        [Range(0, 255)]
        public float ratio_yinShui = 0.5f;

        [Header("背水面坡比i5")]
        [Range(0, 255)]
        public float ratio_beiShui = 0.3f;

        [Header("基础高h1")]
        [Range(0, 255)]
        public float high_jiChu = 3;

        /// <summary>
        /// width_jiChu is the foundation's x extent: the mirrored slab starts at x = -width_jiChu,
        /// and Generate shifts the final placement by the same amount.
        /// </summary>
        [Header("基础宽l1")]
        [Range(0, 255)]
        public float width_jiChu = 3;

        /// <summary>
        /// length_jiChu also serves as the wall body's bottom length and as the front width of both
        /// slabs, and parts are generated at z = -length_jiChu/2 (-3 with the default of 6).
        /// </summary>
        [Header("基础长b1")]
        [Range(0, 255)]
        public float length_jiChu = 6;

        [Header("铺盖厚h2")]
        [Range(0, 255)]
        public float high_puGai = 0.5f;

        [Header("铺盖尾宽b3")]
        [Range(0, 255)]
        public float width_puGai = 7;

        [Header("铺盖长l2")]
        [Range(0, 255)]
        public float length_puGai = 8;

        [Header("铺盖齿墙高h3")]
        [Range(0, 255)]
        public float high_gaiChiQiang = 0.5f;

        [Header("铺盖齿墙长l3")]
        [Range(0, 255)]
        public float width_gaiChiQiang = 0.5f;

        [Header("铺盖齿墙坡比i6")]
        [Range(0, 255)]
        public float ratio_puGai = 1f;

        /// <summary>
        /// offset_qiang moves the notch lines along z. offset_puGai and offset_huTan go to the slab
        /// components and also shift each slab's cutoff wall by -offset in z.
        /// </summary>
        [Header(" 墙身底长轴线偏移量△x")]
        [Range(0, 255)]
        public float offset_qiang;

        [Header("铺盖轴线偏移量△y1")]
        [Range(0, 255)]
        public float offset_puGai;

        [Header("护坦厚h4")]
        [Range(0, 255)]
        public float high_huTan = 0.5f;

        [Header("护坦尾宽b4")]
        [Range(0, 255)]
        public float width_huTan = 7;

        [Header("护坦长l4")]
        [Range(0, 255)]
        public float length_huTan = 6;

        [Header("护坦齿墙高h5")]
        [Range(0, 255)]
        public float high_tanChiQiang = 0.5f;

        [Header("护坦齿墙长l5")]
        [Range(0, 255)]
        public float width_tanChiQiang = 0.5f;

        [Header("护坦齿墙坡比i7")]
        [Range(0, 255)]
        public float ratio_huTan = 1f;

        [Header("护坦轴线偏移量△y2")]
        [Range(0, 255)]
        public float offset_huTan;

        [Header("墙身")]
        public Material mat1;

        [Header("基础")]
        public Material mat2;

        [Header("护坦")]
        public Material mat3;

        [Header("护坦齿墙")]
        public Material mat4;

        [Header("铺盖")]
        public Material mat5;

        [Header("铺盖齿墙")]
        public Material mat6;

        [Header("透明")]
        public Material mat7;

        /// <summary>
        /// code1 to code6 become the materialCode of the wall body, foundation, mirrored slab, its
        /// cutoff wall, the other slab and its cutoff wall, in that order.
        /// </summary>
        public string code1;
        public string code2;
        public string code3;
        public string code4;
        public string code5;
        public string code6;

        /// <summary>
        /// Holds the foundation created by SetToJiChu. LateUpdate does nothing while this is null.
        /// </summary>
        public LiFangTiComponent jiChu;

        /// <summary>
        /// Templates cloned with Object.Instantiate: the PuGai prefab serves both slabs, and the
        /// cutoff-wall prefab serves both cutoff walls.
        /// </summary>
        public LiFangTiComponent liFangTiPrefabs;
        public GuFangYanComponent guFangYanPrefabs;
        public PuGaiComponent puGaiPrefabs;
        public ChiQiangPingXingComponent chiQiangPrefabs;

        /// <summary>
        /// SetToHuTan writes angle1/angle2 and SetToHuTanChiQiang reads them; SetToPuGai writes
        /// angle3/angle4 and SetToPuGaiChiQiang reads them. If a slab step returns early, its
        /// cutoff wall gets whatever values remain from an earlier build, or 0 on the first.
        /// </summary>
        private float angle1;
        private float angle2;
        private float angle3;
        private float angle4;
        /// <summary>
        /// Set false at the start of Generate and true just before the last cutoff-wall step;
        /// LateUpdate acts only while it is true.
        /// </summary>
        private bool complete;

        private float length_qiang;
        private float length_left;
        private float length_right;
        private float width_top;

        /// <summary>
        /// The wall body is the only part gated on wall height alone, so it is still built when the
        /// foundation dimensions are zero.
        /// </summary>
        private void SetToQiangShen() {
            if (this.high_qiang == 0) {
                return;
            }
            var qiangShen = Object.Instantiate(guFangYanPrefabs);
            qiangShen.transform.SetParent(transform);
            qiangShen.name = "墙身";
            qiangShen.material = qiangShen.mat_cache = mat1;
            qiangShen.materialCode = this.code1;

            qiangShen.transform.SetParent(transform);
            qiangShen.offset = this.offset_qiang;
            qiangShen.length_yiKou = this.length_yiKou;
            qiangShen.high_yiKou = this.high_yiKou;
            qiangShen.ratio_yiKou = this.ratio_yiKou;
            qiangShen.high_qiang = this.high_qiang;
            qiangShen.ratio_leftPo = this.ratio_leftPo;
            qiangShen.ratio_rightPo = this.ratio_rightPo;
            qiangShen.ratio_yinShui = this.ratio_yinShui;
            qiangShen.ratio_beiShui = this.ratio_beiShui;
            // The wall body's bottom matches the foundation's footprint: length_jiChu along its
            // length and width_jiChu across it.
            qiangShen.length_di = this.length_jiChu;
            qiangShen.width_di = this.width_jiChu;

            // Generated at z = -length_jiChu/2 and then turned -90° about y; the foundation uses
            // the same offset and turn, so the two line up.
            qiangShen.Generate(new Vector3(0, 0, -this.length_jiChu / 2));
            qiangShen.transform.localRotation = Quaternion.Euler(0, -90f, 0);

            // Two separate MaterialObject instances with the same name and material go into the
            // two lists, so changing one list's entry does not change the other's.
            var materialObject = new MaterialObject();
            var materialObject2 = new MaterialObject();
            materialObject.name = materialObject2.name = qiangShen.name;
            materialObject.mat = materialObject2.mat = mat1;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);
            lstComponents.Add(qiangShen);
        }

        private void SetToJiChu() {
            if (this.high_jiChu == 0 || this.width_jiChu == 0 || this.length_jiChu == 0) {
                return;
            }
            this.jiChu = Object.Instantiate(liFangTiPrefabs);
            this.jiChu.transform.SetParent(transform);
            this.jiChu.name = "基础";
            this.jiChu.material = this.jiChu.mat_cache = mat2;
            this.jiChu.materialCode = this.code2;
            this.jiChu.lineNames = "长b,宽l,高h";

            this.jiChu.transform.SetParent(transform);
            this.jiChu.width = this.width_jiChu;
            this.jiChu.length = this.length_jiChu;
            this.jiChu.high = this.high_jiChu;

            // The origin is at y = -high_jiChu, the same bottom the total-height line starts from;
            // the defaults give (0, -3, -3).
            this.jiChu.Generate(new Vector3(0, -high_jiChu, -this.length_jiChu / 2));
            this.jiChu.transform.localRotation = Quaternion.Euler(0, -90, 0);

            var materialObject = new MaterialObject();
            var materialObject2 = new MaterialObject();
            materialObject.name = materialObject2.name = jiChu.name;
            materialObject.mat = materialObject2.mat = mat2;

            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);
            lstComponents.Add(jiChu);
        }

        private void SetToHuTan() {
            if (this.high_huTan == 0 || this.width_huTan == 0 || this.length_huTan == 0) {
                return;
            }

            var huTan = Object.Instantiate(puGaiPrefabs);
            huTan.transform.SetParent(transform);
            huTan.name = "护坦";
            huTan.material = huTan.mat_cache = mat3;
            huTan.materialCode = code3;
            huTan.lineNames = "长l,宽b,,高h,△Z";

            // The slab's front width equals the foundation length, so its front edge matches the
            // foundation's far face.
            huTan.width_puGaiQian = this.length_jiChu;
            huTan.width_puGaiHou = this.width_huTan;
            huTan.length = this.length_huTan;
            huTan.thickness = this.high_huTan;
            huTan.offset = this.offset_huTan;

            // Generated from x = -width_jiChu and then mirrored by the -1 x scale.
            huTan.Generate(new Vector3(-this.width_jiChu, 0, 0));

            huTan.transform.localScale = new Vector3(-1, 1, 1);
            // Because the slab is mirrored, its reported edge angles are stored as 180 minus their
            // value (80° becomes 100°) for SetToHuTanChiQiang.
            angle1 = 180 - huTan.angle_left;
            angle2 = 180 - huTan.angle_right;
            var materialObject = new MaterialObject();
            var materialObject2 = new MaterialObject();
            materialObject.name = materialObject2.name = huTan.name;
            materialObject.mat = materialObject2.mat = mat3;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);
            lstComponents.Add(huTan);
        }

        private void SetToHuTanChiQiang() {
            if (this.high_tanChiQiang == 0 || this.width_tanChiQiang == 0) {
                return;
            }
            var mingCao = Object.Instantiate(chiQiangPrefabs);
            mingCao.transform.SetParent(transform);
            mingCao.name = "护坦齿墙";
            mingCao.material = mingCao.mat_cache = mat4;
            mingCao.materialCode = code4;
            mingCao.lineNames = "长l,,高h,坡比i";

            mingCao.width = this.width_huTan;
            mingCao.length = this.width_tanChiQiang;
            mingCao.high = this.high_tanChiQiang;
            mingCao.ratio = this.ratio_huTan;
            mingCao.angle_left = angle1;
            mingCao.angle_right = angle2;
            // Placed at the slab's far end, below it by the slab thickness plus the wall height,
            // and centred on the offset end width. The defaults give x = -6 - 3 = -9, y = -0.5 -
            // 0.5 = -1 and z = -0 - 7/2 = -3.5.
            mingCao.Generate(new Vector3(-this.length_huTan - this.width_jiChu, -this.high_huTan - this.high_tanChiQiang, -this.offset_huTan - this.width_huTan / 2));

            var materialObject = new MaterialObject();
            var materialObject2 = new MaterialObject();
            materialObject.name = materialObject2.name = mingCao.name;
            materialObject.mat = materialObject2.mat = mat4;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);
            lstComponents.Add(mingCao);
        }
        private void SetToPuGai() {
            if (this.high_puGai == 0 || this.width_puGai == 0 || this.length_puGai == 0) {
                return;
            }

            var puGai = Object.Instantiate(puGaiPrefabs);
            puGai.transform.SetParent(transform);
            puGai.name = "铺盖";
            puGai.material = puGai.mat_cache = mat5;
            puGai.materialCode = code5;
            puGai.lineNames = "长l,,宽b,高h,△Z";

            // This slab also starts at the foundation length as its front width, but it is
            // generated at the origin without mirroring, so its raw angles are stored.
            puGai.width_puGaiHou = this.width_puGai;
            puGai.width_puGaiQian = this.length_jiChu;
            puGai.length = this.length_puGai;
            puGai.thickness = this.high_puGai;
            puGai.offset = this.offset_puGai;

            puGai.Generate(new Vector3(0, 0, 0));
            angle3 = puGai.angle_left;
            angle4 = puGai.angle_right;
            var materialObject = new MaterialObject();
            var materialObject2 = new MaterialObject();
            materialObject.name = materialObject2.name = puGai.name;
            materialObject.mat = materialObject2.mat = mat5;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);
            lstComponents.Add(puGai);
        }

        private void SetToPuGaiChiQiang() {
            if (this.high_gaiChiQiang == 0 || this.width_gaiChiQiang == 0) {
                return;
            }

            var mingCao = Object.Instantiate(chiQiangPrefabs);
            mingCao.transform.SetParent(transform);
            mingCao.name = "铺盖齿墙";
            mingCao.material = mingCao.mat_cache = mat6;
            mingCao.materialCode = code6;
            mingCao.lineNames = "长l,,高h,坡比i";

            mingCao.width = this.width_puGai;
            mingCao.length = this.width_gaiChiQiang;
            mingCao.high = this.high_gaiChiQiang;
            mingCao.ratio = this.ratio_puGai;
            // This wall is mirrored below while its slab is not, so the 180° complement is taken
            // here rather than in SetToPuGai.
            mingCao.angle_left = 180 - angle3;
            mingCao.angle_right = 180 - angle4;

            // The defaults give (8, -1, -3.5): the slab end at x = length_puGai, below the slab by
            // its thickness plus the wall height, centred on width_puGai shifted by offset_puGai.
            mingCao.Generate(new Vector3(this.length_puGai, -this.high_puGai - this.high_gaiChiQiang, -this.offset_puGai - width_puGai / 2));
            mingCao.transform.localScale = new Vector3(-1, 1, 1);
            var materialObject = new MaterialObject();
            var materialObject2 = new MaterialObject();
            materialObject.name = materialObject2.name = mingCao.name;
            materialObject.mat = materialObject2.mat = mat6;//创建材质对象
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);
            lstComponents.Add(mingCao);
            mingCao.GetWorldVertices(dxf_matrix);
        }

        /// <summary>
        /// Returns early only when wall height, foundation width, foundation length and both slab
        /// lengths are all zero; otherwise each step applies its own zero checks.
        /// </summary>
        public override void Generate(Vector3 uIPosition) {
            if (this.high_qiang == 0 && this.width_jiChu == 0 && this.length_jiChu == 0 && this.length_puGai == 0 && this.length_huTan == 0) {
                return;
            }
            complete = false;
            lstComponents.Clear();
            this.LstMaterials.Clear();
            this.LstMats.Clear();
            ModelType = ModelType.BUILD;
            Init();
            // With the defaults, top width = 3 - 2 × (0.3 + 0.5) = 1.4 and wall length = 6 + 2 ×
            // (1 + 1) = 10.
            this.width_top = width_jiChu - high_qiang * (this.ratio_beiShui + this.ratio_yinShui);
            this.length_qiang = this.length_jiChu + high_qiang * (this.ratio_leftPo + this.ratio_rightPo);

            // The order matters: each cutoff-wall step reads the angles its slab step has just
            // stored.
            SetToQiangShen();
            SetToJiChu();
            SetToHuTan();
            SetToHuTanChiQiang();
            SetToPuGai();
            complete = true;
            SetToPuGaiChiQiang();

            cameraDistance = 40;

            // With the defaults, the total-height line spans y = -3 to 2 at the foundation's
            // mid-width. The total-length line spans x = -9 to 8 and is labelled 6 + 8 + 3 = 17m,
            // and the elevation marker sits at the foundation's far face.
            this.CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-this.width_jiChu / 2, -high_jiChu, -this.length_jiChu / 2), new Vector3(-width_jiChu / 2, high_qiang, -this.length_jiChu / 2), new Vector3(0, 0, -high_qiang * ratio_leftPo), "总高:" + (high_qiang + high_jiChu) + "m");
            this.CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-this.length_huTan - width_jiChu, 0, 0), new Vector3(this.length_puGai, 0, 0), new Vector3(0, 0, this.width_huTan + 2), "总长:" + (this.length_huTan + this.length_puGai + width_jiChu) + "m");
            this.CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(-this.length_huTan - width_jiChu - 2, 0.01f, 0), new Vector3(-width_jiChu, high_qiang + 0.5f, 0), new Vector3(-width_jiChu, 0.01f, 0), "▽" + designElevation);

            // The notch lines sit at the notch floor, y = high_qiang - high_yiKou (1 with the
            // defaults), and span offset_qiang ± length_yiKou/2 in z.
            this.CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-width_jiChu / 2, high_qiang - high_yiKou, offset_qiang + this.length_yiKou / 2), new Vector3(-width_jiChu / 2, high_qiang - high_yiKou, offset_qiang - this.length_yiKou / 2), new Vector3(0, high_qiang + 0.5f, 0), "溢流口底宽B:" + this.length_yiKou + "m");
            this.CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-width_jiChu / 2, high_qiang - high_yiKou, offset_qiang - this.length_yiKou / 2), new Vector3(-width_jiChu / 2, high_qiang, offset_qiang - this.length_yiKou / 2), new Vector3(0, 0, offset_qiang + this.length_yiKou / 5), "溢流口高H:" + high_yiKou + "m");
            // With no overflow-notch slope the slope label is skipped.
            if (this.ratio_yiKou != 0) {
                // With the defaults, z1 = 0 + 1 + 0.5 × 0.3 = 1.15 and z2 = 2 - 1/3 ≈ 1.67, which
                // puts the slope marker at x ≈ -1.67 × 0.3 ≈ -0.5.
                float z1 = offset_qiang + this.length_yiKou / 2 + high_yiKou / 2 * ratio_beiShui;
                float z2 = high_qiang - high_yiKou / 3;
                this.CreateLineObject(DrawlineStyleEnum.ratioLine, new Vector3(-z2 * ratio_beiShui, high_qiang + high_yiKou / 2, z1 - 1.5f), new Vector3(-z2 * ratio_beiShui, high_qiang - high_yiKou / 2, z1), new Vector3(-z2 * ratio_beiShui, high_qiang + high_yiKou / 2, z1 - 0.5f), "隘口坡比i1:" + ratio_yiKou);
            }

            // Moves the placement point by -width_jiChu (-3 with the defaults) before
            // SetToPositionRotation applies it with rotation 0.
            uIPosition.x = uIPosition.x - width_jiChu;
            SetToPositionRotation(uIPosition, 0);
        }

        /// <summary>
        /// Logs and stops when the main camera has no ModelCamera. Otherwise, once complete is true
        /// and the foundation exists, it calls DestroyModelLine every frame.
        /// </summary>
        private void LateUpdate() {
            if (Camera.main.GetComponent<ModelCamera>() == null) {
                Debug.Log("主摄像头未找到");
                return;
            }
            if (!complete || jiChu==null ) {
                return;
            }
            DestroyModelLine();
        }
    }
}
