/*
 * Builds a plate: a flat outline at y = 0 whose inner edge follows a circular arc, repeated at y =
 * -thickness, plus two deeper arcs when width_up exceeds width_down. GetAngle finds where two
 * sloped lines meet the circle and leaves the start angle in tmp_angle1. Each arc loop reads that
 * value, so every loop must follow its own GetAngle call. CreateTriangles uses fixed indices that
 * assume 22 points per layer.
 */
using UnityEngine;

namespace Bim.Component
{
	public class ShanXingLvLiaoCengComponent : BaseSingleComponent
	{
		public float thickness = 0.2f;
		public float length = 1;
		public float angleR = 135;
		public float angleL = 135;
		public float ratio;
		public float width_up = 1f;
		public float width_down = 1f;
		public float highPoN;
		public float highPoW;
		public float radius = 1.8f;
		public float positionStartX;
		public float positionEndX;
		public float width_kong;
		public float angle;
		public float tmp_angle1;
		public float tmp_angle2;

		private float x1;
		private float x2;
		private float tmp_x1;
		private float tmp_y1;
		private float tmp_x2;
		private float tmp_y2;
		public Vector3 pos;
		
		/// <summary>
		/// Substituting y = kx + b into x² + y² = r² gives (k² + 1)x² + 2kbx + b² - r² = 0. The
		/// first line passes through (length, r - w), which is vertex 4 relative to the circle
		/// centre, with a slope from angleR, and it keeps the larger root. The second line passes
		/// through (-length, r - w) with a slope from angleL, and it keeps the smaller root. If a
		/// discriminant is not positive, that tmp angle keeps its earlier value.
		/// </summary>
		private float GetAngle(float thisRadius,float thisWidth){
			float k = Mathf.Tan((180-angleR) * CommonUtils.DEGREE);
			float b = thisRadius - thisWidth - length * k;
			float a = k * k + 1;
			float fb = 2 * k * b;
			float fc = b * b - thisRadius * thisRadius;
			float d = Mathf.Pow(fb, 2) - 4 * a * fc;
			if (d > 0)
			{
				x1 = (-fb + Mathf.Sqrt(d)) / (2 * a);
				x2 = (-fb - Mathf.Sqrt(d)) / (2 * a);
				if (x1 > x2)
				{
					tmp_x1 = x1;
				} else
				{
					tmp_x1 = x2;
				}
				tmp_y1 = Mathf.Sqrt(Mathf.Pow(thisRadius, 2) - Mathf.Pow(tmp_x1, 2));
				tmp_angle1 = Mathf.Atan(Mathf.Abs(tmp_y1 / tmp_x1));
				tmp_angle1 = tmp_angle1 * (float)CommonUtils.DU;
			}
			
			float k2 = Mathf.Tan(angleL * CommonUtils.DEGREE);
			float b2 = thisRadius - thisWidth + length * k2;
			float a2 = k2 * k2 + 1;
			float fb2 = 2 * k2 * b2;
			float fc2 = b2 * b2 - thisRadius * thisRadius;
			float d2 = Mathf.Pow(fb2, 2) - 4 * a2 * fc2;
			if (d2 > 0)
			{
				x1 = (-fb2 + Mathf.Sqrt(d2)) / (2 * a2);
				x2 = (-fb2 - Mathf.Sqrt(d2)) / (2 * a2);
				if (x1 < x2)
				{
					tmp_x2 = x1;
				} else
				{
					tmp_x2 = x2;
				}
				tmp_y2 = Mathf.Sqrt(Mathf.Pow(thisRadius, 2) - Mathf.Pow(tmp_x2, 2));
				tmp_angle2 = Mathf.Atan(Mathf.Abs(tmp_y2 / tmp_x2));
				tmp_angle2 = tmp_angle2 * (float)CommonUtils.DU;
			}

			// The arc between the two hits is split into 15 steps, matching the 16 points that
			// each loop in CreateVertices lays.
			return (180 - tmp_angle1 - tmp_angle2) / 15 * (float)CommonUtils.DEGREE;
		}
		
