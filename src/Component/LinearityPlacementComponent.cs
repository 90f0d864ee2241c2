using System;
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// Walks a route (the three-point pieces of CommonUtils.OffsetLstV3Position, corners rounded
    /// with radiusCorner exactly as LinearityBaseComponent sweeps them) and marks a place every
    /// generateStep metres, the first generateOffset metres from the start. OnCreateModel is
    /// called for each place with its index and the number of places.
    /// </summary>
    public class LinearityPlacementComponent : MonoBehaviour
    {
        /// <summary>
        /// A point on the route: world position, world travel direction, and the object the
        /// callback put there.
        /// </summary>
        public class Place
        {
            public Vector3 position;
            public Vector3 direction;
            public GameObject target;
        }

        public List<List<Vector3>> lstThreePositions;
        public float radiusCorner = 5f;
        public float generateStep = 4f;
        public float generateOffset;
        public Action<Place, int, int> OnCreateModel;

        private List<Place> places = new List<Place>();

        public void Generate(Vector3 position)
        {
            transform.localPosition = position;
            places.Clear();
            if (lstThreePositions == null || lstThreePositions.Count == 0)
                return;

            // The centre line of the whole route, each piece starting where the last one ended.
            List<Vector3> line = new List<Vector3>();
            Vector3 start = lstThreePositions[0][0];
            for (int i = 0; i < lstThreePositions.Count; i++)
            {
                List<Vector3> centres = new List<Vector3>();
                List<Vector3> directions = new List<Vector3>();
                List<float> widen = new List<float>();
                LinearityBaseComponent.BuildPath(lstThreePositions[i], start, i == lstThreePositions.Count - 1, radiusCorner, centres, directions, widen);
                for (int k = 0; k < centres.Count; k++)
                {
                    if (line.Count == 0 || (centres[k] - line[line.Count - 1]).sqrMagnitude > 1e-10f)
                        line.Add(centres[k]);
                }
                start = centres[centres.Count - 1];
            }
            if (line.Count < 2)
                return;

            float total = 0;
            for (int i = 1; i < line.Count; i++)
                total += Vector3.Distance(line[i - 1], line[i]);

            List<float> stations = new List<float>();
            if (generateStep > 0)
            {
                for (float s = Mathf.Max(0, generateOffset); s <= total + 1e-4f; s += generateStep)
                    stations.Add(s);
            }
            else if (generateOffset <= total)
            {
                stations.Add(Mathf.Max(0, generateOffset));
            }

            int seg = 1;
            float segStart = 0;
            foreach (float s in stations)
            {
                while (seg < line.Count - 1 && segStart + Vector3.Distance(line[seg - 1], line[seg]) < s)
                {
                    segStart += Vector3.Distance(line[seg - 1], line[seg]);
                    seg++;
                }
                Vector3 a = line[seg - 1];
                Vector3 b = line[seg];
                float len = Vector3.Distance(a, b);
                float t = len > 0 ? Mathf.Clamp01((s - segStart) / len) : 0;
                Place place = new Place();
                place.position = transform.TransformPoint(Vector3.Lerp(a, b, t));
                place.direction = transform.TransformDirection((b - a).normalized);
                places.Add(place);
            }

            for (int i = 0; i < places.Count; i++)
            {
                if (OnCreateModel != null)
                    OnCreateModel(places[i], i, places.Count);
            }
        }
    }
}
