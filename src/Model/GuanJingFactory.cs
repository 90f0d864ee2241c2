using System.Collections.Generic;

namespace Bim.Model
{
    /// <summary>
    /// 管井 casing sizes. The nominal spec (公称规格, 0..20) indexes the nominal diameter series
    /// of GB/T 1047, DN6 to DN500, so the default 16 is DN300. The wall thickness depends on the
    /// casing material, recognised from the material's name: steel (钢), plastic (PVC, PE, 塑料),
    /// cast iron (铸铁) or concrete (混凝土, 砼). diameter is in mm and thickness in m, as
    /// GuanJingModel reads them.
    /// </summary>
    public class GuanJingFactory
    {
        private static readonly float[] diameters =
        {
            6, 8, 10, 15, 20, 25, 32, 40, 50, 65, 80, 100, 125, 150, 200, 250, 300, 350, 400, 450, 500
        };

        // Wall thickness in mm, one per diameter above.
        private static readonly float[] thicknessSteel =
        {
            2f, 2.5f, 2.5f, 2.8f, 2.8f, 3.2f, 3.5f, 3.5f, 3.8f, 4f, 4f, 4f, 4.5f, 5f, 8f, 9f, 10f, 10f, 10f, 11f, 12f
        };
        private static readonly float[] thicknessPlastic =
        {
            2f, 2f, 2f, 2f, 2f, 2f, 2f, 2.5f, 3f, 4f, 4.5f, 6f, 7.5f, 9f, 12f, 14.5f, 17.5f, 20.5f, 23.5f, 26.5f, 29.5f
        };
        private static readonly float[] thicknessCastIron =
        {
            7f, 7f, 7f, 7.5f, 7.5f, 7.5f, 7.5f, 8f, 8f, 8.5f, 8.5f, 9f, 9.5f, 10f, 11f, 12f, 13f, 14f, 15f, 16f, 17f
        };
        private static readonly float[] thicknessConcrete =
        {
            25f, 25f, 25f, 25f, 25f, 25f, 25f, 25f, 25f, 25f, 30f, 30f, 30f, 35f, 40f, 45f, 50f, 55f, 60f, 65f, 70f
        };

        /// <summary>
        /// "diameter" and "thickness" for the spec and the casing material. A spec outside 0..20
        /// or a material not recognised gives an empty list. For example (16, "钢管") gives
        /// diameter 300 and thickness 0.01.
        /// </summary>
        public List<GuanJingPar> ParFactroy(int format, string materialName)
        {
            List<GuanJingPar> list = new List<GuanJingPar>();
            float[] thickness = GetThicknessTable(materialName);
            if (thickness == null || format < 0 || format >= diameters.Length)
                return list;
            list.Add(new GuanJingPar("diameter", diameters[format]));
            list.Add(new GuanJingPar("thickness", thickness[format] / 1000f));
            return list;
        }

        private static float[] GetThicknessTable(string materialName)
        {
            if (string.IsNullOrEmpty(materialName))
                return null;
            if (materialName.Contains("铸铁"))
                return thicknessCastIron;
            if (materialName.Contains("钢"))
                return thicknessSteel;
            if (materialName.Contains("PVC") || materialName.Contains("PE") || materialName.Contains("塑"))
                return thicknessPlastic;
            if (materialName.Contains("混凝土") || materialName.Contains("砼"))
                return thicknessConcrete;
            return null;
        }

        /// <summary>
        /// One named size.
        /// </summary>
        public class GuanJingPar
        {
            private string name;
            private float val;

            public GuanJingPar(string name, float val)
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
