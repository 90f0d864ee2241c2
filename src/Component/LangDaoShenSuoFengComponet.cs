/*
 * Builds one DuoBianTiXingTaiComponent whose parameters are derived from the wall widths and
 * heights, merges it into this object and moves the result to position. The child is then removed,
 * and no dimension lines are drawn.
 */
namespace Bim.Component
{
    public class LangDaoShenSuoFengComponet:BaseMultiComponent
    {
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("截水墙的顶宽")]
        public float width1=0.25f;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("截水墙的棱台1")]
        public float width2=0.2f;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("截水墙的棱台2")]
        public float width3=0.2f;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("截水墙的高度1")]
        public float high1=1;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("截水墙的高度2")]
        public float high2=1;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("截水墙的高度3")]
        public float high3=2;
        [UnityEngine.Range(0, 255)]
        [UnityEngine.Header("厚度")]
        public float thickness=0.02f;
        public override void Generate(UnityEngine.Vector3 position)
        {
            Init();
            UnityEngine.GameObject temp1 = new UnityEngine.GameObject();
            DuoBianTiXingTaiComponent da = temp1.AddComponent<DuoBianTiXingTaiComponent>();
            da.transform.SetParent(this.transform);
            da.highTop = high1;
            da.angle3 = 1;
            // high is width3 scaled by Tan(1 * CommonUtils.DEGREE), paired with the angle3 of 1
            // set above.
            da.high = width3* UnityEngine.Mathf.Tan(1f * CommonUtils.DEGREE);
            // Defaults give a length of 0.2 + 0.25 = 0.45, and the width is set from thickness
            // (0.02).
            da.length = width2 + width1;
            da.highMiddle = high2;
            da.highBottom1 = width2;
            da.highBottom2 = high3;
            da.angle1_4 =135;
            da.width = thickness;
            // The child is offset to (-width2, high3 + width3, 0), which is (-0.2, 2.2, 0) with
            // defaults.
            da.Generate(new UnityEngine.Vector3(-width2, high3 + width3, 0));
            DoCombine();
            this.transform.localPosition = position;
            //移除子节点以防止mesh丢失
            foreach (var item in this.transform)
            {
                UnityEngine.Object.Destroy((item as UnityEngine.Transform).gameObject);
            }
        }

      

    }
}
