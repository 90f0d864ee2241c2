/*
 * Wraps a single DuoBianTiXingTaiComponent: every field is copied into it and it is generated at
 * the local origin. It is then merged into this object with DoCombine, the result is moved to
 * position and the child is removed. Dimension lines for length, width and height follow only when
 * lineNames is non-empty and all three sizes are non-zero.
 */
namespace Bim.Component
{
    public class LiFangTiComponent : BaseMultiComponent
    {
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("长度")]
        public float length = 1.0f;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("宽度")]
        public float width=1.0f;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("高度")]
        public float high=0.5f;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("顶层")]
        public float highTop=0;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("基础高度")]
        public float highMiddle=0;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("底层高度1")]
        public float highBottom1=0;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("底层高度2")]
        public float highBottom2=0;
        [UnityEngine.Range(0, 180)]
        [UnityEngine.Header("角度1")]
        public float angle1 = 90;
        [UnityEngine.Range(0, 180)]
        [UnityEngine.Header("角度2")]
        public float angle2 = 90;
        [UnityEngine.Range(0, 180)]
        [UnityEngine.Header("角度3")]
        public float angle3 = 90;
        [UnityEngine.Range(0, 180)]
        [UnityEngine.Header("角度4")]
        public float angle4 = 90;
        [UnityEngine.Range(0, 180)]
        [UnityEngine.Header("角度5")]
        public float angle5 = 90;
        [UnityEngine.Range(0, 180)]
        [UnityEngine.Header("角度6")]
        public float angle6 = 90;
        /// <summary>
        /// angle1_1 to angle1_4 form a second group whose headers repeat those of angle1 to angle4;
        /// each is copied to the child field of the same name.
        /// </summary>
        [UnityEngine.Range(0, 180)]
        [UnityEngine.Header("角度1")]
        public float angle1_1 = 90;
        [UnityEngine.Range(0, 180)]
        [UnityEngine.Header("角度2")]
        public float angle1_2 = 90;
        [UnityEngine.Range(0, 180)]
        [UnityEngine.Header("角度3")]
        public float angle1_3 = 90;
        [UnityEngine.Range(0, 180)]
        [UnityEngine.Header("角度4")]
        public float angle1_4 = 90;

        /// <summary>
        /// Holds the child from the last Generate call; that child is queued for destruction before
        /// the call returns.
        /// </summary>
        public DuoBianTiXingTaiComponent liFangTi;
        
        public override void Generate(UnityEngine.Vector3 position)
        {
            Init();
            UnityEngine.GameObject liFangTiTemp = new UnityEngine.GameObject();
            liFangTi = liFangTiTemp.AddComponent<DuoBianTiXingTaiComponent>();
            liFangTi.transform.SetParent(this.transform);
            liFangTi.length = length;
            liFangTi.width = width;
            liFangTi.high = high;
            liFangTi.angle1 = angle1;
            liFangTi.angle2 = angle2;
            liFangTi.angle3 = angle3;
            liFangTi.angle4 = angle4;
            liFangTi.angle5 = angle5;
            liFangTi.angle6 = angle6;
            liFangTi.angle1_1 = angle1_1;
            liFangTi.angle1_2 = angle1_2;
            liFangTi.angle1_3 = angle1_3;
            liFangTi.angle1_4 = angle1_4;
            liFangTi.highTop = highTop;
            liFangTi.highBottom1 = highBottom1;
            liFangTi.highBottom2 = highBottom2;
            liFangTi.highMiddle = highMiddle;

            // Built at the origin; position is applied to this object only after DoCombine.
            liFangTi.Generate(new UnityEngine.Vector3(0, 0, 0));

            DoCombine();
            this.transform.localPosition = position;

            //移除子节点以防止mesh丢失
            foreach (var item in this.transform)
            {
                UnityEngine.Object.Destroy((item as UnityEngine.Transform).gameObject);
            }
            string[] strs = { "长", "宽", "高"};
            // Labels come only from lineNames, and an empty value ends the method here; a
            // non-empty value must hold at least three comma-separated entries, since strs[2] is
            // read.
            if (lineNames != "")
            {
                strs = lineNames.Split(',');
            }
            else
            {
                return;
            }
            if (length == 0 || width == 0 || high == 0)
            {
                return;
            }
            //长
            if (strs[0] != "")
            {
                // The offset is 0.5 up to a length of 3, then length × 0.1, so length 4 gives 0.4
                // and length 10 gives 1.0.
                float offset = 0.5f;
                if (length>3)
                {
                    offset = length * 0.1f;
                }
               
                CreateLineObject(DrawlineStyleEnum.scaleLine, new UnityEngine.Vector3(0, 0, 0), new UnityEngine.Vector3(length, 0,0), new UnityEngine.Vector3(0, -offset, 0), $"{strs[0]}:{(length * 1000).ToString()}mm");
            }
            //宽
            if (strs[1] != "")
            {
                float offset = 0.5f;
                // This offset also follows length, not width, with the same 0.5 or length × 0.1
                // rule.
                if (length > 3)
                {
                    offset = length * 0.1f;
                }
                // The width line runs along z across the top face, at height high.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new UnityEngine.Vector3(0, high,0), new UnityEngine.Vector3(0, high, width), new UnityEngine.Vector3(0, offset, 0), $"{strs[1]}:{(width * 1000).ToString()}mm");
            }
            //高
            if (strs[2] != "")
            {
                float offset = 0.5f;
                // The height line's offset is likewise taken from length.
                if (length > 3)
                {
                    offset = length * 0.1f;
                }
                // Rises from the origin to high, offset toward -x.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new UnityEngine.Vector3(0, 0, 0), new UnityEngine.Vector3(0, high, 0), new UnityEngine.Vector3(-offset, 0, 0), $"{strs[2]}:{(high * 1000).ToString()}mm");
            }
        }
    }
}
