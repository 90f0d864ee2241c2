/*
 * Maps a diameter, and for most kinds a PN value, to a fixed list of named float values for one of
 * five kinds: zhaFa, jianYaFa, dieFa, shuiBiao and zhiHuiFa. Every table is an instance-field
 * array of GuanDaoPar name/value pairs, built when a GuanDaoFactroy is constructed, and the public
 * methods only read those arrays. A method that takes PN first picks a PN band, then walks an
 * else-if ladder of diameter bands whose upper bounds are inclusive, and finally wraps the chosen
 * array in a new List. The factory itself never changes between calls, but the returned GuanDaoPar
 * objects are the same instances the tables hold, so every caller of one factory shares them.
 */
namespace Bim.Component
{

    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Holds every lookup table as an instance field, so each new GuanDaoFactroy allocates its own
    /// GuanDaoPar objects through the field initializers before any method can run; two factories
    /// never share entries, while two calls on one factory do. The five public methods are
    /// independent: none calls another or depends on an earlier call, so they can be used in any
    /// order. The first entries of each table carry kind-specific names such as length_zhaFa or
    /// length_dieFa, so a lookup by name in a result depends on which method built it.
    /// </summary>
    public class GuanDaoFactroy
    {

        #region 阀门参数工厂

        /// <summary>
        /// Named float pair used as one entry in every table. Both members are read-write, so any
        /// holder of an entry handed out by a factory method can rename or revalue it. Because the
        /// tables give out their own instances rather than copies, such a change persists in this
        /// factory and shows up in later calls that pick the same table. The class defines no
        /// Equals override, so two entries with the same Name and Value are still distinct objects.
        /// </summary>
        public class GuanDaoPar
        {
            /// <summary>
            /// Backing store for Name; written only through the property, including from the
            /// constructor.
            /// </summary>
            private string name;
            /// <summary>
            /// Backing store for Value; it starts at the value passed to the constructor and
            /// changes only if some holder sets Value.
            /// </summary>
            private float val;
            /// <summary>
            /// Routes both arguments through the property setters rather than the fields, so any
            /// check later added to a setter also applies to the table entries built at
            /// construction. A null name is stored as given; nothing here rejects it. Every table
            /// in this class passes a non-null literal name and a float literal.
            /// </summary>
            public GuanDaoPar(string name, float val)
            {
                this.Name = name;
                this.Value = val;
            }
            /// <summary>
            /// The names DN_edge, thickness_jieKou and thickness_guanBi recur across all five
            /// kinds, while the remaining names carry a kind suffix such as _zhaFa or _shuiBiao.
            /// Within a single table each name appears once, so a name lookup on a returned list
            /// finds at most one entry.
            /// </summary>
            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }
            /// <summary>
            /// Read-write float, so the tables can be altered at run time through any entry a
            /// method returns. Example: setting Value to 140 on the length_zhaFa entry from
            /// ZhaFaParFactroy(15, 1.6f) makes the next identical call on the same factory report
            /// 140 instead of 130.
            /// </summary>
            public float Value
            {
                get
                {
                    return this.val;
                }
                set
                {
                    this.val = value;
                }
            }
        }

