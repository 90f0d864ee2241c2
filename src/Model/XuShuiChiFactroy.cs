/*
 * Picks one fixed set of 24 named float parameters from an integer capacity and an integer height,
 * and returns it as a list. ParFactroy first branches on high, where only 500 and 1000 are
 * recognised. It then walks an ordered chain of capacity bands to pick one of 24 preset arrays
 * held as instance fields. Field initializers build those arrays once per factory instance, so
 * every call on the same instance returns lists that point at the same XuShuiChiPar objects. Each
 * table lists the same names in the same order, so a position in the returned list names the same
 * parameter whichever table is picked.
 */
using System.Collections.Generic;

namespace Bim.Model
{
    /// <summary>
    /// Holds twelve capacity bands for each of the two recognised heights, 24 tables in all, each
    /// with 24 entries, so constructing one instance creates 576 parameter objects. Nothing here
    /// changes after construction unless a caller edits an entry it got back from ParFactroy,
    /// because the tables themselves are never reassigned.
    /// </summary>
    public class XuShuiChiFactroy
    {
        /// <summary>
        /// A mutable name/value pair. The tables are built from these, and callers receive the very
        /// same instances, not copies, so any edit a caller makes is seen by every later caller of
        /// the same factory instance.
        /// </summary>
        public class XuShuiChiPar
        {
            /// <summary>
            /// Backing field for Name. The only constructor takes a name, so it is set on every
            /// instance, though nothing rejects null or an empty string.
            /// </summary>
            private string name;

            /// <summary>
            /// No checks are made, so duplicates would be accepted; within each shown table every
            /// name appears exactly once.
            /// </summary>
            public string Name
            {
                get { return name; }
                set { name = value; }
            }
            /// <summary>
            /// Backing field for Value; the sole constructor always assigns it, so the float
            /// default of 0 is never what a table entry holds unless 0 was passed explicitly.
            /// </summary>
            private float val;

            /// <summary>
            /// Stored as float even for whole counts such as number_pillar, so a caller needing an
            /// integer count must convert it back, for example 9f to 9.
            /// </summary>
            public float Value
            {
                get { return val; }
                // Setting Value on an entry obtained from ParFactroy writes straight into the
                // factory's table, so later calls on the same instance return the changed value
                // for that band and height.
                set { val = value; }
            }

            /// <summary>
            /// Both arguments pass through the property setters, which add no checks or rounding,
            /// so the object holds exactly what was passed; int literals in the tables, such as 4
            /// or 500, are converted to float on the way in.
            /// </summary>
            public XuShuiChiPar(string name, float val)
            {
                Name = name;
                Value = val;
            }
        }

        /// <summary>
        /// Returns a new list of the 24 entries for the band containing valume under the given
        /// high. The list is fresh on each call, so adding or removing items leaves the table
        /// intact, but its items are shared with the table. Negative valume gives the smallest
        /// band, and any valume at or above 2000 gives the top band. Example: valume 250 with high
        /// 500 falls in the 200 to 299 band and yields xuShuiChiPar200_5, whose diameter is 9 and
        /// high1 is 0.18.
        /// </summary>
        public List<XuShuiChiPar> ParFactroy(int valume, int high)
        {
            // Fallback used only when high is neither 500 nor 1000: the array has 24 slots and
            // none are filled, so the returned list then has Count 24 with every item null. Inside
            // either recognised branch the bands together cover every int, so this array is always
            // replaced there.
            XuShuiChiPar[] thisParamList = new XuShuiChiPar[24];

            // Height is matched exactly; values such as 499, 750 or 0 fall through both branches
            // and leave the fallback array in place.
            if (high == 500)
            {
                // A capacity below 100, including zero and negative values, selects the
                // smallest table. Each later band includes its lower bound and excludes its upper
                // bound, so a value exactly on a boundary such as 150 goes to the larger table.
                if (valume < 100)
                    thisParamList = xuShuiChiPar50_5;
                else if (valume >= 100 && valume < 150)
                    thisParamList = xuShuiChiPar100_5;
                else if (valume >= 150 && valume < 200)
                    thisParamList = xuShuiChiPar150_5;
                else if (valume >= 200 && valume < 300)
                    thisParamList = xuShuiChiPar200_5;
                else if (valume >= 300 && valume < 400)
                    thisParamList = xuShuiChiPar300_5;
                else if (valume >= 400 && valume < 500)
                    thisParamList = xuShuiChiPar400_5;
                else if (valume >= 500 && valume < 600)
                    thisParamList = xuShuiChiPar500_5;
                else if (valume >= 600 && valume < 800)
                    thisParamList = xuShuiChiPar600_5;
                else if (valume >= 800 && valume < 1000)
                    thisParamList = xuShuiChiPar800_5;
                else if (valume >= 1000 && valume < 1500)
                    thisParamList = xuShuiChiPar1000_5;
                else if (valume >= 1500 && valume < 2000)
                    thisParamList = xuShuiChiPar1500_5;
                else if (valume >= 2000)
                    thisParamList = xuShuiChiPar2000_5;
            }
            else if (high == 1000)
            {
                // Same bands and boundaries as the 500 branch, choosing the _1 tables instead.
                // Example: valume 250 with high 1000 yields xuShuiChiPar200_1, whose high1 is 0.2
                // rather than the 0.18 the high-500 table gives.
                if (valume < 100)
                    thisParamList = xuShuiChiPar50_1;
                else if (valume >= 100 && valume < 150)
                    thisParamList = xuShuiChiPar100_1;
                else if (valume >= 150 && valume < 200)
                    thisParamList = xuShuiChiPar150_1;
                else if (valume >= 200 && valume < 300)
                    thisParamList = xuShuiChiPar200_1;
                else if (valume >= 300 && valume < 400)
                    thisParamList = xuShuiChiPar300_1;
                else if (valume >= 400 && valume < 500)
                    thisParamList = xuShuiChiPar400_1;
                else if (valume >= 500 && valume < 600)
                    thisParamList = xuShuiChiPar500_1;
                else if (valume >= 600 && valume < 800)
                    thisParamList = xuShuiChiPar600_1;
                else if (valume >= 800 && valume < 1000)
                    thisParamList = xuShuiChiPar800_1;
                else if (valume >= 1000 && valume < 1500)
                    thisParamList = xuShuiChiPar1000_1;
                else if (valume >= 1500 && valume < 2000)
                    thisParamList = xuShuiChiPar1500_1;
                else if (valume >= 2000)
                    thisParamList = xuShuiChiPar2000_1;
            }

            // List<T>'s constructor copies the array's references into a new list, so the list and
            // the table share entries; with the fallback array this gives a list of 24 nulls
            // rather than an empty list.
            return new List<XuShuiChiPar>(thisParamList);
        }

