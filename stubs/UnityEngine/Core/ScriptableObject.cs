// Stand-in for UnityEngine.ScriptableObject: a data asset created with CreateInstance or loaded from a .asset file.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("Instance of " + type + " couldn't be created because it is not a ScriptableObject type.");
                return null;
            }
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.RawName = "";
            Engine.CallScriptableMessage(so, "Awake");
            Engine.CallScriptableMessage(so, "OnEnable");
            return so;
        }

        public static ScriptableObject CreateInstance(string className)
        {
            Type t = TypeResolver.Resolve(className);
            return t == null ? null : CreateInstance(t);
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        internal override void OnEngineDestroy()
        {
            Engine.CallScriptableMessage(this, "OnDisable");
            Engine.CallScriptableMessage(this, "OnDestroy");
        }
    }
}