        /// <summary>
        /// 闸阀参数工厂
        /// </summary>
        public List<GuanDaoPar> ZhaFaParFactroy(int diameter, float PN)
        {
            // Starting value only. Every real PN falls into exactly one of the five bands below,
            // and every diameter reaches an assignment inside its band, so this twenty-slot array
            // is replaced on all ordinary input. A PN of float.NaN fails every comparison, so the
            // array survives and the method returns a list of twenty null entries.
            GuanDaoPar[] arr = new GuanDaoPar[20];
            // The PN bands are tested from lowest upward with inclusive upper bounds, so 2.5
            // itself picks the _25 tables; zero and negative PN also land here. This band has the
            // widest ladder of the method, reaching 600.
            if (PN <= 2.5f)
            {
                // Catches 15 and everything below it, including zero and negative diameters, so
                // even a diameter of 0 selects a table in this band.
                if (diameter <= 15)
                {
                    // Example: diameter 15 at PN 1.6 returns zhaFa15_25, whose length_zhaFa is 130
                    // and DN_edge 95.
                    arr = zhaFa15_25;
                }
                else if (diameter > 15 && diameter <= 20)
                {
                    // Each rung's lower-bound test repeats what the failed rung above already
                    // ruled out, so the bands are (15,20], (20,25] and so on. Example: a diameter
                    // of 18 fails the first test, passes here, and gets zhaFa20_25, whose
                    // length_zhaFa is 150.
                    arr = zhaFa20_25;
                }
                else if (diameter > 20 && diameter <= 25)
                {
                    arr = zhaFa25_25;
                }
                else if (diameter > 25 && diameter <= 32)
                {
                    arr = zhaFa32_25;
                }
                else if (diameter > 32 && diameter <= 40)
                {
                    // A diameter between listed sizes rounds up: 33 is just above 32, so it reads
                    // zhaFa40_25 (length_zhaFa 200) rather than zhaFa32_25 (length_zhaFa 180).
                    arr = zhaFa40_25;
                }
                else if (diameter > 40 && diameter <= 50)
                {
                    arr = zhaFa50_25;
                }
                else if (diameter > 50 && diameter <= 65)
                {
                    arr = zhaFa65_25;
                }
                else if (diameter > 65 && diameter <= 80)
                {
                    arr = zhaFa80_25;
                }
                else if (diameter > 80 && diameter <= 100)
                {
                    // Example: diameter 90 is above 80 and at most 100, so it reads zhaFa100_25
                    // with length_zhaFa 300 and high_zhaFa 502.
                    arr = zhaFa100_25;
                }
                else if (diameter > 100 && diameter <= 125)
                {
                    arr = zhaFa125_25;
                }
                else if (diameter > 125 && diameter <= 150)
                {
                    arr = zhaFa150_25;
                }
                else if (diameter > 150 && diameter <= 200)
                {
                    // Diameters 151 through 200 read zhaFa200_25; a diameter of 160 therefore
                    // reports high_zhaFa 820 and thickness_guanBi 260.
                    arr = zhaFa200_25;
                }
                else if (diameter > 200 && diameter <= 250)
                {
                    arr = zhaFa250_25;
                }
                else if (diameter > 250 && diameter <= 300)
                {
                    arr = zhaFa300_25;
                }
                else if (diameter > 300 && diameter <= 350)
                {
                    arr = zhaFa350_25;
                }
                else if (diameter > 350 && diameter <= 400)
                {
                    arr = zhaFa400_25;
                }
                else if (diameter > 400 && diameter <= 450)
                {
                    // Only this PN band lists 450, 500 and 600; the same diameters in any higher
                    // band land in that band's fallback branch and get its 15 table.
                    arr = zhaFa450_25;
                }
                else if (diameter > 450 && diameter <= 500)
                {
                    arr = zhaFa500_25;
                }
                else if (diameter > 500 && diameter <= 600)
                {
                    // Top rung of this band's ladder: every diameter from 501 through 600 maps to
                    // zhaFa600_25.
                    arr = zhaFa600_25;
                }
                else
                {
                    // Diameters above 600 drop to the smallest table rather than the largest: a
                    // call with diameter 700 and PN 1.6 returns zhaFa15_25, so length_zhaFa reads
                    // 130, not 800. Every PN band of this method ends in the same kind of branch,
                    // though each band stops at a different size.
                    arr = zhaFa15_25;
                }

            }
            else if (PN > 2.5f && PN <= 4f)
            {
                // Reached for PN above 2.5 up to and including 4, for example PN 3.2. This band
                // has tables only up to 400, so its ladder ends sooner than the one above.
                if (diameter <= 15)
                {
                    // Example: diameter 15 at PN 4 returns zhaFa15_40, whose high_zhaFa is 236
                    // against 170 for the same diameter at PN 2.5; the other four entries are
                    // equal.
                    arr = zhaFa15_40;
                }
                else if (diameter > 15 && diameter <= 20)
                {
                    arr = zhaFa20_40;
                }
                else if (diameter > 20 && diameter <= 25)
                {
                    arr = zhaFa25_40;
                }
                else if (diameter > 25 && diameter <= 32)
                {
                    arr = zhaFa32_40;
                }
                else if (diameter > 32 && diameter <= 40)
                {
                    arr = zhaFa40_40;
                }
                else if (diameter > 40 && diameter <= 50)
                {
                    arr = zhaFa50_40;
                }
                else if (diameter > 50 && diameter <= 65)
                {
                    arr = zhaFa65_40;
                }
                else if (diameter > 65 && diameter <= 80)
                {
                    arr = zhaFa80_40;
                }
                else if (diameter > 80 && diameter <= 100)
                {
                    // Example: diameter 100 at PN 4 reads zhaFa100_40, giving length_zhaFa 350 and
                    // high_zhaFa 551, against 300 and 502 at PN 2.5.
                    arr = zhaFa100_40;
                }
                else if (diameter > 100 && diameter <= 125)
                {
                    arr = zhaFa125_40;
                }
                else if (diameter > 125 && diameter <= 150)
                {
                    arr = zhaFa150_40;
                }
                else if (diameter > 150 && diameter <= 200)
                {
                    arr = zhaFa200_40;
                }
                else if (diameter > 200 && diameter <= 250)
                {
                    arr = zhaFa250_40;
                }
                else if (diameter > 250 && diameter <= 300)
                {
                    arr = zhaFa300_40;
                }
                else if (diameter > 300 && diameter <= 350)
                {
                    arr = zhaFa350_40;
                }
                else if (diameter > 350 && diameter <= 400)
                {
                    // Largest table in this band; diameters 351 through 400 map here.
                    arr = zhaFa400_40;
                }
                else
                {
                    // Above 400 the band falls back to zhaFa15_40: diameter 450 at PN 4 gives
                    // length_zhaFa 130 and high_zhaFa 236, even though the PN 2.5 band lists a 450
                    // table.
                    arr = zhaFa15_40;
                }

            }
            else if (PN > 4f && PN <= 6.4f)
            {
                if (diameter <= 15)
                {
                    // PN above 4 through 6.4 selects the _64 tables, which stop at 300. Example:
                    // diameter 10 at PN 6.4 gives zhaFa15_64, with length_zhaFa 170 and DN_edge
                    // 40.
                    arr = zhaFa15_64;
                }
                else if (diameter > 15 && diameter <= 20)
                {
                    arr = zhaFa20_64;
                }
                else if (diameter > 20 && diameter <= 25)
                {
                    arr = zhaFa25_64;
                }
                else if (diameter > 25 && diameter <= 32)
                {
                    arr = zhaFa32_64;
                }
                else if (diameter > 32 && diameter <= 40)
                {
                    arr = zhaFa40_64;
                }
                else if (diameter > 40 && diameter <= 50)
                {
                    arr = zhaFa50_64;
                }
                else if (diameter > 50 && diameter <= 65)
                {
                    arr = zhaFa65_64;
                }
                else if (diameter > 65 && diameter <= 80)
                {
                    arr = zhaFa80_64;
                }
                else if (diameter > 80 && diameter <= 100)
                {
                    arr = zhaFa100_64;
                }
                else if (diameter > 100 && diameter <= 125)
                {
                    arr = zhaFa125_64;
                }
                else if (diameter > 125 && diameter <= 150)
                {
                    arr = zhaFa150_64;
                }
                else if (diameter > 150 && diameter <= 200)
                {
                    arr = zhaFa200_64;
                }
                else if (diameter > 200 && diameter <= 250)
                {
                    arr = zhaFa250_64;
                }
                else if (diameter > 250 && diameter <= 300)
                {
                    // Diameters 251 through 300 form the last listed band for PN above 4 through
                    // 6.4.
                    arr = zhaFa300_64;
                }
                else
                {
                    // Diameters above 300 fall back to zhaFa15_64, so 350 at PN 5 returns
                    // length_zhaFa 170 and high_zhaFa 290.
                    arr = zhaFa15_64;
                }

            }
            else if (PN > 6.4f && PN <= 10f)
            {
                if (diameter <= 15)
                {
                    // PN above 6.4 through 10 uses the _100 tables, which list the same sizes as
                    // the _64 ones. Example: diameter 15 at PN 10 reads zhaFa15_100, equal entry
                    // for entry to zhaFa15_64.
                    arr = zhaFa15_100;
                }
                else if (diameter > 15 && diameter <= 20)
                {
                    arr = zhaFa20_100;
                }
                else if (diameter > 20 && diameter <= 25)
                {
                    arr = zhaFa25_100;
                }
                else if (diameter > 25 && diameter <= 32)
                {
                    arr = zhaFa32_100;
                }
                else if (diameter > 32 && diameter <= 40)
                {
                    arr = zhaFa40_100;
                }
                else if (diameter > 40 && diameter <= 50)
                {
                    // Example: diameter 50 at PN 8 reads zhaFa50_100, whose high_zhaFa of 490 is
                    // above the 370 of zhaFa50_64, while length_zhaFa stays 250 in both.
                    arr = zhaFa50_100;
                }
                else if (diameter > 50 && diameter <= 65)
                {
                    arr = zhaFa65_100;
                }
                else if (diameter > 65 && diameter <= 80)
                {
                    arr = zhaFa80_100;
                }
                else if (diameter > 80 && diameter <= 100)
                {
                    arr = zhaFa100_100;
                }
                else if (diameter > 100 && diameter <= 125)
                {
                    arr = zhaFa125_100;
                }
                else if (diameter > 125 && diameter <= 150)
                {
                    arr = zhaFa150_100;
                }
                else if (diameter > 150 && diameter <= 200)
                {
                    arr = zhaFa200_100;
                }
                else if (diameter > 200 && diameter <= 250)
                {
                    arr = zhaFa250_100;
                }
                else if (diameter > 250 && diameter <= 300)
                {
                    arr = zhaFa300_100;
                }
                else
                {
                    // Diameters above 300 fall back to zhaFa15_100, for example 400 at PN 8 gives
                    // length_zhaFa 170.
                    arr = zhaFa15_100;
                }
            }
            else if (PN > 10f)
            {
                // PN above 10 has no tables of its own: this ladder is identical to the previous
                // band's, so PN 16 and PN 10 return the same _100 table for any diameter.
                if (diameter <= 15)
                {
                    // Example: diameter 15 at PN 25 reads zhaFa15_100, the same table PN 8 would
                    // give.
                    arr = zhaFa15_100;
                }
                else if (diameter > 15 && diameter <= 20)
                {
                    arr = zhaFa20_100;
                }
                else if (diameter > 20 && diameter <= 25)
                {
                    arr = zhaFa25_100;
                }
                else if (diameter > 25 && diameter <= 32)
                {
                    arr = zhaFa32_100;
                }
                else if (diameter > 32 && diameter <= 40)
                {
                    arr = zhaFa40_100;
                }
                else if (diameter > 40 && diameter <= 50)
                {
                    arr = zhaFa50_100;
                }
                else if (diameter > 50 && diameter <= 65)
                {
                    arr = zhaFa65_100;
                }
                else if (diameter > 65 && diameter <= 80)
                {
                    arr = zhaFa80_100;
                }
                else if (diameter > 80 && diameter <= 100)
                {
                    arr = zhaFa100_100;
                }
                else if (diameter > 100 && diameter <= 125)
                {
                    arr = zhaFa125_100;
                }
                else if (diameter > 125 && diameter <= 150)
                {
                    arr = zhaFa150_100;
                }
                else if (diameter > 150 && diameter <= 200)
                {
                    arr = zhaFa200_100;
                }
                else if (diameter > 200 && diameter <= 250)
                {
                    arr = zhaFa250_100;
                }
                else if (diameter > 250 && diameter <= 300)
                {
                    // Diameters 251 through 300 at PN above 10 read zhaFa300_100, as in the 6.4 to
                    // 10 band.
                    arr = zhaFa300_100;
                }
                else
                {
                    // Same fallback as in the 6.4 to 10 band: diameters over 300 return
                    // zhaFa15_100.
                    arr = zhaFa15_100;
                }
            }

            // Builds a new List from the chosen array, so adding, removing or reordering items in
            // the result leaves the table untouched; the GuanDaoPar items are the table's own
            // objects, so setting Name or Value on one does change it. Every zhaFa table has five
            // entries in the fixed order length_zhaFa, high_zhaFa, DN_edge, thickness_jieKou,
            // thickness_guanBi.
            return new List<GuanDaoPar>(arr);


        }
        //25
        GuanDaoPar[] zhaFa15_25 ={ new GuanDaoPar("length_zhaFa",130f),new GuanDaoPar("high_zhaFa",170f),
                                    new GuanDaoPar("DN_edge",95f),new GuanDaoPar("thickness_jieKou",14f),
                                    new GuanDaoPar("thickness_guanBi",40f)};
        /// <summary>
        /// The _25 group shares one layout, and down its rows length_zhaFa, high_zhaFa, DN_edge and
        /// thickness_guanBi all grow with the size, while thickness_jieKou never falls (it is 16 in
        /// both this row and the 25 row).
        /// </summary>
        GuanDaoPar[] zhaFa20_25 ={ new GuanDaoPar("length_zhaFa",150f),new GuanDaoPar("high_zhaFa",190f),
                                    new GuanDaoPar("DN_edge",105f),new GuanDaoPar("thickness_jieKou",16f),
                                    new GuanDaoPar("thickness_guanBi",51f)};
        GuanDaoPar[] zhaFa25_25 ={ new GuanDaoPar("length_zhaFa",160f),new GuanDaoPar("high_zhaFa",205f),
                                    new GuanDaoPar("DN_edge",115f),new GuanDaoPar("thickness_jieKou",16f),
                                    new GuanDaoPar("thickness_guanBi",58f)};
        /// <summary>
        /// thickness_guanBi in the _25 tables recurs, size for size, in the _40, _64 and _100
        /// tables of this method, for example 66 in every 32 table.
        /// </summary>
        GuanDaoPar[] zhaFa32_25 ={ new GuanDaoPar("length_zhaFa",180f),new GuanDaoPar("high_zhaFa",270f),
                                    new GuanDaoPar("DN_edge",140f),new GuanDaoPar("thickness_jieKou",18f),
                                    new GuanDaoPar("thickness_guanBi",66f)};
        GuanDaoPar[] zhaFa40_25 ={ new GuanDaoPar("length_zhaFa",200f),new GuanDaoPar("high_zhaFa",300f),
                                    new GuanDaoPar("DN_edge",150f),new GuanDaoPar("thickness_jieKou",18f),
                                    new GuanDaoPar("thickness_guanBi",76f)};
        GuanDaoPar[] zhaFa50_25 ={ new GuanDaoPar("length_zhaFa",250f),new GuanDaoPar("high_zhaFa",358f),
                                    new GuanDaoPar("DN_edge",165f),new GuanDaoPar("thickness_jieKou",20f),
                                    new GuanDaoPar("thickness_guanBi",88f)};
        GuanDaoPar[] zhaFa65_25 ={ new GuanDaoPar("length_zhaFa",265f),new GuanDaoPar("high_zhaFa",375f),
                                    new GuanDaoPar("DN_edge",185f),new GuanDaoPar("thickness_jieKou",22f),
                                    new GuanDaoPar("thickness_guanBi",110f)};
        GuanDaoPar[] zhaFa80_25 ={ new GuanDaoPar("length_zhaFa",280f),new GuanDaoPar("high_zhaFa",433f),
                                    new GuanDaoPar("DN_edge",200f),new GuanDaoPar("thickness_jieKou",24f),
                                    new GuanDaoPar("thickness_guanBi",121f)};
        GuanDaoPar[] zhaFa100_25 ={ new GuanDaoPar("length_zhaFa",300f),new GuanDaoPar("high_zhaFa",502f),
                                    new GuanDaoPar("DN_edge",235f),new GuanDaoPar("thickness_jieKou",24f),
                                    new GuanDaoPar("thickness_guanBi",150f)};
        GuanDaoPar[] zhaFa125_25 ={ new GuanDaoPar("length_zhaFa",325f),new GuanDaoPar("high_zhaFa",612f),
                                    new GuanDaoPar("DN_edge",270f),new GuanDaoPar("thickness_jieKou",26f),
                                    new GuanDaoPar("thickness_guanBi",176f)};
        GuanDaoPar[] zhaFa150_25 ={ new GuanDaoPar("length_zhaFa",350f),new GuanDaoPar("high_zhaFa",676f),
                                    new GuanDaoPar("DN_edge",300f),new GuanDaoPar("thickness_jieKou",28f),
                                    new GuanDaoPar("thickness_guanBi",204f)};
        GuanDaoPar[] zhaFa200_25 ={ new GuanDaoPar("length_zhaFa",400f),new GuanDaoPar("high_zhaFa",820f),
                                    new GuanDaoPar("DN_edge",360f),new GuanDaoPar("thickness_jieKou",30f),
                                    new GuanDaoPar("thickness_guanBi",260f)};
        GuanDaoPar[] zhaFa250_25 ={ new GuanDaoPar("length_zhaFa",450f),new GuanDaoPar("high_zhaFa",969f),
                                    new GuanDaoPar("DN_edge",425f),new GuanDaoPar("thickness_jieKou",32f),
                                    new GuanDaoPar("thickness_guanBi",313f)};
        GuanDaoPar[] zhaFa300_25 ={ new GuanDaoPar("length_zhaFa",500f),new GuanDaoPar("high_zhaFa",1142f),
                                    new GuanDaoPar("DN_edge",485f),new GuanDaoPar("thickness_jieKou",34f),
                                    new GuanDaoPar("thickness_guanBi",364f)};
        GuanDaoPar[] zhaFa350_25 ={ new GuanDaoPar("length_zhaFa",550f),new GuanDaoPar("high_zhaFa",1280f),
                                    new GuanDaoPar("DN_edge",555f),new GuanDaoPar("thickness_jieKou",38f),
                                    new GuanDaoPar("thickness_guanBi",422f)};
        GuanDaoPar[] zhaFa400_25 ={ new GuanDaoPar("length_zhaFa",600f),new GuanDaoPar("high_zhaFa",1452f),
                                    new GuanDaoPar("DN_edge",620f),new GuanDaoPar("thickness_jieKou",40f),
                                    new GuanDaoPar("thickness_guanBi",474f)};
        GuanDaoPar[] zhaFa450_25 ={ new GuanDaoPar("length_zhaFa",650f),new GuanDaoPar("high_zhaFa",1541f),
                                    new GuanDaoPar("DN_edge",670f),new GuanDaoPar("thickness_jieKou",46f),
                                    new GuanDaoPar("thickness_guanBi",524f)};
        GuanDaoPar[] zhaFa500_25 ={ new GuanDaoPar("length_zhaFa",700f),new GuanDaoPar("high_zhaFa",1676f),
                                    new GuanDaoPar("DN_edge",730f),new GuanDaoPar("thickness_jieKou",48f),
                                    new GuanDaoPar("thickness_guanBi",574f)};
        /// <summary>
        /// Only the PN 2.5 band reaches this table, for diameters 501 through 600; larger diameters
        /// in that band go to zhaFa15_25 instead.
        /// </summary>
        GuanDaoPar[] zhaFa600_25 ={ new GuanDaoPar("length_zhaFa",800f),new GuanDaoPar("high_zhaFa",1874f),
                                    new GuanDaoPar("DN_edge",840f),new GuanDaoPar("thickness_jieKou",48f),
                                    new GuanDaoPar("thickness_guanBi",674f)};
        //40
        GuanDaoPar[] zhaFa15_40 ={ new GuanDaoPar("length_zhaFa",130f),new GuanDaoPar("high_zhaFa",236f),
                                    new GuanDaoPar("DN_edge",95f),new GuanDaoPar("thickness_jieKou",14f),
                                    new GuanDaoPar("thickness_guanBi",40f)};
        /// <summary>
        /// Up to the 150 table the _40 group keeps the DN_edge, thickness_jieKou and
        /// thickness_guanBi of the _25 group and differs mainly in high_zhaFa, for example 256 here
        /// against 190 in zhaFa20_25.
        /// </summary>
        GuanDaoPar[] zhaFa20_40 ={ new GuanDaoPar("length_zhaFa",150f),new GuanDaoPar("high_zhaFa",256f),
                                    new GuanDaoPar("DN_edge",105f),new GuanDaoPar("thickness_jieKou",16f),
                                    new GuanDaoPar("thickness_guanBi",51f)};
        GuanDaoPar[] zhaFa25_40 ={ new GuanDaoPar("length_zhaFa",160f),new GuanDaoPar("high_zhaFa",275f),
                                    new GuanDaoPar("DN_edge",115f),new GuanDaoPar("thickness_jieKou",16f),
                                    new GuanDaoPar("thickness_guanBi",58f)};
        GuanDaoPar[] zhaFa32_40 ={ new GuanDaoPar("length_zhaFa",180f),new GuanDaoPar("high_zhaFa",285f),
                                    new GuanDaoPar("DN_edge",140f),new GuanDaoPar("thickness_jieKou",18f),
                                    new GuanDaoPar("thickness_guanBi",66f)};
        GuanDaoPar[] zhaFa40_40 ={ new GuanDaoPar("length_zhaFa",200f),new GuanDaoPar("high_zhaFa",320f),
                                    new GuanDaoPar("DN_edge",150f),new GuanDaoPar("thickness_jieKou",18f),
                                    new GuanDaoPar("thickness_guanBi",76f)};
        GuanDaoPar[] zhaFa50_40 ={ new GuanDaoPar("length_zhaFa",250f),new GuanDaoPar("high_zhaFa",371f),
                                    new GuanDaoPar("DN_edge",165f),new GuanDaoPar("thickness_jieKou",20f),
                                    new GuanDaoPar("thickness_guanBi",88f)};
        GuanDaoPar[] zhaFa65_40 ={ new GuanDaoPar("length_zhaFa",280f),new GuanDaoPar("high_zhaFa",393f),
                                    new GuanDaoPar("DN_edge",185f),new GuanDaoPar("thickness_jieKou",22f),
                                    new GuanDaoPar("thickness_guanBi",110f)};
        GuanDaoPar[] zhaFa80_40 ={ new GuanDaoPar("length_zhaFa",310f),new GuanDaoPar("high_zhaFa",455f),
                                    new GuanDaoPar("DN_edge",200f),new GuanDaoPar("thickness_jieKou",24f),
                                    new GuanDaoPar("thickness_guanBi",121f)};
        GuanDaoPar[] zhaFa100_40 ={ new GuanDaoPar("length_zhaFa",350f),new GuanDaoPar("high_zhaFa",551f),
                                    new GuanDaoPar("DN_edge",235f),new GuanDaoPar("thickness_jieKou",24f),
                                    new GuanDaoPar("thickness_guanBi",150f)};
        GuanDaoPar[] zhaFa125_40 ={ new GuanDaoPar("length_zhaFa",400f),new GuanDaoPar("high_zhaFa",634f),
                                    new GuanDaoPar("DN_edge",270f),new GuanDaoPar("thickness_jieKou",26f),
                                    new GuanDaoPar("thickness_guanBi",176f)};
        GuanDaoPar[] zhaFa150_40 ={ new GuanDaoPar("length_zhaFa",450f),new GuanDaoPar("high_zhaFa",708f),
                                    new GuanDaoPar("DN_edge",300f),new GuanDaoPar("thickness_jieKou",28f),
                                    new GuanDaoPar("thickness_guanBi",204f)};
        /// <summary>
        /// From this table on, the _40 group also departs from the _25 values in DN_edge and
        /// thickness_jieKou: 370 and 34 here against 360 and 30 in zhaFa200_25.
        /// </summary>
        GuanDaoPar[] zhaFa200_40 ={ new GuanDaoPar("length_zhaFa",550f),new GuanDaoPar("high_zhaFa",858f),
                                    new GuanDaoPar("DN_edge",370f),new GuanDaoPar("thickness_jieKou",34f),
                                    new GuanDaoPar("thickness_guanBi",260f)};
        GuanDaoPar[] zhaFa250_40 ={ new GuanDaoPar("length_zhaFa",650f),new GuanDaoPar("high_zhaFa",1015f),
                                    new GuanDaoPar("DN_edge",450f),new GuanDaoPar("thickness_jieKou",38f),
                                    new GuanDaoPar("thickness_guanBi",313f)};
        GuanDaoPar[] zhaFa300_40 ={ new GuanDaoPar("length_zhaFa",750f),new GuanDaoPar("high_zhaFa",1201f),
                                    new GuanDaoPar("DN_edge",515f),new GuanDaoPar("thickness_jieKou",42f),
                                    new GuanDaoPar("thickness_guanBi",364f)};
        GuanDaoPar[] zhaFa350_40 ={ new GuanDaoPar("length_zhaFa",850f),new GuanDaoPar("high_zhaFa",1320f),
                                    new GuanDaoPar("DN_edge",580f),new GuanDaoPar("thickness_jieKou",46f),
                                    new GuanDaoPar("thickness_guanBi",422f)};
        /// <summary>
        /// Largest _40 table, read for diameters 351 through 400 at PN above 2.5 through 4.
        /// </summary>
        GuanDaoPar[] zhaFa400_40 ={ new GuanDaoPar("length_zhaFa",950f),new GuanDaoPar("high_zhaFa",1400f),
                                    new GuanDaoPar("DN_edge",660f),new GuanDaoPar("thickness_jieKou",50f),
                                    new GuanDaoPar("thickness_guanBi",474f)};
        //64
        GuanDaoPar[] zhaFa15_64 ={ new GuanDaoPar("length_zhaFa",170f),new GuanDaoPar("high_zhaFa",290f),
                                    new GuanDaoPar("DN_edge",40f),new GuanDaoPar("thickness_jieKou",20f),
                                    new GuanDaoPar("thickness_guanBi",40f)};
        /// <summary>
        /// In the _64 group DN_edge holds the same number as thickness_guanBi in every table (51
        /// and 51 here), whereas in the _25 and _40 groups the two differ, for example 105 and 51
        /// for size 20.
        /// </summary>
        GuanDaoPar[] zhaFa20_64 ={ new GuanDaoPar("length_zhaFa",190f),new GuanDaoPar("high_zhaFa",300f),
                                    new GuanDaoPar("DN_edge",51f),new GuanDaoPar("thickness_jieKou",20f),
                                    new GuanDaoPar("thickness_guanBi",51f)};
        GuanDaoPar[] zhaFa25_64 ={ new GuanDaoPar("length_zhaFa",210f),new GuanDaoPar("high_zhaFa",310f),
                                    new GuanDaoPar("DN_edge",58f),new GuanDaoPar("thickness_jieKou",24f),
                                    new GuanDaoPar("thickness_guanBi",58f)};
        GuanDaoPar[] zhaFa32_64 ={ new GuanDaoPar("length_zhaFa",230f),new GuanDaoPar("high_zhaFa",320f),
                                    new GuanDaoPar("DN_edge",66f),new GuanDaoPar("thickness_jieKou",24f),
                                    new GuanDaoPar("thickness_guanBi",66f)};
        GuanDaoPar[] zhaFa40_64 ={ new GuanDaoPar("length_zhaFa",240f),new GuanDaoPar("high_zhaFa",360f),
                                    new GuanDaoPar("DN_edge",76f),new GuanDaoPar("thickness_jieKou",26f),
                                    new GuanDaoPar("thickness_guanBi",76f)};
        GuanDaoPar[] zhaFa50_64 ={ new GuanDaoPar("length_zhaFa",250f),new GuanDaoPar("high_zhaFa",370f),
                                    new GuanDaoPar("DN_edge",88f),new GuanDaoPar("thickness_jieKou",26f),
                                    new GuanDaoPar("thickness_guanBi",88f)};
        GuanDaoPar[] zhaFa65_64 ={ new GuanDaoPar("length_zhaFa",280f),new GuanDaoPar("high_zhaFa",395f),
                                    new GuanDaoPar("DN_edge",110f),new GuanDaoPar("thickness_jieKou",26f),
                                    new GuanDaoPar("thickness_guanBi",110f)};
        GuanDaoPar[] zhaFa80_64 ={ new GuanDaoPar("length_zhaFa",310f),new GuanDaoPar("high_zhaFa",455f),
                                    new GuanDaoPar("DN_edge",121f),new GuanDaoPar("thickness_jieKou",28f),
                                    new GuanDaoPar("thickness_guanBi",121f)};
        GuanDaoPar[] zhaFa100_64 ={ new GuanDaoPar("length_zhaFa",350f),new GuanDaoPar("high_zhaFa",550f),
                                    new GuanDaoPar("DN_edge",150f),new GuanDaoPar("thickness_jieKou",30f),
                                    new GuanDaoPar("thickness_guanBi",150f)};
        GuanDaoPar[] zhaFa125_64 ={ new GuanDaoPar("length_zhaFa",400f),new GuanDaoPar("high_zhaFa",630f),
                                    new GuanDaoPar("DN_edge",176f),new GuanDaoPar("thickness_jieKou",34f),
                                    new GuanDaoPar("thickness_guanBi",176f)};
        GuanDaoPar[] zhaFa150_64 ={ new GuanDaoPar("length_zhaFa",450f),new GuanDaoPar("high_zhaFa",720f),
                                    new GuanDaoPar("DN_edge",204f),new GuanDaoPar("thickness_jieKou",36f),
                                    new GuanDaoPar("thickness_guanBi",204f)};
        GuanDaoPar[] zhaFa200_64 ={ new GuanDaoPar("length_zhaFa",550f),new GuanDaoPar("high_zhaFa",870f),
                                    new GuanDaoPar("DN_edge",260f),new GuanDaoPar("thickness_jieKou",42f),
                                    new GuanDaoPar("thickness_guanBi",260f)};
        GuanDaoPar[] zhaFa250_64 ={ new GuanDaoPar("length_zhaFa",650f),new GuanDaoPar("high_zhaFa",1050f),
                                    new GuanDaoPar("DN_edge",313f),new GuanDaoPar("thickness_jieKou",46f),
                                    new GuanDaoPar("thickness_guanBi",313f)};
        /// <summary>
        /// Largest _64 table; diameters 251 through 300 at PN above 4 through 6.4 read it, and
        /// anything larger goes to zhaFa15_64.
        /// </summary>
        GuanDaoPar[] zhaFa300_64 ={ new GuanDaoPar("length_zhaFa",750f),new GuanDaoPar("high_zhaFa",1470f),
                                    new GuanDaoPar("DN_edge",364f),new GuanDaoPar("thickness_jieKou",52f),
                                    new GuanDaoPar("thickness_guanBi",364f)};
        //100
        GuanDaoPar[] zhaFa15_100 ={ new GuanDaoPar("length_zhaFa",170f),new GuanDaoPar("high_zhaFa",290f),
                                    new GuanDaoPar("DN_edge",40f),new GuanDaoPar("thickness_jieKou",20f),
                                    new GuanDaoPar("thickness_guanBi",40f)};
        /// <summary>
        /// The _100 tables for 15, 20, 25, 32 and 40 repeat the _64 tables value for value, so for
        /// diameters up to 40, PN 5 and PN 8 give equal results; from 50 onward high_zhaFa and
        /// thickness_jieKou rise in the _100 group.
        /// </summary>
        GuanDaoPar[] zhaFa20_100 ={ new GuanDaoPar("length_zhaFa",190f),new GuanDaoPar("high_zhaFa",300f),
                                    new GuanDaoPar("DN_edge",51f),new GuanDaoPar("thickness_jieKou",20f),
                                    new GuanDaoPar("thickness_guanBi",51f)};
        GuanDaoPar[] zhaFa25_100 ={ new GuanDaoPar("length_zhaFa",210f),new GuanDaoPar("high_zhaFa",310f),
                                    new GuanDaoPar("DN_edge",58f),new GuanDaoPar("thickness_jieKou",24f),
                                    new GuanDaoPar("thickness_guanBi",58f)};
        GuanDaoPar[] zhaFa32_100 ={ new GuanDaoPar("length_zhaFa",230f),new GuanDaoPar("high_zhaFa",320f),
                                    new GuanDaoPar("DN_edge",66f),new GuanDaoPar("thickness_jieKou",24f),
                                    new GuanDaoPar("thickness_guanBi",66f)};
        GuanDaoPar[] zhaFa40_100 ={ new GuanDaoPar("length_zhaFa",240f),new GuanDaoPar("high_zhaFa",360f),
                                    new GuanDaoPar("DN_edge",76f),new GuanDaoPar("thickness_jieKou",26f),
                                    new GuanDaoPar("thickness_guanBi",76f)};
        GuanDaoPar[] zhaFa50_100 ={ new GuanDaoPar("length_zhaFa",250f),new GuanDaoPar("high_zhaFa",490f),
                                    new GuanDaoPar("DN_edge",88f),new GuanDaoPar("thickness_jieKou",28f),
                                    new GuanDaoPar("thickness_guanBi",88f)};
        GuanDaoPar[] zhaFa65_100 ={ new GuanDaoPar("length_zhaFa",280f),new GuanDaoPar("high_zhaFa",540f),
                                    new GuanDaoPar("DN_edge",110f),new GuanDaoPar("thickness_jieKou",30f),
                                    new GuanDaoPar("thickness_guanBi",110f)};
        GuanDaoPar[] zhaFa80_100 ={ new GuanDaoPar("length_zhaFa",310f),new GuanDaoPar("high_zhaFa",570f),
                                    new GuanDaoPar("DN_edge",121f),new GuanDaoPar("thickness_jieKou",32f),
                                    new GuanDaoPar("thickness_guanBi",121f)};
        /// <summary>
        /// Example: diameter 100 at PN 10 reads this table, giving high_zhaFa 575 and
        /// thickness_jieKou 36, against 550 and 30 from zhaFa100_64 at PN 6.4.
        /// </summary>
        GuanDaoPar[] zhaFa100_100 ={ new GuanDaoPar("length_zhaFa",350f),new GuanDaoPar("high_zhaFa",575f),
                                    new GuanDaoPar("DN_edge",150f),new GuanDaoPar("thickness_jieKou",36f),
                                    new GuanDaoPar("thickness_guanBi",150f)};
        GuanDaoPar[] zhaFa125_100 ={ new GuanDaoPar("length_zhaFa",400f),new GuanDaoPar("high_zhaFa",745f),
                                    new GuanDaoPar("DN_edge",176f),new GuanDaoPar("thickness_jieKou",40f),
                                    new GuanDaoPar("thickness_guanBi",176f)};
        GuanDaoPar[] zhaFa150_100 ={ new GuanDaoPar("length_zhaFa",450f),new GuanDaoPar("high_zhaFa",800f),
                                    new GuanDaoPar("DN_edge",204f),new GuanDaoPar("thickness_jieKou",44f),
                                    new GuanDaoPar("thickness_guanBi",204f)};
        GuanDaoPar[] zhaFa200_100 ={ new GuanDaoPar("length_zhaFa",550f),new GuanDaoPar("high_zhaFa",800f),
                                    new GuanDaoPar("DN_edge",260f),new GuanDaoPar("thickness_jieKou",52f),
                                    new GuanDaoPar("thickness_guanBi",260f)};
        GuanDaoPar[] zhaFa250_100 ={ new GuanDaoPar("length_zhaFa",650f),new GuanDaoPar("high_zhaFa",1050f),
                                    new GuanDaoPar("DN_edge",313f),new GuanDaoPar("thickness_jieKou",60f),
                                    new GuanDaoPar("thickness_guanBi",313f)};
        /// <summary>
        /// Largest _100 table, used for diameters 251 through 300 both at PN above 6.4 through 10
        /// and at any PN above 10.
        /// </summary>
        GuanDaoPar[] zhaFa300_100 ={ new GuanDaoPar("length_zhaFa",750f),new GuanDaoPar("high_zhaFa",1200f),
                                    new GuanDaoPar("DN_edge",364f),new GuanDaoPar("thickness_jieKou",68f),
                                    new GuanDaoPar("thickness_guanBi",364f)};
        #endregion

