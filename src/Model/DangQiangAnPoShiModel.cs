/*
 * Builds a wall model cut into repeating segments along x. Generate splits length into full
 * segments of length_div, separated by distance-wide gaps, plus one remainder segment of length
 * mod. SetToJiChu, SetToAnPo and SetToYanDing then each instantiate one piece per segment at x =
 * (length_div + distance)·i and register it in lstComponents, LstMaterials and LstMats.
 * high_bianPo, computed from high_qiang minus the base and coping heights, sizes the slope and
 * offsets the coping in z. Once complete is set, LateUpdate reapplies materials by name every
 * frame and removes the dimension lines.
 */
using Bim.Component;
using UnityEngine;
using Vectrosity;

namespace Bim.Model
{
    public class DangQiangAnPoShiModel : BaseModel
    {
        public float length = 30;               //总长
        public float length_div = 5;            //分段长
        public float distance = 0.2f;           //缝隙
        public float high_qiang = 4;            //挡墙高度
        public float width_yaDing = 0.5f;       //压顶
        public float high_yaDing = 5;           //压顶高度
        public float width_jiChu = 1;           //基础长
        public float high_jiChu = 0.3f;         //基础高
        public float thickness_bianPo = 0.5f;   //边坡厚度
        public float ratio_bianPo = 0.3f;       //边坡坡比

        /// <summary>
        /// high_qiang − high_jiChu − high_yaDing; for example 4 − 0.3 − 1 = 2.7 with a coping
        /// height of 1.
        /// </summary>
        private float high_bianPo;
        /// <summary>
        /// Float quotient of length / (length_div + distance); the loops build (int)number + 1
        /// segments from it.
        /// </summary>
        private float number;
        private float mod;

        private LineObject lineObj;                       //标注物体
        private bool complete = false;                   //是否生成完成

        public LiFangTiComponent liFangTiPrefabs;
        /// <summary>
        /// Left pointing at the last base segment built. LateUpdate waits for it to be non-null,
        /// and SetToJiChu assigns nothing when high_jiChu is 0.
        /// </summary>
        public LiFangTiComponent jiChu;

        public FuBiComponent fuBiPrefabs;

        int touMingId;                                  //透明赋值材质
        [Header("基础")]
        public Material mat1;
        [Header("边坡")]
        public Material mat2;
        [Header("压顶")]
        public Material mat3;

