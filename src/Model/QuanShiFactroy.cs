using System.Collections.Generic;

namespace Bim.Model
{
    /// <summary>
    /// 泉室 sizes by storage volume (m³). Each table gives the square chamber's inner width
    /// (length), the sand trap width (width_chi) and the earthwork of the pit: excavation
    /// (volumeKaiWa) and backfill (volumeHuiTian), in m³.
    /// The widths grow with the square root of the volume from 4 m at the 50 m³ default. The
    /// earthwork is worked out for the QuanShiModel section with its defaults (1.32 m wall base,
    /// 3.62 m from cover top to base bottom): a pit 0.5 m wider than the walls on each side,
    /// (length + 3.64)² × 3.62, and the backfill is that pit less the structure,
    /// (length + 2.64)² × 3.62, rounded to 0.1 m³.
    /// </summary>
    public class QuanShiFactroy
    {
        /// <summary>
        /// The table of the smallest listed volume at or above the asked one; anything above 100
        /// takes the 100 table, and 0 or less the 10 table. For example 40 gives the 50 table.
        /// </summary>
        public List<QuanShiPar> ParFactroy(int volume)
        {
            QuanShiPar[] pars;
            if (volume <= 10)
            {
                pars = quanShiPar10;
            }
            else if (volume <= 20)
            {
                pars = quanShiPar20;
            }
            else if (volume <= 30)
            {
                pars = quanShiPar30;
            }
            else if (volume <= 50)
            {
                pars = quanShiPar50;
            }
            else
            {
                pars = quanShiPar100;
            }
            List<QuanShiPar> list = new List<QuanShiPar>();
            for (int i = 0; i < pars.Length; i++)
            {
                list.Add(new QuanShiPar(pars[i].Name, pars[i].Value));
            }
            return list;
        }

        private QuanShiPar[] quanShiPar10 =
        {
            new QuanShiPar("length", 2f),
            new QuanShiPar("width_chi", 0.6f),
            new QuanShiPar("volumeKaiWa", 115.2f),
            new QuanShiPar("volumeHuiTian", 37.2f)
        };
        private QuanShiPar[] quanShiPar20 =
        {
            new QuanShiPar("length", 2.6f),
            new QuanShiPar("width_chi", 0.8f),
            new QuanShiPar("volumeKaiWa", 141f),
            new QuanShiPar("volumeHuiTian", 41.6f)
        };
        private QuanShiPar[] quanShiPar30 =
        {
            new QuanShiPar("length", 3.2f),
            new QuanShiPar("width_chi", 0.8f),
            new QuanShiPar("volumeKaiWa", 169.4f),
            new QuanShiPar("volumeHuiTian", 45.9f)
        };
        private QuanShiPar[] quanShiPar50 =
        {
            new QuanShiPar("length", 4f),
            new QuanShiPar("width_chi", 1f),
            new QuanShiPar("volumeKaiWa", 211.3f),
            new QuanShiPar("volumeHuiTian", 51.7f)
        };
        private QuanShiPar[] quanShiPar100 =
        {
            new QuanShiPar("length", 5.6f),
            new QuanShiPar("width_chi", 1.2f),
            new QuanShiPar("volumeKaiWa", 309.1f),
            new QuanShiPar("volumeHuiTian", 63.3f)
        };

        /// <summary>
        /// One named size from a table.
        /// </summary>
        public class QuanShiPar
        {
            private string name;
            private float val;

            public QuanShiPar(string name, float val)
            {
                this.Name = name;
                this.Value = val;
            }

            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            public float Value
            {
                get { return val; }
                set { val = value; }
            }
        }
    }
}