        #region 减压阀参数工厂

        /// <summary>
        /// Same selection scheme as ZhaFaParFactroy, but only PN at or below 2.5 is mapped to
        /// tables, and diameters above 500 clamp to the largest table the ladder uses rather than
        /// going to the smallest. Each jianYaFa table has seven entries, adding high1_jianYaFa,
        /// high2_jianYaFa and width_jianYa to the length entry and the three shared DN_edge and
        /// thickness entries.
        /// </summary>
        public List<GuanDaoPar> JianYaFaFactroy(int diameter, float PN)
        {
            // Replaced by whichever assignment runs below; when PN is not at or below 2.5, no
            // assignment runs and this twenty-slot array of nulls is what gets wrapped and
            // returned.
            GuanDaoPar[] arr = new GuanDaoPar[20];
            // PN of 2.5 and below, zero and negative values included, enters the diameter ladder.
            if (PN <= 2.5f)
            {
                if (diameter <= 15)
                {
                    // Diameters of 15 or less, zero and negatives included, get jianYaFa15_25.
                    arr = jianYaFa15_25;
                }
                else if (diameter > 15 && diameter <= 20)
                {
                    arr = jianYaFa20_25;
                }
                else if (diameter > 20 && diameter <= 25)
                {
                    arr = jianYaFa25_25;
                }
                else if (diameter > 25 && diameter <= 32)
                {
                    arr = jianYaFa32_25;
                }
                else if (diameter > 32 && diameter <= 40)
                {
                    // Example: diameter 35 fails every rung up to (32,40] and reads jianYaFa40_25,
                    // whose width_jianYa of 170 is the first step up from the 116 shared by the 15
                    // through 32 tables.
                    arr = jianYaFa40_25;
                }
                else if (diameter > 40 && diameter <= 50)
                {
                    arr = jianYaFa50_25;
                }
                else if (diameter > 50 && diameter <= 65)
                {
                    arr = jianYaFa65_25;
                }
                else if (diameter > 65 && diameter <= 80)
                {
                    arr = jianYaFa80_25;
                }
                else if (diameter > 80 && diameter <= 100)
                {
                    arr = jianYaFa100_25;
                }
                else if (diameter > 100 && diameter <= 125)
                {
                    arr = jianYaFa125_25;
                }
                else if (diameter > 125 && diameter <= 150)
                {
                    arr = jianYaFa150_25;
                }
                else if (diameter > 150 && diameter <= 200)
                {
                    arr = jianYaFa200_25;
                }
                else if (diameter > 200 && diameter <= 250)
                {
                    arr = jianYaFa250_25;
                }
                else if (diameter > 250 && diameter <= 300)
                {
                    arr = jianYaFa300_25;
                }
                else if (diameter > 300 && diameter <= 350)
                {
                    arr = jianYaFa350_25;
                }
                else if (diameter > 350 && diameter <= 400)
                {
                    arr = jianYaFa400_25;
                }
                else if (diameter > 400 && diameter <= 450)
                {
                    arr = jianYaFa450_25;
                }
                else if (diameter > 450 && diameter <= 500)
                {
                    // Diameters 451 through 500 read the largest table this ladder names.
                    arr = jianYaFa500_25;
                }
                else
                {
                    // Diameters above 500 clamp to jianYaFa500_25, so 650 gives length_jianYaFa
                    // 1230 and width_jianYa 830, exactly what 500 gives.
                    arr = jianYaFa500_25;
                }

            }

            // New List over the chosen table's own GuanDaoPar objects, with items in the order
            // length_jianYaFa, high1_jianYaFa, high2_jianYaFa, DN_edge, thickness_jieKou,
            // thickness_guanBi, width_jianYa.
            return new List<GuanDaoPar>(arr);


        }
        //25
        GuanDaoPar[] jianYaFa15_25 ={ new GuanDaoPar("length_jianYaFa",160f),new GuanDaoPar("high1_jianYaFa",247f),
                                    new GuanDaoPar("high2_jianYaFa",342f),new GuanDaoPar("DN_edge",95f),
                                    new GuanDaoPar("thickness_jieKou",14f),new GuanDaoPar("thickness_guanBi",40f),
                                    new GuanDaoPar("width_jianYa",116f)};
        /// <summary>
        /// DN_edge, thickness_jieKou and thickness_guanBi in the jianYaFa tables match the zhaFa
        /// _25 tables for the same size, for example 105, 16 and 51 for size 20, while the other
        /// four entries belong to this kind alone.
        /// </summary>
        GuanDaoPar[] jianYaFa20_25 ={ new GuanDaoPar("length_jianYaFa",180f),new GuanDaoPar("high1_jianYaFa",247f),
                                    new GuanDaoPar("high2_jianYaFa",342f),new GuanDaoPar("DN_edge",105f),
                                    new GuanDaoPar("thickness_jieKou",16f),new GuanDaoPar("thickness_guanBi",51f),
                                    new GuanDaoPar("width_jianYa",116f)};
        GuanDaoPar[] jianYaFa25_25 ={ new GuanDaoPar("length_jianYaFa",180f),new GuanDaoPar("high1_jianYaFa",247f),
                                    new GuanDaoPar("high2_jianYaFa",342f),new GuanDaoPar("DN_edge",115f),
                                    new GuanDaoPar("thickness_jieKou",16f),new GuanDaoPar("thickness_guanBi",58f),
                                    new GuanDaoPar("width_jianYa",116f)};
        /// <summary>
        /// The 20, 25 and 32 tables share length_jianYaFa 180, high1_jianYaFa 247, high2_jianYaFa
        /// 342 and width_jianYa 116, so diameters 16 through 32 get the same four kind-specific
        /// values and differ only in DN_edge and the two thickness entries.
        /// </summary>
        GuanDaoPar[] jianYaFa32_25 ={ new GuanDaoPar("length_jianYaFa",180f),new GuanDaoPar("high1_jianYaFa",247f),
                                    new GuanDaoPar("high2_jianYaFa",342f),new GuanDaoPar("DN_edge",140f),
                                    new GuanDaoPar("thickness_jieKou",18f),new GuanDaoPar("thickness_guanBi",66f),
                                    new GuanDaoPar("width_jianYa",116f)};
        GuanDaoPar[] jianYaFa40_25 ={ new GuanDaoPar("length_jianYaFa",240f),new GuanDaoPar("high1_jianYaFa",278f),
                                    new GuanDaoPar("high2_jianYaFa",395f),new GuanDaoPar("DN_edge",150f),
                                    new GuanDaoPar("thickness_jieKou",18f),new GuanDaoPar("thickness_guanBi",76f),
                                    new GuanDaoPar("width_jianYa",170f)};
        /// <summary>
        /// This table and jianYaFa40_25 share length 240, high1 278, high2 395 and width 170; they
        /// differ only in DN_edge, thickness_jieKou and thickness_guanBi.
        /// </summary>
        GuanDaoPar[] jianYaFa50_25 ={ new GuanDaoPar("length_jianYaFa",240f),new GuanDaoPar("high1_jianYaFa",278f),
                                    new GuanDaoPar("high2_jianYaFa",395f),new GuanDaoPar("DN_edge",165f),
                                    new GuanDaoPar("thickness_jieKou",20f),new GuanDaoPar("thickness_guanBi",88f),
                                    new GuanDaoPar("width_jianYa",170f)};
        GuanDaoPar[] jianYaFa65_25 ={ new GuanDaoPar("length_jianYaFa",250f),new GuanDaoPar("high1_jianYaFa",298f),
                                    new GuanDaoPar("high2_jianYaFa",405f),new GuanDaoPar("DN_edge",185f),
                                    new GuanDaoPar("thickness_jieKou",22f),new GuanDaoPar("thickness_guanBi",110f),
                                    new GuanDaoPar("width_jianYa",180f)};
        GuanDaoPar[] jianYaFa80_25 ={ new GuanDaoPar("length_jianYaFa",280f),new GuanDaoPar("high1_jianYaFa",313f),
                                    new GuanDaoPar("high2_jianYaFa",430f),new GuanDaoPar("DN_edge",200f),
                                    new GuanDaoPar("thickness_jieKou",24f),new GuanDaoPar("thickness_guanBi",121f),
                                    new GuanDaoPar("width_jianYa",210f)};
        GuanDaoPar[] jianYaFa100_25 ={ new GuanDaoPar("length_jianYaFa",360f),new GuanDaoPar("high1_jianYaFa",350f),
                                    new GuanDaoPar("high2_jianYaFa",510f),new GuanDaoPar("DN_edge",235f),
                                    new GuanDaoPar("thickness_jieKou",24f),new GuanDaoPar("thickness_guanBi",150f),
                                    new GuanDaoPar("width_jianYa",275f)};
        GuanDaoPar[] jianYaFa125_25 ={ new GuanDaoPar("length_jianYaFa",400f),new GuanDaoPar("high1_jianYaFa",365f),
                                    new GuanDaoPar("high2_jianYaFa",560f),new GuanDaoPar("DN_edge",270f),
                                    new GuanDaoPar("thickness_jieKou",26f),new GuanDaoPar("thickness_guanBi",176f),
                                    new GuanDaoPar("width_jianYa",310f)};
        GuanDaoPar[] jianYaFa150_25 ={ new GuanDaoPar("length_jianYaFa",455f),new GuanDaoPar("high1_jianYaFa",420f),
                                    new GuanDaoPar("high2_jianYaFa",585f),new GuanDaoPar("DN_edge",300f),
                                    new GuanDaoPar("thickness_jieKou",28f),new GuanDaoPar("thickness_guanBi",204f),
                                    new GuanDaoPar("width_jianYa",355f)};
        /// <summary>
        /// Example: diameter 175 at PN 1.0 reads this table, giving length_jianYaFa 585,
        /// high1_jianYaFa 450, high2_jianYaFa 675 and width_jianYa 460.
        /// </summary>
        GuanDaoPar[] jianYaFa200_25 ={ new GuanDaoPar("length_jianYaFa",585f),new GuanDaoPar("high1_jianYaFa",450f),
                                    new GuanDaoPar("high2_jianYaFa",675f),new GuanDaoPar("DN_edge",360f),
                                    new GuanDaoPar("thickness_jieKou",30f),new GuanDaoPar("thickness_guanBi",260f),
                                    new GuanDaoPar("width_jianYa",460f)};
        GuanDaoPar[] jianYaFa250_25 ={ new GuanDaoPar("length_jianYaFa",650f),new GuanDaoPar("high1_jianYaFa",470f),
                                    new GuanDaoPar("high2_jianYaFa",730f),new GuanDaoPar("DN_edge",425f),
                                    new GuanDaoPar("thickness_jieKou",32f),new GuanDaoPar("thickness_guanBi",313f),
                                    new GuanDaoPar("width_jianYa",500f)};
        GuanDaoPar[] jianYaFa300_25 ={ new GuanDaoPar("length_jianYaFa",800f),new GuanDaoPar("high1_jianYaFa",490f),
                                    new GuanDaoPar("high2_jianYaFa",760f),new GuanDaoPar("DN_edge",485f),
                                    new GuanDaoPar("thickness_jieKou",34f),new GuanDaoPar("thickness_guanBi",364f),
                                    new GuanDaoPar("width_jianYa",580f)};
        GuanDaoPar[] jianYaFa350_25 ={ new GuanDaoPar("length_jianYaFa",860f),new GuanDaoPar("high1_jianYaFa",526f),
                                    new GuanDaoPar("high2_jianYaFa",840f),new GuanDaoPar("DN_edge",555f),
                                    new GuanDaoPar("thickness_jieKou",38f),new GuanDaoPar("thickness_guanBi",422f),
                                    new GuanDaoPar("width_jianYa",640f)};
        GuanDaoPar[] jianYaFa400_25 ={ new GuanDaoPar("length_jianYaFa",960f),new GuanDaoPar("high1_jianYaFa",570f),
                                    new GuanDaoPar("high2_jianYaFa",910f),new GuanDaoPar("DN_edge",620f),
                                    new GuanDaoPar("thickness_jieKou",40f),new GuanDaoPar("thickness_guanBi",474f),
                                    new GuanDaoPar("width_jianYa",715f)};
        GuanDaoPar[] jianYaFa450_25 ={ new GuanDaoPar("length_jianYaFa",1075f),new GuanDaoPar("high1_jianYaFa",610f),
                                    new GuanDaoPar("high2_jianYaFa",1030f),new GuanDaoPar("DN_edge",670f),
                                    new GuanDaoPar("thickness_jieKou",46f),new GuanDaoPar("thickness_guanBi",524f),
                                    new GuanDaoPar("width_jianYa",780f)};
        /// <summary>
        /// Largest table the ladder selects, and the result for every diameter above 500 at PN 2.5
        /// or below.
        /// </summary>
        GuanDaoPar[] jianYaFa500_25 ={ new GuanDaoPar("length_jianYaFa",1230f),new GuanDaoPar("high1_jianYaFa",665f),
                                    new GuanDaoPar("high2_jianYaFa",1135f),new GuanDaoPar("DN_edge",730f),
                                    new GuanDaoPar("thickness_jieKou",48f),new GuanDaoPar("thickness_guanBi",574f),
                                    new GuanDaoPar("width_jianYa",830f)};
        GuanDaoPar[] jianYaFa600_25 ={ new GuanDaoPar("length_jianYaFa",1230f),new GuanDaoPar("high1_jianYaFa",725f),
                                    new GuanDaoPar("high2_jianYaFa",1270f),new GuanDaoPar("DN_edge",730f),
                                    new GuanDaoPar("thickness_jieKou",48f),new GuanDaoPar("thickness_guanBi",574f),
                                    new GuanDaoPar("width_jianYa",920f)};
        GuanDaoPar[] jianYaFa700_25 ={ new GuanDaoPar("length_jianYaFa",1650f),new GuanDaoPar("high1_jianYaFa",865f),
                                    new GuanDaoPar("high2_jianYaFa",1460f),new GuanDaoPar("DN_edge",730f),
                                    new GuanDaoPar("thickness_jieKou",48f),new GuanDaoPar("thickness_guanBi",574f),
                                    new GuanDaoPar("width_jianYa",980f)};
        GuanDaoPar[] jianYaFa800_25 ={ new GuanDaoPar("length_jianYaFa",1750f),new GuanDaoPar("high1_jianYaFa",975f),
                                    new GuanDaoPar("high2_jianYaFa",1640f),new GuanDaoPar("DN_edge",730f),
                                    new GuanDaoPar("thickness_jieKou",48f),new GuanDaoPar("thickness_guanBi",574f),
                                    new GuanDaoPar("width_jianYa",1050f)};

