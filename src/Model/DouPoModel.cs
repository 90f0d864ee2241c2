/*
 * Builds a parametric steep-slope spillway model in Unity from inspector dimensions: an inlet
 * transition, a stepped sloping floor, a stilling basin with an end sill, an outlet transition,
 * three cutoff walls, a bedding layer and two side walls. Generate clears the previous build,
 * derives the basin length, the overall length and the outlet height, and sets one flag per
 * section from zero checks. It then calls the SetTo methods in a fixed order. Each one
 * instantiates a component prefab, generates it at an offset measured along x, and records it in
 * lstComponents, LstMaterials and LstMats. Several SetTo methods overwrite shared fields that
 * later ones read, and Generate writes four inputs back at the end.
 */
using Bim.Component;
using System;
using UnityEngine;
namespace Bim.Model
{
	/// <summary>
	/// 陡坡
	/// </summary>
	public class DouPoModel : BaseModel
	{
		#region property
		/// <summary>
		/// Length along x from the end of the inlet transition to the start of the outlet
		/// transition. Generate splits it into the slope (length_xiePo) and the stilling basin, so
		/// a value of 40 with a slope of 10 gives the basin 30.
		/// </summary>
		public float lengthDouPo = 40f;

		// 砾石土斜墙坝：陡坡
		[Header("陡坡宽度b2"), Range(0, 255)]
		public float width_douPo = 5f;//陡坡宽度b2
		[Header("进口渐变段长l1"), Range(0, 255)]
		public float length_jingKou = 5f;//进口渐变段长l1
		[Header("进口渐变段高h1"), Range(0, 255)]
		public float high_jingKou = 2f;//进口渐变段高h1
		[Header("进口段底板厚度d1"), Range(0, 255)]
		public float thickness_jingKouDiBan = 0.3f;//进口段底板厚度d1
		[Header("边墙厚e1"), Range(0, 255)]
		public float thickness_jingKouBianQiang = 0.3f;//边墙厚e1
		[Header("进口宽度b1"), Range(0, 255)]
		public float width_jingKou = 8f;//进口宽度b1
		[Header("底中心偏移量△x1"), Range(-10, 10)]
		public float offsex_jingKou = 3f;//底中心偏移量△x1
		[Header("进口1齿墙长度l5"), Range(0, 255)]
		public float length_chiQiang1 = 0.5f;//进口1齿墙长度l5
		[Header("进口1齿墙高度h3"), Range(0, 255)]
		public float high_chiQiang1 = 0.5f;//进口1齿墙高度h3
		[Header("进口2齿墙长度l16"), Range(0, 255)]
		public float length_chiQiang2 = 0.3f;//进口2齿墙长度l16
		[Header("进口2齿墙高度h4"), Range(0, 255)]
		public float high_chiQiang2 = 1f;//进口2齿墙高度h4
		[Header("垫层厚度d2"), Range(0, 255)]
		public float thickness_dianCeng = 0.2f;//垫层厚度d2
		[Header("挡墙顶宽e2"), Range(0, 255)]
		public float width_douPoQiangDing = 0.2f;//挡墙顶宽e2
		[Header("挡墙斜率i2"), Range(0, 255)]
		public float ratio_bianQiang = 0.3f;//挡墙斜率i2
		/// <summary>
		/// Horizontal run of the slope. Its drop is this value over ratio_douPo, 10 / 4 = 2.5 with
		/// the defaults, and that drop sets the basin, sill and outlet heights. Generate may clamp
		/// it to lengthDouPo and SetToDouPo may zero it during a build, but the entered value is
		/// put back afterwards.
		/// </summary>
		[Header("挡墙斜长l1"), Range(0, 255)]
		public float length_xiePo = 10f;//挡墙斜长l1
		[Header("挡墙高h2"), Range(0, 255)]
		public float high_xiaoLiChi = 4f;//挡墙高h2
		[Header("挡墙基础高h7"), Range(0, 255)]
		public float high_qiangJiChu = 0.5f;//挡墙基础高h7
		[Header("陡坡底厚d3"), Range(0, 255)]
		public float thickness_douPoDi = 0.5f;//陡坡底厚d3
		[Header("台阶1长l7"), Range(0, 255)]
		public float length_taiJie1 = 1f;//台阶1长l7
		[Header("台阶2长l8"), Range(0, 255)]
		public float length_taiJie2 = 1.5f;//台阶2长l8
		[Header("台阶3长l9"), Range(0, 255)]
		public float length_taiJie3 = 0.5f;//台阶3长l9
		[Header("台阶坡比i2"), Range(0, 10)]
		public float ratio_taiJie = 1f;//台阶坡比i2
		[Header("陡坡坡比i1"), Range(0, 10)]
		public float ratio_douPo = 4f;//陡坡坡比i1
		/// <summary>
		/// Basin floor thickness, also passed to the slope component as the thickness of its third
		/// step. It is zeroed during a build that skips the basin and restored afterwards.
		/// </summary>
		[Header("底板厚d4"), Range(0, 255)]
		public float thickness_xiaoLiChiDi = 0.6f;
		/// <summary>
		/// Sill height, which lifts the outlet floor above the basin floor. Generate forces it to
		/// zero when the basin has no length and restores it at the end.
		/// </summary>
		[Header("消力坎高h5"), Range(0, 255)]
		public float high_xiaoLiKan = 0.5f;
		[Header("消力坎宽l10"), Range(0, 255)]
		public float width_xiaoLiKan = 0.5f;
		[Header("出口渐变段长l4"), Range(0, 255)]
		public float length_chuKou = 5f;//出口渐变段长l4
		[Header("底板厚度d5"), Range(0, 255)]
		public float thickness_chuKouDiBan = 0.3f;//底板厚度d5
		[Header("墙厚度e3"), Range(0, 255)]
		public float thickness_chuKouBianQiang = 0.3f;//墙厚度e3
		[Header("出口宽度b3"), Range(0, 255)]
		public float width_chuKou = 7f;//出口宽度b3
		[Header("底中心偏移量△x2"), Range(-10, 10)]
		public float offsex_chuKou = 3f;//底中心偏移量△x2
		[Header("出口齿墙长度l11"), Range(0, 255)]
		public float length_chiQiang3 = 0.3f;//出口齿墙长度l11
		[Header("出口齿墙高度h6"), Range(0, 255)]
		public float high_chiQiang3 = 1f;//出口齿墙高度h6


