/*
 * Builds a tunnel section along the offset path from five generated components: three inner
 * linings (crown arch, side walls, floor) cloned from one prefab, an outer shell and a seepage
 * pipe. Generate first derives the bend radius, the heading and the crown arc radius, then passes
 * those and the section sizes to each component. Finally it draws width and height dimensions
 * rotated to the heading. Unlike the other linear models, Generate neither clears nor adds to the
 * component and material lists, and it sets complete only after placement.
 */
using System;
using Bim.Component;
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Model
{
    public class LinearitySuiDongModel : BaseModel
    {
        [Header("宽度")]
        public float width = 2.9f;
        [Header("高度")]
        public float height = 3.564f;
        [Header("内壁厚")]
        public float thickness_inner = 0.3f;
        [Header("外壁厚")]
        public float thickness_outer = 0.08f;
        [Header("宽度（左边除去壁厚到排水沟宽度）")]
        public float width_l = 1.3f;
        [Header("排水沟宽")]
        public float psg_width = 0.3f;
        [Header("排水沟高")]
        public float psg_height = 0.3f;
        [Header("排水沟齿宽")]
        public float psg_chi_width = 0.03f;
        [Header("排水沟齿高")]
        public float psg_chi_height = 0.03f;
        [Header("排水沟刃宽")]
        public float psg_ren_width = 0.3f;
        [Header("排水沟刃高")]
        public float psg_ren_height = 0.3f;
        /// <summary>
        /// Generate overwrites this from width, thickness_inner and ding_angle, so the initial
        /// value holds only until the first build.
        /// </summary>
        [Header("顶部半径")]
        float ding_radius = 1.328f;
        /// <summary>
        /// Central angle of the crown arc in degrees; together with the inner width it fixes
        /// ding_radius.
        /// </summary>
        [Header("顶部角度")]
        public float ding_angle = 120f;
        [Header("拐弯半径系数")]
        [Range(0.1f, 8)]
        public float ratioRadius = 5f;


        [Header("顶拱")]
        public Material mat1;
        [Header("侧墙")]
        public Material mat2;
        [Header("底板")]
        public Material mat3;
        [Header("外壁")]
        public Material mat4;
        [Header("渗管")]
        public Material mat5;
        public string code1, code2, code3, code4, code5;

        public SuiDongInnerLinearityComponent innerPrefabs;
        public SuiDongOuterLinearityComponent outerPrefabs;
        public SuiDongShenGuanLinearityComponent shenguanPrefab;
        List<List<Vector3>> lstThreePositions;
        [Header("圆弧顶点数")]
        int dingCircleCount = 6;
        float radiusCorner;
        float angleLine;
        bool complete = false;

        /// <summary>
        /// Creates one inner-lining component. The three flags choose which part it draws and which
        /// material and code it gets, and Generate calls it three times with exactly one flag set.
        /// If several flags were true, the later checks would overwrite the material, so floor wins
        /// over side wall, which wins over crown.
        /// </summary>
        void SetToInner(bool dg, bool cq, bool db, String name)
        {
            var inner = Instantiate(innerPrefabs);
            inner.transform.SetParent(this.transform);
            inner.name = name;
            if (dg)
            {
                inner.material = inner.mat_cache = mat1;
                inner.materialCode = code1;
            }

            if (cq)
            {
                inner.material = inner.mat_cache = mat2;
                inner.materialCode = code2;
            }

            if (db)
            {
                inner.material = inner.mat_cache = mat3;
                inner.materialCode = code3;
            }

            inner.lineNames = "";
            inner.lstThreePositions = lstThreePositions;
            inner.radiusCorner = radiusCorner;
            inner.width = width;
            inner.height = height;
            inner.thickness = thickness_inner;
            inner.width_l = width_l;
            inner.psg_width = psg_width;
            inner.psg_height = psg_height;
            inner.psg_chi_width = psg_chi_width;
            inner.psg_chi_height = psg_chi_height;
            inner.psg_ren_width = psg_ren_width;
            inner.psg_ren_height = psg_ren_height;
            inner.ding_radius = ding_radius;
            inner.ding_angle = ding_angle;
            inner.dingCircleCount = dingCircleCount;
            inner.angleLine = angleLine;

            inner.draw_dg = dg;
            inner.draw_cq = cq;
            inner.draw_db = db;

            inner.Generate(new Vector3(0, 0, 0));

        }

        /// <summary>
        /// The outer shell receives both wall thicknesses, the drainage blade sizes and the crown
        /// arc values, and uses mat4 and code4.
        /// </summary>
        void SetToOuter()
        {
            var outer = Instantiate(outerPrefabs);
            outer.transform.SetParent(this.transform);
            outer.name = "外壁";
            outer.material = outer.mat_cache = mat4;
            outer.materialCode = code4;
            outer.lineNames = "";
            outer.lstThreePositions = lstThreePositions;
            outer.radiusCorner = radiusCorner;
            outer.width = width;
            outer.height = height;
            outer.thickness_inner = thickness_inner;
            outer.thickness_outer = thickness_outer;
            outer.psg_ren_width = psg_ren_width;
            outer.psg_ren_height = psg_ren_height;
            outer.ding_radius = ding_radius;
            outer.ding_angle = ding_angle;
            outer.dingCircleCount = dingCircleCount;
            outer.angleLine = angleLine;
            outer.Generate(new Vector3(0, 0, 0));
        }

        /// <summary>
        /// Builds the seepage pipe from the overall section sizes, the inner thickness and the
        /// crown arc, with mat5 and code5, generated at the zero vector.
        /// </summary>
        void SetToShenGuan()
        {
            var shenguan = Instantiate(shenguanPrefab);
            shenguan.transform.SetParent(this.transform);
            shenguan.name = "渗管";
            shenguan.material = shenguan.mat_cache = mat5;
            shenguan.materialCode = code5;
            shenguan.lineNames = "";
            shenguan.lstThreePositions = lstThreePositions;
            shenguan.radiusCorner = radiusCorner;
            shenguan.width = width;
            shenguan.height = height;
            shenguan.thickness_inner = thickness_inner;
            shenguan.ding_radius = ding_radius;
            shenguan.ding_angle = ding_angle;
            shenguan.dingCircleCount = dingCircleCount;

            shenguan.Generate(new Vector3());
        }

        public override void Generate(Vector3 position)
        {
            if (lstPositions.Count < 3)
                return;

            Init();
            complete = false;
            ModelType = ModelType.LINEARITY;
            // The bend radius uses the outside width including both outer skins: (2.9 + 2 × 0.08)
            // × 5 = 15.3 with defaults.
            radiusCorner = (width + (thickness_outer * 2)) * ratioRadius;//拐弯半径
            lstThreePositions = CommonUtils.OffsetLstV3Position(lstPositions, true);
            // The heading is used as is; unlike the other linear models, 90 degrees is not added
            // here.
            angleLine = CommonUtils.GetLineAngle(lstPositions[0], lstPositions[1]);

            // Radius of an arc with central angle ding_angle whose chord is the clear width
            // between the inner walls, since chord = 2R·cos((180 − angle)/2). With defaults: 0.5 ×
            // (2.9 − 0.6) / cos 30° = 1.15 / 0.866 ≈ 1.328. It must be set before the SetTo calls,
            // which copy it.
            ding_radius = 0.5f * (width - 2 * thickness_inner) / Mathf.Cos((180 - ding_angle) * 0.5f * Mathf.Deg2Rad);
            SetToInner(true, false, false, "顶拱");
            SetToInner(false, true, false, "侧墙");
            SetToInner(false, false, true, "底板");
            SetToOuter();
            SetToShenGuan();
            // Rotation about the vertical axis by the heading; it is applied to every dimension
            // point so the lines follow the path direction.
            var q = Quaternion.AngleAxis(angleLine, Vector3.up);

            // The width dimension lies at y = −(height − thickness_inner − ding_radius), which is
            // −1.936 with defaults. It spans ±width/2 and is offset 0.5 downward.
            CreateLineObject(DrawlineStyleEnum.scaleLine, q * new Vector3(-width * 0.5f, -(height - thickness_inner - ding_radius), 0), q * new Vector3(width * 0.5f, -(height - thickness_inner - ding_radius), 0), q * new Vector3(0, -0.5f, 0), "宽度:" + width + "m", null);
            // The height dimension runs along the right edge from thickness_inner + ding_radius
            // (1.628) down to −1.936, so its span equals height (3.564). It is offset 0.5 outward.
            CreateLineObject(DrawlineStyleEnum.scaleLine, q * new Vector3(width * 0.5f, thickness_inner + ding_radius, 0), q * new Vector3(width * 0.5f, -(height - thickness_inner - ding_radius), 0), q * new Vector3(0.5f, 0f, 0), "高度:" + height + "m", null);
            SetToPositionRotation(position, 0);

            complete = true;
        }
    }
}
