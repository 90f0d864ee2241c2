/*
 * Builds a parametric 3D assembly under this object by instantiating component prefabs, one per
 * part, and feeding each part the Inspector dimensions. Generate first derives shared values: the
 * net base thickness, the pier base length and the end sill angle. It then calls the builders in a
 * fixed order, because earlier builders leave results in fields that later ones read. SetToDiBan
 * sets length_po and the slope angles, SetToChiQiang4 sets angle_chiQiang4 for the filter layers,
 * and SetXiaoLiDun sets isXiaoLiDun and start_shenKong for the filter layers and the hole grid.
 * Each builder that runs parents its instance, assigns a material and code, generates it at a
 * local offset and registers it in lstComponents, LstMaterials and LstMats.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Vectrosity;
using Bim.Component;
namespace Bim.Model {
    /// <summary>
    /// Init, the three registration lists, CreateLineObject, DestroyModelLine,
    /// SetToPositionRotation, ModelType, cameraDistance and designElevation are inherited members
    /// used below.
    /// </summary>
    public class XiaoLiChiModel : BaseModel {

        public float depthWaterHou = 0f;
        public float depthWaterXia = 0f;
        public float ratioYanMo = 0f;
        public float offsetWater = 0f;
        public float lengthShuiYue = 0f;
        public float highWaterWeiKan = 0f;
        public float diJiYingLi = 0f;
        /// <summary>
        /// Copied from the hole component's count after SetShenKong generates it; it keeps its last
        /// value when SetShenKong returns early.
        /// </summary>
        private int number_shenKong = 0;

        /// <summary>
        /// Each material is assigned to both material and mat_cache of one part, together with the
        /// code string of the same number; mat3, mat11, mat12 and mat13 go to the parts built by
        /// SetToChiQiang1 through SetToChiQiang4, in that order.
        /// </summary>
        [Header("底板")]
        public Material mat1;
        [Header("抗冲层")]
        public Material mat2;
        [Header("齿墙")]
        public Material mat3;
        [Header("齿墙")]
        public Material mat11;
        [Header("齿墙")]
        public Material mat12;
        [Header("齿墙")]
        public Material mat13;
        [Header("消力坎")]
        public Material mat4;
        [Header("边墙")]
        public Material mat5;
        [Header("一层滤料")]
        public Material mat6;
        [Header("二层滤料")]
        public Material mat7;
        [Header("三层滤料")]
        public Material mat8;
        [Header("消力墩")]
        public Material mat9;
        [Header("渗管")]
        public Material mat10;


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
        public string code11;
        public string code12;
        public string code13;
        public WeiKanComponent xiaoLiKan;
        public WeiKanComponent weiKanPrefabs;
        public ChiQiangXiePoComponent chiQiangXiePoPrefabs;
        public ChiQiangPingXingComponent chiQiangPingXingPrefabs;
        /// <summary>
        /// poDi is not a template: SetToDiBan overwrites it with a new instance of
        /// kangChongPrefabs, and LateUpdate checks it for null. The same prefab also builds the
        /// layer in SetToKangChongCen.
        /// </summary>
        public XiaolichiKangChongComponent poDi;
        public XiaolichiKangChongComponent kangChongPrefabs;
        public XiaoLiDunComponent xiaoLiDunPrefabs;
        public XiaoLiChiLvLiaoCengComponent lvLiaoPrefabs;
        public ShenGuanMeiHuaComponent shenGuanPrefabs;

        /// <summary>
        /// Range only limits the Inspector slider; code can still assign other values. Most
        /// builders skip their part entirely when one of their dimensions equals 0.
        /// </summary>
        [Header("池深D")]
        [Range(0, 255)]
        public float depthChi = 1f;
        [Header("边墙厚e1")]
        [Range(0, 255)]
        public float thickness_bianQiang = 0.2f;
        [Header("消力池宽b1")]
        [Range(0, 255)]
        public float width_chi = 3.5f;
        [Header("坡顶宽b2")]
        [Range(0, 255)]
        public float width_chiQian = 4f;
        [Header("陡坡中心偏移量△x")]
        [Range(0, 255)]
        public float offset = 0.3f;
        /// <summary>
        /// SetToDiBan multiplies this by depthChi to get the horizontal slope length length_po;
        /// with the defaults that is 1 × 4 = 4.
        /// </summary>
        [Header("陡坡比i7")]
        [Range(0, 255)]
        public float ratio_xiePo = 4f;
        [Header("陡坡边墙高h1")]
        [Range(0, 255)]
        public float high_poQiang = 1f;
        [Header("陡坡前齿墙高h2")]
        [Range(0, 255)]
        public float high_chiQiang1 = 0.6f;
        [Header("陡坡前齿墙长l4")]
        [Range(0, 255)]
        public float length_chiQiang1 = 0.3f;
        [Header("陡坡前齿墙坡比i1")]
        [Range(0, 255)]
        public float ratio_chiQiang1 = 0.4f;
        [Header("陡坡厚d1")]
        [Range(0, 255)]
        public float high_po = 0.4f;
        [Header("抗冲层厚d3")]
        [Range(0, 255)]
        public float thickness_kangChong = 0.1f;
        [Header("陡坡尾齿墙坡比i2")]
        [Range(0, 255)]
        public float ratio_chiQiang2 = 0.5f;
        [Header("陡坡尾齿墙长l5")]
        [Range(0, 255)]
        public float length_chiQiang2 = 0.3f;
        [Header("陡坡尾齿墙高h3")]
        [Range(0, 255)]
        public float high_chiQiang2 = 0.5f;
        /// <summary>
        /// The base runs along +X from the origin. Base-end parts are placed at x = length_diBan,
        /// while slope parts sit at negative x, down to -length_po.
        /// </summary>
        [Header("消力池底板长l2")]
        [Range(0, 255)]
        public float length_diBan = 7f;
        [Header("底板边墙高h6")]
        [Range(0, 255)]
        public float high_banQiang = 1f;
        /// <summary>
        /// This is the total base thickness including thickness_kangChong. Generate subtracts that
        /// layer to get thickness_diBan, e.g. 0.4 − 0.1 = 0.3.
        /// </summary>
        [Header("底板厚d2")]
        [Range(0, 255)]
        public float high_diBan = 0.4f;
        [Header("底板前齿墙高h4")]
        [Range(0, 255)]
        public float high_chiQiang3 = 0.5f;
        [Header("底板前齿墙长l6")]
        [Range(0, 255)]
        public float length_chiQiang3 = 0.3f;
        [Header("底板前齿墙坡比i3")]
        [Range(0, 255)]
        public float ratio_chiQiang3 = 0.5f;
        [Header("底板尾齿墙坡比i4")]
        [Range(0, 255)]
        public float ratio_chiQiang4 = 0.5f;
        [Header("底板尾齿墙长")]
        [Range(0, 255)]
        public float length_chiQiang4 = 0.3f;
        [Header("底板尾齿墙高h5")]
        [Range(0, 255)]
        public float high_chiQiang4 = 0.5f;
        [Header("消力墩顶长l9")]
        [Range(0, 255)]
        public float length_dunDing = 0.4f;
        [Header("消力墩高h8")]
        [Range(0, 255)]
        public float high_xiaoDun = 0.3f;
        [Header("消力墩坡比i6")]
        [Range(0, 255)]
        public float ratio_xiaoDun = 0.5f;
        /// <summary>
        /// This value is passed to the pier component and also shifted by -length_po for its
        /// Generate offset, so with the defaults the pier group is generated at x = 3 − 4 = −1.
        /// </summary>
        [Header("消力墩放置起始点l3")]
        [Range(0, 255)]
        public float startX = 3f;
        [Header("消力墩长度距离l10")]
        [Range(0, 255)]
        public float distanceX = 0.5f;
        [Header("消力墩宽度距离b3")]
        [Range(0, 255)]
        public float distanceZ = 0.6f;
        [Header("消力墩宽b4")]
        [Range(0, 255)]
        public float width_dun = 0.6f;
        [Header("消力墩放置Z轴边距b5")]
        [Range(0, 255)]
        public float startZ = 0.6f;
        /// <summary>
        /// Used as a row count: SetXiaoLiDun adds distanceX × (layerX − 1) to find where the last
        /// row ends, and a value of 0 disables the piers.
        /// </summary>
        [Header("纵向层数")]
        [Range(0, 255)]
        public float layerX = 3f;
        [Header("尾坎长l8")]
        [Range(0, 255)]
        public float length_weiKan = 0.5f;
        [Header("消力坎高h7")]
        [Range(0, 255)]
        public float high_weiKan = 0.3f;
        [Header("尾坎坡比i5")]
        [Range(0, 255)]
        public float ratio_weiKan = 2f;

        [Header("滤料层1高")]
        [Range(0, 255)]
        public float thickness_lvLiao1 = 0.1f;
        [Header("滤料层2高")]
        [Range(0, 255)]
        public float thickness_lvLiao2 = 0.1f;
        [Header("滤料层3高")]
        [Range(0, 255)]
        public float thickness_lvLiao3 = 0.1f;

        /// <summary>
        /// Handed unchanged to the hole component. A value of zero, like distance = 0, makes
        /// SetShenKong skip.
        /// </summary>
        [Header("渗孔直径")]
        [Range(0, 255)]
        public float diameter_shenKong = 30f;
        [Header("渗孔间距")]
        [Range(0, 255)]
        public float distance = 0.5f;

        /// <summary>
        /// Net thicknesses, recomputed at the start of each Generate by subtracting
        /// thickness_kangChong from high_po and from high_diBan.
        /// </summary>
        private float thickness_xiePo;
        private float thickness_diBan;
        /// <summary>
        /// False while Generate is building and true once every builder has run; LateUpdate does
        /// nothing while it is false.
        /// </summary>
        private bool complete;

        /// <summary>
        /// SetToDiBan copies these slope angles back from the base component, with left and right
        /// offset by 90. SetToChiQiang1 and SetToChiQiang2 then consume them.
        /// </summary>
        private float angle_xiePo = 0f;
        private float angle_leftPo = 0f;
        private float angle_rightPo = 0f;
        private float angle_weiKan = 0f;

        private float angle_xiaoDun = 0f;

        private float angle_chiQiang1 = 0f;
        private float angle_chiQiang2 = 0f;
        private float angle_chiQiang3 = 0f;
        /// <summary>
        /// SetToChiQiang4 reads this back from its component; the three filter layers use 180 minus
        /// it as their bottom angle.
        /// </summary>
        private float angle_chiQiang4 = 0f;

        /// <summary>
        /// Pier base length is the top length plus the run of its sloped face: 0.4 + 0.3 × 0.5 =
        /// 0.55 with the defaults.
        /// </summary>
        private float length_dunDi = 0f;

        /// <summary>
        /// SetToDiBan resets this to depthChi × ratio_xiePo, so the initializer 3 only matters
        /// before the first Generate.
        /// </summary>
        private float length_po = 3f;

        /// <summary>
        /// X position where the filter layers and the hole grid begin. It is either just past the
        /// last pier row (from SetXiaoLiDun) or one third of length_diBan when there are no piers.
        /// It keeps its previous value if neither assignment runs.
        /// </summary>
        private float start_shenKong = 0f;

        private float length_chi;
        private float length_douPo;
        private float angle;
        /// <summary>
        /// SetXiaoLiDun sets this on every Generate, so SetToLvLiao1 must run after it to choose
        /// the right start_shenKong.
        /// </summary>
        private bool isXiaoLiDun;

        private float k1;
        private float k2;

        /// <summary>
        /// Builds the base-plus-slope slab first, because it sets length_po and the three slope
        /// angles that later builders read. If length_po or high_po is 0, it returns before
        /// creating anything and leaves poDi and the angle fields unchanged. The slab is generated
        /// thickness_kangChong below the origin, while SetToKangChongCen generates its layer at y =
        /// 0.
        /// </summary>
        private void SetToDiBan() {
            length_po = depthChi * ratio_xiePo;
            if (length_po == 0 || high_po == 0) {
                return;
            }
            poDi = Instantiate(kangChongPrefabs);
            poDi.transform.SetParent(this.transform);
            poDi.name = "底板";
            poDi.material = poDi.mat_cache = mat1;
            poDi.materialCode = code1;
            // Six comma-separated label slots. SetToKangChongCen reuses the same six-slot layout
            // with only the first slot filled.
            poDi.lineNames = "厚d,池长LP,陡坡长,池宽b1,坡宽b2,坡比i";
            poDi.width_po = width_chiQian;
            poDi.ratio_po = ratio_xiePo;
            poDi.length_po = length_po;
            poDi.offset_po = offset;

            poDi.width_diBan = width_chi;
            poDi.length_diBan = length_diBan;

            poDi.angleHou = 90f;
            poDi.thickness_diBan = thickness_diBan;
            poDi.Generate(new Vector3(0, -thickness_kangChong, 0));
            // The component's angles are stored shifted by 90. SetToChiQiang1 later takes 180
            // minus these, so it effectively receives 90 minus the component's own angles.
            angle_leftPo = 90 + poDi.angle_leftPo;
            angle_rightPo = 90 + poDi.angle_rightPo;
            angle_xiePo = poDi.angle_xiePo;

            // Two separate MaterialObject instances with the same name and material, one per list,
            // so LstMaterials and LstMats do not share an entry object; every builder repeats this
            // registration.
            MaterialObject m1 = new MaterialObject();
            MaterialObject m2 = new MaterialObject();
            m1.name = m2.name = poDi.name;
            m1.mat = m2.mat = mat1;
            LstMaterials.Add(m1);
            LstMats.Add(m2);
            lstComponents.Add(poDi);
        }

        /// <summary>
        /// Builds the thin layer over both the slope and the base, using the same prefab as the
        /// base slab. It reads length_po, so it must run after SetToDiBan. Its base section stops
        /// before the end sill: with the defaults, 7 − (0.5 + 0.3 × 2) = 5.9.
        /// </summary>
        private void SetToKangChongCen() {
            if (thickness_kangChong == 0) {
                return;
            }
            XiaolichiKangChongComponent kcComponent = Instantiate(kangChongPrefabs);
            kcComponent.transform.SetParent(this.transform);
            kcComponent.name = "抗冲层";
            kcComponent.material = kcComponent.mat_cache = mat2;
            kcComponent.materialCode = code2;
            kcComponent.lineNames = "厚d,,,,,";
            kcComponent.width_po = width_chiQian;
            kcComponent.ratio_po = ratio_xiePo;
            kcComponent.length_po = length_po;
            kcComponent.offset_po = offset;

            kcComponent.width_diBan = width_chi;
            kcComponent.length_diBan = length_diBan - (length_weiKan + high_weiKan * ratio_weiKan);
            // Unlike the base slab's fixed 90, this layer's end angle is angle_weiKan, the sill
            // face angle computed in Generate.
            kcComponent.angleHou = angle_weiKan;
            kcComponent.thickness_diBan = thickness_kangChong;
            // A missing slope or base does not skip the whole part; it only zeroes that section's
            // length, so the other section is still built.
            if (length_po == 0 || high_po == 0) {
                kcComponent.length_po = 0;
            }
            if (thickness_diBan == 0 || length_diBan == 0) {
                kcComponent.length_diBan = 0;
            }
            kcComponent.Generate(new Vector3(0, 0, 0));

            MaterialObject m1 = new MaterialObject();
            MaterialObject m2 = new MaterialObject();
            m1.name = m2.name = kcComponent.name;
            m1.mat = m2.mat = mat2;
            LstMaterials.Add(m1);
            LstMats.Add(m2);
            lstComponents.Add(kcComponent);
        }

        /// <summary>
        /// Places a sloped wall under the top end of the slope at x = -length_po. With the
        /// defaults, y = 1 − 0.1 − 0.3 − 0.6 = 0 and z = −0.3 − 4/2 = −2.3, which centres
        /// width_chiQian on z = −offset. Its angles are the complements of those stored by
        /// SetToDiBan.
        /// </summary>
        private void SetToChiQiang1() {
            if (length_po == 0 || high_po == 0 || high_chiQiang1 == 0 || length_chiQiang1 == 0) {
                return;
            }
            ChiQiangXiePoComponent cqComponent = Instantiate(chiQiangXiePoPrefabs);
            cqComponent.transform.SetParent(this.transform);
            cqComponent.name = "陡坡前齿墙";
            cqComponent.material = cqComponent.mat_cache = mat3;
            cqComponent.materialCode = code3;
            cqComponent.width = width_chiQian;
            cqComponent.length = length_chiQiang1;
            cqComponent.high = high_chiQiang1;
            cqComponent.ratio = ratio_chiQiang1;
            cqComponent.angle_xiePo = 90 - angle_xiePo;
            cqComponent.angle_left = 180 - angle_leftPo;
            cqComponent.angle_right = 180 - angle_rightPo;
            cqComponent.lineNames = "长l,,高h,坡比i";
            cqComponent.Generate(new Vector3(-length_po, depthChi - thickness_kangChong - thickness_diBan - cqComponent.high, -offset - width_chiQian / 2));
            MaterialObject m1 = new MaterialObject();
            MaterialObject m2 = new MaterialObject();
            m1.name = m2.name = cqComponent.name;
            m1.mat = m2.mat = mat3;
            LstMaterials.Add(m1);
            LstMats.Add(m2);
            lstComponents.Add(cqComponent);
        }

        /// <summary>
        /// Builds the wall at the slope foot (x = 0) across the basin width, at y = −0.1 − 0.3 −
        /// 0.5 = −0.9 with the defaults. Compared with SetToChiQiang1, it gets 90 + angle_xiePo and
        /// has its left and right angles swapped.
        /// </summary>
        private void SetToChiQiang2() {
            if (length_po == 0 || high_po == 0 || high_chiQiang2 == 0 || length_chiQiang2 == 0) {
                return;
            }
            ChiQiangXiePoComponent cqComponent = Instantiate(chiQiangXiePoPrefabs);
            cqComponent.transform.SetParent(this.transform);
            cqComponent.name = "陡坡尾齿墙";
            cqComponent.material = cqComponent.mat_cache = mat11;
            cqComponent.materialCode = code11;
            cqComponent.width = width_chi;
            cqComponent.length = length_chiQiang2;
            cqComponent.high = high_chiQiang2;
            cqComponent.ratio = ratio_chiQiang2;
            cqComponent.angle_xiePo = 90 + angle_xiePo;
            cqComponent.angle_left = angle_rightPo;
            cqComponent.angle_right = angle_leftPo;
            cqComponent.lineNames = "长l,,高h,坡比i";
            cqComponent.Generate(new Vector3(0, -thickness_kangChong - thickness_diBan - high_chiQiang2, -width_chi / 2));
            // Scaling after Generate mirrors the generated part along X.
            cqComponent.transform.localScale = new Vector3(-1, 1, 1);
            MaterialObject m1 = new MaterialObject();
            MaterialObject m2 = new MaterialObject();
            m1.name = m2.name = cqComponent.name;
            m1.mat = m2.mat = mat11;
            LstMaterials.Add(m1);
            LstMats.Add(m2);
            lstComponents.Add(cqComponent);
        }

        /// <summary>
        /// Uses the flat-base wall prefab at the start of the base (x = 0), below the full base
        /// depth: y = −0.4 − 0.5 = −0.9 with the defaults. Its gate checks high_diBan, not the net
        /// thickness_diBan.
        /// </summary>
        private void SetToChiQiang3() {
            if (length_diBan == 0 || high_diBan == 0 || high_chiQiang3 == 0 || length_chiQiang3 == 0) {
                return;
            }
            ChiQiangPingXingComponent cqComponent = Instantiate(chiQiangPingXingPrefabs);
            cqComponent.transform.SetParent(this.transform);
            cqComponent.name = "底板前齿墙";
            cqComponent.material = cqComponent.mat_cache = mat12;
            cqComponent.materialCode = code12;
            cqComponent.length = length_chiQiang3;
            cqComponent.width = width_chi;
            cqComponent.high = high_chiQiang3;
            cqComponent.ratio = ratio_chiQiang3;
            cqComponent.lineNames = "长l,,高h,坡比i";
            cqComponent.Generate(new Vector3(0, -high_diBan - high_chiQiang3, -width_chi / 2));
            MaterialObject m1 = new MaterialObject();
            MaterialObject m2 = new MaterialObject();
            m1.name = m2.name = cqComponent.name;
            m1.mat = m2.mat = mat12;
            LstMaterials.Add(m1);
            LstMats.Add(m2);
            lstComponents.Add(cqComponent);
        }

        /// <summary>
        /// Builds the same kind of wall at the base end (x = length_diBan), mirrored on X. It also
        /// stores the component's angle_ratio in angle_chiQiang4, which the filter layers read, so
        /// it must run before them; if it returns early, the layers use the previous value.
        /// </summary>
        private void SetToChiQiang4() {
            if (length_diBan == 0 || high_diBan == 0 || high_chiQiang4 == 0 || length_chiQiang4 == 0) {
                return;
            }
            ChiQiangPingXingComponent cqComponent = Instantiate(chiQiangPingXingPrefabs);
            cqComponent.transform.SetParent(this.transform);
            cqComponent.name = "底板尾齿墙";
            cqComponent.material = cqComponent.mat_cache = mat13;
            cqComponent.materialCode = code13;
            cqComponent.length = length_chiQiang4;
            cqComponent.width = width_chi;
            cqComponent.high = high_chiQiang4;
            cqComponent.ratio = ratio_chiQiang4;
            cqComponent.lineNames = "长l,,高h,坡比i";
            cqComponent.Generate(new Vector3(length_diBan, -high_diBan - high_chiQiang4, -width_chi / 2));
            cqComponent.transform.localScale = new Vector3(-1, 1, 1);
            angle_chiQiang4 = cqComponent.angle_ratio;
            MaterialObject m1 = new MaterialObject();
            MaterialObject m2 = new MaterialObject();
            m1.name = m2.name = cqComponent.name;
            m1.mat = m2.mat = mat13;
            LstMaterials.Add(m1);
            LstMats.Add(m2);
            lstComponents.Add(cqComponent);
        }

        /// <summary>
        /// Builds the end sill on top of the base end, at x = length_diBan and y =
        /// −thickness_kangChong. Its footprint, length_weiKan + high_weiKan × ratio_weiKan (0.5 +
        /// 0.6 = 1.1 with the defaults), is subtracted from the base length by SetToKangChongCen
        /// and SetShenKong even when this method skips building.
        /// </summary>
        private void SetToXiaoLiKan() {
            if (length_diBan == 0 || high_diBan == 0 || high_weiKan == 0 || length_weiKan == 0) {
                return;
            }
            xiaoLiKan = Instantiate(weiKanPrefabs);
            xiaoLiKan.transform.SetParent(this.transform);
            xiaoLiKan.name = "消力坎";
            xiaoLiKan.material = xiaoLiKan.mat_cache = mat4;
            xiaoLiKan.materialCode = code4;
            xiaoLiKan.length = length_weiKan;
            xiaoLiKan.width = width_chi;
            xiaoLiKan.high = high_weiKan;
            xiaoLiKan.ratio = ratio_weiKan;
            xiaoLiKan.lineNames = "长l,,高H,坡比i";
            xiaoLiKan.Generate(new Vector3(length_diBan, -thickness_kangChong, -width_chi / 2));
            MaterialObject m1 = new MaterialObject();
            MaterialObject m2 = new MaterialObject();
            m1.name = m2.name = xiaoLiKan.name;
            m1.mat = m2.mat = mat4;
            LstMaterials.Add(m1);
            LstMats.Add(m2);
            lstComponents.Add(xiaoLiKan);
        }

        /// <summary>
        /// Builds the innermost filter layer directly under the base, starting at start_shenKong
        /// and stopping short of the end wall's sloped face.
        /// </summary>
        private void SetToLvLiao1() {
            if (length_diBan == 0 || high_diBan == 0 || thickness_lvLiao1 == 0) {
                return;
            }
            XiaoLiChiLvLiaoCengComponent lvLiaoCengComponent = Instantiate(lvLiaoPrefabs);
            lvLiaoCengComponent.transform.SetParent(this.transform);
            lvLiaoCengComponent.name = "一层滤料";
            lvLiaoCengComponent.material = lvLiaoCengComponent.mat_cache = mat6;
            lvLiaoCengComponent.materialCode = code6;
            // With no piers the start is one third of the base, 7 / 3 ≈ 2.333 with the defaults;
            // otherwise the value left by SetXiaoLiDun is kept.
            if (!isXiaoLiDun) {
                start_shenKong = length_diBan / 3;
            }
            // Base length minus the start, the end wall's length and its slope run, plus a
            // correction of thickness × (ratio − 1). With the defaults and no piers: 7 − 2.333 −
            // 0.3 − 0.25 + 0.05 − 0.1 ≈ 4.067.
            lvLiaoCengComponent.length = length_diBan - start_shenKong - length_chiQiang4 - high_chiQiang4 * ratio_chiQiang4 + thickness_lvLiao1 * ratio_chiQiang4 - thickness_lvLiao1;
            lvLiaoCengComponent.width = width_chi;
            lvLiaoCengComponent.high = lvLiaoCengComponent.thickness = thickness_lvLiao1;
            // The slope-end angle is fixed at 135 for all three layers, while the bottom angle
            // follows the end wall.
            lvLiaoCengComponent.angle_po = 135;
            lvLiaoCengComponent.angle_di = 180 - angle_chiQiang4;
            lvLiaoCengComponent.Generate(new Vector3(start_shenKong, -high_diBan - thickness_lvLiao1, -width_chi / 2));
            MaterialObject m1 = new MaterialObject();
            MaterialObject m2 = new MaterialObject();
            m1.name = m2.name = lvLiaoCengComponent.name;
            m1.mat = m2.mat = mat6;
            LstMaterials.Add(m1);
            LstMats.Add(m2);
            lstComponents.Add(lvLiaoCengComponent);
        }

        /// <summary>
        /// The second layer sits below the first and starts thickness_lvLiao2 earlier in x; its
        /// high covers both layers. Its length with the defaults is 7 − 2.333 − 0.3 − 0.4 × 0.5 +
        /// 0.05 ≈ 4.217.
        /// </summary>
        private void SetToLvLiao2() {
            if (length_diBan == 0 || high_diBan == 0 || thickness_lvLiao2 == 0) {
                return;
            }
            XiaoLiChiLvLiaoCengComponent lvLiaoCengComponent = Instantiate(lvLiaoPrefabs);
            lvLiaoCengComponent.transform.SetParent(this.transform);
            lvLiaoCengComponent.name = "二层滤料";
            lvLiaoCengComponent.material = lvLiaoCengComponent.mat_cache = mat7;
            lvLiaoCengComponent.materialCode = code7;
            lvLiaoCengComponent.thickness = thickness_lvLiao2;
            lvLiaoCengComponent.length = length_diBan - start_shenKong - length_chiQiang4 - (high_chiQiang4 - thickness_lvLiao1) * ratio_chiQiang4 + thickness_lvLiao2 * ratio_chiQiang4;
            lvLiaoCengComponent.width = width_chi;
            lvLiaoCengComponent.high = thickness_lvLiao1 + thickness_lvLiao2;
            lvLiaoCengComponent.angle_po = 135;
            lvLiaoCengComponent.angle_di = 180 - angle_chiQiang4;
            lvLiaoCengComponent.Generate(new Vector3(start_shenKong - thickness_lvLiao2, -high_diBan - thickness_lvLiao1 - thickness_lvLiao2, -width_chi / 2));
            MaterialObject m1 = new MaterialObject();
            MaterialObject m2 = new MaterialObject();
            m1.name = m2.name = lvLiaoCengComponent.name;
            m1.mat = m2.mat = mat7;
            LstMaterials.Add(m1);
            LstMats.Add(m2);
            lstComponents.Add(lvLiaoCengComponent);
        }

        /// <summary>
        /// The third layer extends the same pattern: it starts 0.2 earlier than the first layer and
        /// sits at y = −0.4 − 0.3 = −0.7. With the defaults its length is 7 − 2.333 − 0.3 − 0.2 +
        /// 0.1 + 0.1 ≈ 4.367.
        /// </summary>
        private void SetToLvLiao3() {
            if (length_diBan == 0 || high_diBan == 0 || thickness_lvLiao3 == 0) {
                return;
            }
            XiaoLiChiLvLiaoCengComponent lvLiaoCengComponent = Instantiate(lvLiaoPrefabs);
            lvLiaoCengComponent.transform.SetParent(this.transform);
            lvLiaoCengComponent.name = "三层滤料";
            lvLiaoCengComponent.material = lvLiaoCengComponent.mat_cache = mat8;
            lvLiaoCengComponent.materialCode = code8;
            lvLiaoCengComponent.thickness = thickness_lvLiao3;
            lvLiaoCengComponent.length = length_diBan - start_shenKong - length_chiQiang4 - (high_chiQiang4 - thickness_lvLiao1) * ratio_chiQiang4 + (thickness_lvLiao2 + thickness_lvLiao3) * ratio_chiQiang4 + thickness_lvLiao2;
            lvLiaoCengComponent.width = width_chi;
            lvLiaoCengComponent.high = thickness_lvLiao1 + thickness_lvLiao2 + thickness_lvLiao3;
            lvLiaoCengComponent.angle_po = 135;
            lvLiaoCengComponent.angle_di = 180 - angle_chiQiang4;
            lvLiaoCengComponent.Generate(new Vector3(start_shenKong - thickness_lvLiao2 - thickness_lvLiao3, -high_diBan - thickness_lvLiao1 - thickness_lvLiao2 - thickness_lvLiao3, -width_chi / 2));
            MaterialObject m1 = new MaterialObject();
            MaterialObject m2 = new MaterialObject();
            m1.name = m2.name = lvLiaoCengComponent.name;
            m1.mat = m2.mat = mat8;
            LstMaterials.Add(m1);
            LstMats.Add(m2);
            lstComponents.Add(lvLiaoCengComponent);
        }

        /// <summary>
        /// Builds the grid of piers on the base and records where the grid ends. When any gate
        /// value is zero, it clears isXiaoLiDun before returning, so the filter layers fall back to
        /// the one-third start.
        /// </summary>
        private void SetXiaoLiDun() {
            if (length_diBan == 0 || high_diBan == 0 || layerX == 0 || length_dunDing == 0 || high_xiaoDun == 0 || width_dun == 0) {
                isXiaoLiDun = false;
                return;
            }
            XiaoLiDunComponent xiaoLiComponent = Instantiate(xiaoLiDunPrefabs);
            xiaoLiComponent.transform.SetParent(this.transform);
            xiaoLiComponent.name = "消力墩";
            xiaoLiComponent.material = xiaoLiComponent.mat_cache = mat9;
            xiaoLiComponent.materialCode = code9;
            isXiaoLiDun = true;

            // The component receives the base length length_dunDi computed in Generate, not the
            // top length length_dunDing.
            xiaoLiComponent.length = length_dunDi;
            xiaoLiComponent.width = width_dun;
            xiaoLiComponent.high = high_xiaoDun;
            xiaoLiComponent.ratio = ratio_xiaoDun;
            xiaoLiComponent.startZ = startZ;
            xiaoLiComponent.distanceX = distanceX;
            xiaoLiComponent.layerX = layerX;
            xiaoLiComponent.distanceZ = distanceZ;
            xiaoLiComponent.startX = startX;
            xiaoLiComponent.width_total = width_chi;
            xiaoLiComponent.Generate(new Vector3(startX - length_po, 0, 0));
            // The end of the pier field is the component's local x after Generate, plus one pier
            // base and (layerX − 1) row spacings; with the defaults that adds 0.55 + 0.5 × 2 =
            // 1.55.
            start_shenKong = xiaoLiComponent.transform.localPosition.x + length_dunDi + distanceX * (layerX - 1);
            MaterialObject m1 = new MaterialObject();
            MaterialObject m2 = new MaterialObject();
            m1.name = m2.name = xiaoLiComponent.name;
            m1.mat = m2.mat = mat9;
            LstMaterials.Add(m1);
            LstMats.Add(m2);
            lstComponents.Add(xiaoLiComponent);
        }

        /// <summary>
        /// Builds the hole pattern through the base and the layer above it, with high = 0.3 + 0.1 =
        /// 0.4. The pattern runs from start_shenKong to the start of the end sill: 7 − 2.333 − 0.5
        /// − 0.6 ≈ 3.567 with the defaults and no piers. It reuses the pier margin startZ as its Z
        /// margin.
        /// </summary>
        private void SetShenKong() {
            if (length_diBan == 0 || high_diBan == 0 || distance == 0 || diameter_shenKong == 0) {
                return;
            }
            ShenGuanMeiHuaComponent skComponent = Instantiate(shenGuanPrefabs);
            skComponent.transform.SetParent(this.transform);
            skComponent.name = "渗孔";
            skComponent.material = skComponent.mat_cache = mat10;
            skComponent.materialCode = code10;
            skComponent.high = thickness_diBan + thickness_kangChong;
            skComponent.diameter = diameter_shenKong;
            skComponent.distance = distance;
            skComponent.width_total = width_chi;
            skComponent.startZ = startZ;
            skComponent.length_total = length_diBan - start_shenKong - length_weiKan - high_weiKan * ratio_weiKan;
            skComponent.Generate(new Vector3(start_shenKong, 0, -width_chi / 2));
            // The component is flipped on Y after generation, and its resulting hole count is
            // copied to number_shenKong.
            skComponent.transform.localScale = new Vector3(1, -1, 1);
            number_shenKong = skComponent.number_shenKong;

            MaterialObject m1 = new MaterialObject();
            MaterialObject m2 = new MaterialObject();
            m1.name = m2.name = skComponent.name;
            m1.mat = m2.mat = mat10;
            LstMaterials.Add(m1);
            LstMats.Add(m2);
            lstComponents.Add(skComponent);
        }

        public override void Generate(Vector3 uIPosition) {
            // A zero width always aborts. length_douPo here still holds the value from the
            // previous call (0 before the first), because it is only recomputed further down.
            if (width_chi == 0|| (length_douPo == 0 && length_diBan==0)) {
                return;
            }
            Init();
            // complete is cleared before rebuilding and is set only after the last builder has
            // run.
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.BUILD;
            thickness_xiePo = high_po - thickness_kangChong;
            thickness_diBan = high_diBan - thickness_kangChong;
            // If the layer is as thick as the base or thicker, the net base is clamped to 0, which
            // makes SetToKangChongCen drop its base section.
            if (thickness_diBan <= 0f) {
                thickness_diBan = 0f;
            }

            length_dunDi = length_dunDing + high_xiaoDun * ratio_xiaoDun;
            length_chi = length_po + length_diBan;
            // This line runs before SetToDiBan, so angle_xiePo still holds the previous build's
            // angle; on the first call it is 0, and the value equals thickness_xiePo (0.3 with the
            // defaults).
            length_douPo = thickness_xiePo / Mathf.Cos(angle_xiePo * CommonUtils.DEGREE);
            angle_weiKan = 90f;
            // A zero ratio keeps the 90 fallback instead of evaluating 1 / ratio_weiKan.
            if (ratio_weiKan != 0) {
                angle_weiKan = Mathf.Atan(1 / ratio_weiKan) * CommonUtils.DU;
            }
            // A skipped builder adds nothing to the three lists, so list positions differ between
            // parameter sets.
            SetToDiBan();
            SetToKangChongCen();
            SetToChiQiang1();
            SetToChiQiang2();
            SetToChiQiang3();
            SetToChiQiang4();
            SetToXiaoLiKan();
            SetXiaoLiDun();
            SetToLvLiao1();
            SetToLvLiao2();
            SetToLvLiao3();
            SetShenKong();
            complete = true;
            cameraDistance = 60f;
            // Dimension annotations: an overall length line from the slope top (−length_po,
            // depthChi) to the base end, a width line across the base end, a depth line at x = 0,
            // and an elevation marker 0.5 above the pool depth showing designElevation. The labels
            // use the entered values, e.g. a total of 11 for the defaults.
            CreateLineObject(DrawlineStyleEnum.slopeLine, new Vector3(-length_po, depthChi, 0), new Vector3(length_diBan, 0, 0), new Vector3(0, 1, 0), "池总长:" + (length_diBan + length_po) + "m", null);
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_diBan, 0, -width_chi / 2), new Vector3(length_diBan, 0, width_chi / 2), new Vector3(1, 0, 0), "池宽:" + width_chi + "m", null);
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, depthChi, 0), new Vector3(0, 0, 0), "池深D:" + depthChi + "m", null);
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(0, 0, -width_chi * 0.75f), new Vector3(0, depthChi + .5f, 0), new Vector3(0, 0, 0), "▽" + designElevation, null);
            // Placement is applied last, after every part has been parented to this object.
            SetToPositionRotation(uIPosition, 0);
        }

        /// <summary>
        /// Runs every frame. If the main camera lacks a ModelCamera component, it logs and exits;
        /// otherwise it calls DestroyModelLine on each frame once a build has completed and poDi
        /// exists.
        /// </summary>
        private void LateUpdate() {
            if (Camera.main.GetComponent<ModelCamera>() == null) {
                Debug.Log("主摄像头未找到");
                return;
            }
            if (!complete || poDi == null) {
                return;
            }
            DestroyModelLine();
        }
    }
}
