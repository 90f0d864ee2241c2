/*
 * Holds one material's data: its Unity Material, a name, a material code, and frost-resistance and
 * impermeability grades, each behind a plain get/set property over a private field.
 */
using UnityEngine;

namespace Bim
{
    public class MaterialsObj
    {
        private string name;
        private Material mat;
        private string code;//材料代码
        /// <summary>
        /// Kept as text, so no parsing or range check is applied to the grade.
        /// </summary>
        private string freezing;//抗冻等级
        private string impervious;//抗渗等级

        /// <summary>
        /// None of the setters validate, so any property may hold null.
        /// </summary>
        public Material Mat
        {
            get
            {
                return mat;
            }

            set
            {
                mat = value;
            }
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
        /// 材料代码
        /// </summary>
        public string Code
        {
            get
            {
                return code;
            }

            set
            {
                code = value;
            }
        }


        public string Freezing
        {
            get
            {
                return freezing;
            }

            set
            {
                freezing = value;
            }
        }

        /// <summary>
        /// 抗渗等级
        /// </summary>
        public string Impervious
        {
            get
            {
                return impervious;
            }

            set
            {
                impervious = value;
            }
        }

    }
}
