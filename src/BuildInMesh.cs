/*
 * Asset holding a serialized list of meshes. A HashSet is rebuilt from the list after each
 * deserialization so that Contains is a hash lookup. The list remains the serialized data, which
 * is why OnBeforeSerialize does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildInMesh : ScriptableObject, ISerializationCallbackReceiver
{
    [SerializeField]
    List<Mesh> list = new List<Mesh>();
    HashSet<Mesh> hash = new HashSet<Mesh>();

    public void OnBeforeSerialize()
    {

    }

    public void OnAfterDeserialize()
    {
        hash.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            hash.Add(list[i]);
        }
    }

    public bool Contains(Mesh m)
    {
        return hash.Contains(m);
    }

    public Mesh GetMesh(int i)
    {
        return list[i];
    }

    public int GetCount()
    {
        return list.Count;
    }

    public static BuildInMesh GetInstance()
    {
        return Bim.AssetLoader.Load<BuildInMesh>("Prefabs/BuildInMesh");
    }
}