        #endregion

        #region 蝶阀参数工厂

        /// <summary>
        /// Three PN bands, up to 1, from 1 to 1.6 and from 1.6 to 2.5, each with a ladder from 50
        /// to 1600; diameters at or below 50 use the 50 table and those above 1600 clamp to the
        /// 1600 table. The bands are three separate if statements rather than one else-if chain, so
        /// each boundary PN passes two blocks and the later block's assignment is the one returned.
        /// Each dieFa table has six entries.
        /// </summary>
        public List<GuanDaoPar> DieFaParFactroy(int diameter, float PN)
        {
            // Replaced by whichever band assignment runs last; if PN passes none of the three
            // tests, this twenty-slot array of nulls is wrapped and returned as it stands.
            GuanDaoPar[] arr = new GuanDaoPar[20];
            // Covers PN of 1 and below, zero and negatives included. PN exactly 1 also passes the
            // next block's test, which overwrites what this block picks.
            if (PN <= 1f)
            {
                if (diameter <= 50)
                {
                    // The smallest dieFa table is 50, so any diameter up to 50, for example 15,
                    // returns dieFa50_10.
                    arr = dieFa50_10;
                }
                else if (diameter > 50 && diameter <= 65)
                {
                    arr = dieFa65_10;
                }
                else if (diameter > 65 && diameter <= 80)
                {
                    arr = dieFa80_10;
                }
                else if (diameter > 80 && diameter <= 100)
                {
                    arr = dieFa100_10;
                }
                else if (diameter > 100 && diameter <= 125)
                {
                    arr = dieFa125_10;
                }
                else if (diameter > 125 && diameter <= 150)
                {
                    arr = dieFa150_10;
                }
                else if (diameter > 150 && diameter <= 200)
                {
                    arr = dieFa200_10;
                }
                else if (diameter > 200 && diameter <= 250)
                {
                    arr = dieFa250_10;
                }
                else if (diameter > 250 && diameter <= 300)
                {
                    arr = dieFa300_10;
                }
                else if (diameter > 300 && diameter <= 350)
                {
                    arr = dieFa350_10;
                }
                else if (diameter > 350 && diameter <= 400)
                {
                    arr = dieFa400_10;
                }
                else if (diameter > 400 && diameter <= 450)
                {
                    arr = dieFa450_10;
                }
                else if (diameter > 450 && diameter <= 500)
                {
                    arr = dieFa500_10;
                }
                else if (diameter > 500 && diameter <= 600)
                {
                    // Example: diameter 550 at PN 0.6 reads dieFa600_10, with length_dieFa 267 and
                    // DN_edge 780.
                    arr = dieFa600_10;
                }
                else if (diameter > 600 && diameter <= 700)
                {
                    arr = dieFa700_10;
                }
                else if (diameter > 700 && diameter <= 800)
                {
                    arr = dieFa800_10;
                }
                else if (diameter > 800 && diameter <= 900)
                {
                    arr = dieFa900_10;
                }
                else if (diameter > 900 && diameter <= 1000)
                {
                    arr = dieFa1000_10;
                }
                else if (diameter > 1000 && diameter <= 1200)
                {
                    // Above 1000 the rungs widen to steps of 200, so 1100 reads dieFa1200_10 and
                    // reports length_dieFa 470.
                    arr = dieFa1200_10;
                }
                else if (diameter > 1200 && diameter <= 1400)
                {
                    arr = dieFa1400_10;
                }
                else if (diameter > 1400 && diameter <= 1600)
                {
                    arr = dieFa1600_10;
                }
                else
                {
                    // Diameters above 1600 clamp to the largest table, dieFa1600_10, the same
                    // result as 1600 itself.
                    arr = dieFa1600_10;
                }

            }
            // Not chained with else, so it runs after the block above. Worked case: PN 1.0 first
            // sets arr to a _10 table, then this test also passes and replaces it with the _16
            // table, so PN 1.0 yields _16 values; diameter 250 gives DN_edge 405, not 395.
            if (PN >= 1f && PN <= 1.6f)
            {
                if (diameter <= 50)
                {
                    // Example: diameter 40 at PN 1.2 passes only this block and returns
                    // dieFa50_16.
                    arr = dieFa50_16;
                }
                else if (diameter > 50 && diameter <= 65)
                {
                    arr = dieFa65_16;
                }
                else if (diameter > 65 && diameter <= 80)
                {
                    arr = dieFa80_16;
                }
                else if (diameter > 80 && diameter <= 100)
                {
                    arr = dieFa100_16;
                }
                else if (diameter > 100 && diameter <= 125)
                {
                    arr = dieFa125_16;
                }
                else if (diameter > 125 && diameter <= 150)
                {
                    arr = dieFa150_16;
                }
                else if (diameter > 150 && diameter <= 200)
                {
                    arr = dieFa200_16;
                }
                else if (diameter > 200 && diameter <= 250)
                {
                    arr = dieFa250_16;
                }
                else if (diameter > 250 && diameter <= 300)
                {
                    arr = dieFa300_16;
                }
                else if (diameter > 300 && diameter <= 350)
                {
                    arr = dieFa350_16;
                }
                else if (diameter > 350 && diameter <= 400)
                {
                    arr = dieFa400_16;
                }
                else if (diameter > 400 && diameter <= 450)
                {
                    arr = dieFa450_16;
                }
                else if (diameter > 450 && diameter <= 500)
                {
                    arr = dieFa500_16;
                }
                else if (diameter > 500 && diameter <= 600)
                {
                    arr = dieFa600_16;
                }
                else if (diameter > 600 && diameter <= 700)
                {
                    arr = dieFa700_16;
                }
                else if (diameter > 700 && diameter <= 800)
                {
                    arr = dieFa800_16;
                }
                else if (diameter > 800 && diameter <= 900)
                {
                    arr = dieFa900_16;
                }
                else if (diameter > 900 && diameter <= 1000)
                {
                    arr = dieFa1000_16;
                }
                else if (diameter > 1000 && diameter <= 1200)
                {
                    arr = dieFa1200_16;
                }
                else if (diameter > 1200 && diameter <= 1400)
                {
                    arr = dieFa1400_16;
                }
                else if (diameter > 1400 && diameter <= 1600)
                {
                    arr = dieFa1600_16;
                }
                else
                {
                    // Diameters above 1600 clamp to dieFa1600_16.
                    arr = dieFa1600_16;
                }

            }
            // The same overlap at the upper edge: PN 1.6 passes the block above and this one, so
            // it ends with the _25 table; diameter 250 at PN 1.6 gives DN_edge 425, while PN 1.5
            // gives 405.
            if (PN >= 1.6f && PN <= 2.5f)
            {
                if (diameter <= 50)
                {
                    // In this band too every diameter at or below 50 shares dieFa50_25.
                    arr = dieFa50_25;
                }
                else if (diameter > 50 && diameter <= 65)
                {
                    arr = dieFa65_25;
                }
                else if (diameter > 65 && diameter <= 80)
                {
                    arr = dieFa80_25;
                }
                else if (diameter > 80 && diameter <= 100)
                {
                    arr = dieFa100_25;
                }
                else if (diameter > 100 && diameter <= 125)
                {
                    arr = dieFa125_25;
                }
                else if (diameter > 125 && diameter <= 150)
                {
                    arr = dieFa150_25;
                }
                else if (diameter > 150 && diameter <= 200)
                {
                    arr = dieFa200_25;
                }
                else if (diameter > 200 && diameter <= 250)
                {
                    arr = dieFa250_25;
                }
                else if (diameter > 250 && diameter <= 300)
                {
                    arr = dieFa300_25;
                }
                else if (diameter > 300 && diameter <= 350)
                {
                    arr = dieFa350_25;
                }
                else if (diameter > 350 && diameter <= 400)
                {
                    arr = dieFa400_25;
                }
                else if (diameter > 400 && diameter <= 450)
                {
                    arr = dieFa450_25;
                }
                else if (diameter > 450 && diameter <= 500)
                {
                    arr = dieFa500_25;
                }
                else if (diameter > 500 && diameter <= 600)
                {
                    arr = dieFa600_25;
                }
                else if (diameter > 600 && diameter <= 700)
                {
                    // Example: diameter 700 at PN 2.5 reads dieFa700_25, giving DN_edge 960 and
                    // thickness_jieKou 50.
                    arr = dieFa700_25;
                }
                else if (diameter > 700 && diameter <= 800)
                {
                    arr = dieFa800_25;
                }
                else if (diameter > 800 && diameter <= 900)
                {
                    arr = dieFa900_25;
                }
                else if (diameter > 900 && diameter <= 1000)
                {
                    arr = dieFa1000_25;
                }
                else if (diameter > 1000 && diameter <= 1200)
                {
                    arr = dieFa1200_25;
                }
                else if (diameter > 1200 && diameter <= 1400)
                {
                    arr = dieFa1400_25;
                }
                else if (diameter > 1400 && diameter <= 1600)
                {
                    arr = dieFa1600_25;
                }
                else
                {
                    // Diameters above 1600 clamp to dieFa1600_25.
                    arr = dieFa1600_25;
                }

            }

            // New List over the chosen table's objects, in the order length_dieFa, high1_dieFa,
            // high2_dieFa, DN_edge, thickness_jieKou, thickness_guanBi.
            return new List<GuanDaoPar>(arr);


        }
        /// <summary>
        /// length_dieFa, high1_dieFa and high2_dieFa depend on size only: the 50 tables read 108,
        /// 418 and 115 in the _10, _16 and _25 groups alike, so PN changes only DN_edge and the two
        /// thickness entries.
        /// </summary>
        GuanDaoPar[] dieFa50_10 ={ new GuanDaoPar("length_dieFa",108f),new GuanDaoPar("high1_dieFa",418f),
                                    new GuanDaoPar("high2_dieFa",115f),new GuanDaoPar("DN_edge",165f),
                                    new GuanDaoPar("thickness_jieKou",20f),new GuanDaoPar("thickness_guanBi",99f)};
        GuanDaoPar[] dieFa65_10 ={ new GuanDaoPar("length_dieFa",112f),new GuanDaoPar("high1_dieFa",442f),
                                    new GuanDaoPar("high2_dieFa",125f),new GuanDaoPar("DN_edge",185f),
                                    new GuanDaoPar("thickness_jieKou",20f),new GuanDaoPar("thickness_guanBi",118f)};
        GuanDaoPar[] dieFa80_10 ={ new GuanDaoPar("length_dieFa",114f),new GuanDaoPar("high1_dieFa",453f),
                                    new GuanDaoPar("high2_dieFa",130f),new GuanDaoPar("DN_edge",200f),
                                    new GuanDaoPar("thickness_jieKou",20f),new GuanDaoPar("thickness_guanBi",132f)};
        GuanDaoPar[] dieFa100_10 ={ new GuanDaoPar("length_dieFa",127f),new GuanDaoPar("high1_dieFa",475f),
                                    new GuanDaoPar("high2_dieFa",145f),new GuanDaoPar("DN_edge",220f),
                                    new GuanDaoPar("thickness_jieKou",22f),new GuanDaoPar("thickness_guanBi",156f)};
        GuanDaoPar[] dieFa125_10 ={ new GuanDaoPar("length_dieFa",140f),new GuanDaoPar("high1_dieFa",522f),
                                    new GuanDaoPar("high2_dieFa",162f),new GuanDaoPar("DN_edge",250f),
                                    new GuanDaoPar("thickness_jieKou",22f),new GuanDaoPar("thickness_guanBi",184f)};
        /// <summary>
        /// length_dieFa stays at 140 from the 125 table to this one, so diameters 101 through 150
        /// report the same length and differ in the other entries.
        /// </summary>
        GuanDaoPar[] dieFa150_10 ={ new GuanDaoPar("length_dieFa",140f),new GuanDaoPar("high1_dieFa",638f),
                                    new GuanDaoPar("high2_dieFa",177f),new GuanDaoPar("DN_edge",285f),
                                    new GuanDaoPar("thickness_jieKou",24f),new GuanDaoPar("thickness_guanBi",211f)};
        GuanDaoPar[] dieFa200_10 ={ new GuanDaoPar("length_dieFa",152f),new GuanDaoPar("high1_dieFa",705f),
                                    new GuanDaoPar("high2_dieFa",215f),new GuanDaoPar("DN_edge",340f),
                                    new GuanDaoPar("thickness_jieKou",24f),new GuanDaoPar("thickness_guanBi",266f)};
        GuanDaoPar[] dieFa250_10 ={ new GuanDaoPar("length_dieFa",165f),new GuanDaoPar("high1_dieFa",775f),
                                    new GuanDaoPar("high2_dieFa",250f),new GuanDaoPar("DN_edge",395f),
                                    new GuanDaoPar("thickness_jieKou",26f),new GuanDaoPar("thickness_guanBi",319f)};
        GuanDaoPar[] dieFa300_10 ={ new GuanDaoPar("length_dieFa",178f),new GuanDaoPar("high1_dieFa",955f),
                                    new GuanDaoPar("high2_dieFa",290f),new GuanDaoPar("DN_edge",445f),
                                    new GuanDaoPar("thickness_jieKou",26f),new GuanDaoPar("thickness_guanBi",370f)};
        GuanDaoPar[] dieFa350_10 ={ new GuanDaoPar("length_dieFa",190f),new GuanDaoPar("high1_dieFa",990f),
                                    new GuanDaoPar("high2_dieFa",305f),new GuanDaoPar("DN_edge",505f),
                                    new GuanDaoPar("thickness_jieKou",26f),new GuanDaoPar("thickness_guanBi",429f)};
        GuanDaoPar[] dieFa400_10 ={ new GuanDaoPar("length_dieFa",216f),new GuanDaoPar("high1_dieFa",1070f),
                                    new GuanDaoPar("high2_dieFa",340f),new GuanDaoPar("DN_edge",565f),
                                    new GuanDaoPar("thickness_jieKou",26f),new GuanDaoPar("thickness_guanBi",480f)};
        GuanDaoPar[] dieFa450_10 ={ new GuanDaoPar("length_dieFa",222f),new GuanDaoPar("high1_dieFa",1145f),
                                    new GuanDaoPar("high2_dieFa",380f),new GuanDaoPar("DN_edge",615f),
                                    new GuanDaoPar("thickness_jieKou",28f),new GuanDaoPar("thickness_guanBi",530f)};
        GuanDaoPar[] dieFa500_10 ={ new GuanDaoPar("length_dieFa",229f),new GuanDaoPar("high1_dieFa",1200f),
                                    new GuanDaoPar("high2_dieFa",410f),new GuanDaoPar("DN_edge",670f),
                                    new GuanDaoPar("thickness_jieKou",28f),new GuanDaoPar("thickness_guanBi",582f)};
        GuanDaoPar[] dieFa600_10 ={ new GuanDaoPar("length_dieFa",267f),new GuanDaoPar("high1_dieFa",1350f),
                                    new GuanDaoPar("high2_dieFa",480f),new GuanDaoPar("DN_edge",780f),
                                    new GuanDaoPar("thickness_jieKou",34f),new GuanDaoPar("thickness_guanBi",682f)};
        GuanDaoPar[] dieFa700_10 ={ new GuanDaoPar("length_dieFa",292f),new GuanDaoPar("high1_dieFa",1550f),
                                    new GuanDaoPar("high2_dieFa",535f),new GuanDaoPar("DN_edge",895f),
                                    new GuanDaoPar("thickness_jieKou",34f),new GuanDaoPar("thickness_guanBi",794f)};
        GuanDaoPar[] dieFa800_10 ={ new GuanDaoPar("length_dieFa",318f),new GuanDaoPar("high1_dieFa",1665f),
                                    new GuanDaoPar("high2_dieFa",590f),new GuanDaoPar("DN_edge",1015f),
                                    new GuanDaoPar("thickness_jieKou",36f),new GuanDaoPar("thickness_guanBi",901f)};
        GuanDaoPar[] dieFa900_10 ={ new GuanDaoPar("length_dieFa",330f),new GuanDaoPar("high1_dieFa",1726f),
                                    new GuanDaoPar("high2_dieFa",630f),new GuanDaoPar("DN_edge",1115f),
                                    new GuanDaoPar("thickness_jieKou",38f),new GuanDaoPar("thickness_guanBi",1001f)};
        GuanDaoPar[] dieFa1000_10 ={ new GuanDaoPar("length_dieFa",410f),new GuanDaoPar("high1_dieFa",1965f),
                                    new GuanDaoPar("high2_dieFa",690f),new GuanDaoPar("DN_edge",1230f),
                                    new GuanDaoPar("thickness_jieKou",38f),new GuanDaoPar("thickness_guanBi",1112f)};
        GuanDaoPar[] dieFa1200_10 ={ new GuanDaoPar("length_dieFa",470f),new GuanDaoPar("high1_dieFa",2360f),
                                    new GuanDaoPar("high2_dieFa",875f),new GuanDaoPar("DN_edge",1455f),
                                    new GuanDaoPar("thickness_jieKou",44f),new GuanDaoPar("thickness_guanBi",1328f)};
        GuanDaoPar[] dieFa1400_10 ={ new GuanDaoPar("length_dieFa",530f),new GuanDaoPar("high1_dieFa",2560f),
                                    new GuanDaoPar("high2_dieFa",975f),new GuanDaoPar("DN_edge",1675f),
                                    new GuanDaoPar("thickness_jieKou",48f),new GuanDaoPar("thickness_guanBi",1530f)};
        /// <summary>
        /// Largest _10 table; every diameter above 1400 at PN 1 or below ends here.
        /// </summary>
        GuanDaoPar[] dieFa1600_10 ={ new GuanDaoPar("length_dieFa",600f),new GuanDaoPar("high1_dieFa",2780f),
                                    new GuanDaoPar("high2_dieFa",1100f),new GuanDaoPar("DN_edge",1915f),
                                    new GuanDaoPar("thickness_jieKou",52f),new GuanDaoPar("thickness_guanBi",1750f)};
        /// <summary>
        /// The _16 tables repeat the _10 tables exactly up to size 200; from 250 on DN_edge is
        /// larger here (405 against 395), and from 350 on thickness_jieKou is larger as well.
        /// </summary>
        GuanDaoPar[] dieFa50_16 ={ new GuanDaoPar("length_dieFa",108f),new GuanDaoPar("high1_dieFa",418f),
                                    new GuanDaoPar("high2_dieFa",115f),new GuanDaoPar("DN_edge",165f),
                                    new GuanDaoPar("thickness_jieKou",20f),new GuanDaoPar("thickness_guanBi",99f)};
        GuanDaoPar[] dieFa65_16 ={ new GuanDaoPar("length_dieFa",112f),new GuanDaoPar("high1_dieFa",442f),
                                    new GuanDaoPar("high2_dieFa",125f),new GuanDaoPar("DN_edge",185f),
                                    new GuanDaoPar("thickness_jieKou",20f),new GuanDaoPar("thickness_guanBi",118f)};
        GuanDaoPar[] dieFa80_16 ={ new GuanDaoPar("length_dieFa",114f),new GuanDaoPar("high1_dieFa",453f),
                                    new GuanDaoPar("high2_dieFa",130f),new GuanDaoPar("DN_edge",200f),
                                    new GuanDaoPar("thickness_jieKou",20f),new GuanDaoPar("thickness_guanBi",132f)};
        GuanDaoPar[] dieFa100_16 ={ new GuanDaoPar("length_dieFa",127f),new GuanDaoPar("high1_dieFa",475f),
                                    new GuanDaoPar("high2_dieFa",145f),new GuanDaoPar("DN_edge",220f),
                                    new GuanDaoPar("thickness_jieKou",22f),new GuanDaoPar("thickness_guanBi",156f)};
        GuanDaoPar[] dieFa125_16 ={ new GuanDaoPar("length_dieFa",140f),new GuanDaoPar("high1_dieFa",522f),
                                    new GuanDaoPar("high2_dieFa",162f),new GuanDaoPar("DN_edge",250f),
                                    new GuanDaoPar("thickness_jieKou",22f),new GuanDaoPar("thickness_guanBi",184f)};
        GuanDaoPar[] dieFa150_16 ={ new GuanDaoPar("length_dieFa",140f),new GuanDaoPar("high1_dieFa",638f),
                                    new GuanDaoPar("high2_dieFa",177f),new GuanDaoPar("DN_edge",285f),
                                    new GuanDaoPar("thickness_jieKou",24f),new GuanDaoPar("thickness_guanBi",211f)};
        GuanDaoPar[] dieFa200_16 ={ new GuanDaoPar("length_dieFa",152f),new GuanDaoPar("high1_dieFa",705f),
                                    new GuanDaoPar("high2_dieFa",215f),new GuanDaoPar("DN_edge",340f),
                                    new GuanDaoPar("thickness_jieKou",24f),new GuanDaoPar("thickness_guanBi",266f)};
        GuanDaoPar[] dieFa250_16 ={ new GuanDaoPar("length_dieFa",165f),new GuanDaoPar("high1_dieFa",775f),
                                    new GuanDaoPar("high2_dieFa",250f),new GuanDaoPar("DN_edge",405f),
                                    new GuanDaoPar("thickness_jieKou",26f),new GuanDaoPar("thickness_guanBi",319f)};
        GuanDaoPar[] dieFa300_16 ={ new GuanDaoPar("length_dieFa",178f),new GuanDaoPar("high1_dieFa",955f),
                                    new GuanDaoPar("high2_dieFa",290f),new GuanDaoPar("DN_edge",460f),
                                    new GuanDaoPar("thickness_jieKou",26f),new GuanDaoPar("thickness_guanBi",370f)};
        GuanDaoPar[] dieFa350_16 ={ new GuanDaoPar("length_dieFa",190f),new GuanDaoPar("high1_dieFa",990f),
                                    new GuanDaoPar("high2_dieFa",305f),new GuanDaoPar("DN_edge",520f),
                                    new GuanDaoPar("thickness_jieKou",30f),new GuanDaoPar("thickness_guanBi",429f)};
        GuanDaoPar[] dieFa400_16 ={ new GuanDaoPar("length_dieFa",216f),new GuanDaoPar("high1_dieFa",1070f),
                                    new GuanDaoPar("high2_dieFa",340f),new GuanDaoPar("DN_edge",580f),
                                    new GuanDaoPar("thickness_jieKou",32f),new GuanDaoPar("thickness_guanBi",480f)};
        GuanDaoPar[] dieFa450_16 ={ new GuanDaoPar("length_dieFa",222f),new GuanDaoPar("high1_dieFa",1145f),
                                    new GuanDaoPar("high2_dieFa",380f),new GuanDaoPar("DN_edge",640f),
                                    new GuanDaoPar("thickness_jieKou",40f),new GuanDaoPar("thickness_guanBi",548f)};
        GuanDaoPar[] dieFa500_16 ={ new GuanDaoPar("length_dieFa",229f),new GuanDaoPar("high1_dieFa",1200f),
                                    new GuanDaoPar("high2_dieFa",410f),new GuanDaoPar("DN_edge",715f),
                                    new GuanDaoPar("thickness_jieKou",44f),new GuanDaoPar("thickness_guanBi",609f)};
        GuanDaoPar[] dieFa600_16 ={ new GuanDaoPar("length_dieFa",267f),new GuanDaoPar("high1_dieFa",1350f),
                                    new GuanDaoPar("high2_dieFa",480f),new GuanDaoPar("DN_edge",840f),
                                    new GuanDaoPar("thickness_jieKou",44f),new GuanDaoPar("thickness_guanBi",720f)};
        GuanDaoPar[] dieFa700_16 ={ new GuanDaoPar("length_dieFa",292f),new GuanDaoPar("high1_dieFa",1550f),
                                    new GuanDaoPar("high2_dieFa",535f),new GuanDaoPar("DN_edge",910f),
                                    new GuanDaoPar("thickness_jieKou",40f),new GuanDaoPar("thickness_guanBi",794f)};
        GuanDaoPar[] dieFa800_16 ={ new GuanDaoPar("length_dieFa",318f),new GuanDaoPar("high1_dieFa",1665f),
                                    new GuanDaoPar("high2_dieFa",590f),new GuanDaoPar("DN_edge",1025f),
                                    new GuanDaoPar("thickness_jieKou",42f),new GuanDaoPar("thickness_guanBi",901f)};

