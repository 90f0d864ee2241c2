/*
 * Builds a wall with a front section, a sloped drop and a tail section by copying its fields into
 * one JiangQiShiDangQiangComponent child, where ratioBianPo becomes ratio2 and ratioXiePo becomes
 * ratioPo. It merges that child with DoCombine and destroys the child objects. It then places up
 * to nine dimension labels. Their Y positions on the tail side are lowered by the drop of the
 * slope, length2 / ratioXiePo, and their Z offsets grow with the side slope ratioBianPo.
 */
using UnityEngine;
namespace Bim.Component
{
    /// <summary>
    /// 挡潜墙急降式(一)
    /// </summary>
    public class DangQiangJiangJiShi1Component : BaseMultiComponent
    {
        public float length1 = 1f;
        public float length2 = 1f;
        public float length3 = 1f;
        public float high1 = 2;
        public float high2 = 1;
        public float widthTop = 0.5f;
        public float highBase = 0f;
        public float ratioXiePo = 0f;
        public float ratioBianPo = 0f;

        public override void Generate(Vector3 position)
        {
            Init();

            JiangQiShiDangQiangComponent dangQiangGo = new GameObject().AddComponent<JiangQiShiDangQiangComponent>();
            dangQiangGo.transform.SetParent(transform);
            dangQiangGo.length1 = length1;
            dangQiangGo.length2 = length2;
            dangQiangGo.length3 = length3;
            dangQiangGo.high1 = high1;
            dangQiangGo.high2 = high2;
            dangQiangGo.widthTop = widthTop;
            dangQiangGo.highBase = highBase;
            dangQiangGo.ratio2 = ratioBianPo;
            dangQiangGo.ratioPo = ratioXiePo;
            dangQiangGo.Generate(new Vector3(0, 0, 0));
            DoCombine();
            transform.localPosition = position;

            //删除子对象
            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }

            //急斜的长y轴位置
            float jinlianChang = 0;
            // Drop of the sloped part: length2 1 with ratioXiePo 0.5 gives 2. A zero ratio leaves
            // it 0 instead of dividing by zero.
            if (ratioXiePo != 0)
            {
                jinlianChang = length2 / ratioXiePo;
            }
            //底长总和
            float allLength = length1 + length2 + length3;

            string[] names = { "墙厚", "前高", "基础高", "尾高", "前长", "斜长", "尾长", "坡比" };
            // A custom lineNames list needs at least eight comma-separated entries.
            if (lineNames != "")
            {
                names = lineNames.Split(',');
            }
            //厚度
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, high1 + highBase, 0), new Vector3(0, high1 + highBase, widthTop), new Vector3(0, 0.5f, 0), names[0] + ":" + (widthTop * 1000) + "mm");

            //前高
            if (names[1] != "" && length1 + length2 != 0)
            {
                // The front height is measured where the front section ends. The return offset
                // clears the side slope by 0.5, so high1 2 with ratioBianPo 0.5 gives 1.5.
                Vector3 p1 = new Vector3(length1, highBase, widthTop);
                Vector3 p2 = new Vector3(length1, high1 + highBase, widthTop);
                Vector3 returnP = new Vector3(0, 0, high1 * ratioBianPo + 0.5f);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[1] + ":" + (high1 * 1000) + "mm");
            }

            //基础高
            if (names[2] != "" && highBase != 0)
            {
                // The foundation height is drawn at the far end, starting from the lowered bottom
                // at -jinlianChang.
                Vector3 p1 = new Vector3(allLength, 0 - jinlianChang, widthTop);
                Vector3 p2 = new Vector3(allLength, highBase - jinlianChang, widthTop);
                Vector3 returnP = new Vector3(0, 0, high2 * ratioBianPo + 0.5f);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[2] + ":" + (highBase * 1000) + "mm");
            }

            //尾高
            if (names[3] != "" && length3 + length2 != 0)
            {
                Vector3 p1 = new Vector3(length1 + length2, 0 - jinlianChang + highBase, widthTop);
                Vector3 p2 = new Vector3(length1 + length2, 0 - jinlianChang + high2 + highBase, widthTop);
                Vector3 returnP = new Vector3(0, 0, high2 * ratioBianPo + 0.5f);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[3] + ":" + (high2 * 1000) + "mm");
            }

            //前长 
            if (names[4] != "" && length1 != 0)
            {
                // The label offset is 0.3 for short walls. Once the total base length exceeds 3 it
                // becomes a tenth of this segment, so length1 2 out of a total of 4 gives 0.2.
                float y = 0.3f;
                if (allLength > 3)
                {
                    y = length1 * 0.1f;
                }
                Vector3 p1 = new Vector3(0, highBase + high1, widthTop);
                Vector3 p2 = new Vector3(length1, highBase + high1, widthTop);
                Vector3 returnP = new Vector3(0, y, 0);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[4] + ":" + (length1 * 1000) + "mm");
            }

            //斜长
            if (names[5] != "" && length2 != 0)
            {
                float y = 0.3f;
                if (allLength > 3)
                {
                    y = length2 * 0.1f;
                }
                // The slope label uses the slopeLine style. It runs from 0.3 below the front top
                // down to the top of the tail at its lowered height.
                Vector3 p1 = new Vector3(length1, highBase + high1 - 0.3f, widthTop);
                Vector3 p2 = new Vector3(length1 + length2, highBase + high2 - jinlianChang, widthTop);
                Vector3 returnP = new Vector3(0, y, 0);
                CreateLineObject(DrawlineStyleEnum.slopeLine, p1, p2, returnP, names[5] + ":" + (length2 * 1000) + "mm");
            }

            //尾长
            if (names[6] != "" && length3 != 0)
            {
                float y = 0.3f;
                if (allLength > 3)
                {
                    y = length3 * 0.1f;
                }
                Vector3 p1 = new Vector3(length1 + length2, highBase + high2 - jinlianChang, widthTop);
                Vector3 p2 = new Vector3(length1 + length2 + length3, highBase + high2 - jinlianChang, widthTop);
                Vector3 returnP = new Vector3(0, y, 0);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[6] + ":" + (length3 * 1000) + "mm");
            }
            if (names[7] != "" && ratioBianPo != 0)
            {
                //坡比标注箭头线
                Vector3 p1 = new Vector3(length1 + length2 / 2, highBase + high2 / 2 + 0.5f - jinlianChang / 2, widthTop + high1 * ratioBianPo + 0.8f);
                // The arrow points at the middle of the sloped part: X halfway along length2, Y at
                // half the tail height less half the drop, and Z at the side-slope offset for half
                // of high1.
                Vector3 p2 = new Vector3(length1 + length2 / 2, highBase + high2 / 2 - jinlianChang / 2, widthTop + high1 / 2 * ratioBianPo);
                Vector3 returnP = new Vector3(length1 + length2 / 2, highBase + high2 / 2 + 0.5f - jinlianChang / 2, widthTop + high1 * ratioBianPo + 0.3f);
                CreateLineObject(DrawlineStyleEnum.ratioLine, p1, p2, returnP, names[7] + ":" + ratioBianPo);
            }
        }
    }
}
