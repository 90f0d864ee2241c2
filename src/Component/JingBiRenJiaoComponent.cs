/*
 * Builds a round well wall from one generated tapered part with three height bands: a top band, a
 * middle and a bottom band. Their inner and outer radii can step in or out. The part is combined,
 * moved to the given position and destroyed, and then fixed-text dimension lines are added, with
 * the band lines drawn only for nonzero sizes.
 */
using UnityEngine;
using Bim.Component;

namespace Bim.Component
{
	public class JingBiRenJiaoComponent :BaseMultiComponent
	{
        [Header("高度")][Range(0,255)]
        public float high=3.5f;
        [Header("直径")][Range(0,255)]
        public float diameter=2f;
        [Header("壁厚")][Range(0,255)]
        public float thickness=0.3f;
        [Header("高度上")][Range(0,255)]
        public float high_footTop;
        [Header("高度下")][Range(0,255)]
        public float high_footDown;
        [Header("壁厚上")][Range(0,255)]
        public float width_footTop;
        [Header("壁下内刃脚")][Range(0,255)]
        public float width_footDownInt;
        [Header("壁下外刃脚")][Range(0,255)]
        public float width_footDownExt;

		public override void Generate (Vector3 position)
		{
			Init();
			ZhuiTongComponent r0= new GameObject().AddComponent<ZhuiTongComponent>();
			r0.transform.SetParent(transform);
			r0.radiusTop_N=diameter/2f-width_footTop;
			// The outer radius is diameter/2 + thickness everywhere except the bottom band, which
			// widens by width_footDownExt; the defaults give 1 + 0.3 = 1.3.
			r0.radiusBottom_W=r0.radiusBottom1_W=r0.radiusTop_W=diameter/2f+thickness;
			r0.radiusBottom1_N=r0.radiusBottom_N=diameter/2f;
			// The inner radius narrows by width_footTop at the top and by width_footDownInt at the
			// bottom, and stays at diameter/2 in the middle.
			r0.radiusBottom2_N=diameter/2f-width_footDownInt;
			r0.radiusBottom2_W=diameter/2f+thickness+width_footDownExt;
			r0.high=high_footTop;
			// The middle band takes what the two end bands leave of high, so high must be at least
			// high_footTop + high_footDown. With the default zero bands it is the whole 3.5.
			r0.highBottom1=high-high_footTop-high_footDown;
			r0.highBottom2=high_footDown;
			r0.Generate(new Vector3(0,0,0));

			DoCombine();
			transform.localPosition=position;

			foreach (Transform child in transform)
			{
				Destroy(child.gameObject);
			}

			//内径直径标注
			CreateLineObject(DrawlineStyleEnum.scaleLine,
			                 new Vector3(-diameter/2f,0,0),new Vector3(diameter/2f,0,0),new Vector3(0,0.5f,0),"内径:"+(diameter*1000).ToString()+"mm");
			//高度标注
			CreateLineObject(DrawlineStyleEnum.scaleLine,
			                 new Vector3(0,0,diameter/2f+thickness),new Vector3(0,-high,diameter/2f+thickness),new Vector3(0,0f,0.5f),"高度:"+(high*1000).ToString()+"mm");

			//壁厚
			CreateLineObject(DrawlineStyleEnum.scaleLine,
			                 new Vector3(0,0,-diameter/2f),new Vector3(0,0,-diameter/2f-thickness),new Vector3(0,0.3f,0),"壁厚:"+(thickness*1000).ToString()+"mm");

			//刃脚
			if(high_footTop!=0)
			{
				CreateLineObject(DrawlineStyleEnum.scaleLine,
				                 new Vector3(diameter/2f,0,0),new Vector3(diameter/2f,-high_footTop,0),new Vector3(-0.5f,0f,0),"刃脚高:"+(high_footTop*1000).ToString()+"mm");
				CreateLineObject(DrawlineStyleEnum.scaleLine,
				                 new Vector3(diameter/2f,0,0),new Vector3(diameter/2f-width_footTop,0,0),new Vector3(0,0.5f,0),"刃脚宽:"+(width_footTop*1000).ToString()+"mm");
			}
			// The lower band labels start at y = -high and measure upward by high_footDown. Each
			// width line is drawn only when that width is nonzero.
			if(high_footDown!=0)
			{
				CreateLineObject(DrawlineStyleEnum.scaleLine,
				                 new Vector3(diameter/2f,-high,0),new Vector3(diameter/2f,-high+high_footDown,0),new Vector3(width_footDownInt+0.3f,0,0),"刃脚高"+(high_footDown*1000).ToString()+"mm");
				if (width_footDownInt!=0) {
					CreateLineObject(DrawlineStyleEnum.scaleLine,
				                 new Vector3(diameter/2f,-high,0),new Vector3(diameter/2f-width_footDownInt,-high,0),new Vector3(0,0.5f,0),"刃脚宽"+(width_footDownInt*1000).ToString()+"mm");
				}
				if (width_footDownExt!=0) {
					CreateLineObject(DrawlineStyleEnum.scaleLine,
				                 new Vector3(diameter/2f+thickness,-high,0),new Vector3(diameter/2f+thickness+width_footDownExt,-high,0),new Vector3(0,0.5f,0),"刃脚宽"+(width_footDownExt*1000).ToString()+"mm");
				}
			}
		}
	}
}
