/*
 * Builds a round pit from two generated child parts, a base disc and a ring wall, then combines
 * them, moves the result to the given position, deletes the children and adds up to four dimension
 * lines. Sizes are in metres and the labels print them in millimetres.
 */
using UnityEngine;
using Bim.Component;

namespace Bim.Component
{
	public class JiShuiKengYuanXingComponent : BaseMultiComponent
	{
        [Header("直径")][Range(0,255)]
        public float diameter=4f;
        [Header("高度")][Range(0,255)]
        public float high=0.3f;
        [Header("壁厚")][Range(0,255)]
        public float thickness_bi=0.3f;
        [Header("底厚")][Range(0,255)]
        public float thickness_di=0.3f;

		public override void Generate (Vector3 position)
		{
			Init();
			YuanZhuComponent r0= new GameObject().AddComponent<YuanZhuComponent>();
			r0.transform.SetParent(transform);
			r0.high=thickness_di;
			// The base radius includes the wall so it reaches the ring's outer edge; the defaults
			// give 4/2 + 0.3 = 2.3.
			r0.radius1=r0.radius=diameter/2f+thickness_bi;
			// The base is placed at y = -high - thickness_di (defaults -0.6), below the wall that
			// is generated at the origin.
			r0.Generate(new Vector3(0,-high-thickness_di,0));

			ZhuiTongComponent r1= new GameObject().AddComponent<ZhuiTongComponent>();
			r1.transform.SetParent(transform);
			r1.high=high;
			r1.radiusBottom_N=r1.radiusTop_N=diameter/2f;
			r1.radiusBottom_W=r1.radiusTop_W=diameter/2f+thickness_bi;
			r1.Generate(new Vector3(0,0,0));

			DoCombine();
			transform.localPosition=position;

			// The children are destroyed only after DoCombine has run. Unity defers Destroy to the
			// end of the frame, so the transform can be iterated while this loop destroys its
			// children.
			foreach (Transform child in transform)
			{
				Destroy(child.gameObject);
			}
			// A non-empty lineNames replaces these defaults and must hold at least four
			// comma-separated entries; an empty entry skips its line.
			string[] names={"内径","高","厚","外径"};
			if (lineNames!="") {
				names = lineNames.Split(',');
			}
			if (names[0] != "") {
				CreateLineObject(DrawlineStyleEnum.scaleLine,
				                 new Vector3(-diameter/2f,0,0),new Vector3(diameter/2f,0,0),new Vector3(0,0.5f,0),names[0]+":"+(diameter*1000)+"mm");
			}
			if (names[1] != "") {
				CreateLineObject(DrawlineStyleEnum.scaleLine,
				                 new Vector3(diameter/2f,0,0),new Vector3(diameter/2f,-high,0),new Vector3(0.3f,0,0),names[1]+":"+(high*1000)+"mm");
			}
			if (names[2] != "") {
				CreateLineObject(DrawlineStyleEnum.scaleLine,
				                 new Vector3(diameter/2f,-high,0),new Vector3(diameter/2f,-high-thickness_di,0),new Vector3(0.3f,0,0),names[2]+":"+(thickness_di*1000)+"mm");
			}
			if (names[3] != "") {
				// The outer diameter label adds both walls: 4000 + 0.3*2000 = 4600 mm with the
				// defaults.
				CreateLineObject(DrawlineStyleEnum.scaleLine,
				                 new Vector3(-diameter/2f-thickness_bi,0,0),new Vector3(diameter/2f+thickness_bi,0,0),new Vector3(0,1,0),names[3]+":"+(diameter*1000+thickness_bi*2000)+"mm");
			}
		}
	}
}
