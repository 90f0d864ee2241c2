/*
 * Builds a plain pipe from one generated part, combines it, moves it to the given position,
 * destroys the child and labels the inner diameter, outer diameter and height.
 */
using UnityEngine;
using Bim.Component;

namespace Bim.Component
{
	public class JingBiZhiTongComponent :BaseMultiComponent
	{
		//直径的单位是mm，下边转换成了米
		public float diameter=100;
		public float thickness=0.02f;
		public float high=2;

		public override void Generate (Vector3 position)
		{
			Init();
			ZhuiTongComponent r0= new GameObject().AddComponent<ZhuiTongComponent>();
			r0.transform.SetParent(transform);
			r0.high=high;
			// diameter is in mm, so dividing by 2000 gives the radius in metres: 100 mm gives
			// 0.05, and the outer radius adds thickness for 0.07.
			r0.radiusBottom_N=r0.radiusTop_N=diameter/2000f;
			r0.radiusBottom_W=r0.radiusTop_W=diameter/2000f+thickness;
			r0.Generate(new Vector3(0,0,0));

			DoCombine();
			transform.localPosition=position;

			foreach (Transform child in transform)
			{
				Destroy(child.gameObject);
			}

            float height=high/2;
            // The diameter labels sit half the height up, but never lower than 0.5.
            if(high<1)
            {
                height=0.5f;
            }
			string[] names={"内径","外径","高"};
			if (lineNames!="") {
				names = lineNames.Split(',');
			}
			if(high==0)
			{
				// With zero height no labels are drawn, although the child has already been
				// destroyed.
				return;
			}
			if (names[0] != "") {
				CreateLineObject(DrawlineStyleEnum.scaleLine,
				                 new Vector3(-diameter/2000,0,0),new Vector3(diameter/2000,0,0),new Vector3(0,height,0),names[0]+":"+diameter+"mm");
			}
			if (names[1] != "") {
				CreateLineObject(DrawlineStyleEnum.scaleLine,
				                 new Vector3(-diameter/2000-thickness,0,0),new Vector3(diameter/2000+thickness,0,0),new Vector3(0,height+0.5f,0),names[1]+":"+(diameter+thickness*2000)+"mm");
			}
			if (names[2] != "") {
				// The height is cast to int, so 2 m prints as 2000mm.
				CreateLineObject(DrawlineStyleEnum.scaleLine,
				                 new Vector3(diameter/2000+thickness,0,0),new Vector3(diameter/2000+thickness,-high,0),new Vector3(1,0f,0),names[2]+":"+((int)(high*1000))+"mm");
			}
		}
	}
}