        /// <summary>
        /// Band below 100 for high 500, including zero and negative capacities. number_pillar and
        /// distance_pillar are both 0 here. Its high1, high2, thickness1, high2_pillar and four
        /// pillar lengths differ from the high-1000 table of this band, while the rest match.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar50_5 = new XuShuiChiPar[]{
            new XuShuiChiPar("depth", 3.5f),
            new XuShuiChiPar("diameter", 4.5f),
            new XuShuiChiPar("high1", 0.15f),
            new XuShuiChiPar("high2", 0.2f),
            new XuShuiChiPar("thickness1",0.2f),
            new XuShuiChiPar("foot_h",0.15f),
            new XuShuiChiPar("foot_ext",0.25f),
            new XuShuiChiPar("foot_int",0.6f),
            new XuShuiChiPar("high1_pillar",0.1f),
            new XuShuiChiPar("high2_pillar",0.3f),
            new XuShuiChiPar("length1_pillar",1.4f),
            new XuShuiChiPar("length2_pillar",1),
            new XuShuiChiPar("length4_pillar",0.9f),
            new XuShuiChiPar("length5_pillar",1.4f),
            new XuShuiChiPar("number_pillar",0),
            new XuShuiChiPar("distance_pillar",0),
            new XuShuiChiPar("diameter_jin",100f),
            new XuShuiChiPar("diameter_chu",150f),
            new XuShuiChiPar("diameter_yi",150f),
            new XuShuiChiPar("diameter_xie",100f),
            new XuShuiChiPar("high_keng",1f),
            new XuShuiChiPar("radius_keng",0.4f),
            new XuShuiChiPar("thickness_keng",0.2f),
            new XuShuiChiPar("foot_up",0.15f)};
        /// <summary>
        /// Band below 100 for high 1000. Compared with xuShuiChiPar50_5 it raises high1 from 0.15
        /// to 0.18, high2 from 0.2 to 0.22, thickness1 from 0.2 to 0.22, high2_pillar from 0.3 to
        /// 0.35 and length1_pillar from 1.4 to 1.7, and length2, length4 and length5 also grow by
        /// 0.1 to 0.2.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar50_1 = new XuShuiChiPar[]{
            new XuShuiChiPar("depth", 3.5f),
            new XuShuiChiPar("diameter", 4.5f),
            new XuShuiChiPar("high1", 0.18f),
            new XuShuiChiPar("high2", 0.22f),
            new XuShuiChiPar("thickness1",0.22f),
            new XuShuiChiPar("foot_h",0.15f),
            new XuShuiChiPar("foot_ext",0.25f),
            new XuShuiChiPar("foot_int",0.6f),
            new XuShuiChiPar("high1_pillar",0.1f),
            new XuShuiChiPar("high2_pillar",0.35f),
            new XuShuiChiPar("length1_pillar",1.7f),
            new XuShuiChiPar("length2_pillar",1.1f),
            new XuShuiChiPar("length4_pillar",1),
            new XuShuiChiPar("length5_pillar",1.6f),
            new XuShuiChiPar("number_pillar",0),
            new XuShuiChiPar("distance_pillar",0),
            new XuShuiChiPar("diameter_jin",100f),
            new XuShuiChiPar("diameter_chu",150f),
            new XuShuiChiPar("diameter_yi",150f),
            new XuShuiChiPar("diameter_xie",100f),
            new XuShuiChiPar("high_keng",1f),
            new XuShuiChiPar("radius_keng",0.4f),
            new XuShuiChiPar("thickness_keng",0.2f),
            new XuShuiChiPar("foot_up",0.15f)};
        /// <summary>
        /// Band 100 to 149 for high 500. diameter rises from 4.5 to 6.4, radius_keng from 0.4 to
        /// 0.75, and number_pillar becomes 1 while distance_pillar stays 0.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar100_5 = new XuShuiChiPar[]{
            new XuShuiChiPar("depth", 3.5f),
            new XuShuiChiPar("diameter", 6.4f),
            new XuShuiChiPar("high1", 0.18f),
            new XuShuiChiPar("high2", 0.2f),
            new XuShuiChiPar("thickness1",0.2f),
            new XuShuiChiPar("foot_h",0.15f),
            new XuShuiChiPar("foot_ext",0.25f),
            new XuShuiChiPar("foot_int",0.6f),
            new XuShuiChiPar("high1_pillar",0.1f),
            new XuShuiChiPar("high2_pillar",0.3f),
            new XuShuiChiPar("length1_pillar",1.4f),
            new XuShuiChiPar("length2_pillar",1),
            new XuShuiChiPar("length4_pillar",0.9f),
            new XuShuiChiPar("length5_pillar",1.4f),
            new XuShuiChiPar("number_pillar",1),
            new XuShuiChiPar("distance_pillar",0),
            new XuShuiChiPar("diameter_jin",150f),
            new XuShuiChiPar("diameter_chu",200f),
            new XuShuiChiPar("diameter_yi",200f),
            new XuShuiChiPar("diameter_xie",100f),
            new XuShuiChiPar("high_keng",1f),
            new XuShuiChiPar("radius_keng",0.75f),
            new XuShuiChiPar("thickness_keng",0.2f),
            new XuShuiChiPar("foot_up",0.15f)};
        /// <summary>
        /// Band 100 to 149 for high 1000. Every entry equals xuShuiChiPar100_5, so for this band
        /// the high argument does not change the numbers returned; the two tables are still
        /// separate objects, so editing one leaves the other as it was.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar100_1 = new XuShuiChiPar[]{
            new XuShuiChiPar("depth", 3.5f),
            new XuShuiChiPar("diameter", 6.4f),
            new XuShuiChiPar("high1", 0.18f),
            new XuShuiChiPar("high2", 0.2f),
            new XuShuiChiPar("thickness1",0.2f),
            new XuShuiChiPar("foot_h",0.15f),
            new XuShuiChiPar("foot_ext",0.25f),
            new XuShuiChiPar("foot_int",0.6f),
            new XuShuiChiPar("high1_pillar",0.1f),
            new XuShuiChiPar("high2_pillar",0.3f),
            new XuShuiChiPar("length1_pillar",1.4f),
            new XuShuiChiPar("length2_pillar",1),
            new XuShuiChiPar("length4_pillar",0.9f),
            new XuShuiChiPar("length5_pillar",1.4f),
            new XuShuiChiPar("number_pillar",1),
            new XuShuiChiPar("distance_pillar",0),
            new XuShuiChiPar("diameter_jin",150f),
            new XuShuiChiPar("diameter_chu",200f),
            new XuShuiChiPar("diameter_yi",200f),
            new XuShuiChiPar("diameter_xie",100f),
            new XuShuiChiPar("high_keng",1f),
            new XuShuiChiPar("radius_keng",0.75f),
            new XuShuiChiPar("thickness_keng",0.2f),
            new XuShuiChiPar("foot_up",0.15f)};
        /// <summary>
        /// Band 150 to 199 for high 500. diameter is 7.8 and diameter_chu grows to 250 while
        /// diameter_yi stays at 200, so the two no longer match as they do in the 100 band.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar150_5 = new XuShuiChiPar[]{
           new XuShuiChiPar("depth", 3.5f),
            new XuShuiChiPar("diameter", 7.8f),
            new XuShuiChiPar("high1", 0.18f),
            new XuShuiChiPar("high2", 0.20f),
            new XuShuiChiPar("thickness1",0.2f),
            new XuShuiChiPar("foot_h",0.15f),
            new XuShuiChiPar("foot_ext",0.25f),
            new XuShuiChiPar("foot_int",0.6f),
            new XuShuiChiPar("high1_pillar",0.1f),
            new XuShuiChiPar("high2_pillar",0.35f),
            new XuShuiChiPar("length1_pillar",1.7f),
            new XuShuiChiPar("length2_pillar",1.1f),
            new XuShuiChiPar("length4_pillar",1),
            new XuShuiChiPar("length5_pillar",1.6f),
            new XuShuiChiPar("number_pillar",1),
            new XuShuiChiPar("distance_pillar",0),
            new XuShuiChiPar("diameter_jin",150f),
            new XuShuiChiPar("diameter_chu",250f),
            new XuShuiChiPar("diameter_yi",200f),
            new XuShuiChiPar("diameter_xie",100f),
            new XuShuiChiPar("high_keng",1f),
            new XuShuiChiPar("radius_keng",0.75f),
            new XuShuiChiPar("thickness_keng",0.2f),
            new XuShuiChiPar("foot_up",0.15f)
            };
        /// <summary>
        /// Band 150 to 199 for high 1000; its values match xuShuiChiPar150_5 entry for entry, since
        /// 0.20f and 0.2f are the same float.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar150_1 = new XuShuiChiPar[]
            {
                new XuShuiChiPar("depth", 3.5f),
                new XuShuiChiPar("diameter", 7.8f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.2f),
                new XuShuiChiPar("thickness1",0.2f),
                new XuShuiChiPar("foot_h",0.15f),
                new XuShuiChiPar("foot_ext",0.25f),
                new XuShuiChiPar("foot_int",0.6f),
                new XuShuiChiPar("high1_pillar",0.1f),
                new XuShuiChiPar("high2_pillar",0.35f),
                new XuShuiChiPar("length1_pillar",1.7f),
                new XuShuiChiPar("length2_pillar",1.1f),
                new XuShuiChiPar("length4_pillar",1),
                new XuShuiChiPar("length5_pillar",1.6f),
                new XuShuiChiPar("number_pillar",1),
                new XuShuiChiPar("distance_pillar",0),
                new XuShuiChiPar("diameter_jin",150f),
                new XuShuiChiPar("diameter_chu",250f),
                new XuShuiChiPar("diameter_yi",200f),
                new XuShuiChiPar("diameter_xie",100f),
                new XuShuiChiPar("high_keng",1f),
                new XuShuiChiPar("radius_keng",0.75f),
                new XuShuiChiPar("thickness_keng",0.2f),
                new XuShuiChiPar("foot_up",0.15f)
            };
        /// <summary>
        /// Band 200 to 299 for high 500, the only band at or above 100 where the two heights give
        /// different numbers. diameter is written as the int literal 9, which converts to 9f.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar200_5 = new XuShuiChiPar[]{
               new XuShuiChiPar("depth", 3.5f),
                new XuShuiChiPar("diameter", 9),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.25f),
                new XuShuiChiPar("thickness1",0.2f),
                new XuShuiChiPar("foot_h",0.15f),
                new XuShuiChiPar("foot_ext",0.25f),
                new XuShuiChiPar("foot_int",0.6f),
                new XuShuiChiPar("high1_pillar",0.13f),
                new XuShuiChiPar("high2_pillar", 0.45f),
                new XuShuiChiPar("length1_pillar",1.9f),
                new XuShuiChiPar("length2_pillar",1.3f),
                new XuShuiChiPar("length4_pillar",1.2f),
                new XuShuiChiPar("length5_pillar",1.8f),
                new XuShuiChiPar("number_pillar",1),
                new XuShuiChiPar("distance_pillar",0),
                new XuShuiChiPar("diameter_jin",200f),
                new XuShuiChiPar("diameter_chu",250f),
                new XuShuiChiPar("diameter_yi",250f),
                new XuShuiChiPar("diameter_xie",100f),
                new XuShuiChiPar("high_keng",1f),
                new XuShuiChiPar("radius_keng",0.75f),
                new XuShuiChiPar("thickness_keng",0.2f),
                new XuShuiChiPar("foot_up",0.15f)
            };
        /// <summary>
        /// Band 200 to 299 for high 1000. Against xuShuiChiPar200_5 only high1 (0.18 to 0.2), high2
        /// (0.25 to 0.30) and thickness1 (0.2 to 0.25) change; the other 21 entries match.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar200_1 = new XuShuiChiPar[]{
                new XuShuiChiPar("depth", 3.5f),
                new XuShuiChiPar("diameter", 9),
                new XuShuiChiPar("high1", 0.2f),
                new XuShuiChiPar("high2", 0.30f),
                new XuShuiChiPar("thickness1", 0.25f),
                new XuShuiChiPar("foot_h",0.15f),
                new XuShuiChiPar("foot_ext",0.25f),
                new XuShuiChiPar("foot_int",0.6f),
                new XuShuiChiPar("high1_pillar",0.13f),
                new XuShuiChiPar("high2_pillar",0.45f),
                new XuShuiChiPar("length1_pillar",1.9f),
                new XuShuiChiPar("length2_pillar",1.3f),
                new XuShuiChiPar("length4_pillar",1.2f),
                new XuShuiChiPar("length5_pillar",1.8f),
                new XuShuiChiPar("number_pillar",1),
                new XuShuiChiPar("distance_pillar",0),
                new XuShuiChiPar("diameter_jin",200f),
                new XuShuiChiPar("diameter_chu",250f),
                new XuShuiChiPar("diameter_yi",250f),
                new XuShuiChiPar("diameter_xie",100f),
                new XuShuiChiPar("high_keng",1f),
                new XuShuiChiPar("radius_keng",0.75f),
                new XuShuiChiPar("thickness_keng",0.2f),
                new XuShuiChiPar("foot_up",0.15f)
            };
        /// <summary>
        /// Band 300 to 399 for high 500. This is the lowest band with a nonzero distance_pillar:
        /// number_pillar is 4 and distance_pillar 3.7, while every lower band pairs a count of 0 or
        /// 1 with distance 0.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar300_5 = new XuShuiChiPar[]{
               new XuShuiChiPar("depth", 3.5f),
                new XuShuiChiPar("diameter", 11.1f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.20f),
                new XuShuiChiPar("thickness1",0.20f),
                new XuShuiChiPar("foot_h",0.15f),
                new XuShuiChiPar("foot_ext",0.25f),
                new XuShuiChiPar("foot_int",0.6f),
                new XuShuiChiPar("high1_pillar",0.1f),
                new XuShuiChiPar("high2_pillar",0.30f),
                new XuShuiChiPar("length1_pillar",1.4f),
                new XuShuiChiPar("length2_pillar",1f),
                new XuShuiChiPar("length4_pillar",0.9f),
                new XuShuiChiPar("length5_pillar",1.3f),
                new XuShuiChiPar("number_pillar",4f),
                new XuShuiChiPar("distance_pillar",3.7f),
                new XuShuiChiPar("diameter_jin",250f),
                new XuShuiChiPar("diameter_chu",300f),
                new XuShuiChiPar("diameter_yi",300f),
                new XuShuiChiPar("diameter_xie",150f),
                new XuShuiChiPar("high_keng",1f),
                new XuShuiChiPar("radius_keng",0.75f),
                new XuShuiChiPar("thickness_keng",0.2f),
                new XuShuiChiPar("foot_up",0.15f)
            };
        /// <summary>
        /// Band 300 to 399 for high 1000, identical in every entry to xuShuiChiPar300_5.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar300_1 = new XuShuiChiPar[]{
               new XuShuiChiPar("depth", 3.5f),
                new XuShuiChiPar("diameter", 11.1f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.20f),
                new XuShuiChiPar("thickness1",0.20f),
                new XuShuiChiPar("foot_h",0.15f),
                new XuShuiChiPar("foot_ext",0.25f),
                new XuShuiChiPar("foot_int",0.6f),
                new XuShuiChiPar("high1_pillar",0.1f),
                new XuShuiChiPar("high2_pillar",0.30f),
                new XuShuiChiPar("length1_pillar",1.4f),
                new XuShuiChiPar("length2_pillar",1f),
                new XuShuiChiPar("length4_pillar",0.9f),
                new XuShuiChiPar("length5_pillar",1.3f),
                new XuShuiChiPar("number_pillar",4f),
                new XuShuiChiPar("distance_pillar",3.7f),
                new XuShuiChiPar("diameter_jin",250f),
                new XuShuiChiPar("diameter_chu",300f),
                new XuShuiChiPar("diameter_yi",300f),
                new XuShuiChiPar("diameter_xie",150f),
                new XuShuiChiPar("high_keng",1f),
                new XuShuiChiPar("radius_keng",0.75f),
                new XuShuiChiPar("thickness_keng",0.2f),
                new XuShuiChiPar("foot_up",0.15f)
            };
        /// <summary>
        /// Band 400 to 499 for high 500. number_pillar stays 4 but distance_pillar grows to 4.2,
        /// diameter to 12.6 and high2_pillar to 0.4.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar400_5 = new XuShuiChiPar[]{
               new XuShuiChiPar("depth", 3.5f),
                new XuShuiChiPar("diameter", 12.6f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.20f),
                new XuShuiChiPar("thickness1", 0.2f),
                new XuShuiChiPar("foot_h",0.15f),
                new XuShuiChiPar("foot_ext",0.25f),
                new XuShuiChiPar("foot_int",0.6f),
                new XuShuiChiPar("high1_pillar",0.1f),
                new XuShuiChiPar("high2_pillar",0.4f),
                new XuShuiChiPar("length1_pillar", 1.6f),
                new XuShuiChiPar("length2_pillar",1.2f),
                new XuShuiChiPar("length4_pillar",1.1f),
                new XuShuiChiPar("length5_pillar",1.5f),
                new XuShuiChiPar("number_pillar",4f),
                new XuShuiChiPar("distance_pillar",4.2f),
                new XuShuiChiPar("diameter_jin",250f),
                new XuShuiChiPar("diameter_chu",300f),
                new XuShuiChiPar("diameter_yi",300f),
                new XuShuiChiPar("diameter_xie",150f),
                new XuShuiChiPar("high_keng",1.0f),
                new XuShuiChiPar("radius_keng", 0.75f),
                new XuShuiChiPar("thickness_keng",0.2f),
                new XuShuiChiPar("foot_up",0.15f)
            };
        /// <summary>
        /// Band 400 to 499 for high 1000, matching xuShuiChiPar400_5 entry for entry.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar400_1 = new XuShuiChiPar[]{
               new XuShuiChiPar("depth", 3.5f),
                new XuShuiChiPar("diameter", 12.6f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.20f),
                new XuShuiChiPar("thickness1", 0.2f),
                new XuShuiChiPar("foot_h",0.15f),
                new XuShuiChiPar("foot_ext",0.25f),
                new XuShuiChiPar("foot_int",0.6f),
                new XuShuiChiPar("high1_pillar",0.1f),
                new XuShuiChiPar("high2_pillar",0.4f),
                new XuShuiChiPar("length1_pillar", 1.6f),
                new XuShuiChiPar("length2_pillar",1.2f),
                new XuShuiChiPar("length4_pillar",1.1f),
                new XuShuiChiPar("length5_pillar",1.5f),
                new XuShuiChiPar("number_pillar",4f),
                new XuShuiChiPar("distance_pillar",4.2f),
                new XuShuiChiPar("diameter_jin",250f),
                new XuShuiChiPar("diameter_chu",300f),
                new XuShuiChiPar("diameter_yi",300f),
                new XuShuiChiPar("diameter_xie",150f),
                new XuShuiChiPar("high_keng",1.0f),
                new XuShuiChiPar("radius_keng", 0.75f),
                new XuShuiChiPar("thickness_keng",0.2f),
                new XuShuiChiPar("foot_up",0.15f)
            };
        /// <summary>
        /// Band 500 to 599 for high 500. number_pillar jumps to 9, high_keng to 1.5, radius_keng to
        /// 1.35 and thickness_keng to 0.25, while depth is still 3.5 and foot_h 0.15. The blank
        /// line before the closing brace has no effect on the array.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar500_5 = new XuShuiChiPar[]{
               new XuShuiChiPar("depth", 3.5f),
                new XuShuiChiPar("diameter", 14.06f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.25f),
                new XuShuiChiPar("thickness1", 0.25f),
                new XuShuiChiPar("foot_h",0.15f),
                new XuShuiChiPar("foot_ext",0.25f),
                new XuShuiChiPar("foot_int",0.6f),
                new XuShuiChiPar("high1_pillar",0.13f),
                new XuShuiChiPar("high2_pillar", 0.30f),
                new XuShuiChiPar("length1_pillar",1.4f),
                new XuShuiChiPar("length2_pillar",1f),
                new XuShuiChiPar("length4_pillar",0.9f),
                new XuShuiChiPar("length5_pillar",1.3f),
                new XuShuiChiPar("number_pillar",9f),
                new XuShuiChiPar("distance_pillar",3.6f),
                new XuShuiChiPar("diameter_jin",300f),
                new XuShuiChiPar("diameter_chu",400f),
                new XuShuiChiPar("diameter_yi",400f),
                new XuShuiChiPar("diameter_xie",150f),
                new XuShuiChiPar("high_keng",1.5f),
                new XuShuiChiPar("radius_keng",1.35f),
                new XuShuiChiPar("thickness_keng",0.25f),
                new XuShuiChiPar("foot_up",0.15f)

            };
        /// <summary>
        /// Band 500 to 599 for high 1000, with the same 24 values as xuShuiChiPar500_5.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar500_1 = new XuShuiChiPar[]{
               new XuShuiChiPar("depth", 3.5f),
                new XuShuiChiPar("diameter", 14.06f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.25f),
                new XuShuiChiPar("thickness1", 0.25f),
                new XuShuiChiPar("foot_h",0.15f),
                new XuShuiChiPar("foot_ext",0.25f),
                new XuShuiChiPar("foot_int",0.6f),
                new XuShuiChiPar("high1_pillar",0.13f),
                new XuShuiChiPar("high2_pillar", 0.30f),
                new XuShuiChiPar("length1_pillar",1.4f),
                new XuShuiChiPar("length2_pillar",1f),
                new XuShuiChiPar("length4_pillar",0.9f),
                new XuShuiChiPar("length5_pillar",1.3f),
                new XuShuiChiPar("number_pillar",9f),
                new XuShuiChiPar("distance_pillar",3.6f),
                new XuShuiChiPar("diameter_jin",300f),
                new XuShuiChiPar("diameter_chu",400f),
                new XuShuiChiPar("diameter_yi",400f),
                new XuShuiChiPar("diameter_xie",150f),
                new XuShuiChiPar("high_keng",1.5f),
                new XuShuiChiPar("radius_keng",1.35f),
                new XuShuiChiPar("thickness_keng",0.25f),
                new XuShuiChiPar("foot_up",0.15f)

            };
        /// <summary>
        /// Band 600 to 799 for high 500. From here upward depth is 4 and both foot_h and foot_up
        /// are 0.20, and foot_int doubles from 0.6 to 1.2. In every table foot_up and foot_h hold
        /// equal values, yet they are separate entries, so changing one does not move the other.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar600_5 = new XuShuiChiPar[]
            {
                 new XuShuiChiPar("depth", 4),
                new XuShuiChiPar("diameter", 14.16f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.25f),
                new XuShuiChiPar("thickness1", 0.25f),
                new XuShuiChiPar("foot_h",0.20f),
                new XuShuiChiPar("foot_ext",0.25f),
                new XuShuiChiPar("foot_int",1.2f),
                new XuShuiChiPar("high1_pillar",0.13f),
                new XuShuiChiPar("high2_pillar",0.3f),
                new XuShuiChiPar("length1_pillar",1.4f),
                new XuShuiChiPar("length2_pillar",1),
                new XuShuiChiPar("length4_pillar",0.9f),
                new XuShuiChiPar("length5_pillar",1.3f),
                new XuShuiChiPar("number_pillar",9f),
                new XuShuiChiPar("distance_pillar",3.5f),
                new XuShuiChiPar("diameter_jin",300f),
                new XuShuiChiPar("diameter_chu",400f),
                new XuShuiChiPar("diameter_yi",400f),
                new XuShuiChiPar("diameter_xie",150f),
                new XuShuiChiPar("high_keng",1.5f),
                new XuShuiChiPar("radius_keng",1.35f),
                new XuShuiChiPar("thickness_keng",0.25f),
                new XuShuiChiPar("foot_up",0.20f)
            };
        /// <summary>
        /// Band 600 to 799 for high 1000, equal to xuShuiChiPar600_5 entry for entry. Its diameter
        /// is 14.16, against 14.06 in the 500 band.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar600_1 = new XuShuiChiPar[]
            {
                 new XuShuiChiPar("depth", 4),
                new XuShuiChiPar("diameter", 14.16f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.25f),
                new XuShuiChiPar("thickness1", 0.25f),
                new XuShuiChiPar("foot_h",0.20f),
                new XuShuiChiPar("foot_ext",0.25f),
                new XuShuiChiPar("foot_int",1.2f),
                new XuShuiChiPar("high1_pillar",0.13f),
                new XuShuiChiPar("high2_pillar",0.3f),
                new XuShuiChiPar("length1_pillar",1.4f),
                new XuShuiChiPar("length2_pillar",1),
                new XuShuiChiPar("length4_pillar",0.9f),
                new XuShuiChiPar("length5_pillar",1.3f),
                new XuShuiChiPar("number_pillar",9f),
                new XuShuiChiPar("distance_pillar",3.5f),
                new XuShuiChiPar("diameter_jin",300f),
                new XuShuiChiPar("diameter_chu",400f),
                new XuShuiChiPar("diameter_yi",400f),
                new XuShuiChiPar("diameter_xie",150f),
                new XuShuiChiPar("high_keng",1.5f),
                new XuShuiChiPar("radius_keng",1.35f),
                new XuShuiChiPar("thickness_keng",0.25f),
                new XuShuiChiPar("foot_up",0.20f)
            };
        /// <summary>
        /// Band 800 to 999 for high 500; valume 800 exactly lands here, not in the 600 band.
        /// number_pillar stays 9 with distance_pillar 4.2, and the four diameter_ entries step up
        /// to 400, 500, 500 and 200.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar800_5 = new XuShuiChiPar[]
            {
                 new XuShuiChiPar("depth", 4),
                new XuShuiChiPar("diameter", 16.5f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.25f),
                new XuShuiChiPar("thickness1", 0.25f),
                new XuShuiChiPar("foot_h",0.20f),
                new XuShuiChiPar("foot_ext",0.25f),
                new XuShuiChiPar("foot_int",1.23f),
                new XuShuiChiPar("high1_pillar",0.13f),
                new XuShuiChiPar("high2_pillar",0.35f),
                new XuShuiChiPar("length1_pillar",1.6f),
                new XuShuiChiPar("length2_pillar",1.1f),
                new XuShuiChiPar("length4_pillar",1f),
                new XuShuiChiPar("length5_pillar",1.5f),
                new XuShuiChiPar("number_pillar",9f),
                new XuShuiChiPar("distance_pillar",4.2f),
                new XuShuiChiPar("diameter_jin",400f),
                new XuShuiChiPar("diameter_chu",500f),
                new XuShuiChiPar("diameter_yi",500f),
                new XuShuiChiPar("diameter_xie",200f),
                new XuShuiChiPar("high_keng",1.5f),
                new XuShuiChiPar("radius_keng",1.35f),
                new XuShuiChiPar("thickness_keng",0.25f),
                new XuShuiChiPar("foot_up",0.20f)
            };
        /// <summary>
        /// Band 800 to 999 for high 1000, identical to xuShuiChiPar800_5.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar800_1 = new XuShuiChiPar[]
            {
                 new XuShuiChiPar("depth", 4),
                new XuShuiChiPar("diameter", 16.5f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.25f),
                new XuShuiChiPar("thickness1", 0.25f),
                new XuShuiChiPar("foot_h",0.20f),
                new XuShuiChiPar("foot_ext",0.25f),
                new XuShuiChiPar("foot_int",1.23f),
                new XuShuiChiPar("high1_pillar",0.13f),
                new XuShuiChiPar("high2_pillar",0.35f),
                new XuShuiChiPar("length1_pillar",1.6f),
                new XuShuiChiPar("length2_pillar",1.1f),
                new XuShuiChiPar("length4_pillar",1f),
                new XuShuiChiPar("length5_pillar",1.5f),
                new XuShuiChiPar("number_pillar",9f),
                new XuShuiChiPar("distance_pillar",4.2f),
                new XuShuiChiPar("diameter_jin",400f),
                new XuShuiChiPar("diameter_chu",500f),
                new XuShuiChiPar("diameter_yi",500f),
                new XuShuiChiPar("diameter_xie",200f),
                new XuShuiChiPar("high_keng",1.5f),
                new XuShuiChiPar("radius_keng",1.35f),
                new XuShuiChiPar("thickness_keng",0.25f),
                new XuShuiChiPar("foot_up",0.20f)
            };
        /// <summary>
        /// Band 1000 to 1499 for high 500. number_pillar is 16 and distance_pillar 3.75, and the
        /// pillar heights and lengths return to the values used in the 500 and 600 bands.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar1000_5 = new XuShuiChiPar[]
            {
                 new XuShuiChiPar("depth", 4),
                new XuShuiChiPar("diameter", 18.75f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.25f),
                new XuShuiChiPar("thickness1", 0.25f),
                new XuShuiChiPar("foot_h",0.20f),
                new XuShuiChiPar("foot_ext",0.25f),
                new XuShuiChiPar("foot_int",1.23f),
                new XuShuiChiPar("high1_pillar",0.13f),
                new XuShuiChiPar("high2_pillar",0.3f),
                new XuShuiChiPar("length1_pillar",1.4f),
                new XuShuiChiPar("length2_pillar",1),
                new XuShuiChiPar("length4_pillar",0.9f),
                new XuShuiChiPar("length5_pillar",1.3f),
                new XuShuiChiPar("number_pillar",16f),
                new XuShuiChiPar("distance_pillar",3.75f),
                new XuShuiChiPar("diameter_jin",400f),
                new XuShuiChiPar("diameter_chu",500f),
                new XuShuiChiPar("diameter_yi",500f),
                new XuShuiChiPar("diameter_xie",200f),
                new XuShuiChiPar("high_keng",1.5f),
                new XuShuiChiPar("radius_keng",1.35f),
                new XuShuiChiPar("thickness_keng",0.25f),
                new XuShuiChiPar("foot_up",0.20f)
                
            };
        /// <summary>
        /// Band 1000 to 1499 for high 1000, with the same 24 values as xuShuiChiPar1000_5.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar1000_1 = new XuShuiChiPar[]
            {
                 new XuShuiChiPar("depth", 4),
                new XuShuiChiPar("diameter", 18.75f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.25f),
                new XuShuiChiPar("thickness1", 0.25f),
                new XuShuiChiPar("foot_h",0.20f),
                new XuShuiChiPar("foot_ext",0.25f),
                new XuShuiChiPar("foot_int",1.23f),
                new XuShuiChiPar("high1_pillar",0.13f),
                new XuShuiChiPar("high2_pillar",0.3f),
                new XuShuiChiPar("length1_pillar",1.4f),
                new XuShuiChiPar("length2_pillar",1),
                new XuShuiChiPar("length4_pillar",0.9f),
                new XuShuiChiPar("length5_pillar",1.3f),
                new XuShuiChiPar("number_pillar",16f),
                new XuShuiChiPar("distance_pillar",3.75f),
                new XuShuiChiPar("diameter_jin",400f),
                new XuShuiChiPar("diameter_chu",500f),
                new XuShuiChiPar("diameter_yi",500f),
                new XuShuiChiPar("diameter_xie",200f),
                new XuShuiChiPar("high_keng",1.5f),
                new XuShuiChiPar("radius_keng",1.35f),
                new XuShuiChiPar("thickness_keng",0.25f),
                new XuShuiChiPar("foot_up",0.20f)
            };
        /// <summary>
        /// Band 1500 to 1999 for high 500. number_pillar is 21 and distance_pillar 3.7, foot_ext
        /// rises to 0.3 and foot_int to 1.25. The four diameter_ entries are all 500, written as
        /// int literals that convert to float.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar1500_5 = new XuShuiChiPar[]
            {
                new XuShuiChiPar("depth", 4),
                new XuShuiChiPar("diameter", 22.2f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.25f),
                new XuShuiChiPar("thickness1", 0.25f),
                new XuShuiChiPar("foot_h",0.20f),
                new XuShuiChiPar("foot_ext",0.3f),
                new XuShuiChiPar("foot_int",1.25f),
                new XuShuiChiPar("high1_pillar",0.13f),
                new XuShuiChiPar("high2_pillar",0.30f),
                new XuShuiChiPar("length1_pillar",1.4f),
                new XuShuiChiPar("length2_pillar",1),
                new XuShuiChiPar("length4_pillar",0.9f),
                new XuShuiChiPar("length5_pillar",1.3f),
                new XuShuiChiPar("number_pillar",21f),
                new XuShuiChiPar("distance_pillar",3.7f),
                new XuShuiChiPar("diameter_jin",500),
                new XuShuiChiPar("diameter_chu",500),
                new XuShuiChiPar("diameter_yi",500),
                new XuShuiChiPar("diameter_xie",500),
                new XuShuiChiPar("high_keng",1.5f),
                new XuShuiChiPar("radius_keng",1.35f),
                new XuShuiChiPar("thickness_keng",0.25f),
                new XuShuiChiPar("foot_up",0.20f)
            };
        /// <summary>
        /// Band 1500 to 1999 for high 1000, matching xuShuiChiPar1500_5 entry for entry.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar1500_1 = new XuShuiChiPar[]
            {
                new XuShuiChiPar("depth", 4),
                new XuShuiChiPar("diameter", 22.2f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.25f),
                new XuShuiChiPar("thickness1", 0.25f),
                new XuShuiChiPar("foot_h",0.20f),
                new XuShuiChiPar("foot_ext",0.3f),
                new XuShuiChiPar("foot_int",1.25f),
                new XuShuiChiPar("high1_pillar",0.13f),
                new XuShuiChiPar("high2_pillar",0.30f),
                new XuShuiChiPar("length1_pillar",1.4f),
                new XuShuiChiPar("length2_pillar",1),
                new XuShuiChiPar("length4_pillar",0.9f),
                new XuShuiChiPar("length5_pillar",1.3f),
                new XuShuiChiPar("number_pillar",21f),
                new XuShuiChiPar("distance_pillar",3.7f),
                new XuShuiChiPar("diameter_jin",500),
                new XuShuiChiPar("diameter_chu",500),
                new XuShuiChiPar("diameter_yi",500),
                new XuShuiChiPar("diameter_xie",500),
                new XuShuiChiPar("high_keng",1.5f),
                new XuShuiChiPar("radius_keng",1.35f),
                new XuShuiChiPar("thickness_keng",0.25f),
                new XuShuiChiPar("foot_up",0.20f)
            };
        /// <summary>
        /// Open-ended top band for high 500: any valume from 2000 up, including int.MaxValue,
        /// returns this table. It has the largest diameter, 26.7, number_pillar 32 with
        /// distance_pillar 3.8, and foot_ext 0.35.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar2000_5 = new XuShuiChiPar[]
            {
                 new XuShuiChiPar("depth", 4),
                new XuShuiChiPar("diameter", 26.7f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.25f),
                new XuShuiChiPar("thickness1", 0.25f),
                new XuShuiChiPar("foot_h",0.20f),
                new XuShuiChiPar("foot_ext",0.35f),
                new XuShuiChiPar("foot_int",1.25f),
                new XuShuiChiPar("high1_pillar",0.13f),
                new XuShuiChiPar("high2_pillar",0.35f),
                new XuShuiChiPar("length1_pillar",1.5f),
                new XuShuiChiPar("length2_pillar",1.1f),
                new XuShuiChiPar("length4_pillar",1f),
                new XuShuiChiPar("length5_pillar",1.4f),
                new XuShuiChiPar("number_pillar",32f),
                new XuShuiChiPar("distance_pillar",3.8f),
                new XuShuiChiPar("diameter_jin",600f),
                new XuShuiChiPar("diameter_chu",700f),
                new XuShuiChiPar("diameter_yi",700f),
                new XuShuiChiPar("diameter_xie",300f),
                new XuShuiChiPar("high_keng",1.5f),
                new XuShuiChiPar("radius_keng",1.35f),
                new XuShuiChiPar("thickness_keng",0.25f),
                new XuShuiChiPar("foot_up",0.20f)
            };
        /// <summary>
        /// Open-ended top band for high 1000, identical in every entry to xuShuiChiPar2000_5, so
        /// from 2000 up the high argument only decides which of two equal tables is shared with the
        /// caller.
        /// </summary>
        private XuShuiChiPar[] xuShuiChiPar2000_1 = new XuShuiChiPar[]
            {
                 new XuShuiChiPar("depth", 4),
                new XuShuiChiPar("diameter", 26.7f),
                new XuShuiChiPar("high1", 0.18f),
                new XuShuiChiPar("high2", 0.25f),
                new XuShuiChiPar("thickness1", 0.25f),
                new XuShuiChiPar("foot_h",0.20f),
                new XuShuiChiPar("foot_ext",0.35f),
                new XuShuiChiPar("foot_int",1.25f),
                new XuShuiChiPar("high1_pillar",0.13f),
                new XuShuiChiPar("high2_pillar",0.35f),
                new XuShuiChiPar("length1_pillar",1.5f),
                new XuShuiChiPar("length2_pillar",1.1f),
                new XuShuiChiPar("length4_pillar",1f),
                new XuShuiChiPar("length5_pillar",1.4f),
                new XuShuiChiPar("number_pillar",32f),
                new XuShuiChiPar("distance_pillar",3.8f),
                new XuShuiChiPar("diameter_jin",600f),
                new XuShuiChiPar("diameter_chu",700f),
                new XuShuiChiPar("diameter_yi",700f),
                new XuShuiChiPar("diameter_xie",300f),
                new XuShuiChiPar("high_keng",1.5f),
                new XuShuiChiPar("radius_keng",1.35f),
                new XuShuiChiPar("thickness_keng",0.25f),
                new XuShuiChiPar("foot_up",0.20f)
            };
    }
}
