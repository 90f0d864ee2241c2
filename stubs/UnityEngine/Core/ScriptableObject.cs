// Stand-in for UnityEngine.ScriptableObject: a data asset created with CreateInstance or loaded from a .asset file.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
        }

        internal override void OnEngineDestroy()
        {
            Engine.CallScriptableMessage(this, "OnDisable");
            Engine.CallScriptableMessage(this, "OnDestroy");
        }
    }
}