		/// <summary>
		/// Each material pairs with the code of the same number on one part: 1 inlet transition, 2
		/// bedding, 3 front cutoff wall, 4 side walls, 5 basin, 6 sill, 7 slope, 8 outlet
		/// transition, 9 inlet tail cutoff wall, 10 outlet cutoff wall.
		/// </summary>
		[Header("渐变段")]
		public Material mat1;
		[Header("渐变段")]
		public Material mat8;

		[Header("垫层")]
		public Material mat2;
		[Header("齿墙")]
		public Material mat3;
		[Header("齿墙")]
		public Material mat9;
		[Header("齿墙")]
		public Material mat10;
		[Header("边墙")]
		public Material mat4;
		[Header("消力池")]
		public Material mat5;
		[Header("消力坎")]
		public Material mat6;
		[Header("陡坡")]
		public Material mat7;



		#region 编码、规格

		/// <summary>
		/// Passed as materialCode to the part built with the material of the same number.
		/// </summary>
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



		/// <summary>
		/// Instantiate clones these for each part. chiQiangPrefabs serves all three cutoff walls
		/// and liFangTiPrefabs the basin.
		/// </summary>
		public ChiQiangPingXingComponent chiQiangPrefabs;
		public WeiKanComponent weiKanPrefabs;
		public TiXingJianBianDuanComponent tiXingJianBianPrefabs;
		public DangQiangJiangJiShi1Component dangQiangPrefabs;
		public LiFangTiComponent liFangTiPrefabs;
		public DiBanDouPoComponent diBanPrefabs;
		/// <summary>
		/// Holds the slope instance created by SetToDouPo rather than a prefab. Its segment lengths
		/// feed the bedding, and LateUpdate waits until it is set.
		/// </summary>
		public DiBanDouPoComponent douPo;
		//=== 陡坡 ===
		public DianCengDouPoComponent dianCengPrefabs;


		#endregion
		#endregion

		#region fields
		/// <summary>
		/// Generate sets this false before building and true once every part is built, and
		/// LateUpdate does nothing while it is false.
		/// </summary>
		bool complete;

		/// <summary>
		/// high_xiaoLiChi minus the sill height plus the outlet floor thickness: 4 - 0.5 + 0.3 =
		/// 3.8 with the defaults.
		/// </summary>
		private float high_chuKou;
		/// <summary>
		/// Inlet length plus lengthDouPo plus outlet length, 5 + 40 + 5 = 50. The outlet cutoff
		/// wall sits at this x, and the sill sits at this value minus the outlet length.
		/// </summary>
		private float length_all;

