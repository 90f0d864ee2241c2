/*
 * Builds a hollow funnel-shaped tube as one mesh made of rings of 32 vertices. Each level has an
 * inner ring, shifted by positionPot in x and z, and an outer ring centred on the origin. The top
 * level is at y = 0 and the bottom at −high, and up to three extra levels stack further down.
 * CreateTriangles fills the vertex list, and CreateVertices fills the triangle indices that refer
 * to it. The two methods must agree on the layout: ring k holds indices 32k to 32k+31, with even k
 * inner and odd k outer.
 */
using UnityEngine;

namespace Bim.Component
{
	public class ZhuiTongComponent:BaseSingleComponent
	{
        public float radiusTop_N = 1;
        public float radiusTop_W = 1.5f;
        public float radiusBottom_N = 1;
        public float radiusBottom_W = 2;
        public float high = 2;
        public Vector2 positionPot =  new Vector2(0,0);
        public float radiusBottom1_N = 1;
        public float radiusBottom1_W = 2;
        public float highBottom1 = 0;
        public float radiusBottom2_N = 2;
        public float radiusBottom2_W = 2.5f;
        public float highBottom2 = 0;
        public float radiusBottom3_N = 2.5f;
        public float radiusBottom3_W = 3;
        public float highBottom3 = 0;
        /// <summary>
        /// Each ring has this many points. The literal start indices 128 and 192 in CreateVertices
        /// equal amount·4 and amount·6 only for this value of 32.
        /// </summary>
        private int amount = 32;

        protected override void CreateTriangles()
        {
            vertices.Clear();

            // Each step is 360 / 32 = 11.25°. It is converted with CommonUtils.DEGREE before use,
            // since Mathf.Cos and Mathf.Sin take radians.
            float perAngle = 360f / amount;
            perAngle = perAngle * CommonUtils.DEGREE;
            for (int i=0;i<amount;i++)
            {
                // Inner rings add positionPot to their centre, so the inner opening can sit
                // off-centre while the outer wall stays centred.
                SetVertice(
                    positionPot.x + radiusTop_N * Mathf.Cos(i * perAngle)
                    ,0
                    , positionPot.y +  radiusTop_N * Mathf.Sin(i * perAngle)
                );
            }

            for (int i = 0; i < amount; i++) {
                SetVertice(
                    radiusTop_W * Mathf.Cos(i * perAngle)
                    ,0
                    , radiusTop_W * Mathf.Sin(i * perAngle)
                );
            }

            for (int i = 0; i < amount; i++)
            {
                SetVertice(
                    positionPot.x + radiusBottom_N * Mathf.Cos(i * perAngle)
                    , -high
                    , positionPot.y + radiusBottom_N * Mathf.Sin(i * perAngle)
                );
            }

            for (int i = 0; i < amount; i++)
            {
                SetVertice(
                    radiusBottom_W * Mathf.Cos(i * perAngle)
                    ,-high
                    , radiusBottom_W * Mathf.Sin(i * perAngle)
                );
            }

            // With no extra heights the mesh stops at 4 rings (128 vertices). If any one height is
            // nonzero, the level-1 rings are added even when highBottom1 is 0, and they then sit
            // at −high.
            if( highBottom1==0&&highBottom2==0&&highBottom3==0 )
            {
                return;
            }

            for (int i = 0; i < amount; i++)
            {
                // The y of each extra level accumulates all heights above it: level 2 is at −(high
                // + highBottom1 + highBottom2).
                SetVertice(
                    positionPot.x + radiusBottom1_N * Mathf.Cos(i * perAngle)
                    , -(highBottom1 + high)
                    , positionPot.y + radiusBottom1_N * Mathf.Sin(i * perAngle)
                );
            }

            for (int i = 0; i < amount; i++)
            {
                SetVertice(
                    radiusBottom1_W * Mathf.Cos(i * perAngle)
                    , -(highBottom1 + high)
                    , radiusBottom1_W * Mathf.Sin(i * perAngle)
                );
            }

            if (highBottom2 == 0 &&highBottom3==0  )
            {
                return;
            }

            for (int i = 0; i < amount; i++)
            {
                SetVertice(
                    positionPot.x+ radiusBottom2_N * Mathf.Cos(i * perAngle)
                    , -(highBottom1 + highBottom2+high)
                    , positionPot.y + radiusBottom2_N * Mathf.Sin(i * perAngle)
                );
            }

            for (int i = 0; i < amount; i++)
            {
                SetVertice(
                    radiusBottom2_W * Mathf.Cos(i * perAngle)
                    ,-(highBottom1 + highBottom2 + high)
                    , radiusBottom2_W * Mathf.Sin(i * perAngle)
                );
            }

            if (highBottom3 == 0)
            {
                return;
            }

            for (int i = 0; i < amount; i++)
            {
                SetVertice(
                    positionPot.x+radiusBottom3_N * Mathf.Cos(i * perAngle)
                    , -(highBottom1 + highBottom2+ highBottom3 + high)
                    , positionPot.y+ radiusBottom3_N * Mathf.Sin(i * perAngle)
                );
            }

            for (int i = 0; i < amount; i++)
            {
                SetVertice(
                    radiusBottom3_W * Mathf.Cos(i * perAngle)
                    , -(highBottom1 + highBottom2 + highBottom3+high)
                    , radiusBottom3_W * Mathf.Sin(i * perAngle)
                );
            }
        }

