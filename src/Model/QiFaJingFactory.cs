/*
 * Maps a size passed as an integer to a fixed set of six named float parameters and returns them
 * as a list. ParFactroy compares the integer against eighteen supported sizes, picks the matching
 * table held in a private array field, and wraps it in a new List. Any size not listed falls back
 * to the 100 table. Each table is an array of QiFaJingPar name/value pairs built when the factory
 * is constructed, so every call on the same factory returns lists that refer to the same pair
 * objects.
 */
using System.Collections.Generic;

namespace Bim.Model
{
    /// <summary>
    /// Holds no state beyond the eighteen tables. The fields are instance initialisers rather than
    /// static, so each new factory builds its own arrays and pair objects.
    /// </summary>
    public class QiFaJingFactory
    {

        /// <summary>
        /// Only exact matches select a table: 550, 0 or a negative size all fall through to the
        /// final else and yield the 100 values, with no error or signal that the size was
        /// unsupported. For example, ParFactroy(250) returns six entries in the fixed order
        /// diameter_jing 1.2, depth 1.75, distance 0.4, thickness_ban 0.15, high_fuTu 1.45,
        /// diameter_qiFa 0.065.
        /// </summary>
        public List<QiFaJingPar> ParFactroy(int diameter_fa)
        {
            QiFaJingPar[] qiFaJingPars = new QiFaJingPar[6];
            // Sizes are checked one by one in ascending order. Each branch tests equality, so the
            // order affects only speed. Adding a size means adding both a branch here and a
            // matching array field below.
            if (diameter_fa == 100)
            {
                qiFaJingPars = qiFaJingPar100;
            }
            else if(diameter_fa == 150)
            {
                qiFaJingPars = qiFaJingPar150;
            }
            else if (diameter_fa == 200)
            {
                qiFaJingPars = qiFaJingPar200;
            }
            else if (diameter_fa == 250)
            {
                qiFaJingPars = qiFaJingPar250;
            }
            else if (diameter_fa == 300)
            {
                qiFaJingPars = qiFaJingPar300;
            }
            else if (diameter_fa == 350)
            {
                qiFaJingPars = qiFaJingPar350;
            }
            else if (diameter_fa == 400)
            {
                qiFaJingPars = qiFaJingPar400;
            }
            else if (diameter_fa == 450)
            {
                qiFaJingPars = qiFaJingPar450;
            }
            else if (diameter_fa == 500)
            {
                qiFaJingPars = qiFaJingPar500;
            }
            else if (diameter_fa == 600)
            {
                qiFaJingPars = qiFaJingPar600;
            }
            else if (diameter_fa == 700)
            {
                qiFaJingPars = qiFaJingPar700;
            }
            else if (diameter_fa == 800)
            {
                qiFaJingPars = qiFaJingPar800;
            }
            else if (diameter_fa == 900)
            {
                qiFaJingPars = qiFaJingPar900;
            }
            else if (diameter_fa == 1000)
            {
                qiFaJingPars = qiFaJingPar1000;
            }
            else if (diameter_fa == 1200)
            {
                qiFaJingPars = qiFaJingPar1200;
            }
            else if (diameter_fa == 1400)
            {
                qiFaJingPars = qiFaJingPar1400;
            }
            else if (diameter_fa == 1600)
            {
                qiFaJingPars = qiFaJingPar1600;
            }
            else if (diameter_fa == 1800)
            {
                qiFaJingPars = qiFaJingPar1800;
            }
            else
            {
                // Fallback for unlisted sizes; it gives the same table as an exact 100.
                qiFaJingPars = qiFaJingPar100;
            }
            // The new List gives each caller its own container, so adding or removing items does
            // not touch the table. The items, however, are the same QiFaJingPar objects held in
            // the field, so setting Value on one changes what later calls on this factory return
            // for that size.
            return new List<QiFaJingPar>(qiFaJingPars);
        }