		/// <summary>
		/// lengthDouPo minus the slope length, clamped at zero. SetToXiaoLiChi zeroes it again when
		/// the basin is skipped.
		/// </summary>
		private float length_xiaoLiChi;
		/// <summary>
		/// Segment lengths read back from the slope component after it generates. They become the
		/// bedding's second, fourth and fifth lengths.
		/// </summary>
		private float length_po1;
		private float length_po2;
		private float length_po3;

		/// <summary>
		/// 进口前齿墙 砾石土斜墙的 角度偏移量
		/// </summary>
		private float angle_offset1_1;
		/// <summary>
		/// 进口前齿墙 砾石土斜墙的 另一侧角度偏移量
		/// </summary>
		private float angle_offset1_2;
		/// <summary>
		/// 出口前齿墙 砾石土斜墙的 角度偏移量
		/// </summary>
		private float angle_offset2_1;
		/// <summary>
		/// 出口前齿墙 砾石土斜墙的 另一侧角度偏移量
		/// </summary>
		private float angle_offset2_2;

		/// <summary>
		/// 进口前齿墙 陡坡宽度偏移量
		/// </summary>
		private float angle_shouSuo1L;
		/// <summary>
		/// 进口前齿墙 陡坡宽度偏移量
		/// </summary>
		private float angle_shouSuo1R;
		/// <summary>
		/// 出口后齿墙 陡坡宽度偏移量
		/// </summary>
		private float angle_shouSuo2L;
		/// <summary>
		/// 出口后齿墙 陡坡宽度偏移量
		/// </summary>
		private float angle_shouSuo2R;

		/// <summary>
		/// All four flags are reset to true on each Generate and cleared when a required dimension
		/// is zero. Each SetTo method returns early on its flag.
		/// </summary>
		private bool isJingKouDuan;
		private bool isChuKouDuan;
		private bool isDouPo;
		private bool isXiaoLiChi;

		#endregion

