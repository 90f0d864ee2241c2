/*
 * Runs a boolean operation between obj0 and obj1 and writes the result into this object's mesh,
 * materials and MeshCollider. H combines the two by the chosen type through BSP's own methods. G
 * subtracts obj1 from each submesh of obj0 separately, using Subtract below. Both paths build BSP
 * trees in obj0's local space and pass them to UpdateMesh, which triangulates the polygons and
 * groups them into submeshes by material ID.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Resources = UnityEngine.Resources;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class BooleanTarget : MonoBehaviour
{
    public Transform obj0;
    public Transform obj1;
    public BooleanType type;

    public void Start()
    {
    }

    public void Update()
    {
        if(Input.GetKeyDown(KeyCode.H))
        {
            ExecuteOnClick();
        }

        if(Input.GetKeyDown(KeyCode.G))
        {
            SubtractWithMaterial();
        }
    }

    public void ExecuteOnClick()
    {
        if (obj0 != null && obj1 != null)
        {
            MeshFilter filter = this.GetComponent<MeshFilter>();

            MeshFilter filter0 = obj0.GetComponent<MeshFilter>();
            MeshFilter filter1 = obj1.GetComponent<MeshFilter>();

            // obj0's materials come first and obj1's follow, which is the order the material-index
            // mapping below relies on.
            List<Material> materials = new List<Material>();
            materials.AddRange(obj0.GetComponent<Renderer>().sharedMaterials);
            materials.AddRange(obj1.GetComponent<Renderer>().sharedMaterials);

            if (filter0 != null && filter1 != null &&
                filter0.sharedMesh != null && filter1.sharedMesh != null)
            {
                Matrix4x4 m0 = Matrix4x4.identity;
                // Takes obj1's local coordinates to world space and then into obj0's local space,
                // so both trees share obj0's frame and obj0 itself needs only the identity.
                Matrix4x4 m1 = obj0.transform.worldToLocalMatrix * obj1.transform.localToWorldMatrix;



                BSP bsp0 = BSP.fromMesh(filter0.sharedMesh, m0, 0, (i) => { return i; });
                // Offsetting obj1's submesh indices by obj0's submesh count points them past
                // obj0's materials; with two submeshes on obj0, obj1's submesh 0 maps to material
                // 2.
                BSP bsp1 = BSP.fromMesh(filter1.sharedMesh, m1, 1, (i) => { return i + filter0.sharedMesh.subMeshCount; });

                if (type == BooleanType.Intersection)
                {
                    bsp0.Intersect(bsp1);
                }
                else if (type == BooleanType.Subtract)
                {
                    bsp0.Subtract(bsp1);
                }
                else if (type == BooleanType.Union)
                {
                    bsp0.Union(bsp1);
                }
                
                UpdateMesh(filter, new List<BSP>() { bsp0 }, materials);
            }
        }
    }

    public void SubtractWithMaterial()
    {
        if (obj0 != null && obj1 != null)
        {
            MeshFilter filter = this.GetComponent<MeshFilter>();

            MeshFilter filter0 = obj0.GetComponent<MeshFilter>();
            MeshFilter filter1 = obj1.GetComponent<MeshFilter>();

            List<Material> materials = new List<Material>();
            // Only obj0's materials are listed, since every polygon, including the faces cut from
            // obj1, is tagged with an obj0 submesh index.
            materials.AddRange(obj0.GetComponent<Renderer>().sharedMaterials);

            if (filter0 != null && filter1 != null &&
                filter0.sharedMesh != null && filter1.sharedMesh != null)
            {
                Matrix4x4 m0 = Matrix4x4.identity;
                Matrix4x4 m1 = obj0.transform.worldToLocalMatrix * obj1.transform.localToWorldMatrix;

                List<BSP> bsps = new List<BSP>();

                for (int i = 0; i < filter0.sharedMesh.subMeshCount; i++)
                {
                    var bsp0 = BSP.fromMesh(filter0.sharedMesh, i, m0, 0, i);
                    // obj1's tree is rebuilt for each submesh because Subtract alters both trees.
                    // The lambda tags its polygons with the current submesh, so the cut faces take
                    // that submesh's material.
                    var bsp1 = BSP.fromMesh(filter1.sharedMesh, m1, 1, (idx) => { return i; });

                    Subtract(bsp0, bsp1);

                    bsps.Add(bsp0);
                }

                UpdateMesh(filter, bsps, materials);
            }
        }
    }

    /// <summary>
    /// Union written into bsp_left. Each tree is clipped by the other, then b is clipped once more
    /// while inverted and restored before its polygons are built into a. Both trees are altered.
    /// </summary>
    public virtual void Union(BSP bsp_left, BSP bsp_right)
    {
        Node a = bsp_left.root;
        Node b = bsp_right.root;

        a.ClipTo(b, DiscardType.Back);
        b.ClipTo(a, DiscardType.Back);
        b.Invert();
        b.ClipTo(a, DiscardType.Back);
        b.Invert();
        a.Build(b.AllPolygons);
    }

    /// <summary>
    /// Inverting a first makes the clipping keep the overlap, and the final Invert restores a's
    /// orientation, leaving the intersection in bsp_left.
    /// </summary>
    public void Intersect(BSP bsp_left, BSP bsp_right)
    {
        Node a = bsp_left.root;
        Node b = bsp_right.root;

        a.Invert();
        b.ClipTo(a, DiscardType.Back);
        b.Invert();

        a.ClipTo(b, DiscardType.Back);
        b.ClipTo(a, DiscardType.Back);

        a.Build(b.AllPolygons);

        a.Invert();
    }

    /// <summary>
    /// Only clips the left tree against the right one; nothing from the right tree is added to the
    /// result.
    /// </summary>
    public void Subtract2(BSP bsp_left, BSP bsp_right)
    {
        Node a = bsp_left.root;
        Node b = bsp_right.root;

        a.ClipTo(b, DiscardType.Back);
    }

    /// <summary>
    /// Computes left minus right as the inverse of inverted-left united with right: the steps
    /// between the two a.Invert calls match Union. The result is in bsp_left, and both trees are
    /// changed.
    /// </summary>
    public void Subtract(BSP bsp_left, BSP bsp_right)
    {
        Node a = bsp_left.root;
        Node b = bsp_right.root;

        a.Invert();
        a.ClipTo(b, DiscardType.Back);
        b.ClipTo(a, DiscardType.Back);
        b.Invert();
        b.ClipTo(a, DiscardType.Back);
        b.Invert();
        a.Build(b.AllPolygons);
        a.Invert();
    }


    /// <summary>
    /// Fan-triangulates each polygon: n vertices give n-2 triangles (0, i-1, i), so a quad gives
    /// (0,1,2) and (0,2,3). Vertices are appended separately for each polygon and are never shared
    /// between polygons.
    /// </summary>
    public static void ToTriangleList(BSP tree, List<Vector3> vertices, List<int>[] submeshes)
    {
        foreach (CSGPolygon p in tree.Polygons)
        {
            List<int> indices = new List<int>();
            foreach (CSGVertex v in p.Vertices)
            {
                vertices.Add(v.Position);
                indices.Add(vertices.Count - 1);
            }
            for (int i = 2; i < indices.Count; i++)
            {
                int i0 = indices[0];
                int i1 = indices[i - 1];
                int i2 = indices[i];
                // materialID indexes the submeshes array directly, so it must be below that
                // array's length, which is 10 when called from UpdateMesh.
                int mat = p.materialID;
                if (submeshes[mat] == null)
                    submeshes[mat] = new List<int>(100);
                submeshes[mat].Add(i0);
                submeshes[mat].Add(i1);
                submeshes[mat].Add(i2);
            }
        }
    }

    static void UpdateMesh(MeshFilter filter, List<BSP> list, List<Material> materials)
    {
        List<Vector3> vertices = new List<Vector3>();
        List<int>[] submeshes = new List<int>[10];
        for (int i = 0; i < list.Count; i++)
        {
            ToTriangleList(list[i], vertices, submeshes);
        }

        Mesh m = filter.sharedMesh;
        if (m == null)
            m = new Mesh();

        m.Clear();
        m.vertices = vertices.ToArray();

        // The first pass counts non-empty slots to size subMeshCount, and the second packs them
        // densely. If only slots 0 and 2 hold triangles, slot 2 becomes submesh 1 and uses
        // materials[2].
        int validCount = 0;
        int idx = 0;
        List<Material> usedMaterials = new List<Material>();
        for (int i = 0; i < submeshes.Length; i++)
        {
            List<int> sub = submeshes[i];
            if (sub != null && sub.Count > 0)
            {
                validCount++;
            }
        }

        m.subMeshCount = validCount;
        for (int i = 0; i < submeshes.Length; i++)
        {
            List<int> sub = submeshes[i];
            if (sub != null && sub.Count > 0)
            {
                m.SetTriangles(sub.ToArray(), idx);
                // A material ID past the end of the list gets a null material.
                usedMaterials.Add(i < materials.Count ? materials[i] : null);
                idx++;
            }
        }

        m.RecalculateNormals();
        m.RecalculateBounds();
        filter.sharedMesh = m;

        filter.GetComponent<Renderer>().sharedMaterials = usedMaterials.ToArray();

        MeshCollider co = filter.gameObject.GetComponent<MeshCollider>();

        if (co == null)
        {
            co = filter.gameObject.AddComponent<MeshCollider>();
        }

        co.sharedMesh = filter.sharedMesh;
    }


}