        GuanDaoPar[] dieFa900_16 ={ new GuanDaoPar("length_dieFa",330f),new GuanDaoPar("high1_dieFa",1726f),
                                    new GuanDaoPar("high2_dieFa",630f),new GuanDaoPar("DN_edge",1125f),
                                    new GuanDaoPar("thickness_jieKou",44f),new GuanDaoPar("thickness_guanBi",1001f)};
        GuanDaoPar[] dieFa1000_16 ={ new GuanDaoPar("length_dieFa",410f),new GuanDaoPar("high1_dieFa",1965f),
                                    new GuanDaoPar("high2_dieFa",690f),new GuanDaoPar("DN_edge",1255f),
                                    new GuanDaoPar("thickness_jieKou",46f),new GuanDaoPar("thickness_guanBi",1112f)};
        GuanDaoPar[] dieFa1200_16 ={ new GuanDaoPar("length_dieFa",470f),new GuanDaoPar("high1_dieFa",2360f),
                                    new GuanDaoPar("high2_dieFa",875f),new GuanDaoPar("DN_edge",1485f),
                                    new GuanDaoPar("thickness_jieKou",52f),new GuanDaoPar("thickness_guanBi",1328f)};
        GuanDaoPar[] dieFa1400_16 ={ new GuanDaoPar("length_dieFa",530f),new GuanDaoPar("high1_dieFa",2560f),
                                    new GuanDaoPar("high2_dieFa",975f),new GuanDaoPar("DN_edge",1685f),
                                    new GuanDaoPar("thickness_jieKou",58f),new GuanDaoPar("thickness_guanBi",1530f)};
        GuanDaoPar[] dieFa1600_16 ={ new GuanDaoPar("length_dieFa",600f),new GuanDaoPar("high1_dieFa",2780f),
                                    new GuanDaoPar("high2_dieFa",1100f),new GuanDaoPar("DN_edge",1930f),
                                    new GuanDaoPar("thickness_jieKou",64f),new GuanDaoPar("thickness_guanBi",1750f)};
        /// <summary>
        /// The _25 tables part from the _16 ones at size 65, where thickness_jieKou is 22 instead
        /// of 20, and DN_edge differs from size 100 (235 against 220).
        /// </summary>
        GuanDaoPar[] dieFa50_25 ={ new GuanDaoPar("length_dieFa",108f),new GuanDaoPar("high1_dieFa",418f),
                                    new GuanDaoPar("high2_dieFa",115f),new GuanDaoPar("DN_edge",165f),
                                    new GuanDaoPar("thickness_jieKou",20f),new GuanDaoPar("thickness_guanBi",99f)};
        GuanDaoPar[] dieFa65_25 ={ new GuanDaoPar("length_dieFa",112f),new GuanDaoPar("high1_dieFa",442f),
                                    new GuanDaoPar("high2_dieFa",125f),new GuanDaoPar("DN_edge",185f),
                                    new GuanDaoPar("thickness_jieKou",22f),new GuanDaoPar("thickness_guanBi",118f)};
        GuanDaoPar[] dieFa80_25 ={ new GuanDaoPar("length_dieFa",114f),new GuanDaoPar("high1_dieFa",453f),
                                    new GuanDaoPar("high2_dieFa",130f),new GuanDaoPar("DN_edge",200f),
                                    new GuanDaoPar("thickness_jieKou",24f),new GuanDaoPar("thickness_guanBi",132f)};
        GuanDaoPar[] dieFa100_25 ={ new GuanDaoPar("length_dieFa",127f),new GuanDaoPar("high1_dieFa",475f),
                                    new GuanDaoPar("high2_dieFa",145f),new GuanDaoPar("DN_edge",235f),
                                    new GuanDaoPar("thickness_jieKou",24f),new GuanDaoPar("thickness_guanBi",156f)};
        GuanDaoPar[] dieFa125_25 ={ new GuanDaoPar("length_dieFa",140f),new GuanDaoPar("high1_dieFa",522f),
                                    new GuanDaoPar("high2_dieFa",162f),new GuanDaoPar("DN_edge",270f),
                                    new GuanDaoPar("thickness_jieKou",24f),new GuanDaoPar("thickness_guanBi",184f)};
        GuanDaoPar[] dieFa150_25 ={ new GuanDaoPar("length_dieFa",140f),new GuanDaoPar("high1_dieFa",638f),
                                    new GuanDaoPar("high2_dieFa",177f),new GuanDaoPar("DN_edge",300f),
                                    new GuanDaoPar("thickness_jieKou",26f),new GuanDaoPar("thickness_guanBi",211f)};
        GuanDaoPar[] dieFa200_25 ={ new GuanDaoPar("length_dieFa",152f),new GuanDaoPar("high1_dieFa",705f),
                                    new GuanDaoPar("high2_dieFa",215f),new GuanDaoPar("DN_edge",360f),
                                    new GuanDaoPar("thickness_jieKou",28f),new GuanDaoPar("thickness_guanBi",274f)};
        GuanDaoPar[] dieFa250_25 ={ new GuanDaoPar("length_dieFa",165f),new GuanDaoPar("high1_dieFa",775f),
                                    new GuanDaoPar("high2_dieFa",250f),new GuanDaoPar("DN_edge",425f),
                                    new GuanDaoPar("thickness_jieKou",30f),new GuanDaoPar("thickness_guanBi",330f)};
        GuanDaoPar[] dieFa300_25 ={ new GuanDaoPar("length_dieFa",178f),new GuanDaoPar("high1_dieFa",955f),
                                    new GuanDaoPar("high2_dieFa",290f),new GuanDaoPar("DN_edge",485f),
                                    new GuanDaoPar("thickness_jieKou",32f),new GuanDaoPar("thickness_guanBi",389f)};
        GuanDaoPar[] dieFa350_25 ={ new GuanDaoPar("length_dieFa",190f),new GuanDaoPar("high1_dieFa",990f),
                                    new GuanDaoPar("high2_dieFa",305f),new GuanDaoPar("DN_edge",555f),
                                    new GuanDaoPar("thickness_jieKou",34f),new GuanDaoPar("thickness_guanBi",448f)};
        GuanDaoPar[] dieFa400_25 ={ new GuanDaoPar("length_dieFa",216f),new GuanDaoPar("high1_dieFa",1070f),
                                    new GuanDaoPar("high2_dieFa",340f),new GuanDaoPar("DN_edge",620f),
                                    new GuanDaoPar("thickness_jieKou",38f),new GuanDaoPar("thickness_guanBi",503f)};
        GuanDaoPar[] dieFa450_25 ={ new GuanDaoPar("length_dieFa",222f),new GuanDaoPar("high1_dieFa",1145f),
                                    new GuanDaoPar("high2_dieFa",380f),new GuanDaoPar("DN_edge",670f),
                                    new GuanDaoPar("thickness_jieKou",40f),new GuanDaoPar("thickness_guanBi",548f)};
        GuanDaoPar[] dieFa500_25 ={ new GuanDaoPar("length_dieFa",229f),new GuanDaoPar("high1_dieFa",1200f),
                                    new GuanDaoPar("high2_dieFa",410f),new GuanDaoPar("DN_edge",730f),
                                    new GuanDaoPar("thickness_jieKou",46f),new GuanDaoPar("thickness_guanBi",609f)};
        GuanDaoPar[] dieFa600_25 ={ new GuanDaoPar("length_dieFa",267f),new GuanDaoPar("high1_dieFa",1350f),
                                    new GuanDaoPar("high2_dieFa",480f),new GuanDaoPar("DN_edge",845f),
                                    new GuanDaoPar("thickness_jieKou",48f),new GuanDaoPar("thickness_guanBi",720f)};
        GuanDaoPar[] dieFa700_25 ={ new GuanDaoPar("length_dieFa",292f),new GuanDaoPar("high1_dieFa",1550f),
                                    new GuanDaoPar("high2_dieFa",535f),new GuanDaoPar("DN_edge",960f),
                                    new GuanDaoPar("thickness_jieKou",50f),new GuanDaoPar("thickness_guanBi",820f)};