        protected override void CreateVertices()
        {
            triangles.Clear();
            int curIndex = 0;
            int middleIndex =amount;


            // This is the top annulus between outer ring 1 and inner ring 0, built as one quad per
            // segment. The quad after the loop closes the seam between point 31 and point 0.
            for(int i=0;i< amount-1;i++ )
            {
                SetTriangle(middleIndex, middleIndex + 1, curIndex, curIndex + 1   );
                curIndex = curIndex + 1;
                middleIndex = middleIndex + 1;
            }

            SetTriangle
                 (amount - 1 , amount - 1 + amount, 0, amount);


            // num is the index of the lowest inner ring (2, 4, 6 or 8). The bottom annulus joins
            // it to the outer ring num+1. It uses the same zero tests as the vertex code, so it
            // picks the last ring actually created.
            int num = 2;

            if( highBottom3!=0  )
            {
                num = 8;
            }
            else if( highBottom2!=0 )
            {
                num = 6;
            }
            else if( highBottom1!=0 )
            {
                num = 4;
            } 

            // This starts at outer ring num+1: with num 2 it is 96.
            curIndex = amount* num + amount;

            for(int i= amount * num;i< amount*(num+1)- 1;i++  )
            {
                SetTriangle(i, i+1, curIndex, curIndex + 1);
                curIndex=curIndex+1;
            } 

            // This seam quad joins the last and first points of the bottom annulus.
            SetTriangle
                 (amount * (num), amount * (num+1),  amount * (num + 1)- 1 , amount * (num + 2)- 1);


            //下口====================<



            curIndex = amount * 2;

            // This is the inner wall between top inner ring 0 and bottom inner ring 2.
            for (int i = 0; i < amount-1; i++)
            {
                SetTriangle(i, i + 1, curIndex, curIndex + 1);
                curIndex = curIndex + 1;
            }

            SetTriangle
                 (0, amount * 2, amount - 1, amount * 3 - 1);


            // This is the outer wall between ring 1 and ring 3. The lower ring is passed first
            // here, the reverse of the inner wall, so the two walls are wound oppositely.
            curIndex = amount * 3;

            for (int i = amount; i < amount * 2-1; i++ )
            {
                SetTriangle( curIndex, curIndex + 1, i,  i+1);
                curIndex = curIndex + 1;
            }


            SetTriangle
                ( amount * 2 - 1, amount*4 - 1  , amount, amount*3 );

            // This stops at the same point as the vertex code when there are no extra levels.
            if (highBottom1 == 0 && highBottom2 == 0 && highBottom3 == 0)
            {
                return;
            }


            //下口1==============================<

            curIndex = 128;

            // This joins inner ring 2 down to inner ring 4; the start index 128 is amount·4.
            for (int i = amount * 2; i < amount * 3-1; i++)
            {
                SetTriangle(i, i + 1, curIndex, curIndex + 1);
                curIndex = curIndex + 1;
            }

            SetTriangle
                 (amount * 2, amount * 4, amount * 3 - 1, amount * 5 - 1);



            curIndex = amount * 5;

            // This joins outer ring 3 down to outer ring 5.
            for (int i = amount * 3; i < amount * 4 - 1; i++)
            {
                SetTriangle(curIndex, curIndex + 1, i, i + 1);
                curIndex = curIndex + 1;
            }

            SetTriangle
                ( amount * 4 - 1,
                      amount * 6 - 1, amount * 3,
                              amount * 5);

            if (highBottom2 == 0 && highBottom3 == 0)
            {
                return;
            }

            //下口2=============================<

            curIndex = 192;

            // This joins inner ring 4 down to inner ring 6; the start index 192 is amount·6.
            for (int i = amount * 4; i < amount * 5 - 1; i++)
            {
                SetTriangle(i, i + 1, curIndex, curIndex + 1);
                curIndex = curIndex + 1;
            }

            SetTriangle
                 (amount * 4, amount * 6, amount * 5 - 1, amount * 7 - 1);



            curIndex = amount * 7;

            // This joins outer ring 5 down to outer ring 7.
            for (int i = amount * 5; i < amount * 6 - 1; i++)
            {
                SetTriangle(curIndex, curIndex + 1, i, i + 1);
                curIndex = curIndex + 1;
            }

            SetTriangle(amount * 6 - 1, amount * 8 - 1, amount * 5, amount * 7);



            if (highBottom3 == 0)
            {
                return;
            }

            //下口3=================================<

            curIndex = amount*8;

            // This joins inner ring 6 down to inner ring 8.
            for (int i = amount * 6; i < amount * 7 - 1; i++)
            {
                SetTriangle(i, i + 1, curIndex, curIndex + 1);
                curIndex = curIndex + 1;
            }

            SetTriangle
                 (amount * 6, amount * 8, amount * 7 - 1, amount * 9 - 1);



            curIndex = amount*9;

            // This joins outer ring 7 down to outer ring 9.
            for (int i = amount * 7; i < amount * 8 - 1; i++)
            {
                SetTriangle(curIndex, curIndex + 1, i, i + 1);
                curIndex = curIndex + 1;
            }

            SetTriangle(amount*8 - 1
                , amount*10 - 1, amount * 7, amount * 9);
 
        }
    }
}
