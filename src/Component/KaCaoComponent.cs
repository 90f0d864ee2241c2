/*
 * Builds a gate-slot model from three slot profiles, one for each field group (lanWu, jianXiu,
 * gongZuo). Each profile is a child JuXingComponent that is rotated and then merged into this
 * object's mesh by DoCombine. After combining, the children are destroyed and the whole is moved
 * to the requested position. Dimension lines labelled in millimetres are then added for each group
 * whose distance and width are non-zero. Init runs before any child is built, and the fields are
 * read afresh on every Generate call.
 */
namespace Bim.Component
{
    public class KaCaoComponent: BaseMultiComponent
    {
        /// <summary>
        /// All sizes are in scene units; labels multiply them by 1000 and print mm, so a depth of
        /// 0.5 is labelled 500mm.
        /// </summary>
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("卡槽高")]
        public float high = 4;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("拦污定位")]
        public float distance_lanWu = 4;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("拦污宽度")]
        public float width_lanWu = 0.9f;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("拦污深度")]
        public float depth_lanWu = 0.5f;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("检修定位")]
        public float distance_jianXiu = 6;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("检修宽度")]
        public float width_jianXiu = 0.9f;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("检修深度")]
        public float depth_jianXiu = 0.5f;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("工作定位")]
        public float distance_gongZuo = 10;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("工作宽度")]
        public float width_gongZuo = 0.9f;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("工作深度")]
        public float depth_gongZuo = 0.5f;
        /// <summary>
        /// Wall thickness per group; it becomes the side lengths and the base height of the piece,
        /// and is also added to the side heights.
        /// </summary>
        [UnityEngine.Range(0, 10)]
        [UnityEngine.Header("拦污砼厚")]
        public float thickness_lanWu=0.1f;
        [UnityEngine.Range(0, 10)]
        [UnityEngine.Header("检修砼厚")]
        public float thickness_jianXiu=0.1f;
        [UnityEngine.Range(0, 10)]
        [UnityEngine.Header("工作砼厚")]
        public float thickness_gongZuo=0.1f;
        /// <summary>
        /// Reassigned on every loop pass, so after Generate it refers to the gongZuo piece, which
        /// is queued for destruction with the other children.
        /// </summary>
        public JuXingComponent kaCao;
        public override void Generate(UnityEngine.Vector3 position)
        {
            Init();
            // Pass 0 builds the lanWu slot, pass 1 jianXiu and pass 2 gongZuo; the branches differ
            // only in which fields they read.
            for (int i = 0; i < 3; i++)
            {
                UnityEngine.GameObject temp= new UnityEngine.GameObject();
                 kaCao=temp.AddComponent<JuXingComponent>();
                kaCao.transform.SetParent(this.transform);
                kaCao.width = high;
                if (i == 0)
                {
                    // Any zero value in the group sets the piece's width to 0, so the child is
                    // still created and combined but with zero width.
                    if (distance_lanWu == 0 || width_lanWu == 0|| depth_lanWu==0||thickness_lanWu==0)
                    {
                        kaCao.width = 0;
                    }
                    // Across the slot: thickness, width, thickness; sides are depth plus thickness
                    // high and the base is thickness. Defaults give 0.1, 0.9, 0.1 across, with
                    // sides 0.6 and base 0.1.
                    kaCao.length1 = kaCao.length3 = thickness_lanWu;
                    kaCao.length2 = width_lanWu;
                    kaCao.high1 = kaCao.high3 = depth_lanWu+thickness_lanWu;
                    kaCao.high2 = thickness_lanWu;
                    // x starts one wall thickness plus half the width before distance, and z sits
                    // at -(depth + thickness); defaults give (4 - 0.1 - 0.45, 0, -0.6) = (3.45, 0,
                    // -0.6).
                    kaCao.Generate(new UnityEngine.Vector3((float)distance_lanWu - (float)thickness_lanWu - (float)width_lanWu / 2,0,- (float)depth_lanWu- (float)thickness_lanWu));
                }
                else if (i == 1)
                {
                    if (distance_jianXiu == 0 || width_jianXiu == 0| depth_jianXiu == 0|| thickness_jianXiu == 0)
                    {
                        kaCao.width = 0;
                    }
                    kaCao.length1 = kaCao.length3 = thickness_jianXiu;
                    kaCao.length2 = width_jianXiu;
                    kaCao.high1 = kaCao.high3 = depth_jianXiu + thickness_jianXiu;
                    kaCao.high2 = thickness_jianXiu;
                    kaCao.Generate(new UnityEngine.Vector3((float)distance_jianXiu - (float)thickness_jianXiu - (float)width_jianXiu / 2, 0, - (float)depth_jianXiu - (float)thickness_jianXiu));
                }
                else
                {
                    if (distance_gongZuo==0|| width_gongZuo==0|| depth_gongZuo==0||thickness_gongZuo==0)
                    {
                        kaCao.width = 0;
                    }
                    kaCao.length1 = kaCao.length3 = thickness_gongZuo;
                    kaCao.length2 = width_gongZuo;
                    kaCao.high1 = kaCao.high3 = depth_gongZuo + thickness_gongZuo;
                    kaCao.high2 = thickness_gongZuo;
                    kaCao.Generate(new UnityEngine.Vector3((float)distance_gongZuo - (float)thickness_gongZuo - (float)width_gongZuo / 2, 0, - (float)depth_gongZuo - (float)thickness_gongZuo));
                }
            
                // The rotation is set after the piece is generated but before DoCombine, so the
                // combined mesh includes it.
                kaCao.transform.localRotation = UnityEngine.Quaternion.Euler(90, 0, 0);
            }

            // Combining runs while the children still exist; they are removed only after it, and
            // the position is applied to the combined object.
            DoCombine();
            this.transform.localPosition = position;
            //移除子节点以防止mesh丢失
            foreach (var item in this.transform)
            {
                // Object.Destroy is deferred to the end of the frame, so destroying children while
                // iterating over the transform does not disturb the loop.
                UnityEngine.Object.Destroy((item as UnityEngine.Transform).gameObject);
            }

            // Labels need only distance and width to be non-zero, so a zero depth or thickness
            // still draws them. Each line starts at the inner edge distance - width/2: thickness
            // runs outward along -x, width runs across to distance + width/2, and depth runs down
            // to z = -depth. lanWu defaults give edges at 3.55 and 4.45.
            if (distance_lanWu != 0 && width_lanWu != 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new UnityEngine.Vector3((float)distance_lanWu - (float)width_lanWu / 2, 0, 0), new UnityEngine.Vector3((float)distance_lanWu - (float)width_lanWu / 2 - thickness_lanWu, 0, 0), new UnityEngine.Vector3(0, 0, 0.5f), $"厚c1:{(thickness_lanWu * 1000).ToString()}mm");
                CreateLineObject(DrawlineStyleEnum.scaleLine, new UnityEngine.Vector3((float)distance_lanWu - (float)width_lanWu / 2, 0, 0), new UnityEngine.Vector3((float)distance_lanWu + (float)width_lanWu / 2, 0, 0), new UnityEngine.Vector3(0, 1.5f, 0), $"宽l1:{(width_lanWu * 1000).ToString()}mm");
                CreateLineObject(DrawlineStyleEnum.scaleLine, new UnityEngine.Vector3((float)distance_lanWu - (float)width_lanWu / 2, 0, 0), new UnityEngine.Vector3((float)distance_lanWu - (float)width_lanWu / 2, 0, -(float)depth_lanWu), new UnityEngine.Vector3(0,0.8f, 0), $"深d1:{(depth_lanWu * 1000).ToString()}mm");
            }

            if (distance_jianXiu != 0 && width_jianXiu != 0)
            {
                // Same three lines for jianXiu, with labels indexed 2; defaults give edges at 5.55
                // and 6.45.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new UnityEngine.Vector3((float)distance_jianXiu - (float)width_jianXiu / 2, 0, 0), new UnityEngine.Vector3((float)distance_jianXiu - (float)width_jianXiu / 2 - thickness_jianXiu, 0, 0), new UnityEngine.Vector3(0, 0, 0.5f), $"厚c2:{(thickness_jianXiu * 1000).ToString()}mm");
                CreateLineObject(DrawlineStyleEnum.scaleLine, new UnityEngine.Vector3((float)distance_jianXiu - (float)width_jianXiu / 2, 0, 0), new UnityEngine.Vector3((float)distance_jianXiu + (float)width_jianXiu / 2, 0, 0), new UnityEngine.Vector3(0, 1.5f, 0), $"宽l2:{(width_jianXiu * 1000).ToString()}mm");
                CreateLineObject(DrawlineStyleEnum.scaleLine, new UnityEngine.Vector3((float)distance_jianXiu - (float)width_jianXiu / 2, 0, 0), new UnityEngine.Vector3((float)distance_jianXiu - (float)width_jianXiu / 2, 0, -(float)depth_jianXiu), new UnityEngine.Vector3(0, 0.8f, 0), $"深d2:{(depth_jianXiu * 1000).ToString()}mm");

            }

            if (distance_gongZuo != 0 && width_gongZuo != 0)
            {
                // gongZuo lines, with labels indexed 3; defaults give edges at 9.55 and 10.45.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new UnityEngine.Vector3((float)distance_gongZuo - (float)width_gongZuo / 2, 0, 0), new UnityEngine.Vector3((float)distance_gongZuo - (float)width_gongZuo / 2 - thickness_gongZuo, 0, 0), new UnityEngine.Vector3(0, 0, 0.5f), $"厚c3:{(thickness_gongZuo * 1000).ToString()}mm");
                CreateLineObject(DrawlineStyleEnum.scaleLine, new UnityEngine.Vector3((float)distance_gongZuo - (float)width_gongZuo / 2, 0, 0), new UnityEngine.Vector3((float)distance_gongZuo + (float)width_gongZuo / 2, 0, 0), new UnityEngine.Vector3(0, 1.5f, 0), $"宽l3:{(width_gongZuo * 1000).ToString()}mm");
                CreateLineObject(DrawlineStyleEnum.scaleLine, new UnityEngine.Vector3((float)distance_gongZuo - (float)width_gongZuo / 2, 0, 0), new UnityEngine.Vector3((float)distance_gongZuo - (float)width_gongZuo / 2, 0, -(float)depth_gongZuo), new UnityEngine.Vector3(0, 0.8f, 0), $"深d3:{(depth_gongZuo * 1000).ToString()}mm");
            }
        }

       
    }
}
