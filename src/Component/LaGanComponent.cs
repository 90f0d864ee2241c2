/*
 * Builds a row of identical blocks, one DuoBianTiXingTaiComponent child for each count, spaced
 * along x. The blocks are merged with DoCombine, the children are removed and the result is moved
 * to position. Dimension lines are then drawn for the first block and for its spacing to the next.
 */
namespace Bim.Component
{
    public class LaGanComponent:BaseMultiComponent
    {
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("长")]
        public float length=1f;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("宽")]
        public float width = 1f;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("厚")]
        public float high = 1f;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("间距")]
        public float distance = 0.5f;
        /// <summary>
        /// With 0 the loop is skipped and DoCombine runs with no children.
        /// </summary>
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("数量")]
        public int number = 10;

        public override void Generate(UnityEngine.Vector3 position)
        {
            Init();
            for (int i = 0; i < number; i++)
            {
                UnityEngine.GameObject temp1 = new UnityEngine.GameObject();
                DuoBianTiXingTaiComponent da = temp1.AddComponent<DuoBianTiXingTaiComponent>();
                da.transform.SetParent(this.transform);
                da.length = length;
                da.width = width;
                da.high = high;
                // Block i starts at x = (distance + length) * i, so defaults (length 1, distance
                // 0.5) place blocks at 0, 1.5, 3.0 and so on, up to 13.5 for the tenth.
                da.Generate(new UnityEngine.Vector3((distance + length) * i,0,0f ));
            }

            DoCombine();
            this.transform.localPosition = position;
            //移除子节点以防止mesh丢失
            foreach (var item in this.transform)
            {
                UnityEngine.Object.Destroy((item as UnityEngine.Transform).gameObject);
            }
            // A non-empty lineNames replaces these labels and must then hold at least four
            // comma-separated entries, since strs[3] is read; an empty entry turns that one line
            // off.
            string[] strs = { "宽", "长", "高" ,"间距"};
            if (lineNames!="")
            {
                strs = lineNames.Split(',');
            }
            // A zero size skips every label, after the geometry has already been built.
            if (length==0||width==0||high==0)
            {
                return;
            }
            //宽
            if (strs[0] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new UnityEngine.Vector3(0, high, 0), new UnityEngine.Vector3(length, high, 0), new UnityEngine.Vector3(0, 0.2f, 0), $"{strs[0]}:{(length * 1000).ToString()}mm");
            }
            //长
            if (strs[1] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new UnityEngine.Vector3(0, high, 0), new UnityEngine.Vector3(0, high, width), new UnityEngine.Vector3(0, 0.2f, 0), $"{strs[1]}:{(width * 1000).ToString()}mm");
            }
            //高
            if (strs[2] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new UnityEngine.Vector3(0, 0, 0), new UnityEngine.Vector3(0, high, 0 ), new UnityEngine.Vector3(-0.2f, 0, 0), $"{strs[2]}:{(high * 1000).ToString()}mm");
            }
            //间距
            if (strs[3] != "")
            {
                // Spans 0 to length + distance (1.5 with defaults), while the label prints
                // distance × 1000, which is 500mm.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new UnityEngine.Vector3(0, 0, 0), new UnityEngine.Vector3(length + distance, 0, 0), new UnityEngine.Vector3( 0, -0.2f, 0), $"{strs[3]}:{(distance * 1000).ToString()}mm");
            }
        }

      
    }
}
