/*
 * Builds an opening from two generated parts, a frame at the top and a rotated second part below
 * it. It then combines them, moves the result to the given position, destroys the children and
 * adds up to four dimension lines.
 */
using UnityEngine;
using Bim.Component;

namespace Bim.Component
{
	public class JinRenKongLangDaoComponent:BaseMultiComponent
	{
        [Header("长度")][Range(0,255)]
        public float length=0.8f;
        [Header("宽度")][Range(0,255)]
        public float width=1.5f;
        [Header("厚度")][Range(0,255)]
        public float thickness=0.2f;
        [Header("回体高")][Range(0,255)]
        public float high_hui=1.5f;
        [Header("矩体高")][Range(0,255)]
        public float high_ju=2.5f;


		public override void Generate (Vector3 position)
		{
			Init();
			FangChuanFangComponent r0= new GameObject().AddComponent<FangChuanFangComponent>();
			r0.transform.SetParent(transform);
			r0.high=high_hui;
			// Both outer values on each axis take thickness, and length and width lie between
			// them.
			r0.length1=r0.length3=r0.width1=r0.width3=thickness;
			r0.length2=length;
			r0.width2=width;
			r0.Generate(new Vector3(0,-high_hui,0));


			JuXingComponent r1= new GameObject().AddComponent<JuXingComponent>();
			r1.transform.SetParent(transform);
			r1.width=high_ju;
			r1.high1=r1.high3=thickness+width;
			r1.length1=r1.length3=r1.high2=thickness;
			r1.length2=length;
			// The part is placed at y = -high_hui - high_ju (defaults -4) and z = 2*thickness +
			// width (defaults 1.9). The rotation is set after Generate and turns it -90 degrees
			// about X.
			r1.Generate(new Vector3(0,-high_hui-high_ju,thickness*2+width));
			r1.transform.localRotation=Quaternion.Euler(-90,0,0);

			DoCombine();
			transform.localPosition=position;

			foreach (Transform child in transform)
			{
				Destroy(child.gameObject);
			}

			string[] names={"出土高","壁厚","孔长","孔宽"};
			if (lineNames!="") {
				names = lineNames.Split(',');
			}
			// All labels are skipped when high_hui is 0. Otherwise a non-empty lineNames must have
			// at least four entries.
			if(high_hui!=0)
			{
				if (names[0] != "") {
					CreateLineObject(DrawlineStyleEnum.scaleLine,
				                 new Vector3(0,0,0),new Vector3(0,-high_hui,0),new Vector3(-0.3f,0f,0),names[0]+":"+(high_hui*1000)+"mm");
				}
				if (names[1] != "") {
					CreateLineObject(DrawlineStyleEnum.scaleLine,
				                 new Vector3(0,0,thickness),new Vector3(thickness,0,thickness),new Vector3(0,0.3f,0),names[1]+":"+(thickness*1000)+"mm");
				}
				if (names[2] != "") {
					CreateLineObject(DrawlineStyleEnum.scaleLine,
				                 new Vector3(thickness,0,thickness),new Vector3(thickness+length,0,thickness),new Vector3(0,0.5f,0),names[2]+":"+(length*1000)+"mm");
				}
				if (names[3] != "") {
					// Width is measured along z, from thickness to thickness + width, while the
					// length label runs along x.
					CreateLineObject(DrawlineStyleEnum.scaleLine,
				                 new Vector3(thickness+length,0,thickness),new Vector3(thickness+length,0,thickness+width),new Vector3(0,0.5f,0),names[3]+":"+(width*1000)+"mm");
				}
			}
		}
	}
}
