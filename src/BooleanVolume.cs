/*
 * At start, sums Bim.Volume.VolumeOfMesh over the meshes of every Bim.BaseObject on this object
 * and its children, skips those without a mesh, and logs the total.
 */
using UnityEngine;

public class BooleanVolume : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Bim.BaseObject[] children = this.gameObject.GetComponentsInChildren<Bim.BaseObject>();
        if (children != null)
        {
            Bim.Volume volume = Bim.Volume.GetInstance();
            float result = 0;
            foreach (var item in children)
            {
                if (item.meshFilter.sharedMesh != null)
                {
                    result += volume.VolumeOfMesh(item.meshFilter.sharedMesh);
                }
            }

            Debug.Log(result);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
