/*
 * Places a staggered grid of DuoBianTiXingTaiComponent blocks, combines them and draws up to eight
 * labelled dimension lines. Rows run along x and blocks run along z, and odd rows are shifted half
 * a pitch and hold one block fewer. The first block's local position is kept in positionX/Y/Z
 * because the children are destroyed before any dimension line is drawn.
 */
using UnityEngine;

namespace Bim.Component
{
    public class XiaoLiDunComponent : BaseMultiComponent
    {
        [Header("消力墩长"), Range(0f, 255)] public float length=0.4f;
        [Header("消力墩宽"), Range(0f, 255)] public float width=0.6f;
        [Header("消力墩高"), Range(0f, 255)] public float high=0.3f;
        [Header("消力墩坡比"), Range(0f, 255)] public float ratio = 0.5f;
        [Header("消力墩长度距离"), Range(0f, 255)] public float distanceX=0.5f;
        [Header("消力墩宽度距离"), Range(0f, 255)] public float distanceZ=0.6f;
        [Header("消力墩放置Z轴边距"), Range(0f, 255)] public float startZ=0.6f;
        [Header("消力墩放置X轴边距"), Range(0f, 255)] public float startX=0.6f;
        [Header("纵向层数"), Range(0f, 255)] public float layerX=3;
        [Header("横向总长"), Range(0f, 255)] public float width_total=3;

        public DuoBianTiXingTaiComponent xiaoLiDun;

        /// <summary>
        /// Local position of the block at row 0, column 0. It is set during placement and read by
        /// every dimension line after the children are gone.
        /// </summary>
        float positionX;
        float positionY;
        float positionZ;
        float lengthDing;

        public override void Generate(Vector3 position)
        {
            Init();

            // The top length is the full length less the slope run high * ratio, so the defaults
            // give 0.4 - 0.3 * 0.5 = 0.25.
            lengthDing = length - high * ratio;
            float counts = (width_total - startZ) / (width + distanceZ);         //能放置的个数
            // The leftover length is compared against the block width, and a partial slot
            // rounds up to one extra block only when the leftover is at least the width value.
            if ((counts - (int)counts) * (width + distanceZ) >= width)
            {
                // Example: width_total 3.7, startZ 0.6, and width and distanceZ of 0.6 give 3.1 /
                // 1.2 ≈ 2.58. The leftover of 0.7 is at least 0.6, so counts becomes 3. With
                // width_total 3.5 the leftover is 0.5, so counts stays about 2.42 and the loop's
                // cast uses 2.
                counts = (int)counts + 1;
            }

            // layerX is a float, so a value such as 2.5 still yields rows k = 0, 1 and 2.
            for (int k = 0; k < layerX; k++)
            {

                for (int i = 0; i < (int)counts; i++)
                {
                    // Odd rows drop their last block, so with counts 3 the even rows hold three
                    // blocks and the odd rows hold two.
                    if (k % 2 == 0 || i != (int)counts - 1)
                    {
                        GameObject go1 = new GameObject();
                        go1.transform.SetParent(this.transform);
                        xiaoLiDun = go1.AddComponent<DuoBianTiXingTaiComponent>();
                        xiaoLiDun.length = length;
                        xiaoLiDun.width = width;
                        xiaoLiDun.high = high;
                        xiaoLiDun.angle4 = Mathf.Atan(ratio / 1) * CommonUtils.DU;
                        if (k % 2 == 0)
                        {
                            // The z value starts at startZ - width_total / 2 and advances by the
                            // pitch width + distanceZ, so the defaults give -0.9, 0.3 and so on.
                            // Rows step by distanceX along x.
                            xiaoLiDun.Generate(new Vector3(distanceX * k, 0, startZ - width_total / 2 + (distanceZ + width) * i));
                        }
                        else
                        {
                            // Odd rows add half a pitch, so their blocks sit between those of the
                            // neighbouring even rows.
                            xiaoLiDun.Generate(new Vector3(distanceX * k, 0, startZ + (distanceZ + width) / 2 - width_total / 2 + (distanceZ + width) * i));
                        }

                        if (i == 0 && k == 0)
                        {
                            positionX = xiaoLiDun.transform.localPosition.x;
                            positionY = xiaoLiDun.transform.localPosition.y;
                            positionZ = xiaoLiDun.transform.localPosition.z;
                        }

                    }
                }
            }

            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }

            // These are the default labels. A non-empty lineNames replaces them after splitting on
            // commas, and each position keeps its meaning, so it needs eight entries. An empty
            // entry skips that dimension, as does a zero value.
            string[] lineName = { "顶长l", "宽b", "高h", "宽距d3", "长距d4", "边距d2", "首距d1", "坡比i" };
            if (this.lineNames != "")
            {
                lineName = this.lineNames.Split(',');
            }


          
            //顶长尺
            if (lineName[0] != "" && length != 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionX, high, positionZ),
                    new Vector3(positionX + lengthDing, high, positionZ),
                    new Vector3(0f, 0.3f, 0f), lineName[0] + ":" + (lengthDing * 1000f).ToString() + "mm");
            }

            //宽度尺
            if (lineName[1] != "" && width != 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionX, 0, positionZ),
                    new Vector3(positionX, 0, positionZ+width),
                    new Vector3(0f, high+0.5f, 0f), lineName[1] + ":" + (width * 1000f).ToString() + "mm");
            }
            
            //高度尺
            if (lineName[2] != "" && high != 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionX,0,positionZ),
                    new Vector3(positionX,high,positionZ),
                    new Vector3(-0.5f, 0f, 0f), lineName[2] + ":" + (high*1000f).ToString() + "mm");
            }
           
            //宽距
            if (lineName[3] != "" && distanceZ != 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionX, 0, positionZ+width),
                   new Vector3(positionX, 0, positionZ + width+distanceZ),
                   new Vector3(0f, 1f, 0f), lineName[3] + ":" + (distanceZ * 1000f).ToString() + "mm");
            }

            //长距
            if (lineName[4] != "" && distanceX != 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionX, 0, positionZ + width+distanceX/2),
                    new Vector3(positionX +  distanceX, 0, positionZ + width+distanceX/2),
                    new Vector3(0f, 1.5f, 0f), lineName[4] + ":" + (distanceX * 1000f).ToString() + "mm");
            }

            //边距
            if (lineName[5] != "" && startZ != 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionX + length/2, 0, positionZ),
                    new Vector3(positionX+length/2 , 0, positionZ-startZ),
                    new Vector3(0f, high/2, 0f), lineName[5] + ":" + (startZ * 1000f).ToString() + "mm");
            }

            //首距
            if (lineName[6] != "" && startX != 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionX, 0, positionZ),
                    new Vector3(positionX - startX, 0, positionZ ),
                    new Vector3(0f, high/2, 0f), lineName[6] + ":" + (startX * 1000f).ToString() + "mm");
            }

            //坡比尺
            if (lineName[7] != "" && ratio != 0)
            {
                // The ratio line takes three points instead of an offset. One is on the top plane
                // at x = 3 * lengthDing, one is the midpoint of the slope at half height, and one
                // lies above the slope's foot at x = lengthDing + high * ratio (0.40 with the
                // defaults). The label shows ratio without scaling.
                CreateLineObject(DrawlineStyleEnum.ratioLine, 
                    new Vector3(positionX + lengthDing * 3, high, positionZ+width/2),
                    new Vector3(positionX + lengthDing + high / 2 * ratio, high / 2, positionZ+width/2),
                    new Vector3(positionX + lengthDing + high * ratio, high, positionZ+width/2),
                    lineName[7] + ":" + ratio.ToString());
            }
        }


    }

}
