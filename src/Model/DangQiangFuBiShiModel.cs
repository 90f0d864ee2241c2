/*
 * Builds a wall model cut into repeating segments along x. Generate splits length into (int)number
 * full segments of length_div, with distance-wide gaps, plus a remainder of length mod.
 * SetToQiangTi, SetToJiChu and SetToChiQiang then each emit one piece per segment at x =
 * (length_div + distance)·i. SetToQiangTi also fills each wall segment with evenly spaced
 * FuBiComponent pieces parented to that segment and sized from high_liQiang and width_houZhi.
 * Wall, base and ChiQiang pieces go into lstComponents and the two material lists; the FuBi pieces
 * do not. Once complete is set, LateUpdate reapplies materials by name every frame and removes the
 * dimension lines.
 */
using Bim.Component;
using UnityEngine;
using UnityEngine.Rendering;
using Vectrosity;

namespace Bim.Model
{
    public class DangQiangFuBiShiModel : BaseModel
    {
        public float length = 30;               //总长
        public float length_div = 5;            //分段长
        public float distance = 0.2f;           //缝隙
        public float width_liQiang = 0.5f;      //立墙厚度
        public float high_liQiang = 5;          //立墙高度
        public float width_qianZhi = 1;         //前趾长度
        public float width_houZhi = 3;          //后趾长度
        public float high_jiChu = 0.3f;         //基础高度
        public float width_fuBi = 0.3f;         //扶壁宽度
        public float thickness_fuBi = 0.5f;     //扶壁厚度
        public float distance_fuBi = 0.5f;      //扶壁间距
        public float width_chiQiang = 0.5f;     //齿墙厚度
        public float high_chiQiang = 0.3f;      //齿墙高度
        public float ratio_chiQiang = 0.3f;     //齿墙坡比

        /// <summary>
        /// Overwritten for every wall segment, so after Generate it holds the last segment's count,
        /// 4 with defaults (a segment of 4 over pitches of 0.5 + 0.5).
        /// </summary>
        public float number_fuBi;
        private float number;
        private float mod;
        /// <summary>
        /// Read only as the start of the spacing dimension in Generate.
        /// </summary>
        private float startFuBi;                //记录第一个扶壁刚开始位置

        private LineObject lineObj;             //标注物体
        private bool complete = false;          //是否生成完成

        public LiFangTiComponent liFangTiPrefabs;
        /// <summary>
        /// Holds the wall segment currently being built, and afterwards the last one. LateUpdate
        /// waits for it to be non-null, and each segment's FuBi pieces are parented to it while it
        /// is current.
        /// </summary>
        public LiFangTiComponent liQiang;
        public FuBiComponent fuBiPrefabs;
        public ChiQiangPingXingComponent chiQiangPrefabs;

        int touMingId;                                  //透明赋值材质
        [Header("立墙")]
        public Material mat1;
        [Header("底板")]
        public Material mat2;
        [Header("齿墙")]
        public Material mat3;
        [Header("扶壁")]
        public Material mat4;
        [Header("滤料细")]
        public Material mat5;
        [Header("滤料中")]
        public Material mat6;
        [Header("滤料粗")]
        public Material mat7;
        [Header("排水")]
        public Material mat8;

