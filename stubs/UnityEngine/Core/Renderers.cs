// Stand-in for UnityEngine.MeshFilter, Renderer, MeshRenderer (no drawing; material instancing and bounds as in Unity).
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        [SerializeField] internal Mesh m_Mesh;

        public Mesh sharedMesh
        {
            get { CheckAlive(); return m_Mesh; }
            set { CheckAlive(); m_Mesh = value; }
        }
    }

    public class Renderer : Component
    {
        [SerializeField] internal Material[] m_Materials = new Material[0];
        // Which slots already hold this renderer's own instance.
        internal bool[] m_Instanced = new bool[0];

        public Material sharedMaterial
        {
            get { CheckAlive(); return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                CheckAlive();
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                    m_Instanced = new bool[1];
                }
                m_Materials[0] = value;
                m_Instanced[0] = false;
            }
        }

        public Material[] sharedMaterials
        {
            get { CheckAlive(); return (Material[])m_Materials.Clone(); }
            set
            {
                CheckAlive();
                m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
                m_Instanced = new bool[m_Materials.Length];
            }
        }

        private void SyncInstanced()
        {
            if (m_Instanced.Length != m_Materials.Length)
            {
                bool[] b = new bool[m_Materials.Length];
                System.Array.Copy(m_Instanced, b, System.Math.Min(b.Length, m_Instanced.Length));
                m_Instanced = b;
            }
        }

        private Material InstanceAt(int i)
        {
            SyncInstanced();
            Material m = m_Materials[i];
            if (m != null && !m_Instanced[i])
            {
                Material copy = new Material(m);
                copy.RawName = m.RawName + " (Instance)";
                m_Materials[i] = copy;
                m_Instanced[i] = true;
                return copy;
            }
            return m;
        }

        /// <summary>The first material, made this renderer's own copy on first use (as in Unity).</summary>
        public Material material
        {
            get
            {
                CheckAlive();
                if (m_Materials.Length == 0)
                {
                    return null;
                }
                return InstanceAt(0);
            }
            set
            {
                CheckAlive();
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                SyncInstanced();
                m_Materials[0] = value;
                m_Instanced[0] = true;
            }
        }

        public Material[] materials
        {
            get
            {
                CheckAlive();
                for (int i = 0; i < m_Materials.Length; i++)
                {
                    InstanceAt(i);
                }
                return (Material[])m_Materials.Clone();
            }
            set
            {
                CheckAlive();
                m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
                m_Instanced = new bool[m_Materials.Length];
                for (int i = 0; i < m_Instanced.Length; i++)
                {
                    m_Instanced[i] = true;
                }
            }
        }

        /// <summary>World-space bounds of the mesh (MeshFilter's shared mesh) moved by the transform.</summary>
        public Bounds bounds
        {
            get
            {
                CheckAlive();
                MeshFilter f = m_GameObject.GetComponent<MeshFilter>();
                Mesh mesh = f != null ? f.sharedMesh : null;
                Vector3 p = m_GameObject.m_Transform.position;
                if (mesh == null)
                {
                    return new Bounds(p, Vector3.zero);
                }
                return Physics.TransformBounds(mesh.bounds, m_GameObject.m_Transform.localToWorldMatrix);
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
