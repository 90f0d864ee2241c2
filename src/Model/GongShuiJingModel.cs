/*
 * Builds a round supply well from three parts stacked under this transform: a solid cylinder
 * cover, a hollow wall and a wider cylinder slab. Generate clears the component and material
 * lists, then calls the three builders in a fixed order. They share positionY, the distance below
 * ground of the bottom of the last built part, and each one registers its part through
 * AddMaterial. Dimension lines for depth, inner diameter, wall thickness and elevation are drawn
 * afterwards, and LateUpdate removes model lines once the build is complete. The inner diameter is
 * in mm and the other lengths in m.
 */
using UnityEngine;
using Bim.Component;

namespace Bim.Model
{
    /// <summary>
    /// 供水井: a round shaft with its cover at ground level (y = 0), the well wall below it and a
    /// bottom slab under the wall.
    /// </summary>
    public class GongShuiJingModel : BaseModel
    {
        /// <summary>
        /// Range only limits the Inspector slider. The wall height is depth minus the cover
        /// thickness, so depth should exceed thickness_jingGai.
        /// </summary>
        [Header("井深")]
        [Range(0f, 255f)]
        public float depth = 3f;
        /// <summary>
        /// In mm. It is divided by 1000 for a diameter or 2000 for a radius wherever it is mixed
        /// with metres, but the wall component receives it unconverted.
        /// </summary>
        [Header("井内径(mm)")]
        public float diameter_jing = 1000f;
        [Header("井壁厚")]
        public float thickness_jingBi = 0.24f;
        [Header("井盖厚")]
        public float thickness_jingGai = 0.1f;
        [Header("底板厚")]
        public float thickness_diBan = 0.2f;
        [Header("底板外伸")]
        public float edge_diBan = 0.1f;

        /// <summary>
        /// Positive downward: 0.1 after the cover and 3.0 after the wall with the defaults.
        /// </summary>
        private float positionY;
        private float positionY_diBan;
        /// <summary>
        /// False while Generate runs; LateUpdate does nothing until it is true.
        /// </summary>
        private bool complete;

        #region 材质
        [Header("井盖")]
        public Material mat1;
        [Header("井壁")]
        public Material mat2;
        [Header("底板")]
        public Material mat3;

        public string code1;
        public string code2;
        public string code3;
        #endregion

        #region Prefabs
        public YuanZhuTiComponent yuanZhuTiPrefabs;
        public JingBiZhiTongComponent jingBiPrefabs;
        /// <summary>
        /// The last generated wall; LateUpdate does nothing while it is null.
        /// </summary>
        public JingBiZhiTongComponent jingBi;//井壁
        #endregion

        private void SetToJingGai()//井盖
        {
            YuanZhuTiComponent comp = Instantiate(yuanZhuTiPrefabs);
            comp.transform.SetParent(transform);
            comp.name = "井盖";
            comp.material = comp.mat_cache = mat1;
            comp.materialCode = code1;
            // The cover spans the wall's outer diameter and lies on top of it, its top at ground
            // level.
            comp.diameter = diameter_jing / 1000 + thickness_jingBi * 2;
            comp.high = thickness_jingGai;
            // The cover is generated from y = -0.1 with the defaults, and positionY then marks 0.1
            // m below ground.
            comp.Generate(new Vector3(0, -thickness_jingGai, 0));
            positionY = thickness_jingGai;

            AddMaterial(comp, mat1);
        }

        private void SetToJingBi()//井壁
        {
            jingBi = Instantiate(jingBiPrefabs);
            jingBi.transform.SetParent(transform);
            jingBi.name = "井壁";
            jingBi.material = jingBi.mat_cache = mat2;
            jingBi.materialCode = code2;
            jingBi.diameter = diameter_jing;
            jingBi.thickness = thickness_jingBi;
            // The wall runs from under the cover down to the well bottom.
            jingBi.high = depth - thickness_jingGai;
            // With the defaults the wall is 3 - 0.1 = 2.9 m high, so positionY becomes 3.0, equal
            // to depth.
            jingBi.Generate(new Vector3(0, -positionY, 0));
            positionY += jingBi.high;

            AddMaterial(jingBi, mat2);
        }