		#region private
		/// <summary>
		/// 进口渐变段
		/// </summary>
		private void SetToJingKouJianBianDuan()
		{
			if (!isJingKouDuan) return;
			var junBianPo = UnityEngine.Object.Instantiate(tiXingJianBianPrefabs);
			junBianPo.transform.SetParent(this.transform);
			junBianPo.name = "进口渐变段";
			junBianPo.material = junBianPo.mat_cache = mat1;
			junBianPo.materialCode = code1;
			junBianPo.lineNames = "底厚d,,进口宽b,高h,长l,△x,边厚e";

			junBianPo.highBefore = junBianPo.highBack = high_jingKou;
			junBianPo.thickness_diBan = thickness_jingKouDiBan;
			junBianPo.length = length_jingKou;
			junBianPo.angleBefore = 90;
			junBianPo.angleBack = 90;
			junBianPo.thicknessBianQiang = thickness_jingKouBianQiang;
			// The narrow end takes the slope width and the other end the inlet width, 5 to 8 with
			// the defaults.
			junBianPo.widthBefore = width_douPo;
			junBianPo.widthBack = width_jingKou;
			// The inlet offset is negated here while the outlet passes its own unchanged. The two
			// pieces are also turned in opposite directions about Y (-90 here, 90 there).
			junBianPo.offset = -offsex_jingKou;
			junBianPo.Generate(new Vector3(length_jingKou, 0, 0));
			junBianPo.transform.localRotation = Quaternion.Euler(0, -90, 0);


			// Two separate MaterialObject entries with the same name and material go into
			// LstMaterials and LstMats. Every SetTo method registers its parts this way, and
			// Generate clears all three lists first.
			var junBianPoObject = new MaterialObject();
			var junBianPoObject1 = new MaterialObject();
			junBianPoObject.name = junBianPoObject1.name = junBianPo.name;
			junBianPoObject.mat = junBianPoObject1.mat = mat1;
			LstMaterials.Add(junBianPoObject);
			LstMats.Add(junBianPoObject1);

			lstComponents.Add(junBianPo);
		}
		/// <summary>
		/// 出口渐变段
		/// </summary>
		private void SetToChuKouJianBianDuan()
		{
			// This runs before SetToDouPo, so it still reads length_xiePo before that method can
			// zero it.
			if (!isChuKouDuan) return;

			var junBianPo = UnityEngine.Object.Instantiate(tiXingJianBianPrefabs);
			junBianPo.transform.SetParent(this.transform);
			junBianPo.name = "出口渐变段";
			junBianPo.material = junBianPo.mat_cache = mat8;
			junBianPo.materialCode = code8;
			junBianPo.lineNames = "底厚d,,出口宽b,高h,长l,△x,边厚e";
			junBianPo.highBefore = junBianPo.highBack = high_chuKou;
			junBianPo.thickness_diBan = thickness_chuKouDiBan;
			junBianPo.length = length_chuKou;
			junBianPo.angleBefore = 90;
			junBianPo.angleBack = 90;
			junBianPo.thicknessBianQiang = thickness_chuKouBianQiang;
			junBianPo.widthBefore = width_douPo;
			junBianPo.widthBack = width_chuKou;
			junBianPo.offset = offsex_chuKou;
			// The outlet sits at the end of the slope, lowered by the slope's drop (its length over
			// the ratio i1) and raised by the sill height, so its floor lines up with the top of
			// the sill.
			junBianPo.Generate(new Vector3(length_jingKou + lengthDouPo, -((length_xiePo / ratio_douPo) - high_xiaoLiKan), 0));
			// With the defaults the outlet starts at x = 5 + 40 = 45 and y = -(10 / 4 - 0.5) = -2.
			junBianPo.transform.localRotation = Quaternion.Euler(0, 90, 0);


			var junBianPoObject = new MaterialObject();
			var junBianPoObject1 = new MaterialObject();
			junBianPoObject.name = junBianPoObject1.name = junBianPo.name;
			junBianPoObject.mat = junBianPoObject1.mat = mat8;
			LstMaterials.Add(junBianPoObject);
			LstMats.Add(junBianPoObject1);

			lstComponents.Add(junBianPo);
		}
		/// <summary>
		/// 陡坡
		/// </summary>
		private void SetToDouPo()
		{
			// When the slope is skipped, its floor thickness and run are zeroed so the parts built
			// later treat it as having no length or thickness. Generate restores both inputs.
			if (!isDouPo)
			{
				this.thickness_douPoDi = 0;
				this.length_xiePo = 0;
				return;
			}

			// Stored in the douPo field, which LateUpdate checks, rather than in a local.
			douPo = UnityEngine.Object.Instantiate(diBanPrefabs);
			douPo.transform.SetParent(this.transform);
			douPo.name = "斜坡";
			douPo.material = douPo.mat_cache = mat7;
			douPo.materialCode = code7;
			douPo.length_douPo = this.length_xiePo;
			douPo.width_douPo = this.width_douPo;
			douPo.length_taiJie1 = this.length_taiJie1;
			douPo.length_taiJie2 = this.length_taiJie2;
			douPo.length_taiJie3 = this.length_taiJie3;
			douPo.thickness_diBan = this.thickness_douPoDi;
			douPo.thickness_taiJie3 = this.thickness_xiaoLiChiDi;
			douPo.ratio_douPo = this.ratio_douPo;
			douPo.ratio_taiJie3 = this.ratio_taiJie;
			douPo.Generate(new Vector3(length_jingKou, 0, 0));
			// The component's own Generate produces these values, so they must be read after it.
			// SetToDiCeng depends on them and therefore runs later.
			length_po1 = douPo.length_po1;
			length_po2 = douPo.length_po2;
			length_po3 = douPo.length_po3;


			var obj1 = new MaterialObject();
			var obj2 = new MaterialObject();
			obj1.name = obj2.name = douPo.name;
			obj1.mat = obj2.mat = mat7;
			LstMaterials.Add(obj1);
			LstMats.Add(obj2);

			lstComponents.Add(douPo);

		}
		//垫层
		private void SetToDiCeng()
		{
			//只有前齿墙，才有垫层底面
			if (!isJingKouDuan || this.thickness_dianCeng == 0) return;

			var dianCengCom = UnityEngine.Object.Instantiate(dianCengPrefabs);
			dianCengCom.transform.SetParent(this.transform);
			dianCengCom.name = "垫层";
			dianCengCom.material = dianCengCom.mat_cache = mat2;
			dianCengCom.materialCode = code2;
			dianCengCom.width = width_douPo;
			dianCengCom.thickness = thickness_dianCeng;
			// The lengths follow the slope profile: first step, first slope segment, second step,
			// two more slope segments, then the third step plus the basin (0.5 + 30 = 30.5 with
			// the defaults).
			dianCengCom.length1 = length_taiJie1;
			dianCengCom.length2 = length_po1;
			dianCengCom.length3 = length_taiJie2;
			dianCengCom.length4 = length_po2;
			dianCengCom.length5 = length_po3;
			dianCengCom.length6 = length_taiJie3 + length_xiaoLiChi;
			// The fall used for placement below also uses ratio_douPo. With the defaults the
			// bedding starts at y = -0.5 - 1 / 4 = -0.75.
			dianCengCom.ratio_po = ratio_douPo;
			dianCengCom.ratio_taiJie3 = ratio_taiJie;
			// The bedding starts below the slope floor and drops the first step length over the
			// slope ratio, the same fall as ratio_po.
			dianCengCom.Generate(new Vector3(length_jingKou, -thickness_douPoDi - length_taiJie1 / ratio_douPo, 0));



			var obj1 = new MaterialObject();
			var obj2 = new MaterialObject();
			obj1.name = obj2.name = dianCengCom.name;
			obj1.mat = obj2.mat = mat2;
			LstMaterials.Add(obj1);
			LstMats.Add(obj2);

			lstComponents.Add(dianCengCom);
		}