        GuanDaoPar[] dieFa800_25 ={ new GuanDaoPar("length_dieFa",318f),new GuanDaoPar("high1_dieFa",1665f),
                                    new GuanDaoPar("high2_dieFa",590f),new GuanDaoPar("DN_edge",1085f),
                                    new GuanDaoPar("thickness_jieKou",54f),new GuanDaoPar("thickness_guanBi",928f)};
        GuanDaoPar[] dieFa900_25 ={ new GuanDaoPar("length_dieFa",330f),new GuanDaoPar("high1_dieFa",1726f),
                                    new GuanDaoPar("high2_dieFa",630f),new GuanDaoPar("DN_edge",1185f),
                                    new GuanDaoPar("thickness_jieKou",58f),new GuanDaoPar("thickness_guanBi",1028f)};
        GuanDaoPar[] dieFa1000_25 ={ new GuanDaoPar("length_dieFa",410f),new GuanDaoPar("high1_dieFa",1965f),
                                    new GuanDaoPar("high2_dieFa",690f),new GuanDaoPar("DN_edge",1320f),
                                    new GuanDaoPar("thickness_jieKou",62f),new GuanDaoPar("thickness_guanBi",1140f)};
        GuanDaoPar[] dieFa1200_25 ={ new GuanDaoPar("length_dieFa",470f),new GuanDaoPar("high1_dieFa",2360f),
                                    new GuanDaoPar("high2_dieFa",875f),new GuanDaoPar("DN_edge",1530f),
                                    new GuanDaoPar("thickness_jieKou",70f),new GuanDaoPar("thickness_guanBi",1350f)};
        GuanDaoPar[] dieFa1400_25 ={ new GuanDaoPar("length_dieFa",530f),new GuanDaoPar("high1_dieFa",2560f),
                                    new GuanDaoPar("high2_dieFa",975f),new GuanDaoPar("DN_edge",1755f),
                                    new GuanDaoPar("thickness_jieKou",76f),new GuanDaoPar("thickness_guanBi",1560f)};
        /// <summary>
        /// Largest _25 table, also the result for any diameter above 1600 in the 1.6 to 2.5 band.
        /// </summary>
        GuanDaoPar[] dieFa1600_25 ={ new GuanDaoPar("length_dieFa",600f),new GuanDaoPar("high1_dieFa",2780f),
                                    new GuanDaoPar("high2_dieFa",1100f),new GuanDaoPar("DN_edge",1975f),
                                    new GuanDaoPar("thickness_jieKou",84f),new GuanDaoPar("thickness_guanBi",1780f)};

        #endregion

        #region 水表参数工厂
        /// <summary>
        /// Takes only a diameter; with no PN parameter, one set of shuiBiao tables from 15 to 50
        /// serves every call. Diameters at or below 15 read the 15 table and anything above 50
        /// clamps to the 50 table. Each result lists length_shuiBiao, high_shuiBiao,
        /// diameter_shuiBiao, DN_edge, thickness_jieKou and thickness_guanBi in that order.
        /// </summary>
        public List<GuanDaoPar> ShuiBiaoParFactroy(int diameter)
        {
            // Every int diameter reaches one of the assignments below, so this initial array never
            // reaches the result.
            GuanDaoPar[] arr = new GuanDaoPar[20];

            if (diameter <= 15)
            {
                // Diameters of 15 or less, zero and negatives included, read shuiBiao15.
                arr = shuiBiao15;
            }
            else if (diameter > 15 && diameter <= 20)
            {
                arr = shuiBiao20;
            }
            else if (diameter > 20 && diameter <= 25)
            {
                arr = shuiBiao25;
            }
            else if (diameter > 25 && diameter <= 32)
            {
                arr = shuiBiao32;
            }
            else if (diameter > 32 && diameter <= 40)
            {
                // Example: diameter 35 reads shuiBiao40, so diameter_shuiBiao is 125 and
                // length_shuiBiao 245.
                arr = shuiBiao40;
            }
            else if (diameter > 40 && diameter <= 50)
            {
                arr = shuiBiao50;
            }
            else
            {
                // Diameters above 50 clamp to shuiBiao50; for example 80 returns length_shuiBiao
                // 275, the same as 50.
                arr = shuiBiao50;
            }


            // New List over the shuiBiao table's own objects, so changing an entry's Value affects
            // later calls on this factory.
            return new List<GuanDaoPar>(arr);
        }

        /// <summary>
        /// diameter_shuiBiao is a stored entry, separate from the method's diameter argument: the
        /// 15 and 20 tables both hold 99 and the 25 and 32 tables both hold 104. DN_edge and the
        /// two thickness entries match the zhaFa _25 tables for the same size.
        /// </summary>
        GuanDaoPar[] shuiBiao15 ={ new GuanDaoPar("length_shuiBiao",165f),new GuanDaoPar("high_shuiBiao",109f),
                                    new GuanDaoPar("diameter_shuiBiao",99f),new GuanDaoPar("DN_edge",95f),
                                    new GuanDaoPar("thickness_jieKou",14f),new GuanDaoPar("thickness_guanBi",40f)};
        GuanDaoPar[] shuiBiao20 ={ new GuanDaoPar("length_shuiBiao",195f),new GuanDaoPar("high_shuiBiao",111f),
                                    new GuanDaoPar("diameter_shuiBiao",99f),new GuanDaoPar("DN_edge",105f),
                                    new GuanDaoPar("thickness_jieKou",16f),new GuanDaoPar("thickness_guanBi",51f)};
        GuanDaoPar[] shuiBiao25 ={ new GuanDaoPar("length_shuiBiao",225f),new GuanDaoPar("high_shuiBiao",117f),
                                    new GuanDaoPar("diameter_shuiBiao",104f),new GuanDaoPar("DN_edge",115f),
                                    new GuanDaoPar("thickness_jieKou",16f),new GuanDaoPar("thickness_guanBi",58f)};
        /// <summary>
        /// This table and shuiBiao25 share high_shuiBiao 117 and diameter_shuiBiao 104; they differ
        /// in length_shuiBiao (230 against 225) and the three shared entries.
        /// </summary>
        GuanDaoPar[] shuiBiao32 ={ new GuanDaoPar("length_shuiBiao",230f),new GuanDaoPar("high_shuiBiao",117f),
                                    new GuanDaoPar("diameter_shuiBiao",104f),new GuanDaoPar("DN_edge",140f),
                                    new GuanDaoPar("thickness_jieKou",18f),new GuanDaoPar("thickness_guanBi",66f)};
        GuanDaoPar[] shuiBiao40 ={ new GuanDaoPar("length_shuiBiao",245f),new GuanDaoPar("high_shuiBiao",153f),
                                    new GuanDaoPar("diameter_shuiBiao",125f),new GuanDaoPar("DN_edge",150f),
                                    new GuanDaoPar("thickness_jieKou",18f),new GuanDaoPar("thickness_guanBi",76f)};
        /// <summary>
        /// Largest shuiBiao table and the result for every diameter above 40.
        /// </summary>
        GuanDaoPar[] shuiBiao50 ={ new GuanDaoPar("length_shuiBiao",275f),new GuanDaoPar("high_shuiBiao",172f),
                                    new GuanDaoPar("diameter_shuiBiao",160f),new GuanDaoPar("DN_edge",165f),
                                    new GuanDaoPar("thickness_jieKou",20f),new GuanDaoPar("thickness_guanBi",88f)};
        #endregion