        private void SetToDiBan()//底板
        {
            YuanZhuTiComponent comp = Instantiate(yuanZhuTiPrefabs);
            comp.transform.SetParent(transform);
            comp.name = "底板";
            comp.material = comp.mat_cache = mat3;
            comp.materialCode = code3;
            // With the defaults 1 + (0.24 + 0.1) × 2 = 1.68 m, against the cover's 1.48 m.
            comp.diameter = diameter_jing / 1000 + (thickness_jingBi + edge_diBan) * 2;
            comp.high = thickness_diBan;
            // The slab's top face carries the wall bottom.
            positionY_diBan = -positionY - thickness_diBan;
            // With the defaults -3.0 - 0.2 = -3.2, so the slab spans -3.2 to -3.0.
            comp.Generate(new Vector3(0, positionY_diBan, 0));

            AddMaterial(comp, mat3);
        }

        /// <summary>
        /// Each part is recorded with separate MaterialObject instances in LstMaterials and
        /// LstMats, and once in lstComponents.
        /// </summary>
        private void AddMaterial(BaseMultiComponent comp, Material mat)
        {
            MaterialObject obj = new MaterialObject();
            MaterialObject obj2 = new MaterialObject();
            obj.name = obj2.name = comp.name;
            obj.mat = obj2.mat = mat;
            LstMaterials.Add(obj);
            LstMats.Add(obj2);
            lstComponents.Add(comp);
        }

        public override void Generate(Vector3 uIPosition)
        {
            // The lists are cleared so that a second Generate does not keep entries from the
            // previous build.
            Init();
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.BUILD;

            // Order matters: each part starts where the one above it ends (positionY).
            SetToJingGai();
            SetToJingBi();
            SetToDiBan();

            complete = true;
            cameraDistance = 10f;

            // Outer wall radius in m: 1000 / 2000 + 0.24 = 0.74 with the defaults.
            float rOut = diameter_jing / 2000 + thickness_jingBi;
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-rOut, 0, 0),
                new Vector3(-rOut, -depth, 0), new Vector3(-0.3f, 0, 0), "井深:" + depth + "m");
            // The inner diameter is drawn across the top of the wall, just under the cover.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameter_jing / 2000, -thickness_jingGai, 0),
                new Vector3(-diameter_jing / 2000, -thickness_jingGai, 0), new Vector3(0, 0.8f, 0), "内径:" + diameter_jing + "mm");
            // The wall thickness is drawn along z at half depth, from the inner radius out to
            // rOut.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, -depth / 2, diameter_jing / 2000),
                new Vector3(0, -depth / 2, rOut), new Vector3(0, 0.3f, 0), "壁厚:" + thickness_jingBi + "m");
            // The elevation mark stands 0.7 m beyond the outer face at ground level.
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(rOut + 0.7f, 0, 0),
                new Vector3(0, 1, 0), new Vector3(0, 0, 0), "▽" + designElevation);

            SetToPositionRotation(uIPosition, 0);
        }

        void LateUpdate()
        {
            if (!complete || jingBi == null)
            {
                return;
            }
            if (Camera.main.GetComponent<ModelCamera>() == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            DestroyModelLine();
        }

        /// <summary>
        /// The wall and the bottom slab may be merged with other parts; the cover may not.
        /// </summary>
        public override bool CheckCombineComponents(BaseMultiComponent component)
        {
            // Matched by GameObject name, as set in SetToJingBi and SetToDiBan.
            string name = component.gameObject.name;
            if (name == "井壁" || name == "底板")
            {
                return true;
            }
            return false;
        }
    }
}
