// Stand-in for Unity's serializer as used by Instantiate: which fields are serialized, and deep copies with
// UnityEngine.Object references inside the copied hierarchy remapped to the copies. Also type lookup by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class TypeResolver
    {
        private static readonly Dictionary<string, Type> s_Cache = new Dictionary<string, Type>();

        /// <summary>A type by full name, or by short name when only one loaded type has it.</summary>
        internal static Type Resolve(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            Type found;
            if (s_Cache.TryGetValue(name, out found))
            {
                return found;
            }
            List<Type> shortMatches = new List<Type>();
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = asm.GetType(name, false);
                if (t != null)
                {
                    found = t;
                    break;
                }
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t2 in types)
                {
                    if (t2 != null && (t2.Name == name || t2.FullName != null && t2.FullName.Replace('+', '.') == name))
                    {
                        shortMatches.Add(t2);
                    }
                }
            }
            if (found == null && shortMatches.Count == 1)
            {
                found = shortMatches[0];
            }
            if (found == null && shortMatches.Count > 1)
            {
                Debug.LogError("Type name '" + name + "' is ambiguous; use the full name.");
            }
            if (found != null)
            {
                s_Cache[name] = found;
            }
            return found;
        }
    }

    internal static class SerializedFields
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Public and [SerializeField] instance fields (inherited too) of a serializable field type.</summary>
        internal static FieldInfo[] Of(Type type)
        {
            FieldInfo[] result;
            if (s_Fields.TryGetValue(type, out result))
            {
                return result;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
#pragma warning disable SYSLIB0050
                    bool notSerialized = (f.Attributes & FieldAttributes.NotSerialized) != 0;
#pragma warning restore SYSLIB0050
                    if (f.IsInitOnly || f.IsLiteral || notSerialized)
                    {
                        continue;
                    }
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
                    {
                        continue;
                    }
                    if (!IsSerializableType(f.FieldType))
                    {
                        continue;
                    }
                    list.Add(f);
                }
            }
            result = list.ToArray();
            s_Fields[type] = result;
            return result;
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t.IsInterface || t.IsAbstract && !t.IsArray)
            {
                return false;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsElementType(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsElementType(t.GetGenericArguments()[0]);
            }
            if (t.IsGenericType && !t.IsValueType && !t.IsDefined(typeof(SerializableAttribute), false))
            {
                return false;
            }
            if (t.IsValueType)
            {
                return t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
            }
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static bool IsElementType(Type e)
        {
            if (e.IsArray || e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>))
            {
                return false;
            }
            return IsSerializableType(e);
        }

        /// <summary>Copies the serialized fields of src into dst (same type), remapping Object references through map.</summary>
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Of(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
            }
        }

        internal static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            // Null arrays, lists and [Serializable] class values stay null in the copy in this
            // stub. Unity's serializer does not keep null for these: it gives an empty array or
            // list and a default-constructed instance.
            if (value == null)
            {
                // Unity's serializer writes a null string as an empty one.
                return type == typeof(string) ? "" : null;
            }
            Object uo = value as Object;
            if (uo != null)
            {
                Object mapped;
                if (map != null && map.TryGetValue(uo, out mapped))
                {
                    return mapped;
                }
                return value;
            }
            Type vt = value.GetType();
            if (vt.IsPrimitive || vt.IsEnum || value is string || value is decimal)
            {
                return value;
            }
            if (depth > 10)
            {
                return null;
            }
            if (value is Array arr)
            {
                Type et = vt.GetElementType();
                Array copy = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    copy.SetValue(CopyValue(arr.GetValue(i), et, map, depth + 1), i);
                }
                return copy;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = vt.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, et, map, depth + 1));
                }
                return list;
            }
            if (vt.IsValueType)
            {
                if (vt.Namespace == "UnityEngine" || vt.IsPrimitive)
                {
                    return value;
                }
                object boxed = RuntimeHelpers.GetUninitializedObject(vt);
                CopyFields(value, boxed, map, depth + 1);
                return boxed;
            }
            if (!IsSerializableType(vt))
            {
                return null;
            }
            object inst = NewInstance(vt);
            CopyFields(value, inst, map, depth + 1);
            if (inst is ISerializationCallbackReceiver r)
            {
                r.OnAfterDeserialize();
            }
            return inst;
        }

        /// <summary>A new object of a [Serializable] class, its field initializers run when it has a parameterless constructor.</summary>
        internal static object NewInstance(Type t)
        {
            if (t.IsValueType)
            {
                return Activator.CreateInstance(t);
            }
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null)
            {
                return ctor.Invoke(null);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }
    }

    /// <summary>Object.Instantiate: deep copy of a hierarchy (or an asset), then Awake/OnEnable on the active copies.</summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcGo == null && srcComp != null)
            {
                srcGo = srcComp.m_GameObject;
            }
            if (srcGo == null)
            {
                return CloneAsset(original);
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root;
            Engine.BeginDeferActivation();
            try
            {
                root = CloneTree(srcGo, null, map, pairs);
                root.RawName = srcGo.RawName + "(Clone)";
                foreach (KeyValuePair<Component, Component> p in pairs)
                {
                    if (p.Key is ISerializationCallbackReceiver before)
                    {
                        try
                        {
                            before.OnBeforeSerialize();
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                    SerializedFields.CopyFields(p.Key, p.Value, map, 0);
                    if (p.Value is ISerializationCallbackReceiver after)
                    {
                        try
                        {
                            after.OnAfterDeserialize();
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                }
                Transform rt = root.m_Transform;
                Vector3 srcWorldPos = srcGo.m_Transform.position;
                Quaternion srcWorldRot = srcGo.m_Transform.rotation;
                Vector3 srcLossy = srcGo.m_Transform.lossyScale;
                if (parent != null)
                {
                    rt.SetParent(parent, false);
                    if (worldPositionStays && !position.HasValue)
                    {
                        rt.SetParent(null, false);
                        rt.position = srcWorldPos;
                        rt.rotation = srcWorldRot;
                        rt.localScale = srcLossy;
                        rt.SetParent(parent, true);
                    }
                }
                else if (!position.HasValue)
                {
                    rt.position = srcWorldPos;
                    rt.rotation = srcWorldRot;
                }
                if (position.HasValue)
                {
                    rt.position = position.Value;
                }
                if (rotation.HasValue)
                {
                    rt.rotation = rotation.Value;
                }
            }
            finally
            {
                Engine.EndDeferActivation();
            }
            Engine.ActivateIfNeeded(root);
            if (srcComp != null)
            {
                Object mapped;
                return map.TryGetValue(srcComp, out mapped) ? mapped : null;
            }
            return root;
        }

        private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = src.m_Transform is RectTransform ? new GameObject(src.RawName, typeof(RectTransform)) : new GameObject(src.RawName);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.m_Tag = src.m_Tag;
            go.m_Layer = src.m_Layer;
            go.isStatic = src.isStatic;
            go.hideFlags = src.hideFlags;
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            pairs.Add(new KeyValuePair<Component, Component>(src.m_Transform, go.m_Transform));
            if (parent != null)
            {
                Engine.LinkChild(parent, go.m_Transform);
            }
            for (int i = 1; i < src.m_Components.Count; i++)
            {
                Component sc = src.m_Components[i];
                if (sc.m_Destroyed)
                {
                    continue;
                }
                Component c = Engine.CreateComponentInstance(sc.GetType(), go);
                c.hideFlags = sc.hideFlags;
                go.m_Components.Add(c);
                map[sc] = c;
                pairs.Add(new KeyValuePair<Component, Component>(sc, c));
            }
            foreach (Transform child in src.m_Transform.m_Children.ToArray())
            {
                if (!child.m_Destroyed)
                {
                    CloneTree(child.m_GameObject, go.m_Transform, map, pairs);
                }
            }
            return go;
        }

        private static Object CloneAsset(Object original)
        {
            Object copy;
            if (original is Mesh mesh)
            {
                copy = mesh.Copy();
            }
            else if (original is Material mat)
            {
                copy = new Material(mat);
            }
            else if (original is Texture2D tex)
            {
                copy = tex.Copy();
            }
            else if (original is TextAsset text)
            {
                copy = new TextAsset(text.bytes);
            }
            else if (original is Sprite sprite)
            {
                Rect r = sprite.rect;
                copy = Sprite.Create(sprite.texture, r, new Vector2(r.width == 0 ? 0.5f : sprite.pivot.x / r.width, r.height == 0 ? 0.5f : sprite.pivot.y / r.height), sprite.pixelsPerUnit, 0, SpriteMeshType.Tight, sprite.border);
            }
            else if (original is ScriptableObject so)
            {
                ScriptableObject c = (ScriptableObject)SerializedFields.NewInstance(so.GetType());
                if (so is ISerializationCallbackReceiver before)
                {
                    before.OnBeforeSerialize();
                }
                SerializedFields.CopyFields(so, c, null, 0);
                if (c is ISerializationCallbackReceiver after)
                {
                    after.OnAfterDeserialize();
                }
                Engine.CallScriptableMessage(c, "Awake");
                Engine.CallScriptableMessage(c, "OnEnable");
                copy = c;
            }
            else
            {
                copy = (Object)SerializedFields.NewInstance(original.GetType());
                SerializedFields.CopyFields(original, copy, null, 0);
            }
            copy.RawName = original.RawName + "(Clone)";
            return copy;
        }
    }
}
