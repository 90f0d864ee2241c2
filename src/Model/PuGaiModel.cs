/*
 * Builds a slab model that runs length_puGai along x, from width_puGaiQian at x = 0 to
 * width_puGaiHou centred on z = −offset. Alongside the slab from puGaiPrefabs, it places a row of
 * chiQiang pieces, one fangChongCao piece and ShenSuoFeng joints. Generate first turns the width
 * difference into the edge angles angle_before and angle_back and the piece count numberY. It then
 * calls SetToHaiMan, SetToChiQiang, SetToFangChongCao and SetShenSuoFengY in that order, and the
 * last reads the positions and lengths SetToChiQiang collects. Every builder registers into the
 * shared lists that Generate clears.
 */
using Bim.Component;
using System.Collections.Generic;
using UnityEngine;
namespace Bim.Model
{
    public class PuGaiModel: BaseModel
    {
        [Header("铺盖长l1")]
        [Range(0, 300)]
        public float length_puGai = 50f;
        [Header("铺盖上游宽度b1")]
        [Range(0, 255)]
        public float width_puGaiQian = 22f;
        [Header("铺盖下游宽度b2")]
        [Range(0, 255)]
        public float width_puGaiHou = 18f;
        [Header("铺盖厚度d1")]
        [Range(0, 255)]
        public float thickness_puGai = 0.3f;
        [Header("铺盖宽度中心偏移量△x")]
        [Range(-255, 255)]
        public float offset = 2f;
        [Header("高h")]
        [Range(0, 255)]
        public float high_chiQiang = 0.5f;
        [Header("反坡比i")]
        [Range(0, 25)]
        public float ratio_chiQiang = 1f;
        [Header("宽l")]
        [Range(0, 255)]
        public float width_chiQiang = 0.5f;
        [Header("翼墙厚e1")]
        [Range(0, 255)]
        public float thickness_yiQiang = 0.3f;
        [Header("翼墙高h1")]
        [Range(0, 255)]
        public float high_yiQiang = 2f;
        [Header("防冲槽顶长l4")]
        [Range(0, 255)]
        public float length_caoDing = 2f;
        [Header("防冲槽坡比i3")]
        [Range(0, 25)]
        public float ratio_cao = 1f;
        [Header("防冲槽高h4")]
        [Range(0, 255)]
        public float high_cao = 0.8f;
        [Header("防冲槽底长l5")]
        [Range(0, 10)]
        public float length_caoDi = 0.5f;
        [Header("伸缩缝间距X")]
        [Range(0, 25)]
        public float distanceX = 10f;
        [Header("伸缩缝间距Y")]
        [Range(0, 25)]
        public float distanceY = 10f;
        //额外的材料参数
        [Header("铺盖")]
        public Material mat1;
        [Header("齿墙")]
        public Material mat2;
        [Header("齿墙")]
        public Material mat6;
        [Header("翼墙")]
        public Material mat3;
        [Header("防冲槽")]
        public Material mat4;
        [Header("伸缩缝")]
        public Material mat5;
        public string code1;
        public string code2;
        public string code3;
        public string code4;
        public string code5;
        public string code6;

        /// <summary>
        /// Running total of ShenSuoFeng lengths from SetShenSuoFengX and widths from
        /// SetShenSuoFengY; Generate resets it to 0.
        /// </summary>
        public float number=0;
        public float yaoSuDShuiCha;
        public float diJiYingLi;

        //铺盖点前后左右边线的和
        private float angle_before, angle_back, angle1, angle2, angle3;
        //铺盖点x轴和y轴的数量
        private float numberX, numberY;
        //齿墙点y轴的位置和长度集合
        private List<Vector3> lstPosChiQiangX, lstPosChiQiangY;
        /// <summary>
        /// lstLengthFengY holds each chiQiang piece's lengthTi_xia in build order. Entry i is both
        /// the top length of piece i+1 and the width of joint i.
        /// </summary>
        private List<float> lstLengthFengX, lstLengthFengY;
        private bool complete = false;
        public ShenSuoFengComponent ShenSuoFengPrefabs;
        public ChiQiangPuGaiComponent chiQiangPrefabs;
        public FangChongCaoComponent fangChongCaoPrefabs;
        public DiBanPuGaiComponent puGaiPrefabs;
        public DiBanPuGaiComponent puGai;
        public XieXingTiComponent yiQiangPrefabs;

