/*
 * Builds a wall as a row of segments of length_div separated by gaps of distance, the last one of
 * length mod. Generate computes the count and leftover, then SetToQiangTi, SetToJiChu and
 * SetToChiQiang clone one prefab per segment for the wall, a base slab below it and a chiQiang
 * piece below that. Every piece is listed in lstComponents, with name and material entries in
 * LstMaterials and LstMats. After Generate, LateUpdate reapplies those materials every frame and
 * calls DestroyModelLine.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Model
{
    public class DangQiangFuXieShiModel : BaseModel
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
        /// 内壁宽比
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
        public float width_chiQiang = 1f;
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
        /// Private and never assigned in this class, so it stays 0 wherever the wall, the base
        /// width and the label position read it.
        /// </summary>
        private float ratio_yingShui;

        /// <summary>
        /// Segment count as a float. The SetTo methods build (int)number + 1 pieces and give index
        /// (int)number the length mod.
        /// </summary>
        private float number;
        private float mod;
        private float positinZ;
        private int touMingId;


        /// <summary>
        /// Needs number and mod from Generate. Segment i starts at x = (length_div + distance) × i.
        /// If FitLastSegment keeps 5.77 and 4, six walls start at 0, 5.2, … 26 and the last one
        /// ends at 30.
        /// </summary>
        private void SetToQiangTi()
        {
            // Writes 0 into the width_houZhi field itself, so it stays 0 on later Generate calls
            // even after high_jiChu is raised again.
            if (high_jiChu == 0f)
            {
                width_houZhi = width_houZhi = 0;
            }
            for (int i = 0; i < (int)number + 1; i++)
            {
                // Overwritten on every pass, so after the loop the field refers to the last
                // segment built.
                qiangTi = GameObject.Instantiate(QiangTiPrefabs);
                qiangTi.transform.SetParent(transform);
                qiangTi.name = "墙体";
                qiangTi.material = qiangTi.mat_cache = mat1;

                qiangTi.dangQiangStyleEnum = DangShuiQiangTiComponent.DangQiangStyleEnum.FuXieShi;
                qiangTi.length = length_div;
                // Only the last segment takes mod (4 in the example above) as its length. Every
                // other segment takes length_div.
                if (i == (int)number)
                {
                    qiangTi.length = mod;
                }
                qiangTi.width_ding = width_ding;
                qiangTi.high_shang = high_qiang;
                qiangTi.ratio_yingShui = ratio_yingShui;
                qiangTi.ratio_beiShuiShang = ratio_beiShui;
                qiangTi.Generate(new Vector3((length_div + distance) * i, 0, -width_qianZhi));

                qiangTi.transform.localRotation = Quaternion.Euler(0, 90, 0);
                //命令清单
                MaterialObject materialObject = new MaterialObject();
                // The two instances are distinct, so editing an entry in LstMaterials, the list
                // LateUpdate reads, leaves LstMats alone.
                MaterialObject material = new MaterialObject();
                materialObject.name = material.name = qiangTi.name;
                materialObject.mat = material.mat = mat1;
                LstMaterials.Add(materialObject);
                LstMats.Add(material);


                lstComponents.Add(qiangTi);
            }
        }

        /// <summary>
        /// Builds one slab per wall segment, with the same count, x positions and last length. Each
        /// is placed at y = -high_jiChu (-0.3 by default), while the walls use 0.
        /// </summary>
        private void SetToJiChu()
        {
            if (high_jiChu == 0f)
            {
                width_houZhi = width_houZhi = 0;
                return;
            }
            // Top width plus high_qiang times the two ratios. With ratio_yingShui at 0, the
            // defaults give 1 + 2 × (0 + 0.25) = 1.5.
            float width_base = width_ding + high_qiang * (ratio_yingShui + ratio_beiShui);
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
                // Depth across the wall, 0.5 + 1 + 1.5 = 3 by default; the segment length went
                // into width above.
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
        /// Same count and spacing as the walls. high_jiChu is not checked, so with no base the
        /// pieces sit at y = -high_chiQiang. A zero height or width builds none.
        /// </summary>
        private void SetToChiQiang()
        {
            if (high_chiQiang == 0f || width_chiQiang == 0f)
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
                chiQiang.length = width_chiQiang;
                chiQiang.ratio = ratio_chiQiang;
                // Stacked under the slab: -1 - 0.3 = -1.3 with the defaults.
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


        /// <summary>
        /// False until Generate has built its pieces, so LateUpdate does nothing for a model that
        /// was never generated.
        /// </summary>
        private bool complete = false;

        private LineObject lineObj;

        /// <summary>
        /// The lists are cleared so LateUpdate matches only this run's pieces. number and mod must
        /// go through FitLastSegment before the SetTo methods read them.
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

            // Segment count as a float: total length over the segment pitch, where pitch is
            // segment length plus joint gap. mod keeps the length left over after the whole segments.
            number = length / (length_div + distance);
            // Defaults: 30 / 5.2 ≈ 5.77, so (int)number is 5 and mod = 30 - 5 × 5.2 = 4.
            mod = length - (int)number * (length_div + distance);
            // Passed by reference, so the SetTo methods use whatever values FitLastSegment leaves.
            FitLastSegment(ref number, ref mod, length_div);
            SetToQiangTi();
            SetToJiChu();
            SetToChiQiang();

            complete = true;

            // With ratio_yingShui at 0 this is -width_qianZhi, -0.5 by default, the same z the
            // walls were given.
            float x = -width_qianZhi - high_qiang * ratio_yingShui;
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0f, high_qiang, x), new Vector3(length, high_qiang, x), new Vector3(0f, 2f, 0f), "总长:" + length.ToString() + "m", null);
            SetToPositionRotation(uIPosition, 0f);
        }

        /// <summary>
        /// Each frame after Generate, every piece in lstComponents gets the material of the first
        /// LstMaterials entry with its name. With the defaults, six segments give 18 pieces checked
        /// against 18 entries.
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
                        // As this class builds them, entries sharing a name hold the same
                        // material, so the first match is enough.
                        break;
                    }
                }
            }

            DestroyModelLine();
        }

    }

}
