using UnityEngine;

namespace Bim
{
    /// <summary>
    /// Volumes of closed meshes.
    /// </summary>
    public class Volume
    {
        static Volume instance;

        public static Volume GetInstance()
        {
            if (instance == null)
            {
                instance = new Volume();
            }
            return instance;
        }

        /// <summary>
        /// The volume a closed mesh encloses, in the mesh's own units (no transform applied): the
        /// signed tetrahedra from the origin to every triangle of every submesh, summed. Meshes
        /// wound inside out give the same positive value.
        /// </summary>
        public float VolumeOfMesh(Mesh mesh)
        {
            Vector3[] vertices = mesh.vertices;
            double sum = 0;
            for (int s = 0; s < mesh.subMeshCount; s++)
            {
                int[] triangles = mesh.GetTriangles(s);
                for (int t = 0; t + 2 < triangles.Length; t += 3)
                {
                    Vector3 a = vertices[triangles[t]];
                    Vector3 b = vertices[triangles[t + 1]];
                    Vector3 c = vertices[triangles[t + 2]];
                    sum += a.x * ((double)b.y * c.z - (double)b.z * c.y)
                        - a.y * ((double)b.x * c.z - (double)b.z * c.x)
                        + a.z * ((double)b.x * c.y - (double)b.y * c.x);
                }
            }
            return (float)System.Math.Abs(sum / 6.0);
        }
    }
}
