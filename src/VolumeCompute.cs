using System.Collections;
using System.Collections.Generic;
using Bim.Model;
using LitJson;
using UnityEngine;

namespace Bim
{
    /// <summary>
    /// 体积计算: in a SHAPE project, works out the volume of every structure and route once all of
    /// them are generated, and again whenever one is rebuilt, and sends them to the page:
    /// [{"id":..,"name":..,"volume":m³}, ...].
    /// </summary>
    public class VolumeCompute : ProjectModels
    {
        bool started;

        public static VolumeCompute GetInstance()
        {
            var obj = new GameObject();
            obj.name = "VolumeCompute";
            return obj.AddComponent<VolumeCompute>();
        }

        public void AddBuildAssistants(BuildAssistant b)
        {
            Watch(b);
        }

        public void StartVolume()
        {
            if (!started)
            {
                started = true;
                StartCoroutine(Compute());
            }
        }

        IEnumerator Compute()
        {
            while (true)
            {
                if (TakeChange())
                {
                    // One frame later, so the routes are measured after BooleanControl has cut
                    // them at the structures.
                    yield return null;
                    JsonData list = new JsonData();
                    list.SetJsonType(JsonType.Array);
                    foreach (BuildAssistant b in buildAssistants)
                    {
                        list.Add(Entry(models[b]));
                    }
                    foreach (LineAssistant l in lineAssistants)
                    {
                        list.Add(Entry(models[l]));
                    }
                    CommonUtils.webMessage.SendBimVolume(list);
                }
                yield return null;
            }
        }

        static JsonData Entry(BaseModel model)
        {
            JsonData entry = new JsonData();
            entry["id"] = model.id ?? "";
            entry["name"] = model.name;
            entry["volume"] = System.Math.Round(ModelVolume(model), 3);
            return entry;
        }

        /// <summary>
        /// The volume of all the model's meshes, in world units (each mesh's volume times the
        /// scale of its transform).
        /// </summary>
        static double ModelVolume(BaseModel model)
        {
            double sum = 0;
            foreach (MeshFilter filter in model.GetComponentsInChildren<MeshFilter>())
            {
                if (filter.sharedMesh == null)
                    continue;
                Matrix4x4 m = filter.transform.localToWorldMatrix;
                double scale = m.m00 * ((double)m.m11 * m.m22 - (double)m.m12 * m.m21)
                    - m.m01 * ((double)m.m10 * m.m22 - (double)m.m12 * m.m20)
                    + m.m02 * ((double)m.m10 * m.m21 - (double)m.m11 * m.m20);
                sum += Volume.GetInstance().VolumeOfMesh(filter.sharedMesh) * System.Math.Abs(scale);
            }
            return sum;
        }
    }
}
