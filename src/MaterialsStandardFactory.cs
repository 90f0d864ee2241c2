using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Bim
{
    /// <summary>
    /// The materials standard catalogue, read once from the text asset Data/MaterialsStandard
    /// (Assets/Resources/Data/MaterialsStandard.json). Each row names an item, optionally its
    /// material type and its specs, and gives its quota code and detail text.
    /// </summary>
    public class MaterialsStandardFactory
    {
        public const string CATALOGUE_PATH = "Data/MaterialsStandard";

        private class Row
        {
            public string name;
            public string type;
            public string[] specs;
            public string code;
            public string detail;
            public float weightRatio;
        }

        private static MaterialsStandardFactory instance;

        private List<Row> rows = new List<Row>();

        public static MaterialsStandardFactory GetInstance()
        {
            if (instance == null)
            {
                instance = new MaterialsStandardFactory();
                TextAsset text = AssetLoader.Load<TextAsset>(CATALOGUE_PATH);
                if (text == null)
                {
                    Debug.Log("材料标准库未找到: " + CATALOGUE_PATH);
                }
                else
                {
                    instance.Parse(text.text);
                }
            }
            return instance;
        }

        /// <summary>
        /// Reads {"items":[{"name","type","specs":[...],"code","detail","weightRatio"}...]}. A missing
        /// type or specs matches any type or specs.
        /// </summary>
        public void Parse(string json)
        {
            rows.Clear();
            JsonData items = JsonHelper.GetValue(JsonMapper.ToObject(json), "items");
            if (items == null || !items.IsArray)
                return;
            for (int i = 0; i < items.Count; i++)
            {
                JsonData item = items[i];
                Row row = new Row();
                row.name = JsonHelper.GetValueString(item, "name");
                row.type = JsonHelper.GetValueString(item, "type");
                row.code = JsonHelper.GetValueString(item, "code") ?? "";
                row.detail = JsonHelper.GetValueString(item, "detail") ?? "";
                string ratio = JsonHelper.GetValueString(item, "weightRatio");
                float.TryParse(ratio, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out row.weightRatio);
                JsonData specs = JsonHelper.GetValue(item, "specs");
                if (specs != null && specs.IsArray)
                {
                    row.specs = new string[specs.Count];
                    for (int j = 0; j < specs.Count; j++)
                        row.specs[j] = specs[j] == null ? null : specs[j].ToString();
                }
                rows.Add(row);
            }
        }

        /// <summary>
        /// The first row whose name matches, whose type matches when both sides give one, and whose
        /// specs match position by position ("" or "*" in the row matches anything). In the detail,
        /// {type} and {0}, {1}... are replaced by the asked type and specs. An item not in the
        /// catalogue gives an empty code and detail.
        /// </summary>
        public MatInfo GetComponentMats(string name, string materialType, params string[] specs)
        {
            Row row = FindRow(name, materialType, specs);
            MatInfo info = new MatInfo();
            if (row == null)
                return info;
            info.code = row.code;
            string detail = row.detail.Replace("{type}", materialType ?? row.type ?? "");
            for (int i = 0; specs != null && i < specs.Length; i++)
                detail = detail.Replace("{" + i + "}", specs[i] ?? "");
            info.detail = detail;
            return info;
        }

        /// <summary>
        /// 保温层 weight ratio of the catalogue row with this code; 0 when the code is empty or unknown.
        /// </summary>
        public float GetBaoWenWeightRatio(string code)
        {
            if (string.IsNullOrEmpty(code))
                return 0;
            for (int i = 0; i < rows.Count; i++)
            {
                if (rows[i].code == code)
                    return rows[i].weightRatio;
            }
            return 0;
        }

        private Row FindRow(string name, string materialType, string[] specs)
        {
            for (int i = 0; i < rows.Count; i++)
            {
                Row row = rows[i];
                if (row.name != name)
                    continue;
                if (!string.IsNullOrEmpty(row.type) && !string.IsNullOrEmpty(materialType) && row.type != materialType)
                    continue;
                if (!SpecsMatch(row.specs, specs))
                    continue;
                return row;
            }
            return null;
        }

        private static bool SpecsMatch(string[] rowSpecs, string[] specs)
        {
            if (rowSpecs == null)
                return true;
            for (int i = 0; i < rowSpecs.Length; i++)
            {
                string want = rowSpecs[i];
                if (string.IsNullOrEmpty(want) || want == "*")
                    continue;
                if (specs == null || i >= specs.Length || specs[i] != want)
                    return false;
            }
            return true;
        }
    }
}