        #region 止回阀参数工厂

        /// <summary>
        /// Same scheme as ZhaFaParFactroy: five PN bands with PN above 10 reusing the _100 tables,
        /// and diameters past a band's largest table sent to that band's 15 table. The bands stop
        /// at 400, 300, 200 and 150 as PN rises, so the size at which that happens shrinks with PN.
        /// Each zhiHuiFa table has five entries: length_zhiHuiFa, high_zhiHuiFa, DN_edge,
        /// thickness_jieKou and thickness_guanBi.
        /// </summary>
        public List<GuanDaoPar> ZhiHuiFaParFactroy(int diameter, float PN)
        {
            // Starting value only: every real PN meets one band and every diameter one assignment,
            // so only a NaN PN leaves this twenty-slot array of nulls as the result.
            GuanDaoPar[] arr = new GuanDaoPar[20];
            // PN of 2.5 and below, zero and negatives included, uses the _25 tables, which reach
            // 400.
            if (PN <= 2.5f)
            {
                if (diameter <= 15)
                {
                    // Diameters of 15 or less, zero and negatives included, read zhiHuiFa15_25.
                    arr = zhiHuiFa15_25;
                }
                else if (diameter > 15 && diameter <= 20)
                {
                    arr = zhiHuiFa20_25;
                }
                else if (diameter > 20 && diameter <= 25)
                {
                    arr = zhiHuiFa25_25;
                }
                else if (diameter > 25 && diameter <= 32)
                {
                    arr = zhiHuiFa32_25;
                }
                else if (diameter > 32 && diameter <= 40)
                {
                    arr = zhiHuiFa40_25;
                }
                else if (diameter > 40 && diameter <= 50)
                {
                    arr = zhiHuiFa50_25;
                }
                else if (diameter > 50 && diameter <= 65)
                {
                    arr = zhiHuiFa65_25;
                }
                else if (diameter > 65 && diameter <= 80)
                {
                    arr = zhiHuiFa80_25;
                }
                else if (diameter > 80 && diameter <= 100)
                {
                    // Example: diameter 90 at PN 1 reads zhiHuiFa100_25, giving length_zhiHuiFa
                    // 350 and high_zhiHuiFa 415.
                    arr = zhiHuiFa100_25;
                }
                else if (diameter > 100 && diameter <= 125)
                {
                    arr = zhiHuiFa125_25;
                }
                else if (diameter > 125 && diameter <= 150)
                {
                    arr = zhiHuiFa150_25;
                }
                else if (diameter > 150 && diameter <= 200)
                {
                    arr = zhiHuiFa200_25;
                }
                else if (diameter > 200 && diameter <= 250)
                {
                    arr = zhiHuiFa250_25;
                }
                else if (diameter > 250 && diameter <= 300)
                {
                    arr = zhiHuiFa300_25;
                }
                else if (diameter > 300 && diameter <= 350)
                {
                    arr = zhiHuiFa350_25;
                }
                else if (diameter > 350 && diameter <= 400)
                {
                    arr = zhiHuiFa400_25;
                }
                else
                {
                    // Diameters above 400 go to zhiHuiFa15_25, so 450 at PN 2.5 gives
                    // length_zhiHuiFa 130.
                    arr = zhiHuiFa15_25;
                }

            }
            else if (PN > 2.5f && PN <= 4f)
            {
                if (diameter <= 15)
                {
                    // PN above 2.5 through 4 uses the _40 tables, which reach 300. Example:
                    // diameter 12 at PN 3 returns zhiHuiFa15_40 with high_zhiHuiFa 233.
                    arr = zhiHuiFa15_40;
                }
                else if (diameter > 15 && diameter <= 20)
                {
                    arr = zhiHuiFa20_40;
                }
                else if (diameter > 20 && diameter <= 25)
                {
                    arr = zhiHuiFa25_40;
                }
                else if (diameter > 25 && diameter <= 32)
                {
                    arr = zhiHuiFa32_40;
                }
                else if (diameter > 32 && diameter <= 40)
                {
                    arr = zhiHuiFa40_40;
                }
                else if (diameter > 40 && diameter <= 50)
                {
                    arr = zhiHuiFa50_40;
                }
                else if (diameter > 50 && diameter <= 65)
                {
                    arr = zhiHuiFa65_40;
                }
                else if (diameter > 65 && diameter <= 80)
                {
                    arr = zhiHuiFa80_40;
                }
                else if (diameter > 80 && diameter <= 100)
                {
                    arr = zhiHuiFa100_40;
                }
                else if (diameter > 100 && diameter <= 125)
                {
                    arr = zhiHuiFa125_40;
                }
                else if (diameter > 125 && diameter <= 150)
                {
                    arr = zhiHuiFa150_40;
                }
                else if (diameter > 150 && diameter <= 200)
                {
                    arr = zhiHuiFa200_40;
                }
                else if (diameter > 200 && diameter <= 250)
                {
                    arr = zhiHuiFa250_40;
                }
                else if (diameter > 250 && diameter <= 300)
                {
                    arr = zhiHuiFa300_40;
                }
                else
                {
                    // Diameters above 300 go to zhiHuiFa15_40, so 350 at PN 4 returns
                    // high_zhiHuiFa 233.
                    arr = zhiHuiFa15_40;
                }

            }
            else if (PN > 4f && PN <= 6.4f)
            {
                if (diameter <= 15)
                {
                    // PN above 4 through 6.4 uses the _64 tables, which reach 200.
                    arr = zhiHuiFa15_64;
                }
                else if (diameter > 15 && diameter <= 20)
                {
                    arr = zhiHuiFa20_64;
                }
                else if (diameter > 20 && diameter <= 25)
                {
                    arr = zhiHuiFa25_64;
                }
                else if (diameter > 25 && diameter <= 32)
                {
                    arr = zhiHuiFa32_64;
                }
                else if (diameter > 32 && diameter <= 40)
                {
                    arr = zhiHuiFa40_64;
                }
                else if (diameter > 40 && diameter <= 50)
                {
                    arr = zhiHuiFa50_64;
                }
                else if (diameter > 50 && diameter <= 65)
                {
                    arr = zhiHuiFa65_64;
                }
                else if (diameter > 65 && diameter <= 80)
                {
                    arr = zhiHuiFa80_64;
                }
                else if (diameter > 80 && diameter <= 100)
                {
                    arr = zhiHuiFa100_64;
                }
                else if (diameter > 100 && diameter <= 125)
                {
                    arr = zhiHuiFa125_64;
                }
                else if (diameter > 125 && diameter <= 150)
                {
                    arr = zhiHuiFa150_64;
                }
                else if (diameter > 150 && diameter <= 200)
                {
                    arr = zhiHuiFa200_64;
                }
                else
                {
                    // Diameters above 200 go to zhiHuiFa15_64, so 250 at PN 6.4 returns
                    // length_zhiHuiFa 170.
                    arr = zhiHuiFa15_64;
                }

            }
            else if (PN > 6.4f && PN <= 10f)
            {
                if (diameter <= 15)
                {
                    // PN above 6.4 through 10 uses the _100 tables, which reach 150.
                    arr = zhiHuiFa15_100;
                }
                else if (diameter > 15 && diameter <= 20)
                {
                    arr = zhiHuiFa20_100;
                }
                else if (diameter > 20 && diameter <= 25)
                {
                    arr = zhiHuiFa25_100;
                }
                else if (diameter > 25 && diameter <= 32)
                {
                    arr = zhiHuiFa32_100;
                }
                else if (diameter > 32 && diameter <= 40)
                {
                    arr = zhiHuiFa40_100;
                }
                else if (diameter > 40 && diameter <= 50)
                {
                    arr = zhiHuiFa50_100;
                }
                else if (diameter > 50 && diameter <= 65)
                {
                    arr = zhiHuiFa65_100;
                }
                else if (diameter > 65 && diameter <= 80)
                {
                    arr = zhiHuiFa80_100;
                }
                else if (diameter > 80 && diameter <= 100)
                {
                    arr = zhiHuiFa100_100;
                }
                else if (diameter > 100 && diameter <= 125)
                {
                    arr = zhiHuiFa125_100;
                }
                else if (diameter > 125 && diameter <= 150)
                {
                    arr = zhiHuiFa150_100;
                }
                else
                {
                    // Diameters above 150 go to zhiHuiFa15_100.
                    arr = zhiHuiFa15_100;
                }
            }
            else if (PN > 10f)
            {
                if (diameter <= 15)
                {
                    // PN above 10 repeats the previous band's ladder, so PN 16 and PN 10 return
                    // the same _100 table for every diameter.
                    arr = zhiHuiFa15_100;
                }
                else if (diameter > 15 && diameter <= 20)
                {
                    arr = zhiHuiFa20_100;
                }
                else if (diameter > 20 && diameter <= 25)
                {
                    arr = zhiHuiFa25_100;
                }
                else if (diameter > 25 && diameter <= 32)
                {
                    arr = zhiHuiFa32_100;
                }
                else if (diameter > 32 && diameter <= 40)
                {
                    arr = zhiHuiFa40_100;
                }
                else if (diameter > 40 && diameter <= 50)
                {
                    arr = zhiHuiFa50_100;
                }
                else if (diameter > 50 && diameter <= 65)
                {
                    arr = zhiHuiFa65_100;
                }
                else if (diameter > 65 && diameter <= 80)
                {
                    arr = zhiHuiFa80_100;
                }
                else if (diameter > 80 && diameter <= 100)
                {
                    arr = zhiHuiFa100_100;
                }
                else if (diameter > 100 && diameter <= 125)
                {
                    arr = zhiHuiFa125_100;
                }
                else if (diameter > 125 && diameter <= 150)
                {
                    arr = zhiHuiFa150_100;
                }
                else
                {
                    // Same fallback as the 6.4 to 10 band: diameters above 150 return
                    // zhiHuiFa15_100.
                    arr = zhiHuiFa15_100;
                }
            }

            // New List over the chosen table's own GuanDaoPar objects, five entries in table
            // order.
            return new List<GuanDaoPar>(arr);


        }
        //25
        GuanDaoPar[] zhiHuiFa15_25 ={ new GuanDaoPar("length_zhiHuiFa",130f),new GuanDaoPar("high_zhiHuiFa",218f),
                                        new GuanDaoPar("DN_edge",95f),new GuanDaoPar("thickness_jieKou",14f),
                                        new GuanDaoPar("thickness_guanBi",40f)};
        /// <summary>
        /// The zhiHuiFa _25 tables reuse the zhaFa _25 numbers for DN_edge, thickness_jieKou and
        /// thickness_guanBi at each size; only length and high are set per kind, for example 150
        /// and 258 here against 150 and 190 in zhaFa20_25.
        /// </summary>
        GuanDaoPar[] zhiHuiFa20_25 ={ new GuanDaoPar("length_zhiHuiFa",150f),new GuanDaoPar("high_zhiHuiFa",258f),
                                        new GuanDaoPar("DN_edge",105f),new GuanDaoPar("thickness_jieKou",16f),
                                        new GuanDaoPar("thickness_guanBi",51f)};
        GuanDaoPar[] zhiHuiFa25_25 ={ new GuanDaoPar("length_zhiHuiFa",160f),new GuanDaoPar("high_zhiHuiFa",275f),
                                        new GuanDaoPar("DN_edge",115f),new GuanDaoPar("thickness_jieKou",16f),
                                        new GuanDaoPar("thickness_guanBi",58f)};
        GuanDaoPar[] zhiHuiFa32_25 ={ new GuanDaoPar("length_zhiHuiFa",180f),new GuanDaoPar("high_zhiHuiFa",280f),
                                        new GuanDaoPar("DN_edge",140f),new GuanDaoPar("thickness_jieKou",18f),
                                        new GuanDaoPar("thickness_guanBi",66f)};
        GuanDaoPar[] zhiHuiFa40_25 ={ new GuanDaoPar("length_zhiHuiFa",200f),new GuanDaoPar("high_zhiHuiFa",330f),
                                        new GuanDaoPar("DN_edge",150f),new GuanDaoPar("thickness_jieKou",18f),
                                        new GuanDaoPar("thickness_guanBi",76f)};
        GuanDaoPar[] zhiHuiFa50_25 ={ new GuanDaoPar("length_zhiHuiFa",230f),new GuanDaoPar("high_zhiHuiFa",350f),
                                        new GuanDaoPar("DN_edge",165f),new GuanDaoPar("thickness_jieKou",20f),
                                        new GuanDaoPar("thickness_guanBi",88f)};
        GuanDaoPar[] zhiHuiFa65_25 ={ new GuanDaoPar("length_zhiHuiFa",290f),new GuanDaoPar("high_zhiHuiFa",400f),
                                        new GuanDaoPar("DN_edge",185f),new GuanDaoPar("thickness_jieKou",22f),
                                        new GuanDaoPar("thickness_guanBi",110f)};
        GuanDaoPar[] zhiHuiFa80_25 ={ new GuanDaoPar("length_zhiHuiFa",310f),new GuanDaoPar("high_zhiHuiFa",355f),
                                        new GuanDaoPar("DN_edge",200f),new GuanDaoPar("thickness_jieKou",24f),
                                        new GuanDaoPar("thickness_guanBi",121f)};
        GuanDaoPar[] zhiHuiFa100_25 ={ new GuanDaoPar("length_zhiHuiFa",350f),new GuanDaoPar("high_zhiHuiFa",415f),
                                        new GuanDaoPar("DN_edge",235f),new GuanDaoPar("thickness_jieKou",24f),
                                        new GuanDaoPar("thickness_guanBi",150f)};
        GuanDaoPar[] zhiHuiFa125_25 ={ new GuanDaoPar("length_zhiHuiFa",400f),new GuanDaoPar("high_zhiHuiFa",460f),
                                        new GuanDaoPar("DN_edge",270f),new GuanDaoPar("thickness_jieKou",26f),
                                        new GuanDaoPar("thickness_guanBi",176f)};
        GuanDaoPar[] zhiHuiFa150_25 ={ new GuanDaoPar("length_zhiHuiFa",480f),new GuanDaoPar("high_zhiHuiFa",510f),
                                        new GuanDaoPar("DN_edge",300f),new GuanDaoPar("thickness_jieKou",28f),
                                        new GuanDaoPar("thickness_guanBi",204f)};
        GuanDaoPar[] zhiHuiFa200_25 ={ new GuanDaoPar("length_zhiHuiFa",600f),new GuanDaoPar("high_zhiHuiFa",710f),
                                        new GuanDaoPar("DN_edge",360f),new GuanDaoPar("thickness_jieKou",30f),
                                        new GuanDaoPar("thickness_guanBi",260f)};
        GuanDaoPar[] zhiHuiFa250_25 ={ new GuanDaoPar("length_zhiHuiFa",650f),new GuanDaoPar("high_zhiHuiFa",786f),
                                        new GuanDaoPar("DN_edge",425f),new GuanDaoPar("thickness_jieKou",32f),
                                        new GuanDaoPar("thickness_guanBi",313f)};
        GuanDaoPar[] zhiHuiFa300_25 ={ new GuanDaoPar("length_zhiHuiFa",750f),new GuanDaoPar("high_zhiHuiFa",925f),
                                        new GuanDaoPar("DN_edge",485f),new GuanDaoPar("thickness_jieKou",34f),
                                        new GuanDaoPar("thickness_guanBi",364f)};
        GuanDaoPar[] zhiHuiFa350_25 ={ new GuanDaoPar("length_zhiHuiFa",980f),new GuanDaoPar("high_zhiHuiFa",1240f),
                                        new GuanDaoPar("DN_edge",555f),new GuanDaoPar("thickness_jieKou",38f),
                                        new GuanDaoPar("thickness_guanBi",422f)};
        GuanDaoPar[] zhiHuiFa400_25 ={ new GuanDaoPar("length_zhiHuiFa",1100f),new GuanDaoPar("high_zhiHuiFa",1270f),
                                        new GuanDaoPar("DN_edge",620f),new GuanDaoPar("thickness_jieKou",40f),
                                        new GuanDaoPar("thickness_guanBi",474f)};
        /// <summary>
        /// First _40 table; it keeps length_zhiHuiFa 130 from zhiHuiFa15_25 and raises
        /// high_zhiHuiFa from 218 to 233.
        /// </summary>
        GuanDaoPar[] zhiHuiFa15_40 ={ new GuanDaoPar("length_zhiHuiFa",130f),new GuanDaoPar("high_zhiHuiFa",233f),
                                        new GuanDaoPar("DN_edge",95f),new GuanDaoPar("thickness_jieKou",14f),
                                        new GuanDaoPar("thickness_guanBi",40f)};
        GuanDaoPar[] zhiHuiFa20_40 ={ new GuanDaoPar("length_zhiHuiFa",150f),new GuanDaoPar("high_zhiHuiFa",275f),
                                        new GuanDaoPar("DN_edge",105f),new GuanDaoPar("thickness_jieKou",16f),
                                        new GuanDaoPar("thickness_guanBi",51f)};
        GuanDaoPar[] zhiHuiFa25_40 ={ new GuanDaoPar("length_zhiHuiFa",160f),new GuanDaoPar("high_zhiHuiFa",285f),
                                        new GuanDaoPar("DN_edge",115f),new GuanDaoPar("thickness_jieKou",16f),
                                        new GuanDaoPar("thickness_guanBi",58f)};
        GuanDaoPar[] zhiHuiFa32_40 ={ new GuanDaoPar("length_zhiHuiFa",180f),new GuanDaoPar("high_zhiHuiFa",302f),
                                        new GuanDaoPar("DN_edge",140f),new GuanDaoPar("thickness_jieKou",18f),
                                        new GuanDaoPar("thickness_guanBi",66f)};
        GuanDaoPar[] zhiHuiFa40_40 ={ new GuanDaoPar("length_zhiHuiFa",200f),new GuanDaoPar("high_zhiHuiFa",355f),
                                        new GuanDaoPar("DN_edge",150f),new GuanDaoPar("thickness_jieKou",18f),
                                        new GuanDaoPar("thickness_guanBi",76f)};
        GuanDaoPar[] zhiHuiFa50_40 ={ new GuanDaoPar("length_zhiHuiFa",230f),new GuanDaoPar("high_zhiHuiFa",373f),
                                        new GuanDaoPar("DN_edge",165f),new GuanDaoPar("thickness_jieKou",20f),
                                        new GuanDaoPar("thickness_guanBi",88f)};
        GuanDaoPar[] zhiHuiFa65_40 ={ new GuanDaoPar("length_zhiHuiFa",290f),new GuanDaoPar("high_zhiHuiFa",408f),
                                        new GuanDaoPar("DN_edge",185f),new GuanDaoPar("thickness_jieKou",22f),
                                        new GuanDaoPar("thickness_guanBi",110f)};
        GuanDaoPar[] zhiHuiFa80_40 ={ new GuanDaoPar("length_zhiHuiFa",310f),new GuanDaoPar("high_zhiHuiFa",436f),
                                        new GuanDaoPar("DN_edge",200f),new GuanDaoPar("thickness_jieKou",24f),
                                        new GuanDaoPar("thickness_guanBi",121f)};
        GuanDaoPar[] zhiHuiFa100_40 ={ new GuanDaoPar("length_zhiHuiFa",350f),new GuanDaoPar("high_zhiHuiFa",480f),
                                        new GuanDaoPar("DN_edge",235f),new GuanDaoPar("thickness_jieKou",24f),
                                        new GuanDaoPar("thickness_guanBi",150f)};
        GuanDaoPar[] zhiHuiFa125_40 ={ new GuanDaoPar("length_zhiHuiFa",400f),new GuanDaoPar("high_zhiHuiFa",558f),
                                        new GuanDaoPar("DN_edge",270f),new GuanDaoPar("thickness_jieKou",26f),
                                        new GuanDaoPar("thickness_guanBi",176f)};
        GuanDaoPar[] zhiHuiFa150_40 ={ new GuanDaoPar("length_zhiHuiFa",480f),new GuanDaoPar("high_zhiHuiFa",611f),
                                        new GuanDaoPar("DN_edge",300f),new GuanDaoPar("thickness_jieKou",28f),
                                        new GuanDaoPar("thickness_guanBi",204f)};
        /// <summary>
        /// From size 200 on, DN_edge and thickness_jieKou in the _40 group sit above the _25 values
        /// (370 and 34 against 360 and 30), matching zhaFa200_40.
        /// </summary>
        GuanDaoPar[] zhiHuiFa200_40 ={ new GuanDaoPar("length_zhiHuiFa",600f),new GuanDaoPar("high_zhiHuiFa",720f),
                                        new GuanDaoPar("DN_edge",370f),new GuanDaoPar("thickness_jieKou",34f),
                                        new GuanDaoPar("thickness_guanBi",260f)};
        GuanDaoPar[] zhiHuiFa250_40 ={ new GuanDaoPar("length_zhiHuiFa",650f),new GuanDaoPar("high_zhiHuiFa",786f),
                                        new GuanDaoPar("DN_edge",450f),new GuanDaoPar("thickness_jieKou",38f),
                                        new GuanDaoPar("thickness_guanBi",313f)};
        GuanDaoPar[] zhiHuiFa300_40 ={ new GuanDaoPar("length_zhiHuiFa",750f),new GuanDaoPar("high_zhiHuiFa",925f),
                                        new GuanDaoPar("DN_edge",515f),new GuanDaoPar("thickness_jieKou",42f),
                                        new GuanDaoPar("thickness_guanBi",364f)};
        //64
        GuanDaoPar[] zhiHuiFa15_64 ={ new GuanDaoPar("length_zhiHuiFa",170f),new GuanDaoPar("high_zhiHuiFa",195f),
                                        new GuanDaoPar("DN_edge",40f),new GuanDaoPar("thickness_jieKou",20f),
                                        new GuanDaoPar("thickness_guanBi",40f)};
        /// <summary>
        /// As in the zhaFa _64 group, DN_edge equals thickness_guanBi in every zhiHuiFa _64 table
        /// (51 here).
        /// </summary>
        GuanDaoPar[] zhiHuiFa20_64 ={ new GuanDaoPar("length_zhiHuiFa",190f),new GuanDaoPar("high_zhiHuiFa",228f),
                                        new GuanDaoPar("DN_edge",51f),new GuanDaoPar("thickness_jieKou",20f),
                                        new GuanDaoPar("thickness_guanBi",51f)};
        GuanDaoPar[] zhiHuiFa25_64 ={ new GuanDaoPar("length_zhiHuiFa",210f),new GuanDaoPar("high_zhiHuiFa",275f),
                                        new GuanDaoPar("DN_edge",58f),new GuanDaoPar("thickness_jieKou",24f),
                                        new GuanDaoPar("thickness_guanBi",58f)};
        GuanDaoPar[] zhiHuiFa32_64 ={ new GuanDaoPar("length_zhiHuiFa",230f),new GuanDaoPar("high_zhiHuiFa",325f),
                                        new GuanDaoPar("DN_edge",66f),new GuanDaoPar("thickness_jieKou",24f),
                                        new GuanDaoPar("thickness_guanBi",66f)};
        GuanDaoPar[] zhiHuiFa40_64 ={ new GuanDaoPar("length_zhiHuiFa",260f),new GuanDaoPar("high_zhiHuiFa",360f),
                                        new GuanDaoPar("DN_edge",76f),new GuanDaoPar("thickness_jieKou",26f),
                                        new GuanDaoPar("thickness_guanBi",76f)};
        GuanDaoPar[] zhiHuiFa50_64 ={ new GuanDaoPar("length_zhiHuiFa",300f),new GuanDaoPar("high_zhiHuiFa",410f),
                                        new GuanDaoPar("DN_edge",88f),new GuanDaoPar("thickness_jieKou",26f),
                                        new GuanDaoPar("thickness_guanBi",88f)};
        GuanDaoPar[] zhiHuiFa65_64 ={ new GuanDaoPar("length_zhiHuiFa",340f),new GuanDaoPar("high_zhiHuiFa",450f),
                                        new GuanDaoPar("DN_edge",110f),new GuanDaoPar("thickness_jieKou",26f),
                                        new GuanDaoPar("thickness_guanBi",110f)};
        GuanDaoPar[] zhiHuiFa80_64 ={ new GuanDaoPar("length_zhiHuiFa",380f),new GuanDaoPar("high_zhiHuiFa",485f),
                                        new GuanDaoPar("DN_edge",121f),new GuanDaoPar("thickness_jieKou",28f),
                                        new GuanDaoPar("thickness_guanBi",121f)};
        GuanDaoPar[] zhiHuiFa100_64 ={ new GuanDaoPar("length_zhiHuiFa",430f),new GuanDaoPar("high_zhiHuiFa",537f),
                                        new GuanDaoPar("DN_edge",150f),new GuanDaoPar("thickness_jieKou",30f),
                                        new GuanDaoPar("thickness_guanBi",150f)};
        GuanDaoPar[] zhiHuiFa125_64 ={ new GuanDaoPar("length_zhiHuiFa",500f),new GuanDaoPar("high_zhiHuiFa",631f),
                                        new GuanDaoPar("DN_edge",176f),new GuanDaoPar("thickness_jieKou",34f),
                                        new GuanDaoPar("thickness_guanBi",176f)};
        GuanDaoPar[] zhiHuiFa150_64 ={ new GuanDaoPar("length_zhiHuiFa",550f),new GuanDaoPar("high_zhiHuiFa",646f),
                                        new GuanDaoPar("DN_edge",204f),new GuanDaoPar("thickness_jieKou",36f),
                                        new GuanDaoPar("thickness_guanBi",204f)};
        /// <summary>
        /// Largest _64 table; diameters 151 through 200 at PN above 4 through 6.4 read it.
        /// </summary>
        GuanDaoPar[] zhiHuiFa200_64 ={ new GuanDaoPar("length_zhiHuiFa",650f),new GuanDaoPar("high_zhiHuiFa",813f),
                                        new GuanDaoPar("DN_edge",260f),new GuanDaoPar("thickness_jieKou",42f),
                                        new GuanDaoPar("thickness_guanBi",260f)};
        //100
        GuanDaoPar[] zhiHuiFa15_100 ={ new GuanDaoPar("length_zhiHuiFa",170f),new GuanDaoPar("high_zhiHuiFa",148f),
                                        new GuanDaoPar("DN_edge",40f),new GuanDaoPar("thickness_jieKou",20f),
                                        new GuanDaoPar("thickness_guanBi",40f)};
        /// <summary>
        /// The _100 tables keep the _64 lengths (190 here) but carry their own high_zhiHuiFa values
        /// and, from size 50, larger thickness_jieKou.
        /// </summary>
        GuanDaoPar[] zhiHuiFa20_100 ={ new GuanDaoPar("length_zhiHuiFa",190f),new GuanDaoPar("high_zhiHuiFa",156f),
                                        new GuanDaoPar("DN_edge",51f),new GuanDaoPar("thickness_jieKou",20f),
                                        new GuanDaoPar("thickness_guanBi",51f)};
        GuanDaoPar[] zhiHuiFa25_100 ={ new GuanDaoPar("length_zhiHuiFa",210f),new GuanDaoPar("high_zhiHuiFa",125f),
                                        new GuanDaoPar("DN_edge",58f),new GuanDaoPar("thickness_jieKou",24f),
                                        new GuanDaoPar("thickness_guanBi",58f)};
        GuanDaoPar[] zhiHuiFa32_100 ={ new GuanDaoPar("length_zhiHuiFa",230f),new GuanDaoPar("high_zhiHuiFa",200f),
                                        new GuanDaoPar("DN_edge",66f),new GuanDaoPar("thickness_jieKou",24f),
                                        new GuanDaoPar("thickness_guanBi",66f)};
        GuanDaoPar[] zhiHuiFa40_100 ={ new GuanDaoPar("length_zhiHuiFa",260f),new GuanDaoPar("high_zhiHuiFa",231f),
                                        new GuanDaoPar("DN_edge",76f),new GuanDaoPar("thickness_jieKou",26f),
                                        new GuanDaoPar("thickness_guanBi",76f)};
        GuanDaoPar[] zhiHuiFa50_100 ={ new GuanDaoPar("length_zhiHuiFa",300f),new GuanDaoPar("high_zhiHuiFa",262f),
                                        new GuanDaoPar("DN_edge",88f),new GuanDaoPar("thickness_jieKou",28f),
                                        new GuanDaoPar("thickness_guanBi",88f)};
        GuanDaoPar[] zhiHuiFa65_100 ={ new GuanDaoPar("length_zhiHuiFa",340f),new GuanDaoPar("high_zhiHuiFa",303f),
                                        new GuanDaoPar("DN_edge",110f),new GuanDaoPar("thickness_jieKou",30f),
                                        new GuanDaoPar("thickness_guanBi",110f)};
        GuanDaoPar[] zhiHuiFa80_100 ={ new GuanDaoPar("length_zhiHuiFa",380f),new GuanDaoPar("high_zhiHuiFa",341f),
                                        new GuanDaoPar("DN_edge",121f),new GuanDaoPar("thickness_jieKou",32f),
                                        new GuanDaoPar("thickness_guanBi",121f)};
        GuanDaoPar[] zhiHuiFa100_100 ={ new GuanDaoPar("length_zhiHuiFa",430f),new GuanDaoPar("high_zhiHuiFa",485f),
                                        new GuanDaoPar("DN_edge",150f),new GuanDaoPar("thickness_jieKou",36f),
                                        new GuanDaoPar("thickness_guanBi",150f)};
        GuanDaoPar[] zhiHuiFa125_100 ={ new GuanDaoPar("length_zhiHuiFa",500f),new GuanDaoPar("high_zhiHuiFa",732f),
                                        new GuanDaoPar("DN_edge",176f),new GuanDaoPar("thickness_jieKou",40f),
                                        new GuanDaoPar("thickness_guanBi",176f)};
        /// <summary>
        /// Largest _100 table; it serves diameters 126 through 150 both at PN above 6.4 through 10
        /// and at any PN above 10.
        /// </summary>
        GuanDaoPar[] zhiHuiFa150_100 ={ new GuanDaoPar("length_zhiHuiFa",550f),new GuanDaoPar("high_zhiHuiFa",840f),
                                        new GuanDaoPar("DN_edge",204f),new GuanDaoPar("thickness_jieKou",44f),
                                        new GuanDaoPar("thickness_guanBi",204f)};

        #endregion
    }


}