        //基础
        void SetToJiChu()
        {
            if (high_jiChu == 0)
            {
                return;
            }
            // Builds (int)number full segments plus one remainder segment.
            for (int i = 0; i < (int)number + 1; i++)
            {
                jiChu = Instantiate(liFangTiPrefabs);
                jiChu.transform.SetParent(transform);
                jiChu.name = "基础";
                jiChu.material = jiChu.mat_cache = mat1;

                jiChu.length = length_div;
                // The final pass, where i equals (int)number, takes mod instead of length_div.
                if (i == (int)number)
                {
                    jiChu.length = mod;
                }
                jiChu.width = width_jiChu;
                jiChu.high = high_jiChu;
                // Segment i starts at x = (length_div + distance)·i, which is 0, 5.2, … 26 with
                // defaults, leaving a distance-wide gap after each full segment.
                jiChu.Generate(new Vector3((length_div + distance) * i, 0, 0));
                //把属性赋值给列表
                MaterialObject mat = new MaterialObject();
                MaterialObject matCache = new MaterialObject();
                mat.name = matCache.name = jiChu.name;
                mat.mat = matCache.mat = mat1;
                LstMaterials.Add(mat);
                LstMats.Add(matCache);
                lstComponents.Add(jiChu);
            }
        }
        //压顶
        void SetToYanDing()
        {
            // Same segment loop as SetToJiChu, except that it runs whatever high_jiChu is.
            for (int i = 0; i < (int)number + 1; i++)
            {
                LiFangTiComponent yanDing = Instantiate(liFangTiPrefabs);
                yanDing.transform.SetParent(transform);
                yanDing.name = "压顶";
                yanDing.material = yanDing.mat_cache = mat3;
                yanDing.length = length_div;
                if (i == (int)number)
                {
                    yanDing.length = mod;
                }
                yanDing.high = high_yaDing;
                yanDing.width = width_yaDing;
                high_bianPo = high_qiang - high_jiChu - high_yaDing;
                // Places the coping on top of the slope, pushed back past the base. The z-offset
                // adds the slope's horizontal run, the ratio times the slope height.
                yanDing.Generate(new Vector3((length_div + distance) * i, high_qiang - high_yaDing, -width_jiChu - ratio_bianPo * high_bianPo));
                //把属性赋值给列表
                MaterialObject mat = new MaterialObject();
                MaterialObject matCache = new MaterialObject();
                mat.name = matCache.name = yanDing.name;
                mat.mat = matCache.mat = mat3;
                LstMaterials.Add(mat);
                LstMats.Add(matCache);
                lstComponents.Add(yanDing);
            }
        }
        //岸坡
        void SetToAnPo()
        {
            for (int i = 0; i < (int)number + 1; i++)
            {
                FuBiComponent anPo = Instantiate(fuBiPrefabs);
                anPo.transform.SetParent(transform);
                anPo.name = "岸坡";
                anPo.material = anPo.mat_cache = mat2;
                anPo.width = length_div;
                if (i == (int)number)
                {
                    anPo.width = mod;
                }
                anPo.thickness = thickness_bianPo;
                // Sloped length for a run of ratio_bianPo per unit rise: with high_bianPo 2.7 and
                // ratio 0.3 it is 2.7·√1.09 ≈ 2.82.
                anPo.length = high_bianPo * Mathf.Sqrt(1 + ratio_bianPo * ratio_bianPo);
                // Mathf.Atan returns radians, which CommonUtils.DU rescales before they go into
                // angle; atan 0.3 ≈ 0.2915 rad, about 16.7°.
                anPo.angle = Mathf.Atan(ratio_bianPo) * CommonUtils.DU;
                // Starts at z = -width_jiChu, the same back offset to which the coping adds the
                // slope's run.
                anPo.Generate(new Vector3((length_div + distance) * i, 0, -width_jiChu));
                //把属性赋值给列表
                MaterialObject mat = new MaterialObject();
                MaterialObject matCache = new MaterialObject();
                mat.name = matCache.name = anPo.name;
                mat.mat = matCache.mat = mat2;
                LstMaterials.Add(mat);
                LstMats.Add(matCache);
                lstComponents.Add(anPo);
            }
        }


        public override void Generate(Vector3 uIPosition)
        {
            Init();
            complete = false;
            cameraDistance = 40;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.BUILD;
            number = length / (length_div + distance);          //子对象个数
            // The last segment takes the length that remains after the full segments, so with the
            // defaults the sixth segment is 30 − 5·5.2 = 4 m long.
            mod = length - (int)number * (length_div + distance); //最后一个子对象长度
            // number and mod go by ref, so the loops use whatever FitLastSegment leaves in them
            // rather than the raw quotient and remainder.
            FitLastSegment(ref number, ref mod, length_div);
            // Must be set before SetToAnPo, which reads it for the slope length.
            high_bianPo = high_qiang - high_jiChu - high_yaDing;
            SetToJiChu();
            SetToAnPo();
            SetToYanDing();
            complete = true;

            //生成标注
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(length, 0, 0), new Vector3(0, 2f, 0), "总长:" + length.ToString() + "m");
            SetToPositionRotation(uIPosition);
        }
        private void LateUpdate()
        {
            // Runs only after Generate finishes and at least one base segment exists.
            if (complete == true && jiChu != null)
            {
                ModelCamera modelCamera = Camera.main.GetComponent<ModelCamera>();

                //判断主相机是否存在
                if (modelCamera == null)
                {
                    Debug.Log("主摄像头未找到");
                    return;
                }
                // Every segment of one kind shares a name, so each takes the material of the first
                // LstMaterials entry with that name; this nested search repeats every frame.
                foreach (BaseMultiComponent comp in lstComponents)
                    {
                        foreach (MaterialObject matTemp in LstMaterials)
                        {
                            if (comp.name == matTemp.name)
                            {
                                comp.meshRenderer.material = matTemp.mat;
                                break;
                            }
                        }
                    }
                //销毁注释
                DestroyModelLine();
            }
        }
    }
}
