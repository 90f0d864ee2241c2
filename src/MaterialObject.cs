/*
 * Pairs a name with a Material, each reachable through a public field or a matching property.
 */
using UnityEngine;

namespace Bim
{
    public class MaterialObject
    {
        public string name;
        public Material mat;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public Material Mat
        {
            get { return mat; }
            set { mat = value; }
        }
    }
}
