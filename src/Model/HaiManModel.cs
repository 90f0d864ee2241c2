/*
 * Builds a slab with a tapering outline from three widths and two section lengths, plus a cutoff
 * wall under its front edge and a trench at its far end. Generate first clamps the front length
 * and derives the rear length, the front edge angles and three placement offsets, because
 * SetToChiQiang and SetToFangChongCao read these fields. It then creates the parts in that order
 * and draws a slope line and an elevation marker. Each part is registered in lstComponents and in
 * both material lists. Once the build is complete, LateUpdate calls DestroyModelLine every frame.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Model {
    public class HaiManModel : BaseModel {
        [Header("海漫上游长l1")]
        [Range(0, 255)]
        public float length_haiManQian = 5;

        /// <summary>
        /// Generate clamps length_haiManQian to this total and takes the rest as the rear length,
        /// for example 11 - 5 = 6.
        /// </summary>
        [Header("海漫总长Lp")]
        [Range(0, 255)]
        public float length_haiMan = 11;

        [Header("海漫厚度d1")]
        [Range(0, 255)]
        public float thickness_haiMan = 1;

        [Header("海漫上游宽b1")]
        [Range(0, 255)]
        public float width_haiManQian = 5;

        [Header("海漫中间宽b2")]
        [Range(0, 255)]
        public float width_haiManZhong = 7;

        [Header("海漫下游宽b3")]
        [Range(0, 255)]
        public float width_haiManHou = 12;

        /// <summary>
        /// The rear section drops by its length divided by this ratio (6 / 4 = 1.5 with the
        /// defaults); a zero or negative ratio gives no drop.
        /// </summary>
        [Header("海漫坡度i3")]
        [Range(0, 20)]
        public float ratio_haiMan = 4;

        public float yaoSuShuiCha;
        public float yaoSuLiuLiang;
        public float yaoSuLengthRatio;
        public float diJiYingLi;

        /// <summary>
        /// offset_qian enters the front edge angles and position1, while offset_hou enters
        /// position2.
        /// </summary>
        [Header("海漫上游中心偏移量△x1")]
        [Range(-255, 255)]
        public float offset_qian = 1;

        [Header("海漫下游中心偏移量△x2")]
        [Range(-255, 255)]
        public float offset_hou = 2;

        /// <summary>
        /// Derived in Generate as total length minus front length.
        /// </summary>
        private float length_haiManHou;

        [Header("齿墙高h1")]
        [Range(0, 255)]
        public float high_chiQiang = 2;

        [Header("齿墙长l4")]
        [Range(0, 255)]
        public float length_chiQiang = 1;

        [Header("齿墙反坡比i1")]
        [Range(0, 20)]
        public float ratio_chiQiang = 1;

        [Header("防冲槽顶长l3")]
        [Range(0, 255)]
        public float length_caoDing = 4;

        [Header("防冲槽底长l5")]
        [Range(0, 255)]
        public float length_caoDi = 2;

        [Header("防冲槽高h2")]
        [Range(0, 255)]
        public float high_cao = 2;

        [Header("防冲槽反坡比i2")]
        [Range(0, 4)]
        public float ratio_cao = .5f;

        [Header("海漫")]
        public Material mat1;

        [Header("齿墙")]
        public Material mat2;

        [Header("防冲槽")]
        public Material mat3;

        public string code1;
        public string code2;
        public string code3;

        private bool complete;

        public DiBanPuGaiComponent diBanPrefabs;

        /// <summary>
        /// Holds the slab instance; LateUpdate does nothing while it is null.
        /// </summary>
        public DiBanPuGaiComponent haiMan;

        public ChiQiangPingXingComponent chiQiangPrefabs;
        public FangChongCaoComponent fangChongCaoPrefabs;
        private float angle1;
        private float angle2;
        private float angle3;
        /// <summary>
        /// Front-section edge angles for each side, computed in Generate and used by SetToChiQiang
        /// as 90 minus their value.
        /// </summary>
        private float angle_qian1;
        private float angle_hou1;
        private float angle_qian2;
        private float angle_hou2;
        /// <summary>
        /// position1 and position2 are the z widening of the front and rear sections, including
        /// their centre offsets, and position3 is the rear section's drop.
        /// </summary>
        private float position1;
        private float position2;
        private float position3;

        /// <summary>
        /// Has no guard of its own; only Generate's check stops it from being built with zero
        /// widths or thickness.
        /// </summary>
        private void SetToHaiMan() {
            haiMan = Object.Instantiate(diBanPrefabs);
            haiMan.transform.SetParent(transform);
            haiMan.name = "海曼";
            haiMan.material = haiMan.mat_cache = mat1;
            haiMan.materialCode = code1;
            haiMan.lineNames = "厚d,长l1,中心偏移△x1,上游宽b1,下游宽b2,长l2,出口宽b3,中心偏移△x2,坡比i";

            haiMan.lengthQ = length_haiManQian;
            haiMan.lengthH = length_haiManHou;
            haiMan.thicknessDi = thickness_haiMan;

            haiMan.widthQ = width_haiManQian;
            haiMan.widthM = width_haiManZhong;
            haiMan.widthH = width_haiManHou;
            haiMan.ratio = ratio_haiMan;
            haiMan.offsetQ = offset_qian;
            haiMan.offsetH = offset_hou;

            haiMan.Generate(new Vector3(0, 0, 0));

            var materialObject = new MaterialObject();
            var materialObject2 = new MaterialObject();
            materialObject.name = materialObject2.name = haiMan.name;
            materialObject.mat = materialObject2.mat = mat1;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);
            lstComponents.Add(haiMan);
        }

        private void SetToChiQiang() {
            if (length_haiManQian == 0 || high_chiQiang == 0 || length_chiQiang == 0) {
                return;
            }
            var mingCao = Object.Instantiate(chiQiangPrefabs);
            mingCao.transform.SetParent(transform);
            mingCao.name = "齿墙";
            mingCao.material = mingCao.mat_cache = mat2;
            mingCao.materialCode = code2;
            mingCao.lineNames = "长l,,高h,坡比i";

            mingCao.length = length_chiQiang;
            mingCao.width = width_haiManQian;
            mingCao.high = high_chiQiang;
            mingCao.ratio = ratio_chiQiang;
            mingCao.angle_left = 90 - angle_qian1;
            mingCao.angle_right = 90 - angle_qian2;
            // Spans the front width from z = -width/2 and hangs below the slab: the defaults give
            // y = -1 - 2 = -3.
            mingCao.Generate(new Vector3(0, -thickness_haiMan - high_chiQiang, -width_haiManQian / 2));

            var materialObject = new MaterialObject();
            var materialObject2 = new MaterialObject();
            materialObject.name = materialObject2.name = mingCao.name;
            materialObject.mat = materialObject2.mat = mat2;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);
            lstComponents.Add(mingCao);
        }

        private void SetToFangChongCao() {
            if (this.length_caoDing == 0 || this.length_caoDi == 0 || this.high_cao == 0) {
                return;
            }

            var mingCao = Object.Instantiate(fangChongCaoPrefabs);
            mingCao.transform.SetParent(transform);
            mingCao.name = "防冲槽";
            mingCao.material = mingCao.mat_cache = mat3;
            mingCao.materialCode = code3;
            mingCao.lineNames = "长l1,长l2,高h,坡比i";

            mingCao.length_caoDi = this.length_caoDi;
            mingCao.length_caoDing = this.length_caoDing;
            mingCao.width = width_haiManHou;
            // With no rear section, the trench takes the middle width and drops the rear widening
            // from its z offset. position2 is overwritten here, but Generate recomputes it on the
            // next build.
            if (length_haiManHou <= 0) {
                this.position2 = 0;
                mingCao.width = width_haiManZhong;
            }
            mingCao.thickness_puGai = thickness_haiMan;
            mingCao.high_cao = this.high_cao;
            mingCao.ratio_cao = this.ratio_cao;
            // The defaults place it at x = 5 + 6 = 11, y = -1 - 1.5 = -2.5 and z = -2.5 - 2 - 4.5
            // = -9, after which it is mirrored with a -1 x scale.
            mingCao.Generate(new Vector3(length_haiManQian + length_haiManHou, -thickness_haiMan - position3, -width_haiManQian / 2 - position1 - position2));
            mingCao.transform.localScale = new Vector3(-1, 1, 1);
            var materialObject = new MaterialObject();
            var materialObject2 = new MaterialObject();
            materialObject.name = materialObject2.name = mingCao.name;
            materialObject.mat = materialObject2.mat = mat3;//创建材质对象
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);
            lstComponents.Add(mingCao);
        }

        public override void Generate(Vector3 uIPosition) {
            // Because && binds tighter than ||, the build is skipped whenever any of the three
            // widths or the thickness is zero.
            if (length_haiManQian == 0 && length_haiManHou == 0 && thickness_haiMan == 0 || width_haiManQian == 0 || width_haiManZhong == 0 || width_haiManHou == 0 || thickness_haiMan == 0) {
                return;
            }
            Init();
            this.complete = false;
            this.lstComponents.Clear();
            this.LstMaterials.Clear();
            this.LstMats.Clear();
            ModelType = ModelType.BUILD;
            // The clamp writes back to the public field, so an over-long front length stays
            // reduced after the build.
            if (this.length_haiManQian > this.length_haiMan) {
                this.length_haiManQian = this.length_haiMan;
            }
            this.length_haiManHou = this.length_haiMan - this.length_haiManQian;
            float k = 0;
            // With the defaults, d = 5/2 - 1 - 7/2 = -2 and k = -2 / 5 = -0.4; a zero front length
            // leaves k = 0.
            float d = this.width_haiManQian / 2 - offset_qian - this.width_haiManZhong / 2;
            if (length_haiManQian != 0) {
                k = d / this.length_haiManQian;
            }
            this.angle_qian1 = Mathf.Atan(k) * CommonUtils.DU;
            // The other side adds offset_qian instead: d = 2.5 + 1 - 3.5 = 0, so angle_qian2 is 0
            // with the defaults.
            d = this.width_haiManQian / 2 + offset_qian - this.width_haiManZhong / 2;
            k = d / this.length_haiManQian;
            this.angle_qian2 = Mathf.Atan(k) * CommonUtils.DU;

            // With the defaults, position1 = (7 - 5)/2 + 1 = 2 and position2 = (12 - 7)/2 + 2 =
            // 4.5.
            this.position1 = (this.width_haiManZhong - this.width_haiManQian) / 2 + offset_qian;
            this.position2 = (this.width_haiManHou - this.width_haiManZhong) / 2 + offset_hou;
            if (ratio_haiMan <= 0) {
                position3 = 0;
            }
            else {
                position3 = length_haiManHou / ratio_haiMan;
            }
            // The order matters: the cutoff wall and trench read the angles and positions computed
            // above.
            SetToHaiMan();
            SetToChiQiang();
            SetToFangChongCao();
            complete = true;
            cameraDistance = 50;
            // With the defaults, the slope line runs from the origin to (11, -1.5, 0) and is
            // labelled with the total length.
            CreateLineObject(DrawlineStyleEnum.slopeLine, new Vector3(0, 0, 0), new Vector3(length_haiMan, -this.position3, 0), new Vector3(0, length_haiMan * .1f, 0), "长LP:" + length_haiMan + "m");
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(-3, 0, 0), new Vector3(0, 3, 0), new Vector3(0, 0, 0), "▽" + designElevation);
            SetToPositionRotation(uIPosition, 0);
        }

        /// <summary>
        /// Stops while the build is incomplete or the slab is missing, and logs and stops if the
        /// main camera has no ModelCamera.
        /// </summary>
        private void LateUpdate() {
            if (!complete || haiMan == null) {
                return;
            }
            if (Camera.main.GetComponent<ModelCamera>() == null) {
                Debug.Log("主摄像头未找到");
                return;
            }
            DestroyModelLine();
        }
    }
}