		protected override void CreateVertices()
		{
			vertices.Clear();
			// Angles at or below 90 are raised to 90.1, and the new values stay in the fields.
			if (angleL <= 90) {
				angleL = 90.1f;
			}
			if (angleR <= 90) {
				angleR = 90.1f;
			}
			SetVertice(positionStartX, 0,0);
			SetVertice(positionStartX, 0,width_kong);
			SetVertice(positionEndX, 0, width_kong);
			SetVertice(positionEndX, 0, 0);
			SetVertice(length, 0,0);

			angle = GetAngle (radius,width_up);

			for (int i = 0; i < 16; i++) {
				float x = radius * Mathf.Cos (i * angle+tmp_angle1*CommonUtils.DEGREE);
				float z = -(radius-width_up)+radius*Mathf.Sin(i*angle+tmp_angle1*CommonUtils.DEGREE);
				SetVertice (x, 0, z);
				if (i == 3) {
					pos=new Vector3(x,0,z);
				}
			}
			
			SetVertice(-length, 0, 0);
			
			SetVertice(positionStartX, -thickness,0);
			SetVertice(positionStartX, -thickness,width_kong);
			SetVertice(positionEndX, -thickness, width_kong);
			SetVertice(positionEndX, -thickness, 0);
			SetVertice(length, -thickness,0);
			
			// Widening the radius by width_down - width_up keeps the centre at z = -(radius -
			// width_up), so the arcs are concentric; tmp_radius3 and tmp_radius4 keep the same
			// centre.
			float tmp_radius2 = radius + (width_down - width_up);
			angle = GetAngle (tmp_radius2,width_down);

			for (int i = 0; i < 16; i++) {
				float x = tmp_radius2 * Mathf.Cos (i * angle+tmp_angle1*CommonUtils.DEGREE);
				float z = -(tmp_radius2-width_down)+tmp_radius2*Mathf.Sin(i*angle+tmp_angle1*CommonUtils.DEGREE);
				SetVertice (x, -thickness, z);
			}

			SetVertice(-length, -thickness,0);

			if (width_up > width_down) {
				float bottomUpWidth = width_up + highPoW * ratio;
				float bottomDownWidth = width_down + highPoN * ratio;
				float tmp_radius3 = radius + (bottomUpWidth - width_up);
				angle = GetAngle (tmp_radius3,bottomUpWidth);

				for (int i = 0; i < 16; i++) {
					float x = tmp_radius3 * Mathf.Cos (i * angle+tmp_angle1*CommonUtils.DEGREE);
					float z = -(tmp_radius3-bottomUpWidth)+tmp_radius3*Mathf.Sin(i*angle+tmp_angle1*CommonUtils.DEGREE);
					SetVertice (x, -highPoW, z);
				}
				float tmp_radius4 = radius + (bottomDownWidth - width_up);
				angle = GetAngle (tmp_radius4,bottomDownWidth);

				for (int i = 0; i < 16; i++) {
					float x = tmp_radius4 * Mathf.Cos (i * angle+tmp_angle1*CommonUtils.DEGREE);
					float z = -(tmp_radius4-bottomDownWidth)+tmp_radius4*Mathf.Sin(i*angle+tmp_angle1*CommonUtils.DEGREE);
					SetVertice (x, -highPoN-thickness, z);
				}
			}
			SetVertice(0,0,-radius+width_up);
			SetVertice(0,0,0);
		}

		protected override void CreateTriangles()
		{
			triangles.Clear();
			//Top
			SetTriangle(2, 3, 5, 4);
			SetTriangle(1,2,13,12);
			SetTriangle(20,21,1,0);
			for (int i=5; i<12; i++) {
				SetTriangle(2,i,i+1,2);
			}
			for (int i=13; i<20; i++) {
				SetTriangle(1,i,i+1,1);
			}
			SetTriangle(25,24,26,27);
			SetTriangle(43,42,22,23);
			SetTriangle(24,23,34,35);
			for (int i=27; i<34; i++) {
				SetTriangle(24,i,i+1,24);
			}
			for (int i=35; i<42; i++) {
				SetTriangle(23,i,i+1,23);
			}

			// The side walls join each y = 0 point i with the point 22 places later at -thickness.
			int ss = 22;
			for (int i=0; i<5; i++) {
				SetTriangle(ss,ss+1,i,i+1);
				ss++;
			}
			SetTriangle(42,43,20,21);
			SetTriangle(43,22,21,0);
			ss = 27;
			for (int i=5; i<20; i++) {
				SetTriangle(ss,ss+1,i,i+1);
				ss++;
			}


			// Indices 44–75 exist only in this case, so their faces are built under the same test.
			if(width_up > width_down){
				ss = 60;
				for (int i=44; i<59; i++) {
					SetTriangle(ss,ss+1,i,i+1);
					ss++;
				}

				ss = 44;
				for(int i=5;i<20;i++){
					SetTriangle(ss,ss+1,i,i+1);
					ss++;
				}

				ss = 60;
				for(int i=27;i<42;i++){
					SetTriangle(ss,ss+1,i,i+1,true);
					ss++;
				}

				SetTriangle(75,59,42,20,true);

				SetTriangle(60,44,27,5);
			}
			
		}
	}
}
