// The host's stand-in for Unity's prefab references: hands every prefab field a template object of
// the field's type, wired the same way in turn.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Host
{
    public static class Prefabs
    {
        // Prefab fields are named ...Prefabs, ...Prefab, ...Prafabs, ...Preabs, ...Prefabd, ...Prefabas.
        static readonly Regex prefabName = new Regex("Pr[ae]f?ab");
        static readonly Dictionary<Type, UnityEngine.Object> templates = new Dictionary<Type, UnityEngine.Object>();

        public static T Template<T>() where T : UnityEngine.Component
        {
            return (T)Template(typeof(T));
        }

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
            return component;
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