		private void SetToXiaoLiChi()
		{
			// When the basin is skipped, its floor thickness and length are zeroed, which shortens
			// the bedding's last length and the side walls' basin length. Generate restores the
			// thickness, and length_xiaoLiChi is recomputed on each build.
			if (!this.isXiaoLiChi)
			{
				this.thickness_xiaoLiChiDi = 0;
				this.length_xiaoLiChi = 0;
				return;
			}
			// This local douPo is the basin component and hides the douPo field, which keeps
			// holding the slope.
			var douPo = UnityEngine.Object.Instantiate(liFangTiPrefabs);
			douPo.transform.SetParent(this.transform);
			douPo.name = "消力池";
			douPo.material = douPo.mat_cache = mat5;
			douPo.materialCode = code5;
			douPo.lineNames = "长,,厚d";
			// With the defaults: length 30 and thickness 0.6, placed at x = 5 + 10 = 15, y = -2.5
			// - 0.6 = -3.1 and z = -2.5.
			douPo.length = length_xiaoLiChi;
			douPo.high = thickness_xiaoLiChiDi;
			douPo.width = this.width_douPo;
			// The basin starts where the slope ends, its top the slope's drop (length over ratio
			// i1) below the inlet floor, and it is centred across the width.
			douPo.Generate(new Vector3(this.length_jingKou + this.length_xiePo, -(length_xiePo / ratio_douPo) - thickness_xiaoLiChiDi, -this.width_douPo / 2));



			var obj1 = new MaterialObject();
			var obj2 = new MaterialObject();
			obj1.name = obj2.name = douPo.name;
			obj1.mat = obj2.mat = mat5;
			LstMaterials.Add(obj1);
			LstMats.Add(obj2);

			lstComponents.Add(douPo);
		}

