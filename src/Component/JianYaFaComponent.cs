/*
 * Builds a composite model from many primitive child components and merges them into one mesh.
 * Generate clamps diameter and PN, asks GuanDaoFactroy.JianYaFaFactroy for a named parameter list,
 * copies the needed entries into the capitalized raw fields through GetValue, and then scales them
 * into the lowercase fields that every later part reads. The part groups are created in a fixed
 * order because later groups place themselves using positions saved by earlier ones in
 * tmp_position, positionZhouDi, tmp_high, position_lun and position_zhiGuan. SetToFaMen decorates
 * a given cylinder with small fittings. Finally DoCombine runs, the object is moved to position
 * and the helper children are destroyed.
 */
using System.Collections.Generic;
using Vectrosity;
using Object = UnityEngine.Object;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace Bim.Component
{
    public class JianYaFaComponent : BaseMultiComponent
    {
        /// <summary>
        /// Generate clamps this field in place: any value of 500 or more is overwritten with 500,
        /// so the default 600 becomes 500 on the first call. It also selects size-dependent
        /// branches at 100, 200 and 400.
        /// </summary>
        public int diameter = 600;
        /// <summary>
        /// Generate replaces any PN of 2.5 or less with 1.6; larger values reach the factory
        /// unchanged.
        /// </summary>
        public float PN = 1.6f;

        /// <summary>
        /// The fields come in pairs. The capitalized ones hold raw table values, and the lowercase
        /// ones hold the scaled values used for geometry, which exist only after Generate has run.
        /// </summary>
        private float Length_jianYa;
        private float High_jianYa;
        private float Width_jianYa;
        private float Edge_jieKou;
        private float Thickness_jieKou;
        private float High_up;
        private float High_down;
        private float Thickness_guanBi;
        /// <summary>
        /// Generate rewrites these from the raw values on every call, so values set on them
        /// beforehand do not survive a call.
        /// </summary>
        public float length_jianYa;
        public float thickness_jieKou;
        private float thickness_guanBi;
        public float width_jianYa;
        private float ratio_jianYa;
        private float radius;
        private float edge_jieKou;
        public float high_up;
        public float high_down;
        [Header("蓝色")]
        public Material mat1;
        [Header("黄色")]
        public Material mat2;
        [Header("红色")]
        public Material mat3;
        [Header("表面")]
        public Material mat4;
        [Header("金属")]
        public Material mat5;
        /// <summary>
        /// Generate overwrites these in its sizing step (0.08 and 0.06, or 0.06 and 0.04 below
        /// diameter 100), so these initializers matter only before the first call.
        /// </summary>
        private float radius_biao = 0.08f;
        private float thickness_biao = 0.04f;
        /// <summary>
        /// Positions saved while building earlier parts and read by later ones. They hold
        /// meaningful values only in the order in which Generate builds the parts.
        /// </summary>
        private float tmp_high;
        private float tmp_position;
        private float positionZhouDi;
        private Vector3 position_lun;
        private Vector3 position_zhiGuan;
        private float radius_wanGuanHuan;
        private float radius_wanGuanGangJing;

        /// <summary>
        /// Each component owns its own factory; parmeter holds the list the factory returned for
        /// the last Generate.
        /// </summary>
        private GuanDaoFactroy guanDaoFactory = new GuanDaoFactroy();
        private List<GuanDaoFactroy.GuanDaoPar> parmeter;

        /// <summary>
        /// Returns the Value of the first entry whose Name equals name. When the lookup index falls
        /// out of range, as it does when no entry matches, it returns 0 instead of throwing, so an
        /// absent or misspelled key silently yields a zero dimension.
        /// </summary>
        private float GetValue(List<GuanDaoFactroy.GuanDaoPar> parmeter, string name)
        {
            int tmp = parmeter.IndexOf(parmeter.Find((GuanDaoFactroy.GuanDaoPar a) => a.Name == name));
            if (tmp < 0 || tmp >= parmeter.Count) return 0;
            return parmeter[tmp].Value;
        }

        /// <summary>
        /// Copies the table entries into the raw fields. Some keys differ from the field names
        /// (length_jianYaFa, DN_edge, high2_jianYaFa and high1_jianYaFa). High_down is derived only
        /// after both heights are read: high2 of 300 and high1 of 200 would give 100.
        /// </summary>
        private void GetValue(List<GuanDaoFactroy.GuanDaoPar> parmeter)
        {
            this.Thickness_jieKou = this.GetValue(parmeter, "thickness_jieKou");
            this.Length_jianYa = this.GetValue(parmeter, "length_jianYaFa");
            this.Edge_jieKou = this.GetValue(parmeter, "DN_edge");
            this.Width_jianYa = this.GetValue(parmeter, "width_jianYa");
            this.High_jianYa = this.GetValue(parmeter, "high2_jianYaFa");
            this.High_up = this.GetValue(parmeter, "high1_jianYaFa");
            this.High_down = High_jianYa - High_up;
            this.Thickness_guanBi = this.GetValue(parmeter, "thickness_guanBi");
        }

        /// <summary>
        /// Hangs small fittings under obj, all sized from thickness_jieKou, so it must be called
        /// after Generate has scaled that field. Each generated child is placed at half of
        /// position_y on Y, which callers pass as the host cylinder's height. The children are
        /// shifted along X by 0, 0.5 or 0.6 times thickness_jieKou before the shared -90 degree Z
        /// rotation is applied.
        /// </summary>
        private void SetToFaMen(Transform obj,float position_y)
        {
            for (int i = 0; i < 4; i++)
            {
                var temp = new GameObject();
                var yuanZhu = temp.AddComponent<YuanZhuComponent>();
                temp.transform.SetParent(obj.transform);
                // Object names track the material given to each part. The i == 1 branch renames to
                // mat5 when it switches material, and the rest of the class keeps the same
                // pairing.
                temp.name = "mat2";
                yuanZhu.material = this.mat2;
                if (i == 0)
                {
                    yuanZhu.radius = yuanZhu.radius1 = this.thickness_jieKou * 0.3f;
                    yuanZhu.high = this.thickness_jieKou * 0.5f;
                    yuanZhu.Generate(new Vector3(0,position_y/2,0));
                }
                else if (i == 1)
                {
                    temp.name = "mat5";
                    yuanZhu.material = this.mat5;
                    yuanZhu.radius = yuanZhu.radius1 = this.thickness_jieKou * 0.3f;
                    yuanZhu.high = this.thickness_jieKou * 0.1f;
                    // This piece sits 0.5 * thickness_jieKou along X. Its polygon child is
                    // parented to it, so the child follows that offset.
                    yuanZhu.Generate(new Vector3(this.thickness_jieKou * 0.5f,position_y/2,0));
                    var zhiJiao1 = new GameObject();
                    zhiJiao1.transform.SetParent(temp.transform);
                    var xing = zhiJiao1.AddComponent<DuoBianTiXingTaiComponent>();
                    zhiJiao1.name = "mat5";
                    xing.material = this.mat5;
                    xing.high = this.thickness_jieKou * 0.2f;
                    xing.angle3 = 135f;
                    xing.angle4 = 45f;
                    xing.highTop = this.thickness_jieKou * 1.5f;
                    xing.highMiddle = this.thickness_jieKou * 0.3f;
                    xing.length = this.thickness_jieKou * 0.1f;
                    xing.width = this.thickness_jieKou * 0.6f;
                    // The polygon body starts at -width/2 on Z, which offsets it by half its
                    // width, and is tilted with Euler (0,10,-80) after it is generated.
                    xing.Generate(new Vector3(0,this.thickness_jieKou * 0.1f,-xing.width/2));
                    xing.transform.localRotation = Quaternion.Euler(0,10,-80);


                }
                else if (i == 2)
                {
                    // A six-sided cylinder (number_pot = 6) placed 0.6 * thickness_jieKou along X.
                    yuanZhu.number_pot = 6;
                    yuanZhu.radius = yuanZhu.radius1 = this.thickness_jieKou * 0.25f;
                    yuanZhu.high = this.thickness_jieKou * 0.1f;
                    yuanZhu.Generate(new Vector3(this.thickness_jieKou * 0.6f,position_y/2,0));
                }

                // Applied after Generate to every child the loop builds, whichever branch ran.
                yuanZhu.transform.localRotation = Quaternion.Euler(0,0,-90);
            }
        }
        
        public override void Generate(Vector3 position)
        {
            this.ComponentType = ComponentType.StandardComponent;
            Init();
            if (PN <= 2.5f)
            {
                this.PN = 1.6f;
            }

            if (diameter >= 500)
            {
                diameter = 500;//简压法暂时只到500
            }
            parmeter = new List<GuanDaoFactroy.GuanDaoPar>();
            // The factory result replaces the list allocated just above. GetValue must run before
            // the scaling below, because that scaling reads the raw fields.
            parmeter = this.guanDaoFactory.JianYaFaFactroy(diameter,PN);
            this.GetValue(parmeter);
            //简压法的长宽高
            this.length_jianYa = this.Length_jianYa/1000;
            this.thickness_jieKou = Thickness_jieKou/1000;
            this.edge_jieKou = Edge_jieKou/2000;
            this.width_jianYa = Width_jianYa/1000;
            this.high_up = High_up/1000;
            this.high_down = High_down/1000;
            // Half the difference between Thickness_guanBi and diameter, scaled by 1/1000. A table
            // value of 520 with diameter 500 would give 0.01, which the shell adds to radius as
            // its wall.
            this.thickness_guanBi = (Thickness_guanBi - diameter)/2000;
            this.radius = diameter/2000f;
            this.ratio_jianYa = this.thickness_jieKou*1.8f;
            // 杆件厚度
            this.radius_biao = 0.08f;
            this.thickness_biao = 0.06f;
            if (diameter < 100)
            {
                this.radius_biao = 0.06f;
                this.thickness_biao = 0.04f;
            }
            //简压法的外壳（用杆件画的）
            for (int i = 0; i < 5; i++)
            {
                var outShell = new GameObject();
                var zhuiTongComponent = outShell.AddComponent<ZhuiTongComponent>();
                zhuiTongComponent.transform.SetParent(transform);
                zhuiTongComponent.material = this.mat1;
                outShell.name = "mat1";
                if (i == 0)
                {
                    // i == 0 is solid, with all inner radii 0. Its outer radius shrinks by 20%
                    // from diameter 400 upward, and its height is 1.2 * radius, or 1.5 * radius
                    // below diameter 200. Diameter 500 gives radius 0.25 and high 0.3.
                    zhuiTongComponent.radiusTop_N = zhuiTongComponent.radiusBottom_N = 0;
                    zhuiTongComponent.radiusBottom1_N = zhuiTongComponent.radiusBottom2_N =
                        zhuiTongComponent.radiusBottom3_N = 0;
                    zhuiTongComponent.radiusBottom1_W = zhuiTongComponent.radiusBottom2_W = width_jianYa / 2;
                    zhuiTongComponent.highBottom2 = thickness_jieKou;
                    zhuiTongComponent.radiusTop_W = zhuiTongComponent.radiusBottom_W = radius + this.thickness_guanBi;
                    if (diameter >= 400)
                    {
                        zhuiTongComponent.radiusTop_W = zhuiTongComponent.radiusBottom_W =
                            (radius + this.thickness_guanBi) * 0.8f;
                    }
                    zhuiTongComponent.high = this.radius * 1.2f;
                    if (diameter < 200)
                    {
                        zhuiTongComponent.high = this.radius * 1.5f;
                    }
                    zhuiTongComponent.Generate(new Vector3(0,0,0));
                    // tmp_position is computed from the fields, so the 180 degree Z rotation
                    // applied next does not change it. With high 0.3 it equals 0.3 + 1.2 *
                    // thickness_jieKou.
                    this.tmp_position = zhuiTongComponent.high + zhuiTongComponent.highBottom2 * 1.2f;
                    zhuiTongComponent.transform.localRotation = Quaternion.Euler(0,0,180);
                }
                else if (i == 1 || i == 2)
                {
                    // i == 1 and i == 2 are identical hollow tubes with bore radius, each half the
                    // body length minus one flange thickness. They are turned -90 and +90 degrees
                    // about Z so they point opposite ways.
                    zhuiTongComponent.high = this.length_jianYa / 2 - this.thickness_jieKou;
                    zhuiTongComponent.radiusTop_N = zhuiTongComponent.radiusBottom_N =
                        zhuiTongComponent.radiusBottom1_N = zhuiTongComponent.radiusBottom2_N = this.radius;
                    zhuiTongComponent.radiusTop_W = zhuiTongComponent.radiusBottom_W = this.radius + this.thickness_guanBi;
                    zhuiTongComponent.radiusBottom1_W = zhuiTongComponent.radiusBottom2_W = edge_jieKou;
                    zhuiTongComponent.highBottom2 = thickness_jieKou;
                    zhuiTongComponent.Generate(new Vector3(0,0,0));
                    if (i == 1)
                    {
                        zhuiTongComponent.transform.localRotation = Quaternion.Euler(0,0,-90);
                    }
                    else if (i == 2)
                    {
                        zhuiTongComponent.transform.localRotation = Quaternion.Euler(0,0,90);
                    }
                }
                else if (i == 3)
                {
                    // i == 3 is solid. It is generated above tmp_position by its own high plus
                    // highBottom2.
                    zhuiTongComponent.radiusTop_N = zhuiTongComponent.radiusBottom_N = zhuiTongComponent.radiusBottom1_N =
                        zhuiTongComponent.radiusBottom2_N = 0;
                    zhuiTongComponent.radiusTop_W = this.edge_jieKou * 0.2f;
                    zhuiTongComponent.radiusBottom_W = this.width_jianYa * 0.4f;
                    zhuiTongComponent.radiusBottom1_W = zhuiTongComponent.radiusBottom2_W = this.width_jianYa / 2;
                    zhuiTongComponent.high = this.high_down * 0.2f;
                    zhuiTongComponent.highBottom2 = this.thickness_jieKou;
                    zhuiTongComponent.Generate(new Vector3(0,this.tmp_position + zhuiTongComponent.high + zhuiTongComponent.highBottom2,0));
                    // positionZhouDi reads back the Y this part actually has after Generate.
                    // tmp_high is that Y minus the part's height; i == 4 and the third sphere use
                    // tmp_high, and the b4 group uses positionZhouDi.
                    this.positionZhouDi = zhuiTongComponent.transform.localPosition.y;
                    this.tmp_high = this.positionZhouDi - zhuiTongComponent.high;

                }
                else if (i == 4)
                {
                    zhuiTongComponent.material = this.mat1;
                    outShell.name = "mat1";
                    zhuiTongComponent.high = this.thickness_jieKou;
                    zhuiTongComponent.radiusTop_N = zhuiTongComponent.radiusBottom_N = 0;
                    zhuiTongComponent.radiusTop_W = this.edge_jieKou * 0.15f;
                    zhuiTongComponent.radiusBottom_W = edge_jieKou * 0.2f;
                    // Placed at tmp_high plus 0.28 * width_jianYa, which is 0.35 * 0.8.
                    zhuiTongComponent.Generate(new Vector3(0,this.tmp_high + this.width_jianYa * 0.35f*0.8f,0));
                    var neiYuanZhu = new GameObject();
                    // The hex cylinder is parented to this piece at its local origin, so it
                    // follows the piece's placement.
                    neiYuanZhu.transform.SetParent(outShell.transform);
                    var neiYuanZhuComponent = neiYuanZhu.AddComponent<YuanZhuComponent>();
                    neiYuanZhu.name = "mat2";
                    neiYuanZhuComponent.material = this.mat2;
                    neiYuanZhuComponent.number_pot = 6;
                    neiYuanZhuComponent.high = this.thickness_jieKou*0.35f;
                    neiYuanZhuComponent.radius = neiYuanZhuComponent.radius1 = this.thickness_jieKou * 0.5f;
                    neiYuanZhuComponent.Generate(new Vector3(0,0,0));

                }
            }

            //简压法上的装饰（三个圆球）
            for (int i = 0; i < 3; i++)
            {
                var yuanQiu = new GameObject();
                var yuanQiuComponent = yuanQiu.AddComponent<YuanQiuComponent>();
                yuanQiuComponent.transform.SetParent(transform);
                yuanQiuComponent.material = this.mat1;
                yuanQiu.name = "mat1";
                yuanQiuComponent.radius = width_jianYa * 0.6f;
                yuanQiuComponent.thickness = this.radius * 0.1f;
                yuanQiuComponent.Generate(new Vector3(0,0,0));
                if (i == 0)
                {
                    yuanQiuComponent.transform.localRotation = Quaternion.Euler(90,90,0);
                    yuanQiuComponent.transform.localScale = new Vector3(0.9f,1.2f,0.7f);
                }
                else if (i == 1)
                {
                    yuanQiuComponent.transform.localRotation = Quaternion.Euler(-90,90,0);
                    yuanQiuComponent.transform.localScale = new Vector3(0.9f,1.2f,0.7f);
                }
                else if (i == 2)
                {
                    yuanQiuComponent.radius = width_jianYa * 0.35f;
                    yuanQiuComponent.Generate(new Vector3(0,this.tmp_high,0));
                    yuanQiuComponent.transform.localScale = new Vector3(1f,0.7f,1f);
                }
            }

            //简压法的紧固件
            float angle_gujian = 45;
            // CommonUtils.DEGREE turns the 45 into the radian measure that Mathf.Cos and Mathf.Sin
            // take. The + 20 below is added after this conversion, so it is in radians too.
            angle_gujian *= CommonUtils.DEGREE;
            for (int i = 0; i < 8; i++)
            {
                // Below diameter 100 the fastener size drops to 0.7 * thickness_jieKou. The ring
                // radius is width_jianYa / 2 minus that size.
                var thickness_guJian = this.thickness_jieKou;
                if (diameter < 100)
                {
                    thickness_guJian = this.thickness_jieKou * 0.7f;
                }
                var radius_guJian = thickness_guJian;
                var luoShuan = new GameObject();
                var luoShuanComponent = luoShuan.AddComponent<YuanZhuComponent>();
                luoShuanComponent.transform.SetParent(transform);
                luoShuanComponent.material = this.mat5;
                luoShuan.name = "mat5";
                luoShuanComponent.number_pot = 6;
                luoShuanComponent.radius = thickness_guJian * 0.7f;
                luoShuanComponent.radius1 = 0;
                luoShuanComponent.high = thickness_guJian * 2;
                // Despite their names, y_luoShuan is passed as X and x_luoShuan as Y. The eight
                // fasteners therefore form a ring in the XZ plane, at a height of tmp_position
                // less 10% of the fastener height.
                var x_luoShuan = this.tmp_position - luoShuanComponent.high * 0.1f;
                var y_luoShuan = (width_jianYa / 2 - radius_guJian) * Mathf.Cos(i * angle_gujian+20);
                var z_luoShuan = (width_jianYa / 2 - radius_guJian) * Mathf.Sin(i * angle_gujian+20);
                luoShuanComponent.Generate(new Vector3(y_luoShuan,x_luoShuan,z_luoShuan));
                // Each fastener gets a 32-sided coaxial child that is slightly taller (2.1x
                // against 2x) and narrower (0.4x against 0.7x). It is parented so it shares the
                // fastener's placement.
                var danMianJianZiTou = new GameObject();
                var danMianJianZiTouComponent = danMianJianZiTou.AddComponent<YuanZhuComponent>();
                danMianJianZiTou.transform.SetParent(luoShuanComponent.transform);
                danMianJianZiTou.name = "mat5";
                danMianJianZiTouComponent.material = this.mat5;
                danMianJianZiTouComponent.number_pot = 32;
                danMianJianZiTouComponent.radius = thickness_guJian * 0.4f;
                danMianJianZiTouComponent.radius1 = 0;
                danMianJianZiTouComponent.high = thickness_guJian * 2.1f;
                danMianJianZiTouComponent.Generate(new Vector3(0,0,0));
            }
            
            //高强度承压垫块
            for (int i = 0; i < 2; i++)
            {
                // Two pads of height high_down, starting at -high_down below the origin and at
                // -length_jianYa/4 and +length_jianYa/4 on X. The Z start of -width/2 offsets each
                // pad by half its width.
                var diankuaiObject = new GameObject();
                var diankuai = diankuaiObject.AddComponent<DuoBianTiXingTaiComponent>();
                diankuaiObject.name = "mat1";
                diankuaiObject.transform.SetParent(transform);
                diankuai.material = this.mat1;
                diankuai.length = this.thickness_jieKou;
                diankuai.high = this.high_down;
                diankuai.width = this.edge_jieKou*1.8f;
                if (i == 0)
                {
                    diankuai.Generate(new Vector3(-this.length_jianYa/4,-this.high_down,-diankuai.width/2));
                }
                else if (i == 1)
                {
                    diankuai.Generate(new Vector3(this.length_jianYa/4,-this.high_down,-diankuai.width/2));
                }
            }
            //加压器b2
            for (int i = 0; i < 2; i++)
            {
                // For each side (x = -width/2, then +width/2) this builds a bent rod, a shaft
                // cylinder, a flat disc and a cylinder carrying SetToFaMen fittings.
                var shiXinBanYuanHuan = new GameObject();
                var shiXinBanYuanHuanComponent = shiXinBanYuanHuan.AddComponent<ShiXinBanYuanHuanComponent>();
                shiXinBanYuanHuan.name = "mat2";
                shiXinBanYuanHuan.transform.SetParent(transform);
                shiXinBanYuanHuanComponent.material = this.mat2;
                shiXinBanYuanHuanComponent.angle = 90;
                shiXinBanYuanHuanComponent.radius_gangJing = this.thickness_jieKou*0.3f;
                shiXinBanYuanHuanComponent.radius_huan = 0.02f;
                // The rod's length stops radius_biao short of high_up, and the shaft and disc are
                // placed at that same height, high_up - radius_biao.
                shiXinBanYuanHuanComponent.length = this.high_up - this.radius_biao;
                shiXinBanYuanHuanComponent.high = this.width_jianYa / 2;
                var zhouGang = new GameObject();
                var zhouGangComponent = zhouGang.AddComponent<YuanZhuComponent>();
                zhouGang.transform.SetParent(transform);
                zhouGang.name = "mat5";
                zhouGangComponent.material = this.mat5;
                zhouGangComponent.high = this.thickness_biao;
                zhouGangComponent.radius = zhouGangComponent.radius1 = this.radius_biao;
                // A Unity cylinder primitive is 1 unit wide and 2 tall. Scale (2*radius_biao,
                // 0.001, 2*radius_biao) therefore makes a disc of radius radius_biao and thickness
                // 0.002, which is turned 90 degrees about X to face along Z.
                var jiaoTouBanQiu = GameObject.CreatePrimitive(PrimitiveType.Cylinder); 
                jiaoTouBanQiu.transform.SetParent(transform);
                jiaoTouBanQiu.name = "mat4";
                jiaoTouBanQiu.GetComponent<Renderer>().material = this.mat4;
                jiaoTouBanQiu.transform.localScale = new Vector3(radius_biao*2,0.001f,radius_biao*2);
                jiaoTouBanQiu.transform.localRotation = Quaternion.Euler(90,0,0);
                if (i == 0)
                {
                    // The disc sits at Z equal to the rod's high, and the shaft sits one shaft
                    // height further out.
                    shiXinBanYuanHuanComponent.Generate(new Vector3(-this.width_jianYa/2,0,0));
                    zhouGangComponent.Generate(new Vector3(-this.width_jianYa/2,this.high_up - this.radius_biao,
                        shiXinBanYuanHuanComponent.high + zhouGangComponent.high));
                    jiaoTouBanQiu.transform.localPosition = new Vector3(
                        -this.width_jianYa/2, this.high_up - this.radius_biao, shiXinBanYuanHuanComponent.high);
                }
                else if (i == 1)
                {
                    shiXinBanYuanHuanComponent.Generate(new Vector3(this.width_jianYa/2,0,0));
                    zhouGangComponent.Generate(new Vector3(this.width_jianYa/2,this.high_up - this.radius_biao,
                        shiXinBanYuanHuanComponent.high + zhouGangComponent.high));
                    jiaoTouBanQiu.transform.localPosition = new Vector3(
                        this.width_jianYa/2, this.high_up - this.radius_biao, shiXinBanYuanHuanComponent.high);
                }
                // The rotations are set after both branches, so they apply on either side.
                shiXinBanYuanHuanComponent.transform.localRotation = Quaternion.Euler(0, -90, -90);
                zhouGangComponent.transform.localRotation = Quaternion.Euler(-90,0,0);
                var yuanZhuObject = new GameObject();
                var yuanZhu = yuanZhuObject.AddComponent<YuanZhuComponent>();
                yuanZhuObject.transform.SetParent(transform);
                yuanZhuObject.name = "mat2";
                yuanZhu.material = this.mat2;
                yuanZhu.radius = yuanZhu.radius1 = this.thickness_jieKou*0.5f;
                yuanZhu.high = this.thickness_jieKou*2;
                // This cylinder reuses the rod's X, is raised to radius, and sits just beyond the
                // rod's tube on Z (high + radius_gangJing + radius_huan). Passing its height to
                // SetToFaMen centers the fittings at half that height.
                yuanZhu.Generate(new Vector3(shiXinBanYuanHuanComponent.transform.localPosition.x,this.radius,shiXinBanYuanHuanComponent.high+
                                                                                     shiXinBanYuanHuanComponent.radius_gangJing+shiXinBanYuanHuanComponent.radius_huan));
                SetToFaMen(yuanZhu.transform,yuanZhu.high);
            }

            //b4加压器
            for (int i = 0; i < 2; i++)
            {
                var yijiazhuangPan = new GameObject();
                var fangbiancc = yijiazhuangPan.AddComponent<ShiXinBanYuanHuanComponent>();
                fangbiancc.transform.SetParent(transform);
                fangbiancc.material = this.mat3;
                yijiazhuangPan.name = "mat3";
                fangbiancc.radius_huan = this.thickness_jieKou;
                fangbiancc.radius_gangJing = this.thickness_jieKou * 0.2f;
                fangbiancc.Generate(new Vector3(0,this.positionZhouDi*0.9f,-this.width_jianYa / 1.8f));
                this.position_lun = fangbiancc.transform.localPosition;
                // The second ring is mirrored on Y and gets a holder turned 90 degrees about X.
                // The holder carries seven 32-sided parts; j == 5 and j == 6 override this to 8
                // sides.
                if (i == 1)
                {
                    fangbiancc.transform.localScale = new Vector3(1f,-1f,1f);
                    var wanguanhuanShang = new GameObject();
                    wanguanhuanShang.transform.SetParent(yijiazhuangPan.transform);
                    wanguanhuanShang.transform.localPosition = new Vector3(0,0,0);
                    wanguanhuanShang.transform.localRotation = Quaternion.Euler(90,0,0);
                    for (int j = 0; j < 7; j++)
                    {
                        var wanguanhuan = new GameObject();
                        var wanguanhuanComponent = wanguanhuan.AddComponent<YuanZhuComponent>();
                        wanguanhuanComponent.transform.SetParent(wanguanhuanShang.transform);
                        wanguanhuanComponent.material = this.mat3;
                        wanguanhuan.name = "mat3";
                        wanguanhuanComponent.number_pot = 32;
                        wanguanhuanComponent.radius1 = 0;
                        if (j == 0 || j == 1 || j == 2)
                        {
                            wanguanhuanComponent.radius = this.thickness_jieKou*0.15f;
                            // Each spoke is tilted 75 degrees and spaced 120 degrees from the
                            // next. A length of r/sin75 projects to r across the tilt and r/tan75
                            // along it, and r/tan75 is the start offset used. With r =
                            // thickness_jieKou = t, the spoke is about 1.035t long and starts at
                            // -0.268t.
                            wanguanhuanComponent.high = fangbiancc.radius_huan / Mathf.Sin(75 * CommonUtils.DEGREE);
                            wanguanhuanComponent.Generate(new Vector3(0,-fangbiancc.radius_huan/Mathf.Tan(75*CommonUtils.DEGREE),0));
                            wanguanhuanComponent.transform.localRotation = Quaternion.Euler(75, 120 * j, 0);
                            wanguanhuanComponent.transform.localScale = new Vector3(1.5f,1.05f,0.6f);
                        }
                        else if (j == 3)
                        {
                            wanguanhuanComponent.radius =wanguanhuanComponent.radius1 = this.thickness_jieKou*0.4f;;
                            wanguanhuanComponent.high = this.thickness_jieKou*0.4f;
                            // The j == 3 hub sits one third of its height below the spokes' start
                            // point.
                            wanguanhuanComponent.Generate(new Vector3(0,-fangbiancc.radius_huan/Mathf.Tan(75*CommonUtils.DEGREE)-wanguanhuanComponent.high/3,0));
                            wanguanhuanComponent.transform.localRotation = Quaternion.Euler(0,0,0);
                        }
                        else if (j == 4)
                        {
                            wanguanhuanComponent.material = this.mat5;
                            wanguanhuan.name = "mat5";
                            wanguanhuanComponent.radius = wanguanhuanComponent.radius1 = this.thickness_jieKou*0.2f;;
                            // j == 4 is a rod of length 2.5 * edge_jieKou, flipped by scale to run
                            // toward -Y. j == 6 is placed at -2.5 * edge_jieKou, so it caps the
                            // rod's far end, and j == 5, also flipped, sits at -t/2 near the
                            // start.
                            wanguanhuanComponent.high = this.edge_jieKou*2.5f;
                            wanguanhuanComponent.Generate(new Vector3(0,0,0));
                            wanguanhuanComponent.transform.localRotation = Quaternion.Euler(0,0,0);
                            wanguanhuanComponent.transform.localScale = new Vector3(1f,-1f,1f);
                        }
                        else if (j == 5 || j == 6)
                        {
                            wanguanhuanComponent.material = mat2;
                            wanguanhuan.name = "mat2";
                            wanguanhuanComponent.number_pot = 8;
                            wanguanhuanComponent.radius =wanguanhuanComponent.radius1 = this.thickness_jieKou*0.3f;;
                            wanguanhuanComponent.high = this.thickness_jieKou;
                            if (j == 5)
                            {
                                wanguanhuanComponent.Generate(new Vector3(0,-this.thickness_jieKou/2,0));
                                wanguanhuanComponent.transform.localScale = new Vector3(1f,-1f,1f);
                            }
                            else if (j == 6)
                            {
                                wanguanhuanComponent.Generate(new Vector3(0,-this.edge_jieKou*2.5f,0));
                            }
                            wanguanhuanComponent.transform.localRotation = Quaternion.Euler(0,0,0);
                        }
                    }
                }
            }
            
            //首尾相接的线
            for (int i = 0; i < 3; i++)
            {
                var shiXinBanYuanHuan = new GameObject();
                var shiXinBanYuanHuanComponent = shiXinBanYuanHuan.AddComponent<ShiXinBanYuanHuanComponent>();
                shiXinBanYuanHuan.name = "mat2";
                shiXinBanYuanHuan.transform.SetParent(transform);
                shiXinBanYuanHuanComponent.material = this.mat2;
                shiXinBanYuanHuanComponent.angle = 90;
                shiXinBanYuanHuanComponent.radius_gangJing = this.thickness_jieKou*0.3f;
                shiXinBanYuanHuanComponent.radius_huan = this.thickness_jieKou*0.1f;
                this.radius_wanGuanHuan = shiXinBanYuanHuanComponent.radius_huan;
                this.radius_wanGuanGangJing = shiXinBanYuanHuanComponent.radius_gangJing;
                if (i == 0)
                {
                    shiXinBanYuanHuanComponent.length = this.radius;
                    // The ring was requested at Z = -width_jianYa / 1.8, so with that position
                    // high is width_jianYa / 1.8 less the rod's two radii and one
                    // thickness_jieKou.
                    shiXinBanYuanHuanComponent.high = -position_lun.z - shiXinBanYuanHuanComponent.radius_huan -
                                                      this.thickness_jieKou -
                                                      shiXinBanYuanHuanComponent.radius_gangJing;
                    shiXinBanYuanHuanComponent.Generate(new Vector3(-this.width_jianYa/2,0,0));
                    shiXinBanYuanHuanComponent.transform.localRotation = Quaternion.Euler(0,90,-90);
                }

                if (i == 1)
                {
                    shiXinBanYuanHuanComponent.length = this.high_up - this.radius_biao * 2 - this.thickness_jieKou*2;
                    shiXinBanYuanHuanComponent.high = -position_lun.z - shiXinBanYuanHuanComponent.radius_huan -
                                                      this.thickness_jieKou -
                                                      shiXinBanYuanHuanComponent.radius_gangJing;
                    shiXinBanYuanHuanComponent.Generate(new Vector3(this.width_jianYa / 2,0,0));
                    shiXinBanYuanHuanComponent.transform.localRotation = Quaternion.Euler(0,90,-90);
                }
                else if (i == 2)
                {
                    // i == 2 starts at -width/2 shifted inward by both rod radii and spans to the
                    // middle on X. Its Z is one thickness_jieKou beyond position_lun.z.
                    shiXinBanYuanHuanComponent.length = this.width_jianYa / 2 - shiXinBanYuanHuanComponent.radius_huan -
                                                        shiXinBanYuanHuanComponent.radius_gangJing;
                    shiXinBanYuanHuanComponent.high = this.position_lun.y-shiXinBanYuanHuanComponent.radius_huan-
                                                      shiXinBanYuanHuanComponent.radius_gangJing;
                    shiXinBanYuanHuanComponent.Generate(new Vector3(-this.width_jianYa/2+
                                                                    shiXinBanYuanHuanComponent.radius_huan+
                                                                    shiXinBanYuanHuanComponent.radius_gangJing,0,
                        position_lun.z+this.thickness_jieKou));
                    // Read after Generate. Only its Z is used, to align the four cylinders below.
                    this.position_zhiGuan = shiXinBanYuanHuanComponent.transform.localPosition;
                    shiXinBanYuanHuanComponent.transform.localRotation = Quaternion.Euler(0,180,0);
                }
                
                
            }

            // Four cylinders on the +width/2 side at position_zhiGuan.z. The first sits at height
            // radius with SetToFaMen fittings, and the second sits just below position_lun.y
            // carrying a ring child turned 90 degrees about X. A thin mirrored rod and a short cap
            // both sit at position_lun.y + 2 * thickness_jieKou.
            for (int i = 0; i < 4; i++)
            {
                var yuanzhu = new GameObject();
                var yuanzhuComponent = yuanzhu.AddComponent<YuanZhuComponent>();
                yuanzhu.transform.SetParent(transform);
                yuanzhu.name = "mat2";
                yuanzhuComponent.material = this.mat2;
                if (i == 0)
                {
                    yuanzhuComponent.radius = yuanzhuComponent.radius1 = this.thickness_jieKou*0.4f;
                    yuanzhuComponent.high = this.thickness_jieKou * 1.5f;
                    yuanzhuComponent.Generate(new Vector3(this.width_jianYa/2,this.radius,this.position_zhiGuan.z));
                    SetToFaMen(yuanzhu.transform,yuanzhuComponent.high);
                }

                if (i == 1)
                {
                    yuanzhuComponent.radius = yuanzhuComponent.radius1 = this.thickness_jieKou*0.5f;
                    yuanzhuComponent.high = this.thickness_jieKou * 2;
                    yuanzhuComponent.Generate(new Vector3(this.width_jianYa/2,position_lun.y-this.thickness_jieKou,this.position_zhiGuan.z));
                    var quanQuan = new GameObject();
                    quanQuan.transform.SetParent(yuanzhu.transform);
                    var quanQuanComponent = quanQuan.AddComponent<ShiXinBanYuanHuanComponent>();
                    quanQuan.name = "mat2";
                    quanQuanComponent.material = this.mat2;
                    quanQuanComponent.radius_huan = this.thickness_jieKou;
                    quanQuanComponent.radius_gangJing = this.thickness_jieKou*0.2f;
                    quanQuanComponent.length = this.width_jianYa / 2 - this.thickness_jieKou;
                    // The ring's high uses the same 2.5 * edge_jieKou as the j == 4 rod, less 2.7
                    // * thickness_jieKou.
                    quanQuanComponent.high = this.edge_jieKou*2.5f - this.thickness_jieKou*2.7f;
                    quanQuanComponent.angle = 90;
                    quanQuanComponent.Generate(new Vector3(-quanQuanComponent.radius_huan-quanQuanComponent.radius_gangJing,this.thickness_jieKou,0));
                    quanQuanComponent.transform.localRotation = Quaternion.Euler(90,0,0);
                }

                if (i == 2)
                {
                    yuanzhuComponent.radius = yuanzhuComponent.radius1 = this.thickness_jieKou*0.1f;
                    yuanzhuComponent.high = this.thickness_jieKou * 1.5f;
                    yuanzhuComponent.Generate(new Vector3(this.width_jianYa/2,position_lun.y+this.thickness_jieKou*2,this.position_zhiGuan.z));
                    yuanzhuComponent.transform.localScale = new Vector3(1f,-1f,1f);
                }

                if (i == 3)
                {
                    yuanzhuComponent.radius = yuanzhuComponent.radius1 = this.thickness_jieKou*0.3f;
                    yuanzhuComponent.high = this.thickness_jieKou *1f/4;
                    yuanzhuComponent.Generate(new Vector3(this.width_jianYa/2,position_lun.y+this.thickness_jieKou*2,this.position_zhiGuan.z));
                }
            }

            // isCombineMaterial is cleared before DoCombine, as in the tube fittings, and the
            // final position is applied only after combining.
            isCombineMaterial = false;
            DoCombine();
            transform.localPosition = position;
            // Unity defers Destroy to the end of the frame, so iterating transform while
            // destroying reaches every helper child.
            foreach (Transform tmp in transform)
            {
                Destroy(tmp.gameObject);
            }
        }
    }
}
