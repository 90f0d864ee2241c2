/*
 * Builds a stepped wall from one prefab-based part holding three stacked layers, each narrower
 * than the one below. The part is then combined, moved to the given position, and every BaseObject
 * after the first one found is destroyed. The instantiated part is cached in a field and reused by
 * later Generate calls.
 */
using UnityEngine;
using Bim.Component;

namespace Bim.Component
{
    public class JieShuiQiangComponent : BaseMultiComponent
    {
        [Header("截水墙的长度")][Range(0f,255f)]
        public float length_jieShuiQing=5f;
        [Header("截水墙的顶宽")][Range(0f,255f)]
        public float dWidth_jieShuiQing=0.25f;
        [Header("截水墙的棱台1")][Range(0f,255f)]
        public float lWidth1_jieShuiQiang=0.2f;
        [Header("截水墙的棱台2")][Range(0f,255f)]
        public float lWidth2_jieShuiQing=0.2f;
        [Header("截水墙的高度1")][Range(0f,255f)]
        public float jHigh1_jieShuiQing=1f;
        [Header("截水墙的高度2")][Range(0f,255f)]
        public float jHigh2_jieShuiQing=1f;
        [Header("截水墙的高度3")][Range(0f,255f)]
        public float jHigh3_jieShuiQing=2f;
        [Header("截水墙的角度1")][Range(0f,179.999f)]
        public float angle1_jieShuiQiang=60f;
        [Header("截水墙的角度2")][Range(0f,179.999f)]
        public float angle2_jieShuiQiang=60f;

        public SuiJiTiXingTaiComponent jieShuiQiangPrefabs;
        SuiJiTiXingTaiComponent jieShuiQiang;
        SuiJiTiXingTaiComponent component1;
		public override void Generate (Vector3 position)
		{
			Init();
            // Unity's overloaded == also reports a destroyed object as null, so if the cached part
            // has been removed, the prefab is instantiated again.
            if (jieShuiQiang == null) {
                jieShuiQiang=Instantiate(jieShuiQiangPrefabs);
                jieShuiQiang.transform.SetParent(transform);
                jieShuiQiang.name="截水墙";
            }
            // lstParameters must already hold at least three entries, because indices 0 to 2 are
            // written below.
            jieShuiQiang.number=3;
            //棱台在截水团的位置
            float heightLeng = Mathf.Tan((90-angle1_jieShuiQiang) * CommonUtils.DEGREE) * (lWidth1_jieShuiQiang);
            float heightLeng2 = Mathf.Tan((90-angle2_jieShuiQiang) * CommonUtils.DEGREE) * (lWidth1_jieShuiQiang);

            // The bottom layer spans the full base, 0.2 + 0.2 + 0.25 = 0.65 with the defaults. Its
            // position is left as it is on the part.
            jieShuiQiang.lstParameters[0].length=lWidth1_jieShuiQiang+lWidth2_jieShuiQing+dWidth_jieShuiQing;
            jieShuiQiang.lstParameters[0].width=length_jieShuiQing;
            jieShuiQiang.lstParameters[0].high=jHigh1_jieShuiQing;
            jieShuiQiang.lstParameters[0].angle5=angle1_jieShuiQiang;
            jieShuiQiang.lstParameters[0].angle6=angle2_jieShuiQiang;

            jieShuiQiang.lstParameters[1].length=lWidth1_jieShuiQiang+dWidth_jieShuiQing;
            jieShuiQiang.lstParameters[1].width=length_jieShuiQing;
            jieShuiQiang.lstParameters[1].high=jHigh2_jieShuiQing;
            jieShuiQiang.lstParameters[1].angle5=angle1_jieShuiQiang;
            jieShuiQiang.lstParameters[1].angle6=angle2_jieShuiQiang;
            jieShuiQiang.lstParameters[1].position= new Vector3(0,jHigh1_jieShuiQing,0);

            jieShuiQiang.lstParameters[2].length=dWidth_jieShuiQing;
            // The top layer is shortened by both insets and shifted in z by the first one. Below,
            // it is also shifted in x by lWidth1 and raised by the two lower heights, 1 + 1 = 2
            // with the defaults.
            jieShuiQiang.lstParameters[2].width=length_jieShuiQing-heightLeng2-heightLeng;
            jieShuiQiang.lstParameters[2].high=jHigh3_jieShuiQing;
            jieShuiQiang.lstParameters[2].angle5=angle1_jieShuiQiang;
            jieShuiQiang.lstParameters[2].angle6=angle2_jieShuiQiang;
            jieShuiQiang.lstParameters[2].position=new Vector3(lWidth1_jieShuiQiang,jHigh1_jieShuiQing+jHigh2_jieShuiQing,heightLeng);

            jieShuiQiang.Generate(new Vector3(0,0,0));


            DoCombine();
            transform.localPosition=position;

            // GetComponentsInChildren searches this object first and then its children
            // depth-first, so index 0 is kept and every later BaseObject is destroyed.
            BaseObject[] baseObjects = GetComponentsInChildren<BaseObject>();
            if (baseObjects.Length>1) {
                for (int i = 1; i < baseObjects.Length; i++) {
                    Destroy(baseObjects[i].gameObject);
                }
            }
        }

    }
}