		/// <summary>
		/// 消力坎
		/// </summary>
		private void SetToXiaoLiKan()
		{
			// Also skipped when the basin has no length, because Generate sets high_xiaoLiKan to
			// zero in that case.
			if (!isXiaoLiChi || this.high_xiaoLiKan == 0 || this.width_xiaoLiKan == 0) return;

			var liFangCom = UnityEngine.Object.Instantiate(weiKanPrefabs);
			liFangCom.transform.SetParent(this.transform);
			liFangCom.name = "消力坎";
			liFangCom.material = liFangCom.mat_cache = mat6;
			liFangCom.materialCode = code6;
			liFangCom.lineNames = "长l,,高h,";
			liFangCom.length = this.width_xiaoLiKan;
			liFangCom.width = this.width_douPo;
			liFangCom.high = this.high_xiaoLiKan;
			liFangCom.ratio = 0;
			// x = length_all - length_chuKou is the start of the outlet, 45 with the defaults. y
			// is the basin floor top, -2.5, so a 0.5 sill reaches -2.0, the outlet floor level.
			liFangCom.Generate(new Vector3(length_all - length_chuKou, -(length_xiePo / ratio_douPo), -this.width_douPo / 2));


			var obj1 = new MaterialObject();
			var obj2 = new MaterialObject();
			obj1.name = obj2.name = liFangCom.name;
			obj1.mat = obj2.mat = mat6;
			LstMaterials.Add(obj1);
			LstMats.Add(obj2);

			lstComponents.Add(liFangCom);


		}
		/// <summary>
		/// 前齿墙长方体
		/// </summary>
		private void SetToChiQiang1()
		{
			// This wall is placed at x = 0, the start of the inlet.
			if (!isJingKouDuan || length_chiQiang1 == 0 || this.high_chiQiang1 == 0) return;

			var liFangCom = UnityEngine.Object.Instantiate(chiQiangPrefabs);
			liFangCom.transform.SetParent(this.transform);
			liFangCom.name = "进口段前齿墙";
			liFangCom.material = liFangCom.mat_cache = mat3;
			liFangCom.materialCode = code3;
			liFangCom.lineNames = "长l,,高h,";
			liFangCom.length = this.length_chiQiang1;
			liFangCom.high = this.high_chiQiang1;
			// Spans the inlet width plus both wall thicknesses, 8 + 2 * 0.3 = 8.6. It is shifted
			// in z by the inlet offset, z = -4.3 - 3 = -7.3, and hangs below the inlet floor at y
			// = -0.5 - 0.3 = -0.8.
			liFangCom.width = width_jingKou + thickness_jingKouBianQiang * 2;
			liFangCom.ratio = 0;
			// Each end is cut at 90 degrees minus one of the inlet side angles computed in
			// Generate.
			liFangCom.angle_left = 90 - angle_offset1_1;
			liFangCom.angle_right = 90 - angle_offset1_2;
			liFangCom.Generate(new Vector3(0, -this.high_chiQiang1 - thickness_jingKouDiBan, -liFangCom.width / 2 - this.offsex_jingKou));



			var obj1 = new MaterialObject();
			var obj2 = new MaterialObject();
			obj1.name = obj2.name = liFangCom.name;
			obj1.mat = obj2.mat = mat3;
			LstMaterials.Add(obj1);
			LstMats.Add(obj2);


			lstComponents.Add(liFangCom);

		}
		/// <summary>
		/// 后齿墙长方体
		/// </summary>
		private void SetToChiQiang2()
		{
			// Gated on the inlet flag, not the slope flag, although the wall sits at the joint
			// with the slope, x = length_jingKou.
			if (!isJingKouDuan || this.length_chiQiang2 == 0 || high_chiQiang2 == 0) return;

			var liFangCom = UnityEngine.Object.Instantiate(chiQiangPrefabs);
			liFangCom.transform.SetParent(this.transform);
			liFangCom.name = "进口段尾齿墙";
			liFangCom.material = liFangCom.mat_cache = mat9;
			liFangCom.materialCode = code9;
			liFangCom.lineNames = "长l,,高h,";
			liFangCom.length = this.length_chiQiang2;
			liFangCom.high = this.high_chiQiang2;
			liFangCom.ratio = 0;
			// Width is the slope width plus two inlet wall thicknesses, 5.6 with the defaults. It
			// is centred on z = 0 and starts at y = -1 - 0.3 = -1.3.
			liFangCom.width = width_douPo + this.thickness_jingKouBianQiang * 2;
			liFangCom.angle_left = 90 - angle_shouSuo1L;
			liFangCom.angle_right = 90 - angle_shouSuo1R;
			liFangCom.Generate(new Vector3(length_jingKou, -this.high_chiQiang2 - thickness_jingKouDiBan, -liFangCom.width / 2));
			// The x scale of -1 mirrors the wall along x after it is generated.
			liFangCom.transform.localScale = new Vector3(-1, 1, 1);


			var obj1 = new MaterialObject();
			var obj2 = new MaterialObject();
			obj1.name = obj2.name = liFangCom.name;
			obj1.mat = obj2.mat = mat9;
			LstMaterials.Add(obj1);
			LstMats.Add(obj2);

			lstComponents.Add(liFangCom);

		}
		/// <summary>
		/// 后齿墙长方体
		/// </summary>
		private void SetToChiQiang3()
		{
			if (!isChuKouDuan || this.length_chiQiang3 == 0 || high_chiQiang3 == 0) return;

			var liFangCom = UnityEngine.Object.Instantiate(chiQiangPrefabs);
			liFangCom.transform.SetParent(this.transform);
			liFangCom.name = "出口段齿墙";
			liFangCom.material = liFangCom.mat_cache = mat10;
			liFangCom.materialCode = code10;
			liFangCom.lineNames = "长l,,高h,";
			liFangCom.length = this.length_chiQiang3;
			liFangCom.high = this.high_chiQiang3;
			liFangCom.ratio = 0;
			liFangCom.width = width_chuKou + this.thickness_chuKouBianQiang * 2;
			liFangCom.angle_left = 90 - angle_offset2_1;
			liFangCom.angle_right = 90 - angle_offset2_2;
			// With the defaults this wall goes at x = 50, y = -(2.5 - 0.5) - 1 - 0.3 = -3.3 and z
			// = -(7 + 0.6) / 2 - 3 = -6.8, then is mirrored along x.
			liFangCom.Generate(new Vector3(this.length_all, -((length_xiePo / ratio_douPo) - this.high_xiaoLiKan) - this.high_chiQiang3 - thickness_chuKouDiBan, -liFangCom.width / 2 - this.offsex_chuKou));
			liFangCom.transform.localScale = new Vector3(-1, 1, 1);

			var obj1 = new MaterialObject();
			var obj2 = new MaterialObject();
			obj1.name = obj2.name = liFangCom.name;
			obj1.mat = obj2.mat = mat10;
			LstMaterials.Add(obj1);
			LstMats.Add(obj2);

			lstComponents.Add(liFangCom);

		}
		/// <summary>
		/// 边墙
		/// </summary>
		private void SetToBianQiang()
		{
			// Walls are built only if the slope or the basin exists, the top width is nonzero, and
			// the inlet height or the wall height is nonzero.
			if ((!isDouPo && !isXiaoLiChi) || width_douPoQiangDing == 0 || (high_jingKou == 0 && high_xiaoLiChi == 0)) return;
			for (var i = 0; i < 2; i++)
			{
				var bianQiangCom = UnityEngine.Object.Instantiate(dangQiangPrefabs);
				bianQiangCom.transform.SetParent(this.transform);
				bianQiangCom.name = "边墙";
				bianQiangCom.material = bianQiangCom.mat_cache = mat4;
				bianQiangCom.materialCode = code4;
				bianQiangCom.lineNames = "顶宽e,高,基础高h2,高h1,,坡段长l1,消力池长l2,坡比i";
				bianQiangCom.widthTop = this.width_douPoQiangDing;
				bianQiangCom.length1 = 0;
				// These lengths are read after SetToDouPo and SetToXiaoLiChi may have zeroed them,
				// so a skipped section gives the wall no length there.
				bianQiangCom.length2 = this.length_xiePo;
				bianQiangCom.length3 = this.length_xiaoLiChi;
				bianQiangCom.ratioXiePo = ratio_douPo;
				// Inlet height less its floor thickness, 2 - 0.3 = 1.7 with the defaults.
				bianQiangCom.high1 = high_jingKou - thickness_jingKouDiBan;
				bianQiangCom.high2 = high_xiaoLiChi;
				bianQiangCom.highBase = high_qiangJiChu;//基础
				bianQiangCom.ratioBianPo = ratio_bianQiang;//边是陡坡对应的，结构不一致
				if (i == 0)
				{
					// The first wall goes at z = -width/2 and is flipped with z scale -1; the
					// second goes at +width/2 unflipped. Both start at the slope start and sink by
					// the foundation height.
					bianQiangCom.Generate(new Vector3(this.length_jingKou, -this.high_qiangJiChu, -this.width_douPo / 2));
					bianQiangCom.transform.localScale = new Vector3(1, 1, -1);
				}
				else
				{
					bianQiangCom.Generate(new Vector3(this.length_jingKou, -this.high_qiangJiChu, this.width_douPo / 2));
				}


				var obj1 = new MaterialObject();
				var obj2 = new MaterialObject();
				obj1.name = obj2.name = bianQiangCom.name;
				obj1.mat = obj2.mat = mat4;
				LstMaterials.Add(obj1);
				LstMats.Add(obj2);

				lstComponents.Add(bianQiangCom);
			}
		}
		#endregion