        void SetToHaiMan()
        {
            // A zero length builds no slab and registers nothing.
            if(length_puGai == 0)
            {
                return;
            }
            puGai = GameObject.Instantiate(puGaiPrefabs);
            puGai.transform.SetParent(transform);
            puGai.name = "铺 盖";
            puGai.material = puGai.mat_cache = mat1;
            puGai.materialCode = code1;
            puGai.lineNames = "厚d,长,中心偏移△x1,上游宽b1,下游宽b2,,,,";
            puGai.lengthQ = length_puGai;
            // Only one section is used: lengthH is 0, and the middle and downstream widths both
            // equal width_puGaiHou.
            puGai.lengthH = 0;
            puGai.thicknessDi = thickness_puGai;
            puGai.widthQ = width_puGaiQian;
            puGai.widthM = width_puGaiHou;
            puGai.widthH = width_puGaiHou;
            puGai.offsetQ= offset;
            puGai.Generate(new Vector3(0, 0, 0));
            // These are read back after the slab's Generate call.
            angle1 = puGai.angle_qian1;
            angle2 = puGai.angle_qian2;
            MaterialObject mo = new MaterialObject();
            MaterialObject mo_cache = new MaterialObject();
            mo.name = mo_cache.name = puGai.name;
            mo.mat = mo_cache.mat = mat1;
            LstMaterials.Add(mo);
            LstMats.Add(mo_cache);
            lstComponents.Add(puGai);
        }
        void SetToChiQiang()
        {
            // The lists are recreated before the zero-size check, so values from an earlier
            // Generate never carry into this one.
            lstLengthFengX = new List<float>();
            lstLengthFengY = new List<float>();
            lstPosChiQiangY = new List<Vector3>();
            if(length_puGai == 0 || high_chiQiang == 0 || width_chiQiang == 0)
            {
                return;
            }
            // Builds numberY + 1 pieces at x = 0, distanceY, 2·distanceY and so on; with length 50
            // and distanceY 10, numberY is 4 and pieces start at 0 through 40.
            for (int i = 0; i < numberY + 1; i++)//放齿墙
            {
                ChiQiangPuGaiComponent chiQiangPuGai = GameObject.Instantiate(chiQiangPrefabs);
                chiQiangPuGai.transform.SetParent(transform);
                chiQiangPuGai.name = "齿墙";
                chiQiangPuGai.material = chiQiangPuGai.mat_cache = mat2;
                chiQiangPuGai.materialCode = code2;
                chiQiangPuGai.high_chiQiang = high_chiQiang;
                chiQiangPuGai.ratio = ratio_chiQiang;
                chiQiangPuGai.length_chiQiang = width_chiQiang;
                chiQiangPuGai.lengthTi_shang = width_puGaiQian;
                // Each later piece's top length is the previous piece's lengthTi_xia, chaining the
                // widths along the slab.
                if(i!=0)
                {
                    chiQiangPuGai.lengthTi_shang = lstLengthFengY[i-1];
                }
                chiQiangPuGai.high_ti = distanceY;
                // The last piece takes the remaining length. For example, length 45 with distanceY
                // 10 gives numberY 3, so the last piece is 45 − 30 = 15 rather than 10.
                if (i == numberY)
                {
                    chiQiangPuGai.high_ti = length_puGai - distanceY * i;
                }
                chiQiangPuGai.angle1 = 90 + angle_before;
                chiQiangPuGai.angle2 = 90 + angle_back;
                // z divides distanceY·i by tan(90 − angle_before), which equals multiplying by
                // tan(angle_before), so each piece follows the slanted −z edge. y sits
                // high_chiQiang below the slab underside.
                chiQiangPuGai.Generate(new Vector3(distanceY * i, -thickness_puGai - high_chiQiang, distanceY * i / Mathf.Tan((90 - angle_before) * CommonUtils.DEGREE) - width_puGaiQian / 2));
                // Position is recorded before the rotation below, and SetShenSuoFengY places
                // joints from it.
                lstPosChiQiangY.Add(chiQiangPuGai.transform.localPosition);
                chiQiangPuGai.transform.localRotation = Quaternion.Euler(0, -90, 0);
                // Read after Generate; both the next piece and SetShenSuoFengY depend on this
                // value.
                lstLengthFengY.Add(chiQiangPuGai.lengthTi_xia);
                MaterialObject mo = new MaterialObject();
                MaterialObject mo_cache = new MaterialObject();
                mo.name = mo_cache.name = chiQiangPuGai.name;
                mo.mat = mo_cache.mat = mat2;
                LstMaterials.Add(mo);
                LstMats.Add(mo_cache);
                lstComponents.Add(chiQiangPuGai);
            }
        }
        void SetToYiQiang()
        {
            // A zero length, height or thickness builds neither side piece.
            if (length_puGai == 0 || high_yiQiang == 0 || thickness_yiQiang == 0)
            {
                return;
            }
            for (int i = 0; i < 2; i++)
            {
                XieXingTiComponent xieXingTi = GameObject.Instantiate(yiQiangPrefabs);
                xieXingTi.transform.SetParent(transform);
                xieXingTi.name = "翼墙";
                xieXingTi.material = xieXingTi.mat_cache = mat3;
                xieXingTi.materialCode = code3;
                xieXingTi.lineNames = "长,厚e,高h";
                xieXingTi.length = length_puGai;
                xieXingTi.width = thickness_yiQiang;
                xieXingTi.high = high_yiQiang;
                // Piece i = 0 lies on the −z side with its inner face at −width_puGaiQian/2, while
                // i = 1 starts at +width_puGaiQian/2. Their end angles mirror angle_before or
                // angle_back.
                if (i == 0)
                {
                    xieXingTi.angle5 = 90 - angle_before;
                    xieXingTi.angle6 = 90 + angle_before;
                    xieXingTi.Generate(new Vector3(0, -thickness_puGai, -width_puGaiQian / 2 - thickness_yiQiang));
                }
                else
                {
                    xieXingTi.angle5 = 90 + angle_back;
                    xieXingTi.angle6 = 90 - angle_back;
                    xieXingTi.Generate(new Vector3(0, -thickness_puGai, width_puGaiQian / 2));
                }
                MaterialObject mo = new MaterialObject();
                MaterialObject mo_cache = new MaterialObject();
                mo.name = mo_cache.name = xieXingTi.name;
                mo.mat = mo_cache.mat = mat3;
                LstMaterials.Add(mo);
                LstMats.Add(mo_cache);
                lstComponents.Add(xieXingTi);
            }
        }
        void SetToFangChongCao()
        {
            // Any zero among the three dimensions skips the fangChongCao piece.
            if(length_caoDing ==0 || length_caoDi == 0 || high_cao == 0)
            {
                return;
            }
            FangChongCaoComponent fangChongCao = GameObject.Instantiate(fangChongCaoPrefabs);
            fangChongCao.transform.SetParent(transform);
            fangChongCao.name = "防冲槽";
            fangChongCao.material = fangChongCao.mat_cache = mat4;
            fangChongCao.materialCode = code4;
            fangChongCao.lineNames = "长l1,长l2,高h,坡比i";
            fangChongCao.length_caoDi = length_caoDi;
            fangChongCao.length_caoDing = length_caoDing;
            fangChongCao.width = width_puGaiQian;
            fangChongCao.thickness_puGai = thickness_puGai;
            fangChongCao.high_cao = high_cao;
            fangChongCao.ratio_cao = ratio_cao;
            // Placed at x = 0 under the slab, starting from the −z edge and spanning the upstream
            // width.
            fangChongCao.Generate(new Vector3(0, -thickness_puGai, -width_puGaiQian / 2));
            MaterialObject mo = new MaterialObject();
            MaterialObject mo_cache = new MaterialObject();
            mo.name = mo_cache.name = fangChongCao.name;
            mo.mat = mo_cache.mat = mat4;
            LstMaterials.Add(mo);
            LstMats.Add(mo_cache);
            lstComponents.Add(fangChongCao);
        }
        void SetShenSuoFengX()
        {
            int num=0;
            float distance=0;
            // Spacing comes from the wider end: num counts the whole distanceX spans that fit, and
            // distance spreads that width evenly. For example, width 22 with distanceX 10 gives
            // num 2 and distance 11.
            if (width_puGaiQian > width_puGaiHou)
            {
                num = (int)(width_puGaiQian / distanceX);
                distance = width_puGaiQian / num;
            }
            else
            {
                num = (int)(width_puGaiHou / distanceX);
                distance = width_puGaiHou / num;
            }
            // Fewer than two spans leaves no interior joint; otherwise num − 1 joints are placed,
            // e.g. one at z = 11 − 11 = 0 for the case above.
            if(num < 2)
            {
                return;
            }
            // distance2 is the z shift of the −z edge at the downstream end, length times
            // tan(angle_before). It is added only when the downstream end is wider.
            float distance2 = length_puGai / Mathf.Tan((90 - angle_before) * CommonUtils.DEGREE);
            for (int i = 0; i < num - 1; i++)
            {
                ShenSuoFengComponent shenSuoFeng = GameObject.Instantiate(ShenSuoFengPrefabs);
                shenSuoFeng.transform.SetParent(transform);
                shenSuoFeng.name = "伸缩缝";
                shenSuoFeng.material = mat5;
                // The small margins on length and height, together with the matching negative x
                // and y start, make each joint slightly larger than the slab it cuts.
                shenSuoFeng.length = length_puGai + 0.02f;
                shenSuoFeng.high = thickness_puGai + 0.006f;
                shenSuoFeng.width = 0.02f;
                if (width_puGaiQian > width_puGaiHou)
                {
                    shenSuoFeng.Generate(new Vector3(-0.006f, -thickness_puGai - 0.003f, distance * (i+1) - width_puGaiQian / 2));
                }
                else
                {
                    shenSuoFeng.Generate(new Vector3(-0.006f, -thickness_puGai - 0.003f, distance2 + distance * (i + 1) - width_puGaiQian / 2));
                }
                number += shenSuoFeng.length;
            }
        }
        void SetShenSuoFengY()
        {
            // Reads wall i+1, so SetToChiQiang must run first with the same numberY. If the walls
            // were skipped, these lists are empty and no joints are placed.
            if (lstPosChiQiangY == null || lstPosChiQiangY.Count < numberY + 1)
            {
                return;
            }
            // Places numberY joints, one at the start of each piece after the first.
            for(int i = 0; i < numberY; i++)
            {
                ShenSuoFengComponent shenSuoFeng = GameObject.Instantiate(ShenSuoFengPrefabs);
                shenSuoFeng.transform.SetParent(transform);
                shenSuoFeng.name = "伸缩缝";
                shenSuoFeng.material = mat5;
                shenSuoFeng.length = 0.02f;
                shenSuoFeng.high = thickness_puGai + high_chiQiang + 0.01f;
                shenSuoFeng.angle5= 90 - angle_before;
                shenSuoFeng.angle6 = 90 - angle_back;
                // Joint i spans lstLengthFengY[i] plus 0.006; that value is the bottom length of
                // piece i and the top length of piece i+1, where the joint sits.
                shenSuoFeng.width = lstLengthFengY[i]+0.006f;
                number += shenSuoFeng.width;
                shenSuoFeng.Generate(new Vector3(lstPosChiQiangY[i+1].x, lstPosChiQiangY[i+1].y - 0.005f, lstPosChiQiangY[i+1].z - 0.003f));
            }
        }
        public override void Generate(Vector3 uIPosition)
        {
            // A zero width at either end, or zero thickness, returns before Init and leaves the
            // model as it was.
            if (width_puGaiQian == 0 || width_puGaiHou == 0 || thickness_puGai == 0)
            {
                return;
            }
            Init();
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.BUILD;
            number = 0;
            // Edge angles come from how far each edge moves across the length: wid1/length is the
            // slope of the −z edge, and then, with +offset, of the +z edge. The defaults give (11
            // − 2 − 9)/50 = 0 and (11 + 2 − 9)/50 = 0.08, each run through Atan and scaled by
            // CommonUtils.DU.
            float wid1 = width_puGaiQian / 2 - offset - width_puGaiHou / 2;
            float p1 = 0;
            // With zero length p1 stays 0 for both edges, so both angles are 0.
            if(length_puGai!=0)
            {
                p1 = wid1 / length_puGai;
            }
            angle_before = Mathf.Atan(p1) * CommonUtils.DU;
            wid1 = width_puGaiQian / 2 + offset - width_puGaiHou / 2;
            if (length_puGai != 0)
            {
                p1 = wid1 / length_puGai;
            }
            angle_back = Mathf.Atan(p1) * CommonUtils.DU;
            // Whole distanceY spans minus one. A length shorter than distanceY gives −1 and no
            // chiQiang pieces, while distanceY ≤ 0 gives 0, meaning one piece spanning the full
            // length.
            numberY = distanceY > 0 ? (int) (length_puGai / distanceY)-1 : 0;

            angle3 = Mathf.Atan(ratio_cao / 1) * CommonUtils.DU;
            // Order matters: SetToChiQiang fills the lists SetShenSuoFengY reads, and numberY and
            // the edge angles must already be set.
            SetToHaiMan();
            SetToChiQiang();
            SetToFangChongCao();
            SetShenSuoFengY();
            // Set only after all pieces exist; LateUpdate waits on it and on puGai.
            complete = true;
            cameraDistance = 70;


            // The annotation lines mark the length along x, the upstream width across z at x = 0,
            // and the downstream width at x = length centred on z = −offset. The elevation marker
            // sits length_caoDing + 2 upstream of the origin.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_puGai, 0, 0), new Vector3(0, 0, 0), new Vector3(0f, length_puGai * 0.1f, 0), "长LP:" + length_puGai.ToString() + "m", null);
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, -width_puGaiQian/2), new Vector3(0, 0, width_puGaiQian / 2), new Vector3(0f, width_puGaiQian*0.1f, 0), "上游宽:" + width_puGaiQian.ToString() + "m", null);
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_puGai, 0, -offset + width_puGaiHou / 2), new Vector3(length_puGai, 0, -offset - width_puGaiHou / 2), new Vector3(0f, width_puGaiHou * 0.1f, 0), "下游宽:" + width_puGaiHou.ToString() + "m", null);
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(-length_caoDing-2, 0, 0), new Vector3(0, 4, 0), new Vector3(0, 0, 0), "▽" + designElevation, null);

            SetToPositionRotation(uIPosition, 0);
        }
        /// <summary>
        /// After a completed Generate with a slab, this calls DestroyModelLine each frame while the
        /// main camera has a ModelCamera; otherwise it logs and returns.
        /// </summary>
        void LateUpdate()
        {
            if (!complete)
            {
                return;
            }
            if (puGai == null)
            {
                return;
            }
            //判断摄像头是否存在
            if (Camera.main.GetComponent<ModelCamera>() == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            DestroyModelLine();
        }
    }
}
