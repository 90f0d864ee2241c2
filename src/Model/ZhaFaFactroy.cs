/*
 * Maps a float diameter to one of fourteen preset tables, each holding five named float
 * parameters, and returns that table as a list. ParFactroy compares the diameter against bands
 * whose upper bound is inclusive, then copies the matching private array into a new List. The
 * tables are instance fields, so each factory owns its own ZhaFaPar objects. Because the list
 * holds the same references, changing a returned item's Value alters what later calls on that
 * instance return.
 */
using System.Collections.Generic;

namespace Bim.Model
{
    public class ZhaFaFactroy
    {
        public List<ZhaFaPar> ParFactroy(float diameter_fa)
        {
            // This array is kept only when no branch matches, which happens for NaN because every
            // comparison with NaN is false; the list then holds five null entries.
            ZhaFaPar[] result = new ZhaFaPar[5];
            // Anything at or below 50, including zero and negative values, takes the smallest
            // table.
            if (diameter_fa <= 50)
            {
                result = this.zhaFaPar50;
            }
            else if (diameter_fa > 50 && diameter_fa <= 65)
            {
                result = this.zhaFaPar65;
            }
            else if (diameter_fa > 65 && diameter_fa <= 80)
            {
                result = this.zhaFaPar80;
            }
            else if (diameter_fa > 80 && diameter_fa <= 100)
            {
                result = this.zhaFaPar100;
            }
            else if (diameter_fa > 100 && diameter_fa <= 125)
            {
                result = this.zhaFaPar125;
            }
            else if (diameter_fa > 125 && diameter_fa <= 150)
            {
                result = this.zhaFaPar150;
            }
            else if (diameter_fa > 150 && diameter_fa <= 200)
            {
                result = this.zhaFaPar200;
            }
            else if (diameter_fa > 200 && diameter_fa <= 250)
            {
                result = this.zhaFaPar250;
            }
            else if (diameter_fa > 250 && diameter_fa <= 300)
            {
                result = this.zhaFaPar300;
            }
            else if (diameter_fa > 300 && diameter_fa <= 350)
            {
                result = this.zhaFaPar350;
            }
            else if (diameter_fa > 350 && diameter_fa <= 400)
            {
                result = this.zhaFaPar400;
            }
            else if (diameter_fa > 400 && diameter_fa <= 450)
            {
                result = this.zhaFaPar450;
            }
            else if (diameter_fa > 450 && diameter_fa <= 500)
            {
                result = this.zhaFaPar500;
            }
            else if (diameter_fa > 500)
            {
                result = this.zhaFaPar600;
            }
            // The list is a new container, so adding or removing items leaves the field array
            // alone, but its elements are the shared, mutable objects.
            return new List<ZhaFaPar>(result);
        }