        /// <summary>
        /// Every table lists the same six names in the same order, so position within the returned
        /// list is stable across sizes. distance stays 0.4 in all eighteen tables.
        /// </summary>
        private QiFaJingPar[] qiFaJingPar100 =
        {
            new QiFaJingPar( "diameter_jing", 1.2f),
            new QiFaJingPar( "depth", 1.5f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.15f),
            new QiFaJingPar( "high_fuTu", 1.35f),
            new QiFaJingPar( "diameter_qiFa", 0.05f)
        };
        /// <summary>
        /// Within one depth group, high_fuTu falls by 0.05 per size step: 1.35 at 100, 1.3 at 150
        /// and 1.25 at 200, all with depth 1.5.
        /// </summary>
        private QiFaJingPar[] qiFaJingPar150 =
        {
            new QiFaJingPar( "diameter_jing", 1.2f),
            new QiFaJingPar( "depth", 1.5f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.15f),
            new QiFaJingPar( "high_fuTu", 1.3f),
            new QiFaJingPar( "diameter_qiFa", 0.05f)
        };
        private QiFaJingPar[] qiFaJingPar200 =
        {
            new QiFaJingPar( "diameter_jing", 1.2f),
            new QiFaJingPar( "depth", 1.5f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.15f),
            new QiFaJingPar( "high_fuTu", 1.25f),
            new QiFaJingPar( "diameter_qiFa", 0.065f)
        };
        /// <summary>
        /// depth steps up to 1.75 here and high_fuTu resets upward to 1.45, then again falls by
        /// 0.05 per step through 450.
        /// </summary>
        private QiFaJingPar[] qiFaJingPar250 =
        {
            new QiFaJingPar( "diameter_jing", 1.2f),
            new QiFaJingPar( "depth", 1.75f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.15f),
            new QiFaJingPar( "high_fuTu", 1.45f),
            new QiFaJingPar( "diameter_qiFa", 0.065f)
        };
        /// <summary>
        /// diameter_qiFa is 0.05 for 100 and 150, 0.065 for 200 and 250, and 0.08 from here through
        /// 1000.
        /// </summary>
        private QiFaJingPar[] qiFaJingPar300 =
        {
            new QiFaJingPar( "diameter_jing", 1.2f),
            new QiFaJingPar( "depth", 1.75f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.15f),
            new QiFaJingPar( "high_fuTu", 1.4f),
            new QiFaJingPar( "diameter_qiFa", 0.08f)
        };
        private QiFaJingPar[] qiFaJingPar350 =
        {
            new QiFaJingPar( "diameter_jing", 1.2f),
            new QiFaJingPar( "depth", 1.75f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.15f),
            new QiFaJingPar( "high_fuTu", 1.35f),
            new QiFaJingPar( "diameter_qiFa", 0.08f)
        };
        private QiFaJingPar[] qiFaJingPar400 =
        {
            new QiFaJingPar( "diameter_jing", 1.2f),
            new QiFaJingPar( "depth", 1.75f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.15f),
            new QiFaJingPar( "high_fuTu", 1.3f),
            new QiFaJingPar( "diameter_qiFa", 0.08f)
        };
        private QiFaJingPar[] qiFaJingPar450 =
        {
            new QiFaJingPar( "diameter_jing", 1.2f),
            new QiFaJingPar( "depth", 1.75f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.15f),
            new QiFaJingPar( "high_fuTu", 1.25f),
            new QiFaJingPar( "diameter_qiFa", 0.08f)
        };
        /// <summary>
        /// From 500 depth is 2. diameter_jing stays 1.2 up to 600, and thickness_ban stays 0.15 up
        /// to 1000.
        /// </summary>
        private QiFaJingPar[] qiFaJingPar500 =
        {
            new QiFaJingPar( "diameter_jing", 1.2f),
            new QiFaJingPar( "depth", 2f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.15f),
            new QiFaJingPar( "high_fuTu", 1.45f),
            new QiFaJingPar( "diameter_qiFa", 0.08f)
        };
        private QiFaJingPar[] qiFaJingPar600 =
        {
            new QiFaJingPar( "diameter_jing", 1.2f),
            new QiFaJingPar( "depth", 2f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.15f),
            new QiFaJingPar( "high_fuTu", 1.35f),
            new QiFaJingPar( "diameter_qiFa", 0.08f)
        };
        /// <summary>
        /// diameter_jing widens to 1.4 for 700 and 800, then 1.6 for 900 and 1000, 2 for 1200 and
        /// 1400, and 2.4 for 1600 and 1800.
        /// </summary>
        private QiFaJingPar[] qiFaJingPar700 =
        {
            new QiFaJingPar( "diameter_jing", 1.4f),
            new QiFaJingPar( "depth", 2.25f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.15f),
            new QiFaJingPar( "high_fuTu", 1.5f),
            new QiFaJingPar( "diameter_qiFa", 0.08f)
        };
        private QiFaJingPar[] qiFaJingPar800 =
        {
            new QiFaJingPar( "diameter_jing", 1.4f),
            new QiFaJingPar( "depth", 2.25f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.15f),
            new QiFaJingPar( "high_fuTu", 1.4f),
            new QiFaJingPar( "diameter_qiFa", 0.08f)
        };
        private QiFaJingPar[] qiFaJingPar900 =
        {
            new QiFaJingPar( "diameter_jing", 1.6f),
            new QiFaJingPar( "depth", 2.5f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.15f),
            new QiFaJingPar( "high_fuTu", 1.55f),
            new QiFaJingPar( "diameter_qiFa", 0.08f)
        };
        private QiFaJingPar[] qiFaJingPar1000 =
        {
            new QiFaJingPar( "diameter_jing", 1.6f),
            new QiFaJingPar( "depth", 2.5f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.15f),
            new QiFaJingPar( "high_fuTu", 1.45f),
            new QiFaJingPar( "diameter_qiFa", 0.08f)
        };
        /// <summary>
        /// From 1200 thickness_ban rises to 0.2 and diameter_qiFa to 0.1; diameter_qiFa then
        /// becomes 0.15 at 1400 and 1600 and 0.2 at 1800. depth here is 2.95, just under the 3 used
        /// at 1400.
        /// </summary>
        private QiFaJingPar[] qiFaJingPar1200 =
        {
            new QiFaJingPar( "diameter_jing", 2f),
            new QiFaJingPar( "depth", 2.95f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.2f),
            new QiFaJingPar( "high_fuTu", 1.55f),
            new QiFaJingPar( "diameter_qiFa", 0.1f)
        };
        private QiFaJingPar[] qiFaJingPar1400 =
        {
            new QiFaJingPar( "diameter_jing", 2f),
            new QiFaJingPar( "depth", 3f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.2f),
            new QiFaJingPar( "high_fuTu", 1.6f),
            new QiFaJingPar( "diameter_qiFa", 0.15f)
        };
        private QiFaJingPar[] qiFaJingPar1600 =
        {
            new QiFaJingPar( "diameter_jing", 2.4f),
            new QiFaJingPar( "depth", 3.25f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.2f),
            new QiFaJingPar( "high_fuTu", 1.65f),
            new QiFaJingPar( "diameter_qiFa", 0.15f)
        };
        /// <summary>
        /// Largest supported size. Anything above it, such as 2000, gets the 100 table rather than
        /// this one.
        /// </summary>
        private QiFaJingPar[] qiFaJingPar1800 =
        {
            new QiFaJingPar( "diameter_jing", 2.4f),
            new QiFaJingPar( "depth", 3.5f),
            new QiFaJingPar( "distance", 0.4f),
            new QiFaJingPar( "thickness_ban", 0.2f),
            new QiFaJingPar( "high_fuTu", 1.7f),
            new QiFaJingPar( "diameter_qiFa", 0.2f)
        };
       

        /// <summary>
        /// Mutable name/value pair. Both properties have public setters and accept any value,
        /// including a null name or a negative number, with no checks.
        /// </summary>
        public class QiFaJingPar
        {
            private string name;
            private float val;


            /// <summary>
            /// Assigns through the properties rather than the fields directly, so the setters also
            /// run during construction.
            /// </summary>
            public QiFaJingPar( string name, float val)
            {
                this.Name = name;
                this.Value = val;
            }

            public string Name
            {
                get
                {
                    return name;
                }

                set
                {
                    name = value;
                }
            }

            /// <summary>
            /// Stored as float, so literals such as 0.065f hold the nearest binary value rather
            /// than exactly the decimal written.
            /// </summary>
            public float Value
            {
                get
                {
                    return val;
                }

                set
                {
                    val = value;
                }
            }
        }
    }
}
