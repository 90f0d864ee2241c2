/*
 * Builds a wall from repeated segments of length_div with gaps of distance, the last one of length
 * mod. The wall height is split at high_ding into high_shang = high_ding and high_xia = high_qiang
 * - high_ding, and width_tai is added. Generate fills number and mod, then SetToQiangTi,
 * SetToJiChu and SetToChiQiang clone one prefab per segment: a wall at y 0, a base slab below it
 * and a chiQiang piece below that. Each piece is registered in lstComponents and both material
 * lists. After Generate, LateUpdate reapplies the listed materials each frame and calls
 * DestroyModelLine.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Model
{
    public class DangQiangZhongLiShiModel : BaseModel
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
        /// Passed to every wall segment and added in full to the base slab's width_base.
        /// </summary>
        public float width_tai = 3f;

        /// <summary>
        /// Becomes the wall's high_shang, and the rest of high_qiang becomes high_xia, so a
        /// high_ding above high_qiang gives a negative high_xia.
        /// </summary>
        public float high_ding = 1.0f;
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
        public float ratio_beiShuiShang = 0.25f;
        /// <summary>
        /// Goes only to the wall segments; the slab depth in SetToJiChu uses ratio_beiShuiShang
        /// instead.
        /// </summary>
        public float ratio_beiShuiXia = 0.25f;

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
        /// Float segment count. Each SetTo method builds (int)number + 1 pieces, with index
        /// (int)number taking mod.
        /// </summary>
        private float number;
        private float mod;
        private float positinZ;
        private int touMingId;


        /// <summary>
        /// Needs number and mod from Generate. Starts are (length_div + distance) × i: 0, 5.2, … 26
        /// for six segments by default, with the last one 4 long if FitLastSegment keeps those
        /// values.
        /// </summary>
        private void SetToQiangTi()
        {
            // Zeroes the field itself, so width_houZhi stays 0 on later Generate calls even after
            // high_jiChu is raised.
            if (high_jiChu == 0f)
            {
                width_houZhi = width_houZhi = 0;
            }
            for (int i = 0; i < (int)number + 1; i++)
            {
                qiangTi = GameObject.Instantiate(QiangTiPrefabs);
                qiangTi.transform.SetParent(transform);
                qiangTi.name = "墙体";
                qiangTi.material = qiangTi.mat_cache = mat1;

                qiangTi.dangQiangStyleEnum = DangShuiQiangTiComponent.DangQiangStyleEnum.HengZhongShi;
                qiangTi.length = length_div;
                // Only the last segment takes mod (4 in that example) as its length.
                if (i == (int)number)
                {
                    qiangTi.length = mod;
                }
                qiangTi.width_ding = width_ding;
                qiangTi.width_tai = width_tai;
                // With the defaults, high_shang is 1 and high_xia is 2 - 1 = 1.
                qiangTi.high_shang = high_ding;
                qiangTi.high_xia = high_qiang - high_ding;
                qiangTi.ratio_yingShui = ratio_yingShui;
                qiangTi.ratio_beiShuiXia = ratio_beiShuiXia;
                qiangTi.ratio_beiShuiShang = ratio_beiShuiShang;
                qiangTi.Generate(new Vector3((length_div + distance) * i, 0, -width_qianZhi));

                qiangTi.transform.localRotation = Quaternion.Euler(0, 90, 0);
                //命令清单
                MaterialObject materialObject = new MaterialObject();
                // The two lists get separate instances, so editing one entry leaves its twin
                // alone; LateUpdate reads LstMaterials.
                MaterialObject material = new MaterialObject();
                materialObject.name = material.name = qiangTi.name;
                materialObject.mat = material.mat = mat1;
                LstMaterials.Add(materialObject);
                LstMats.Add(material);


                lstComponents.Add(qiangTi);
            }
        }

        /// <summary>
        /// Builds one slab per wall segment with the same count, x and last length, at y =
        /// -high_jiChu. It returns before adding any entry when high_jiChu is 0.
        /// </summary>
        private void SetToJiChu()
        {
            if (high_jiChu == 0f)
            {
                width_houZhi = width_houZhi = 0;
                return;
            }
            // Defaults: 1 + (2 - 1) × (0.5 + 0.25) + 3 = 4.75. Only high_qiang - high_ding
            // multiplies the ratios.
            float width_base = width_ding + (high_qiang - high_ding) * (ratio_yingShui + ratio_beiShuiShang) + width_tai;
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
                // Adds (high_qiang - high_ding) × (ratio_yingShui - ratio_beiShuiShang) to the
                // front, back and base widths: 0.5 + 1 + 4.75 + 1 × 0.25 = 6.5 by default.
                jiChu.length = width_qianZhi + width_houZhi + width_base + (high_qiang - high_ding) * (ratio_yingShui - ratio_beiShuiShang);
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
        /// Same count, spacing and last width as the walls. A zero high_chiQiang or width_chiqiang
        /// builds none, and high_jiChu is not checked.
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
                // Placed beneath the slab at -1 - 0.3 = -1.3 by default.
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
        /// Keeps LateUpdate idle until a Generate has built its pieces.
        /// </summary>
        private bool complete = false;

        private LineObject lineObj;

        /// <summary>
        /// Clears the lists so LateUpdate matches only this run's pieces, then sets number and mod
        /// before the SetTo calls that read them.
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

            // Segment count as a float. mod is the length left for the last segment (5.77 and 4
            // with the defaults).
            number = length / (length_div + distance);
            mod = length - (int)number * (length_div + distance);
            // Passed by reference, so the SetTo methods use the values FitLastSegment leaves.
            FitLastSegment(ref number, ref mod, length_div);
            SetToQiangTi();
            SetToJiChu();
            SetToChiQiang();

            complete = true;

            // Uses the full high_qiang, not the part below high_ding: -0.5 - 2 × 0.5 = -1.5 by
            // default.
            float x = -width_qianZhi - high_qiang * ratio_yingShui;
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0f, high_qiang, x), new Vector3(length, high_qiang, x), new Vector3(0f, 2f, 0f), "总长:" + length.ToString() + "m", null);
            SetToPositionRotation(uIPosition, 0f);
        }

        /// <summary>
        /// Per frame after Generate, each piece takes the material of the first same-named
        /// LstMaterials entry. Six segments give 18 pieces against 18 entries.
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
                        // As built here, same-named entries share one material, so the first match
                        // is enough.
                        break;
                    }
                }
            }

            DestroyModelLine();
        }

    }

}
