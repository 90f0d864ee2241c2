/*
 * Lets materials set in the Unity inspector be looked up by name: Awake copies the serialized list
 * into a dictionary, and GetMaterial reads it, returning null for unknown names.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bim
{
    public class MaterialsFactory : MonoBehaviour
    {
        [System.Serializable]
        public class MaterialsData
        {
            public string name;
            public Material material;
        }
        public List<MaterialsData> allMaterials = new List<MaterialsData>();
        public Dictionary<string, Material> materialMap = new Dictionary<string, Material>();

        void Awake()
        {
            materialMap.Clear();
            for (int index = 0; index < allMaterials.Count; ++index)
            {
                // When two entries share a name, the later entry's material wins.
                materialMap[allMaterials[index].name] = allMaterials[index].material;
            }
        }
        public Material GetMaterial(string name)
        {
            if (materialMap.ContainsKey(name))
            {
                return materialMap[name];
            }
            return null;
        }
    }
}