        //墙体
        void SetToQiangTi()
        {
            // The zeroing writes the public field, so width_houZhi stays 0 for SetToJiChu and for
            // any later Generate call.
            if (high_jiChu == 0)
            {
                width_houZhi = width_houZhi = 0;
            }
            for (int i = 0; i < (int)number + 1; i++)
            {
                liQiang = Instantiate(liFangTiPrefabs);
                liQiang.transform.SetParent(transform);
                liQiang.name = "立墙";
                liQiang.material = liQiang.mat_cache = mat1;
                liQiang.length = length_div;
                if (i == (int)number)
                {
                    liQiang.length = mod;
                }
                liQiang.width = width_liQiang;
                liQiang.high = high_liQiang;
                // Wall segments sit at z = -width_qianZhi.
                liQiang.Generate(new Vector3((length_div + distance) * i, 0, -width_qianZhi));
                //把属性赋值给列表
                MaterialObject mat = new MaterialObject();
                MaterialObject matCache = new MaterialObject();
                mat.name = matCache.name = liQiang.name;
                mat.mat = matCache.mat = mat1;
                LstMaterials.Add(mat);
                LstMats.Add(matCache);
                lstComponents.Add(liQiang);

                // If the FuBi width or thickness is 0, the wall segment is kept but gets no FuBi
                // pieces.
                if (width_fuBi == 0 || thickness_fuBi == 0)
                {
                    continue;
                }
                // Mathf.Atan gives radians and Mathf.Sin takes them, hence the DU and DEGREE
                // factors. With defaults the sloped length comes to 5 / sin(atan(5/3)) = √34 ≈
                // 5.83, the hypotenuse over the width_houZhi run. With width_houZhi 0, the float
                // division gives infinity and Atan gives π/2.
                float angle = Mathf.Atan(high_liQiang / width_houZhi) * CommonUtils.DU;   //斜角
                float length_XieBian = high_liQiang / Mathf.Sin(angle * CommonUtils.DEGREE);  //斜面长度
                // Counts pitches of thickness_fuBi + distance_fuBi in this segment: 5 / 1 = 5 for
                // a full default segment.
                number_fuBi = liQiang.length / (thickness_fuBi + distance_fuBi);  //扶壁个数
                // gap centers the pieces: a segment of 4.4 holds 4 pitches and leaves (4.4 − 4) /
                // 2 = 0.2 at each end. It is computed before the clamp below, so a segment of 0.6
                // gets its single piece at gap 0.3.
                float gap = (liQiang.length - (thickness_fuBi + distance_fuBi) * (int)number_fuBi) / 2;
                if (number_fuBi < 1)
                {
                    number_fuBi = 1;
                }
                for (int j = 0; j < (int)number_fuBi; j++)
                {
                    FuBiComponent fuBi = Instantiate(fuBiPrefabs);
                    // Parented to the wall segment, so its position is local to that segment; it
                    // is not added to lstComponents or the material lists, and LateUpdate never
                    // recolors it.
                    fuBi.transform.SetParent(liQiang.transform);
                    fuBi.name = "扶壁";
                    fuBi.material = fuBi.mat_cache = mat4;
                    fuBi.length = length_XieBian;
                    fuBi.width = width_fuBi;
                    fuBi.thickness = thickness_fuBi;
                    fuBi.angle = angle;
                    // The j-th piece sits at x = gap + j·(distance_fuBi + thickness_fuBi), pushed
                    // back to z = -width_houZhi.
                    fuBi.Generate(new Vector3(gap + (distance_fuBi + thickness_fuBi) * j, 0, -width_houZhi));
                }
            }
        }
        //基础
        void SetToJiChu()
        {
            // Same zeroing as in SetToQiangTi, after which no base pieces are built at all.
            if (high_jiChu == 0)
            {
                width_houZhi = width_houZhi = 0;
                return;
            }
            for (int i = 0; i < (int)number + 1; i++)
            {
                LiFangTiComponent jiChu = Instantiate(liFangTiPrefabs);
                jiChu.transform.SetParent(transform);
                jiChu.name = "底板";
                jiChu.material = jiChu.mat_cache = mat2;
                // Here the segment run goes into width and the cross-section into length (1 + 3 +
                // 0.5 = 4.5 with defaults); the piece is then turned 90° about Y after Generate,
                // which the wall segments are not.
                jiChu.width = length_div;
                if (i == (int)number)
                {
                    jiChu.width = mod;
                }
                jiChu.high = high_jiChu;
                jiChu.length = width_qianZhi + width_houZhi + width_liQiang;
                // Placed at y = -high_jiChu and z = width_liQiang; the rotation on the next line
                // is applied after this.
                jiChu.Generate(new Vector3((length_div + distance) * i, -high_jiChu, width_liQiang));
                jiChu.transform.localRotation = Quaternion.Euler(0, 90, 0);
                //把属性赋值给列表
                MaterialObject mat = new MaterialObject();
                MaterialObject matCache = new MaterialObject();
                mat.name = matCache.name = jiChu.name;
                mat.mat = matCache.mat = mat2;
                LstMaterials.Add(mat);
                LstMats.Add(matCache);
                lstComponents.Add(jiChu);
            }
        }
        //齿墙
        void SetToChiQiang()
        {
            // Skips the whole run when either size is 0.
            if (high_chiQiang == 0 || width_chiQiang == 0)
            {
                return;
            }
            for (int i = 0; i < (int)number + 1; i++)
            {
                ChiQiangPingXingComponent chiQiang = Instantiate(chiQiangPrefabs);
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
                // Placed high_chiQiang below the base's underside: y = -0.3 − 0.3 = -0.6 with
                // defaults.
                chiQiang.Generate(new Vector3((length_div + distance) * i, -high_chiQiang - high_jiChu, 0));
                chiQiang.transform.localRotation = Quaternion.Euler(0, 90, 0);
                //把属性赋值给列表
                MaterialObject mat = new MaterialObject();
                MaterialObject matCache = new MaterialObject();
                mat.name = matCache.name = chiQiang.name;
                mat.mat = matCache.mat = mat3;
                LstMaterials.Add(mat);
                LstMats.Add(matCache);
                lstComponents.Add(chiQiang);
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
            mod = length - (length_div + distance) * (int)number; //最后一个子对象长度
            // Passing number and mod by ref means the loops below work with the values
            // FitLastSegment leaves in them.
            FitLastSegment(ref number, ref mod, length_div);
            // SetToQiangTi runs first, so when high_jiChu is 0 its zeroing of width_houZhi is
            // already in place for SetToJiChu and for pos_Z below.
            SetToQiangTi();
            SetToJiChu();
            SetToChiQiang();
            complete = true;

            //生成标注
            float pos_Z = width_qianZhi + width_houZhi + width_liQiang;
            // pos_Z is width_qianZhi + width_houZhi + width_liQiang (4.5 with defaults), and the
            // total-length line is drawn at the wall height high_liQiang.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, high_liQiang, pos_Z), new Vector3(length, high_liQiang, pos_Z), new Vector3(0, 2f, 0), "总长:" + length.ToString() + "m");
            // The spacing dimension spans exactly distance_fuBi along x, starting thickness_fuBi
            // past startFuBi.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(startFuBi + thickness_fuBi, 0, width_houZhi), new Vector3(startFuBi + thickness_fuBi + distance_fuBi, 0, width_houZhi), new Vector3(0, 2f, 0), "间距:" + distance_fuBi.ToString() + "m");
            SetToPositionRotation(uIPosition);
        }
        private void LateUpdate()
        {
            // Active only after Generate completes and a wall segment exists.
            if (complete == true && liQiang != null)
            {
                ModelCamera modelCamera = Camera.main.GetComponent<ModelCamera>();

                //判断主相机是否存在
                if (modelCamera == null)
                {
                    Debug.Log("主摄像头未找到");
                    return;
                }
                // Reapplies the first material whose entry name matches, since every segment of
                // one kind shares a name; FuBi pieces are not in lstComponents and keep their own
                // material.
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
