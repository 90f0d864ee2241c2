/*
 * Builds two DuoBianTiXingTaiComponent blocks cloned from duoBianTixingTaiPrefabs and merges them
 * into one mesh. Each block takes its own length, height, width, six angles and middle height. The
 * second block is generated at (distance, distanceY, distanceZ). Each block is rotated after
 * generation by its Euler vector. After DoCombine both clones are destroyed, the object is placed,
 * and dimension lines are drawn for the first block only.
 */
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// 坐右梯形台
    /// </summary>
    public class ZuoYouTiXingTaiComponent : BaseMultiComponent
    {
        /// <summary>
        /// Instantiate clones this, so it has to be assigned before Generate creates a block.
        /// </summary>
        public DuoBianTiXingTaiComponent duoBianTixingTaiPrefabs;
        /// <summary>
        /// A clone is created only while this field is null; otherwise the existing one is
        /// reconfigured.
        /// </summary>
        DuoBianTiXingTaiComponent duoBianTiXingTaiComponent1;
        DuoBianTiXingTaiComponent duoBianTiXingTaiComponent2;
        public float width = 1;
        public float length1 = 1;
        public float length2 = 1;
        public float high1 = 1;
        public float high2 = 1;
        public Vector3 rotation1 = new Vector3(0, 0, 0);
        public Vector3 rotation2 = new Vector3(0, 0, 0);
        public float angle1_1 = 90;
        public float angle1_2 = 90;
        public float angle1_3 = 90;
        public float angle1_4 = 90;
        public float angle1_5 = 90;
        public float angle1_6 = 90;
        //梯形锥2参数角度设置
        public float angle2_1 = 90;
        public float angle2_2 = 90;
        public float angle2_3 = 90;
        public float angle2_4 = 90;
        public float angle2_5 = 90;
        public float angle2_6 = 90;
        public float distance;
        public float distanceY;
        public float distanceZ;
        public float high1_2;
        public float high2_2;
        public float width2;
        UnityEngine.GameObject drawLineObj;
        public override void Generate(Vector3 position)
        {
            Init();
            if (null == duoBianTiXingTaiComponent1)
            {
                duoBianTiXingTaiComponent1 = Instantiate<DuoBianTiXingTaiComponent>(duoBianTixingTaiPrefabs);
                duoBianTiXingTaiComponent1.transform.parent = this.transform;
            }
            duoBianTiXingTaiComponent1.length = this.length1;
            duoBianTiXingTaiComponent1.high = this.high1;

            duoBianTiXingTaiComponent1.width = this.width;
            duoBianTiXingTaiComponent1.angle1 = this.angle1_1;
            duoBianTiXingTaiComponent1.angle2 = this.angle1_2;
            duoBianTiXingTaiComponent1.angle3 = this.angle1_3;
            duoBianTiXingTaiComponent1.angle4 = this.angle1_4;
            duoBianTiXingTaiComponent1.angle5 = this.angle1_5;
            duoBianTiXingTaiComponent1.angle6 = this.angle1_6;
            duoBianTiXingTaiComponent1.highMiddle = high1_2;
            duoBianTiXingTaiComponent1.Generate(Vector3.zero);
            // The rotation is applied after Generate, using rotation1 as Euler degrees.
            duoBianTiXingTaiComponent1.transform.localRotation = Quaternion.Euler(rotation1);

            if (null == duoBianTiXingTaiComponent2)
            {
                duoBianTiXingTaiComponent2 = Instantiate<DuoBianTiXingTaiComponent>(duoBianTixingTaiPrefabs);
                duoBianTiXingTaiComponent2.transform.parent = this.transform;
            }
            duoBianTiXingTaiComponent2.length = this.length2;
            duoBianTiXingTaiComponent2.high = this.high2;
            duoBianTiXingTaiComponent2.width = this.width2;
            duoBianTiXingTaiComponent2.angle1 = this.angle2_1;
            duoBianTiXingTaiComponent2.angle2 = this.angle2_2;
            duoBianTiXingTaiComponent2.angle3 = this.angle2_3;
            duoBianTiXingTaiComponent2.angle4 = this.angle2_4;
            duoBianTiXingTaiComponent2.angle5 = this.angle2_5;
            duoBianTiXingTaiComponent2.angle6 = this.angle2_6;
            duoBianTiXingTaiComponent2.highMiddle = high2_2;
            // A width2 of 0 means the second block reuses the first block's width, replacing the
            // value set above.
            if (width2 == 0)
                duoBianTiXingTaiComponent2.width = this.width; ;
            duoBianTiXingTaiComponent2.Generate(new Vector3(distance, distanceY, distanceZ));
            duoBianTiXingTaiComponent2.transform.localRotation = Quaternion.Euler(rotation2);

            DoCombine();
            // Both clones are destroyed after the merge. Once Unity completes the destruction,
            // these fields compare equal to null, so the next Generate instantiates fresh clones.
            Destroy(duoBianTiXingTaiComponent1.gameObject);
            Destroy(duoBianTiXingTaiComponent2.gameObject);
            this.transform.localPosition = position;

            // These labels print the raw field values with an "m" suffix, without scaling to mm.
            // The offsets use length1 as their spacing.
            this.CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(length1, 0, 0), new Vector3(0, 0, -length1), "长:" + length1.ToString() + "m");
            this.CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, 0, width), new Vector3(-length1, 0, 0), "宽:" + width.ToString() + "m");
            this.CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, high1, 0), new Vector3(0, 0, -length1), "高:" + high1.ToString() + "m");


            // The slope text is the constant 0.5 and is not derived from any angle field.
            this.CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length1, high1 / 2, 0), new Vector3(length1 * 2, 0, 0), new Vector3(length1, 0, 0), "坡比:"+ 0.5f);

        }
    }
}
