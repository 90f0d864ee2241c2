/*
 * Snapshots a MeshFilter's shared mesh: the type of the BaseObject on the same GameObject ("null"
 * name if none), the vertex count, and one index count per submesh. Returns null when the filter
 * or its mesh is missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Bim
{
    [Serializable]
    public class ComponentCombineInfo
    {
        public string name;
        public Type type;
        public List<int> triangleCount = new List<int>();
        public int vertexCount;

        public static ComponentCombineInfo FromMesh(MeshFilter filter)
        {
            if (filter == null)
                return null;

            if (filter.sharedMesh == null)
                return null;

            var info = new ComponentCombineInfo();

            var obj = filter.gameObject.GetComponent<BaseObject>();
            info.type = obj == null ? null : obj.GetType();
            info.name = obj == null ? "null" : info.type.ToString();
            info.vertexCount = filter.sharedMesh.vertexCount;

            for (var i = 0; i < filter.sharedMesh.subMeshCount; i++)
            {
                // GetTriangles returns vertex indices, three per triangle, so a submesh of 4
                // triangles adds 12.
                info.triangleCount.Add(filter.sharedMesh.GetTriangles(i).Length);
            }

            return info;
        }
    }
}
