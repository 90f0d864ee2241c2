/*
 * Builds a flat grid of resolution × resolution quads in the XZ plane, spanning -0.5 to 0.5 on
 * both axes with UVs from 0 to 1 and upward normals, so a transform's position and scale alone
 * place and size it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bim
{
    namespace Terrain
    {
        public class TerrainMesh
        {
            public static Mesh CreateMesh(int resolution)
            {
                Mesh mesh = new Mesh();
                mesh.name = "Terrain_" + resolution.ToString();
                // num is the vertex count per side: resolution 4 gives 5 per side, 25 vertices, 16
                // quads, 32 triangles and 96 indices.
                int num = resolution + 1;
                int len = num * num;
                Vector2[] uvs = new Vector2[len];
                Vector3[] vertices = new Vector3[len];
                Vector3[] normals = new Vector3[len];
                List<int> triangles = new List<int>();
                for (int x = 0; x < num; x++)
                {
                    for (int y = 0; y < num; y++)
                    {
                        // Row-major with y as the row, so index steps by 1 along x and by num
                        // along y.
                        int index = y * num + x;
                        float fx = (float)x / (float)resolution;
                        float fy = (float)y / (float)resolution;
                        uvs[index] = new Vector2(fx, fy);
                        vertices[index] = new Vector3(fx - 0.5f, (0), fy - 0.5f);
                        normals[index] = Vector3.up;
                        // Each vertex past the first row and column closes the quad to its lower
                        // left, with d at (x-1, y-1) and a at (x, y). The two triangles are wound
                        // clockwise seen from +Y, matching the upward normals.
                        if (x > 0 && y > 0)
                        {
                            int a = index;                      // a
                            int b = y * num + (x - 1);          // b
                            int c = (y - 1) * num + x;          // c
                            int d = (y - 1) * num + (x - 1);    // d

                            triangles.AddRange(new int[] { d, a, c });
                            triangles.AddRange(new int[] { d, b, a });
                        }
                    }
                }

                mesh.subMeshCount = 1;
                mesh.vertices = vertices;
                mesh.uv = uvs;
                mesh.normals = normals;
                mesh.SetTriangles(triangles, 0);

                return mesh;
            }
        }
    }
}
