/*
 * Builds a slab of height thickness with a lengthKong by widthKong notch cut at one corner, ends
 * sloped by angleL and angleR, and a face dropping to -high. Nine outline points at y = 0 are
 * matched by nine at y = thickness. When angleD is 90, five more points form vertical drops at
 * both ends.
 */
using UnityEngine;

namespace Bim.Component
{
	public class LvLiaoLangDaoBaseComponent : BaseSingleComponent
	{
		[Header("左角")]
		[Range(0f, 255f)]
		public float angleL = 90;
		[Header("右角")]
		[Range(0f, 255f)]
		public float angleR = 90;
		[Header("下坡角")]
		[Range(0f, 255f)]
		public float angleD;
		[Header("上坡角")]
		[Range(0f, 255f)]
		public float angleU = 135;
		[Header("厚度")]
		[Range(0f, 255f)]
		public float thickness = 0.5f;
		[Header("长度")]
		[Range(0f, 255f)]
		public float length = 4;
		[Header("顶宽")]
		[Range(0f, 255f)]
		public float widthDing = 2.1f;
		[Header("底宽")]
		[Range(0f, 255f)]
		public float widthDi = 1.7f;
		[Header("滤料底高")]
		[Range(0f, 255f)]
		public float high = 0.5f;
		[Header("孔长")]
		[Range(0f, 255f)]
		public float lengthKong = 1f;
		[Header("孔宽")]
		[Range(0f, 255f)]
		public float widthKong = 0.5f;

		protected override void CreateVertices() {
			vertices.Clear();
			// These checks rewrite public fields: an angleD of 90 forces widthDi to widthKong, and
			// an angleD of 0 becomes angleU. Because the 90 check runs first, an angleD of 0 with
			// angleU 90 replaces widthDi only on the next rebuild.
			if(angleD==90){
				widthDi = widthKong;
			}
			if(angleD == 0){
				angleD = angleU;
			}
			float wid1 = widthDi*Mathf.Tan((angleL-90)*Mathf.Deg2Rad);
			float wid2 = widthDi*Mathf.Tan((angleR-90)*Mathf.Deg2Rad);
			//0
			SetVertice(-length / 2, 0, 0);
			//1
			SetVertice(length / 2 - lengthKong, 0, 0);
			//2 
			SetVertice(length / 2 - lengthKong, 0, widthKong);
			//3
			SetVertice(length / 2, 0, widthKong);
			//4
			SetVertice(length / 2, 0, 0);
			//5
			SetVertice(length / 2 + wid1, 0, widthDi);
			if(angleD == 90){
				//6
				SetVertice(length / 2 + wid1, -high, widthDi);
				//7
				SetVertice(-length / 2 - wid1, -high, widthDi);
			}else{
				// high1 is the z reach at depth high. With angleD 135, tan 45° is 1, so high 0.5
				// and widthDi 1.7 give 2.2.
				float high1 = high*Mathf.Tan((angleD-90)*Mathf.Deg2Rad);
				high1 = widthDi+high1;
				float wid = high1*Mathf.Tan((angleR-90)*Mathf.Deg2Rad);
				//6
				SetVertice(length / 2 + wid, -high, high1);
				wid = high1*Mathf.Tan((angleL-90)*Mathf.Deg2Rad);
				//7
				SetVertice(-length / 2 - wid, -high, high1);
			}
			
			//8
			SetVertice(-length / 2 - wid2, 0, widthDi);

			float wid4 = widthDing*Mathf.Tan((angleL-90)*Mathf.Deg2Rad);
			float wid3 = widthDing*Mathf.Tan((angleR-90)*Mathf.Deg2Rad);
			//9
			SetVertice(-length / 2 , thickness, 0);
			//10
			SetVertice(length / 2 - lengthKong, thickness, 0);
			//11
			SetVertice(length / 2 - lengthKong, thickness, widthKong);
			//12 
			SetVertice(length / 2 , thickness, widthKong);
			//13
			SetVertice(length / 2 , thickness, 0);
			//14
			SetVertice(length / 2 + wid4, thickness, widthDing);
			//15 
			float tmp = (high+thickness)*Mathf.Tan((angleU-90)*Mathf.Deg2Rad);
			// tmp is the top face's counterpart of high1: widthDing widened by the angleU slope
			// over the full height, high + thickness.
			tmp = widthDing+tmp;
			float wid5 = tmp*Mathf.Tan((angleR-90)*Mathf.Deg2Rad);
			SetVertice(length / 2 + wid5, -high, tmp);
			wid5 = tmp*Mathf.Tan((angleL-90)*Mathf.Deg2Rad);
			//16
			SetVertice(-length / 2 - wid5, -high, tmp);
			//17
			SetVertice(-length / 2 - wid3, thickness, widthDing);
			if(angleD == 90){
				//18
				SetVertice(-length / 2 , -high, 0);
				//19
				SetVertice(-length / 2 , -high, widthKong);
				//20
				SetVertice(-length / 2 , 0, widthKong);
				//21
				SetVertice(length / 2 ,-high,0);
				//22
				SetVertice(length / 2 ,-high, widthKong);
			}
		}

		protected override void CreateTriangles()
		{
			triangles.Clear();
			//Top
			SetTriangle(0, 8, 1, 2);
			SetTriangle(3, 2, 5, 8);
			SetTriangle(3, 4, 5, 3);
			SetTriangle(5,6,8,7,true);
			
			//Bottom
			SetTriangle(9,17,10,11,true);
			SetTriangle(12,11,14,17,true);
			SetTriangle(12,13,14,12);
			SetTriangle(14, 15, 17, 16);

			//Sides
			for (int i = 0; i < 8; i++)
			{
				// This joins point i of the y = 0 outline with point i + 9 above it, so both
				// outlines must be written in the same order.
				SetTriangle(i, i + 1, i + 9, i + 10);
			}
			SetTriangle(0, 8, 9, 17,true);
			// Points 18–22 exist only when angleD is 90, so their faces are added under the same
			// test.
			if(angleD == 90){
				SetTriangle(18,19,0,20);
				SetTriangle(8,7,0,18);
				SetTriangle(18,7,19,18);
				SetTriangle(21,15,13,14);
				SetTriangle(12,22,13,21);
				SetTriangle(21,22,15,21);
			}

		}

	}
}
