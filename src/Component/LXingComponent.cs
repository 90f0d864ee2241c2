/*
 * Builds a prism from a six-point stepped outline in the XY plane. The outline is written at z = 0
 * as vertices 0–5 and again at z = width as vertices 6–11. CreateTriangles joins the two copies by
 * fixed indices.
 */
using UnityEngine;

namespace Bim.Component
{
	public class LXingComponent : BaseSingleComponent
	{
		public float width = 1;
		public float length1 = 1;
		public float length2 = 1;
		public float high1 = 1;
		public float high2 = 0.2f;
		public float angleQ = 90;
		public float angleH = 90;
		public float angleL = 90;
		public float angleR = 90;
		public float angleBottom = 90;

		protected override void CreateVertices()
		{
		    // Each run is a height divided by the tangent of an edge angle, which gives how far
		    // that slanted edge leans in x over its rise.
		    float len1 = high1 / Mathf.Tan(angleL * CommonUtils.DEGREE);
			float len2 = (high1-high2) / Mathf.Tan(angleR * CommonUtils.DEGREE);
			float len3 = high2 / Mathf.Tan(angleBottom * CommonUtils.DEGREE);
			vertices.Clear();
		
			SetVertice(0,0,0);
			SetVertice(length1+length2,0,0);
			SetVertice(length1+length2-len3,high2,0);
			SetVertice(length1,high2,0);
			SetVertice(length1+len2,high1,0);
			SetVertice(len1,high1,0);
			
			SetVertice(0,0,width);
			SetVertice(length1+length2,0,width);
			SetVertice(length1+length2-len3,high2,width);
			SetVertice(length1,high2,width);
			SetVertice(length1+len2,high1,width);
			SetVertice(len1,high1,width);		
		}

		protected override void CreateTriangles()
		{
			triangles.Clear();
			int k=6;
			for(int i=0;i<5;i++){
				SetTriangle(k,k+1,i,i+1);
				k++;
			}
			SetTriangle(0,5,6,11);
			SetTriangle(3,4,0,5);			
			SetTriangle(1,2,0,3);
			SetTriangle(6,11,9,10);
			SetTriangle(6,9,7,8);	
			
		}

	}
}