        /// <summary>
        /// Every table lists the same five names in the same order, so callers can read values by
        /// position as well as by name. Only the numbers differ between bands, and distance is 0.3
        /// in all of them.
        /// </summary>
        private ZhaFaPar[] zhaFaPar50 = new ZhaFaPar[] { new ZhaFaPar("diameter_jing", 1.2f), new ZhaFaPar("depth", 1.2f), new ZhaFaPar("distance", 0.3f), new ZhaFaPar("thickness_ban", 0.15f), new ZhaFaPar("high_fuTu", 1.2f) };
        private ZhaFaPar[] zhaFaPar65 = new ZhaFaPar[] { new ZhaFaPar("diameter_jing", 1.2f), new ZhaFaPar("depth", 1.2f), new ZhaFaPar("distance", 0.3f), new ZhaFaPar("thickness_ban", 0.15f), new ZhaFaPar("high_fuTu", 1.2f) };
        private ZhaFaPar[] zhaFaPar80 = new ZhaFaPar[] { new ZhaFaPar("diameter_jing", 1.2f), new ZhaFaPar("depth", 1.2f), new ZhaFaPar("distance", 0.3f), new ZhaFaPar("thickness_ban", 0.15f), new ZhaFaPar("high_fuTu", 1.2f) };
        /// <summary>
        /// Band edges are inclusive at the top: a diameter of 100 lands in this table, while 100.5
        /// moves on to the 125 table.
        /// </summary>
        private ZhaFaPar[] zhaFaPar100 = new ZhaFaPar[] { new ZhaFaPar("diameter_jing", 1.2f), new ZhaFaPar("depth", 1.5f), new ZhaFaPar("distance", 0.3f), new ZhaFaPar("thickness_ban", 0.15f), new ZhaFaPar("high_fuTu", 1.45f) };
        private ZhaFaPar[] zhaFaPar125 = new ZhaFaPar[] { new ZhaFaPar("diameter_jing", 1.2f), new ZhaFaPar("depth", 1.5f), new ZhaFaPar("distance", 0.3f), new ZhaFaPar("thickness_ban", 0.15f), new ZhaFaPar("high_fuTu", 1.45f) };
        private ZhaFaPar[] zhaFaPar150 = new ZhaFaPar[] { new ZhaFaPar("diameter_jing", 1.2f), new ZhaFaPar("depth", 1.5f), new ZhaFaPar("distance", 0.3f), new ZhaFaPar("thickness_ban", 0.15f), new ZhaFaPar("high_fuTu", 1.4f) };
        private ZhaFaPar[] zhaFaPar200 = new ZhaFaPar[] { new ZhaFaPar("diameter_jing", 1.2f), new ZhaFaPar("depth", 1.8f), new ZhaFaPar("distance", 0.3f), new ZhaFaPar("thickness_ban", 0.15f), new ZhaFaPar("high_fuTu", 1.65f) };
        private ZhaFaPar[] zhaFaPar250 = new ZhaFaPar[] { new ZhaFaPar("diameter_jing", 1.2f), new ZhaFaPar("depth", 1.8f), new ZhaFaPar("distance", 0.3f), new ZhaFaPar("thickness_ban", 0.15f), new ZhaFaPar("high_fuTu", 1.6f) };
        /// <summary>
        /// From this band upward thickness_ban rises from 0.15 to 0.2, and diameter_jing steps from
        /// 1.2 to 1.4 here and to 2 from the 400 band on.
        /// </summary>
        private ZhaFaPar[] zhaFaPar300 = new ZhaFaPar[] { new ZhaFaPar("diameter_jing", 1.4f), new ZhaFaPar("depth", 2f), new ZhaFaPar("distance", 0.3f), new ZhaFaPar("thickness_ban", 0.2f), new ZhaFaPar("high_fuTu", 1.75f) };
        private ZhaFaPar[] zhaFaPar350 = new ZhaFaPar[] { new ZhaFaPar("diameter_jing", 1.4f), new ZhaFaPar("depth", 2f), new ZhaFaPar("distance", 0.3f), new ZhaFaPar("thickness_ban", 0.2f), new ZhaFaPar("high_fuTu", 1.65f) };
        private ZhaFaPar[] zhaFaPar400 = new ZhaFaPar[] { new ZhaFaPar("diameter_jing", 2f), new ZhaFaPar("depth", 2.5f), new ZhaFaPar("distance", 0.3f), new ZhaFaPar("thickness_ban", 0.2f), new ZhaFaPar("high_fuTu", 2.1f) };
        private ZhaFaPar[] zhaFaPar450 = new ZhaFaPar[] { new ZhaFaPar("diameter_jing", 2f), new ZhaFaPar("depth", 2.5f), new ZhaFaPar("distance", 0.3f), new ZhaFaPar("thickness_ban", 0.2f), new ZhaFaPar("high_fuTu", 2.05f) };
        private ZhaFaPar[] zhaFaPar500 = new ZhaFaPar[] { new ZhaFaPar("diameter_jing", 2f), new ZhaFaPar("depth", 2.75f), new ZhaFaPar("distance", 0.3f), new ZhaFaPar("thickness_ban", 0.2f), new ZhaFaPar("high_fuTu", 2.25f) };
        private ZhaFaPar[] zhaFaPar600 = new ZhaFaPar[] { new ZhaFaPar("diameter_jing", 2f), new ZhaFaPar("depth", 3f), new ZhaFaPar("distance", 0.3f), new ZhaFaPar("thickness_ban", 0.2f), new ZhaFaPar("high_fuTu", 2.4f) };


        /// <summary>
        /// Mutable name and value pair; the constructor routes both arguments through the property
        /// setters, which store them without checks, so a null name is kept as given.
        /// </summary>
        public class ZhaFaPar
        {
            public ZhaFaPar(string name, float val)
            {
                this.Name = name;
                this.Value = val;
            }

            private string name;
            private float val;
            public string Name { get => name; set => name = value; }
            public float Value { get => val; set => val = value; }
        }
    }
}