		#region override
		public float volume;
		public float diJiYingLi;
		public float jinKouShuiWei;
		public float chuKouShuiWei;
		public float chaoGao;
		public override void Generate(Vector3 uIPosition)
		{
			//===重置
			if (this.width_douPo == 0 && width_jingKou == 0 && this.width_chuKou == 0 && this.length_xiaoLiChi == 0 && this.length_xiePo == 0 && this.length_jingKou == 0 && this.length_chuKou == 0) return;

			// These four inputs are overwritten while building and written back at the end.
			// ratio_taiJie and the step lengths are not saved, so changes made to them below
			// persist.
			float xiePoInput = this.length_xiePo, douPoDiInput = this.thickness_douPoDi;
			float xiaoLiChiDiInput = this.thickness_xiaoLiChiDi, xiaoLiKanInput = this.high_xiaoLiKan;
			Init();
			this.complete = false;
			lstComponents.Clear();
			LstMaterials.Clear();
			LstMats.Clear();

			//===

			this.ModelType = ModelType.BUILD;
			// For example, lengthDouPo 8 with a slope of 10 gives -2: the basin and sill drop to
			// zero and the slope is cut to 8.
			this.length_xiaoLiChi = this.lengthDouPo - this.length_xiePo;
			if (length_xiaoLiChi <= 0)
			{
				this.length_xiaoLiChi = 0;
				this.high_xiaoLiKan = 0;

				length_xiePo = lengthDouPo;
			}


			#region 判断必填项
			isJingKouDuan = isChuKouDuan = isDouPo = isXiaoLiChi = true;

			if (length_jingKou == 0 || width_jingKou == 0 || width_douPo == 0 || high_jingKou == 0 || thickness_jingKouDiBan == 0 || thickness_jingKouBianQiang == 0)
			{
				isJingKouDuan = false;
			}
			if (length_chuKou == 0 || this.width_chuKou == 0 || this.width_douPo == 0 || thickness_chuKouDiBan == 0 || thickness_chuKouBianQiang == 0)
			{
				isChuKouDuan = false;
			}

			// The basin needs a positive derived length, so a slope that fills lengthDouPo turns
			// it off.
			if (width_douPo == 0 || length_xiaoLiChi == 0 || this.thickness_xiaoLiChiDi == 0)
			{
				isXiaoLiChi = false;
			}
			if (width_douPo == 0 || this.length_xiePo == 0 || this.thickness_douPoDi == 0)
			{
				isDouPo = false;
			}

			#endregion

			this.length_all = length_jingKou + this.lengthDouPo + length_chuKou;

			this.high_chuKou = (high_xiaoLiChi - high_xiaoLiKan) + thickness_chuKouDiBan;

			


			// A zero slope run or zero floor thickness disables the slope. Each case then zeroes
			// the other value and the three step lengths that feed the slope and bedding
			// components.
			if (length_xiePo == 0)
			{
				this.thickness_douPoDi = 0;
				length_taiJie1 = length_taiJie2 = length_taiJie3 = 0;
			}
			if (thickness_douPoDi == 0)
			{
				this.length_xiePo = 0;

				length_taiJie1 = length_taiJie2 = length_taiJie3 = 0;
			}

			if (this.ratio_taiJie == 0)
			{
				// A zero step ratio is replaced by a small positive one before it reaches the
				// slope and bedding components, and it stays that way after the build.
				this.ratio_taiJie = 0.0001f;
			}

			//边的偏移角度
			angle_offset1_1 = Mathf.Atan(((width_jingKou - width_douPo) / 2 + offsex_jingKou) / length_jingKou) * CommonUtils.DU;
			angle_offset1_2 = Mathf.Atan(((width_jingKou - width_douPo) / 2 - offsex_jingKou) / length_jingKou) * CommonUtils.DU;
			angle_offset2_1 = Mathf.Atan(((width_chuKou - width_douPo) / 2 + offsex_chuKou) / length_chuKou) * CommonUtils.DU;
			angle_offset2_2 = Mathf.Atan(((width_chuKou - width_douPo) / 2 - offsex_chuKou) / length_chuKou) * CommonUtils.DU;



			// The order matters. SetToDouPo must run before SetToDiCeng for the segment lengths,
			// and SetToDouPo and SetToXiaoLiChi zero fields that the sill, cutoff walls, bedding
			// and side walls read afterwards.
			SetToJingKouJianBianDuan();
			SetToChuKouJianBianDuan();

			SetToDouPo();
			SetToXiaoLiChi();
			SetToXiaoLiKan();

			SetToChiQiang1();
			SetToChiQiang2();
			SetToChiQiang3();

			SetToDiCeng();

			SetToBianQiang();

			this.length_xiePo = xiePoInput;
			this.thickness_douPoDi = douPoDiInput;
			this.thickness_xiaoLiChiDi = xiaoLiChiDiInput;
			this.high_xiaoLiKan = xiaoLiKanInput;




			this.complete = true;

			//=== draw
			this.cameraDistance = 40;
			// These dimension lines mark lengthDouPo from x = 5 to 45, the width across the middle
			// of that span (x = 25 with the defaults), and an elevation mark at x = -3 labelled
			// with designElevation. The model is then placed at uIPosition.
			CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_jingKou, 0, 0), new Vector3(length_jingKou + lengthDouPo, 0, 0), new Vector3(0, high_jingKou + 3, 0), "陡坡长LK:" + lengthDouPo + "m");
			CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_jingKou + lengthDouPo / 2, 0, -this.width_douPo / 2), new Vector3(length_jingKou + lengthDouPo / 2, 0, this.width_douPo / 2), new Vector3(0, high_jingKou + 1, 0), "宽" + ":" + width_douPo + "m");
			CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(-3, 0, 0), new Vector3(0, high_jingKou + 1, 0), new Vector3(0, 0, 0), "▽" + designElevation);

			SetToPositionRotation(uIPosition, 0);
		}
		private void LateUpdate()
		{
			// Waits until a build is complete and the slope exists. After that, if the main camera
			// has a ModelCamera, DestroyModelLine is called every frame.
			if (!complete || douPo == null) return;
			if (Camera.main.GetComponent<ModelCamera>() == null)
			{
				Debug.Log("主摄像头未找到");
				return;
			}
			if (!complete || douPo == null) return;
			DestroyModelLine();
		}
		#endregion
	}
}
