// The host's stand-in for Unity's prefab references: hands every prefab field a template object of
// the field's type, wired the same way in turn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Bim;
using UnityEngine;

namespace Host
{
    public static class Prefabs
    {
        // Prefab fields are named ...Prefabs, ...Prefab, ...Prafabs, ...Preabs, ...Prefabd, ...Prefabas.
        static readonly Regex prefabName = new Regex("Pr[ae]f?ab");
        static readonly Dictionary<Type, UnityEngine.Object> templates = new Dictionary<Type, UnityEngine.Object>();

        public static UnityEngine.Object Template(Type type)
        {
            UnityEngine.Object template;
            if (templates.TryGetValue(type, out template) && template != null)
            {
                return template;
            }
            if (type == typeof(GameObject))
            {
                template = Engine.CreateTemplate("GameObject");
                templates[type] = template;
                return template;
            }
            Component component = Engine.CreateTemplate(type.Name, type).GetComponent(type);
            templates[type] = component;
            Wire(component);
            if (component is BaseObject)
            {
                Materials((BaseObject)component);
            }
            return component;
        }

        // Field-name parts that name a material of the MaterialsFactory prefab; other Material fields
        // get C25砼, other material-name strings (pipes and fittings) 钢管.
        static readonly string[][] fieldMaterials =
        {
            new[] { "touming", "透明" }, new[] { "boli", "玻璃" }, new[] { "pvc", "PVC" }, new[] { "pemat", "PE" },
            new[] { "gangjing", "钢筋" }, new[] { "lagan", "钢筋" }, new[] { "gangguan", "钢管" }, new[] { "zhutie", "铸铁" },
            new[] { "jinggai", "铸铁" }, new[] { "konggai", "铸铁" }, new[] { "tiepi", "铁皮" }, new[] { "liqing", "沥青" },
            new[] { "niantu", "黏土" }, new[] { "luanshi", "砂砾石" }, new[] { "lishi", "砂砾石" }, new[] { "shalishi", "砂砾石" },
            new[] { "hunsha", "砂砾石" }, new[] { "cusha", "砂砾石" }, new[] { "dianceng", "C15砼" },
            new[] { "jingbiguan", "PVC" }, new[] { "baowen", "土工膜" }, new[] { "jixiang", "铁皮" }, new[] { "shensuofeng", "沥青" },
            new[] { "zhafa", "铸铁" },
        };

        /// <summary>
        /// A part or model prefab's Material fields and material-name strings ("...Mat") as its
        /// inspector would hold them (server data, where there is any, sets them again), from the
        /// MaterialsFactory prefab's materials.
        /// </summary>
        static void Materials(BaseObject model)
        {
            List<MaterialsFactory.MaterialsData> materials = Resources.Load<MaterialsFactory>("Prefabs/MaterialsFactory").allMaterials;
            foreach (FieldInfo field in model.GetType().GetFields())
            {
                bool isMaterial = field.FieldType == typeof(Material);
                bool isName = field.FieldType == typeof(string) && field.Name.EndsWith("Mat");
                if (!(isMaterial || isName) || field.GetValue(model) != null)
                {
                    continue;
                }
                string name = field.Name.ToLowerInvariant();
                string pick = fieldMaterials.FirstOrDefault(p => name.Contains(p[0]))?[1] ?? (isMaterial ? "C25砼" : "钢管");
                field.SetValue(model, isMaterial ? materials.First(m => m.name == pick).material : pick);
            }
        }

        public static void Wire(Component component)
        {
            for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool isObject = typeof(Component).IsAssignableFrom(field.FieldType) || field.FieldType == typeof(GameObject);
                    if (isObject && prefabName.IsMatch(field.Name) && field.GetValue(component) as UnityEngine.Object == null)
                    {
                        field.SetValue(component, Template(field.FieldType));
                    }
                }
            }
        }
    }
}
