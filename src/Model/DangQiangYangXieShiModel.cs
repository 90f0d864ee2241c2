/*
 * Builds a wall from repeated segments: length is split into pieces of length_div with gaps of
 * distance, and the piece at index (int)number takes the remainder mod. Generate fills number and
 * mod, then SetToQiangTi, SetToJiChu and SetToChiQiang each clone one prefab per segment. They
 * stack a wall at y 0, a base slab beneath it and a chiQiang piece beneath the slab, and register
 * every piece in lstComponents and both material lists. Once built, LateUpdate puts the listed
 * materials back on the pieces each frame and calls DestroyModelLine.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Model
{
    public class DangQiangYangXieShiModel : BaseModel
    {
        /// <summary>
        /// 墙体
        /// </summary>
        [Header("墙体")]
        public Material mat1;
        /// <summary>
        /// 基础
        /// </summary>
        [Header("基础")]
        public Material mat2;
        /// <summary>
        /// 齿墙
        /// </summary>
        [Header("齿墙")]
        public Material mat3;
        /// <summary>
        /// 滤料细材质
        /// </summary>
        [Header("滤料细")]
        public Material mat4;
        /// <summary>
        /// 滤料中材质
        /// </summary>
        [Header("滤料中")]
        public Material mat5;
        /// <summary>
        /// 滤料粗材质
        /// </summary>
        [Header("滤料粗")]
        public Material mat6;
        /// <summary>
        /// 排水槽材质
        /// </summary>
        [Header("排水")]
        public Material mat7;

        /// <summary>
        /// 总长
        /// </summary>
        public float length = 30;
        /// <summary>
        /// 分段长度(建议不超过15米)
        /// </summary>
        public float length_div = 5;
        /// <summary>
        /// 衔接处间距
        /// </summary>
        public float distance = 0.2f;
        /// <summary>
        /// 顶宽
        /// </summary>
        public float width_ding = 1f;

        /// <summary>
        /// 高度(不包含基础及齿墙高度)
        /// </summary>
        public float high_qiang = 2;
        /// <summary>
        /// 迎水面比值
        /// </summary>
        public float ratio_yingShui = 0.5f;
        /// <summary>
        /// 背水面比值
        /// </summary>
        public float ratio_beiShui = 0.25f;

        /// <summary>
        /// 基础高
        /// </summary>
        public float high_jiChu = 0.3f;
        /// <summary>
        /// 基础前宽
        /// </summary>
        public float width_qianZhi = 0.5f;

        /// <summary>
        /// 基础后宽
        /// </summary>
        public float width_houZhi = 1f;
        /// <summary>
        /// 齿墙高
        /// </summary>
        public float high_chiQiang = 1f;
        /// <summary>
        /// 齿墙宽
        /// </summary>
        public float width_chiqiang = 1f;
        /// <summary>
        /// 齿墙突出比(相对于基础宽的比)
        /// </summary>
        public float ratio_chiQiang = 1f;
        public DangShuiQiangTiComponent QiangTiPrefabs;
        /// <summary>
        /// 每段墙体
        /// </summary>
        public DangShuiQiangTiComponent qiangTi;
        public LiFangTiComponent liFangTiPrefabs;
        public ChiQiangPingXingComponent chiQiangPrefabs;

        /// <summary>
        /// Float segment count from Generate; each SetTo method builds (int)number + 1 pieces.
        /// </summary>
        private float number;
        /// <summary>
        /// Last-segment length, shared by all three SetTo methods so the stacked pieces at that
        /// index line up.
        /// </summary>
        private float mod;
        private float positinZ;
        private int touMingId;


        /// <summary>
        /// Relies on number and mod from Generate. Starts are (length_div + distance) × i, so the
        /// defaults give six walls from 0 to 26, the last ending at 26 + 4 = 30 if FitLastSegment
        /// keeps those values.
        /// </summary>
        private void SetToQiangTi()
        {
            // The field itself is set to 0, so later Generate calls keep a zero back width even
            // after high_jiChu is raised.
            if (high_jiChu == 0f)
            {
                width_houZhi = width_houZhi = 0;
            }
            for (int i = 0; i < (int)number + 1; i++)
            {
                // Replaced on each pass; after the loop it is the last segment, which LateUpdate
                // checks for null.
                qiangTi = GameObject.Instantiate(QiangTiPrefabs);
                qiangTi.transform.SetParent(transform);
                qiangTi.name = "墙体";
                qiangTi.material = qiangTi.mat_cache = mat1;

                qiangTi.dangQiangStyleEnum = DangShuiQiangTiComponent.DangQiangStyleEnum.YangXieShi;
                qiangTi.length = length_div;
                // Only the final segment takes mod (4 in that example) as its length. All the
                // others take length_div.
                if (i == (int)number)
                {
                    qiangTi.length = mod;
                }
                qiangTi.width_ding = width_ding;
                qiangTi.high_shang = high_qiang;
                qiangTi.ratio_yingShui = ratio_yingShui;
                qiangTi.ratio_beiShuiShang = ratio_beiShui;
                // The wall's z is -width_qianZhi, while the slab from SetToJiChu uses z 0. By
                // default, x for i = 5 is 5 × 5.2 = 26.
                qiangTi.Generate(new Vector3((length_div + distance) * i, 0, -width_qianZhi));

                qiangTi.transform.localRotation = Quaternion.Euler(0, 90, 0);
                //命令清单
                MaterialObject materialObject = new MaterialObject();
                // Separate objects go to LstMaterials and LstMats, so a change to one list's entry
                // does not reach the other.
                MaterialObject material = new MaterialObject();
                materialObject.name = material.name = qiangTi.name;
                materialObject.mat = material.mat = mat1;
                LstMaterials.Add(materialObject);
                LstMats.Add(material);


                lstComponents.Add(qiangTi);
            }
        }

        /// <summary>
        /// Builds one slab per wall segment with matching count, x and last length, at y =
        /// -high_jiChu, -0.3 by default.
        /// </summary>
        private void SetToJiChu()
        {
            // No slab and no material entries are added when high_jiChu is 0.
            if (high_jiChu == 0f)
            {
                width_houZhi = width_houZhi = 0;
                return;
            }
            // Top width plus high_qiang times the difference of the ratios: 1 + 2 × (0.5 - 0.25) =
            // 1.5 by default. A ratio_beiShui above ratio_yingShui makes it smaller than
            // width_ding.
            float width_base = width_ding + high_qiang * (ratio_yingShui - ratio_beiShui);
            for (int i = 0; i < (int)number + 1; i++)
            {

                LiFangTiComponent jiChu = GameObject.Instantiate(liFangTiPrefabs);
                jiChu.transform.SetParent(transform);
                jiChu.name = "基础";
                jiChu.material = jiChu.mat_cache = mat2;
                jiChu.width = length_div;
                if (i == (int)number)
                {
                    jiChu.width = mod;
                }
                jiChu.high = high_jiChu;
                // Depth is 0.5 + 1 + 1.5 = 3 by default; the along-wall size went into width.
                jiChu.length = width_qianZhi + width_houZhi + width_base;
                jiChu.Generate(new Vector3((length_div + distance) * i, -high_jiChu, 0));
                jiChu.transform.localRotation = Quaternion.Euler(0, 90, 0);

                //命令清单
                MaterialObject materialObject = new MaterialObject();
                MaterialObject material = new MaterialObject();
                materialObject.name = material.name = jiChu.name;
                materialObject.mat = material.mat = mat2;
                LstMaterials.Add(materialObject);
                LstMats.Add(material);

                lstComponents.Add(jiChu);
            }
        }

        /// <summary>
        /// Matches the walls in count, spacing and last width. A zero high_chiQiang or
        /// width_chiqiang skips every piece; high_jiChu is not checked.
        /// </summary>
        private void SetToChiQiang()
        {
            if (high_chiQiang == 0f || width_chiqiang == 0f)
            {
                return;
            }
            for (int i = 0; i < (int)number + 1; i++)
            {
                ChiQiangPingXingComponent chiQiang = GameObject.Instantiate(chiQiangPrefabs);
                chiQiang.transform.SetParent(transform);
                chiQiang.name = "齿墙";
                chiQiang.material = chiQiang.mat_cache = mat3;
                chiQiang.width = length_div;
                if (i == (int)number)
                {
                    chiQiang.width = mod;
                }
                chiQiang.high = high_chiQiang;
                chiQiang.length = width_chiqiang;
                chiQiang.ratio = ratio_chiQiang;
                // y = -high_chiQiang - high_jiChu places it beneath the slab: -1.3 with the
                // defaults.
                chiQiang.Generate(new Vector3((length_div + distance) * i, -high_chiQiang - high_jiChu, 0));
                chiQiang.transform.localRotation = Quaternion.Euler(0, 90, 0);

                //命令清单
                MaterialObject materialObject = new MaterialObject();
                MaterialObject material = new MaterialObject();
                materialObject.name = material.name = chiQiang.name;
                materialObject.mat = material.mat = mat3;
                LstMaterials.Add(materialObject);
                LstMats.Add(material);

                lstComponents.Add(chiQiang);
            }
        }


        private bool complete = false;

        private LineObject lineObj;

        /// <summary>
        /// Clears the lists before building so LateUpdate matches only this run's pieces. number
        /// and mod must be ready before the three SetTo calls.
        /// </summary>
        public override void Generate(Vector3 uIPosition)
        {
            Init();
            complete = false;
            cameraDistance = 40f;

            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();

            ModelType = Bim.ModelType.BUILD;

            // number is length divided by segment pitch, and mod is the length left for the last
            // segment. With the defaults: 30 / 5.2 = 5.77, mod 30 - 5 × 5.2 = 4.
            number = length / (length_div + distance);
            mod = length - (int)number * (length_div + distance);
            // number and mod are passed by reference, so FitLastSegment can change them before the
            // SetTo methods read them.
            FitLastSegment(ref number, ref mod, length_div);
            SetToQiangTi();
            SetToJiChu();
            SetToChiQiang();

            complete = true;

            // Defaults give -0.5 - 2 × 0.5 = -1.5 for the label line's z.
            float x = -width_qianZhi - high_qiang * ratio_yingShui;
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0f, high_qiang, x), new Vector3(length, high_qiang, x), new Vector3(0f, 2f, 0f), "总长:" + length.ToString() + "m", null);
            SetToPositionRotation(uIPosition, 0f);
        }

        /// <summary>
        /// Per frame after Generate, each piece in lstComponents takes the material of the first
        /// LstMaterials entry with its name. With six segments that is 18 pieces and up to 18
        /// checks each.
        /// </summary>
        private void LateUpdate()
        {
            if (!complete || qiangTi == null)
            {
                return;
            }
            if (Camera.main.GetComponent<ModelCamera>() == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }

            //颜色临时
            foreach (var item in lstComponents)
            {
                foreach (var comp in LstMaterials)
                {
                    if (item.name == comp.name)
                    {
                        item.meshRenderer.material = comp.mat;
                        // As built here, same-named entries hold one material, so the first match
                        // suffices.
                        break;
                    }
                }
            }

            DestroyModelLine();
        }

    }

}
