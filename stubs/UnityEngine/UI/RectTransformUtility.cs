// Stand-in for UnityEngine.RectTransformUtility: screen <-> rectangle conversions.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>The screen point of a world point; without a camera (overlay canvas) the world x/y are screen pixels.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
            {
                return new Vector2(worldPoint.x, worldPoint.y);
            }
            Vector3 p = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(p.x, p.y);
        }

        /// <summary>
        /// Where the camera ray through the screen point meets the rectangle's plane, in world
        /// space; false when the ray runs parallel to or away from the plane.
        /// </summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector2.zero;
            Ray ray;
            if (cam == null)
            {
                ray = new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward);
            }
            else
            {
                ray = cam.ScreenPointToRay(new Vector3(screenPoint.x, screenPoint.y, 0f));
            }
            Plane plane = new Plane(rect.rotation * Vector3.back, rect.position);
            float distance;
            if (!plane.Raycast(ray, out distance))
            {
                return false;
            }
            worldPoint = ray.GetPoint(distance);
            return true;
        }

        /// <summary>The screen point in the rectangle's local space (relative to its pivot).</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 worldPoint;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out worldPoint))
            {
                return false;
            }
            Vector3 local = rect.InverseTransformPoint(worldPoint);
            localPoint = new Vector2(local.x, local.y);
            return true;
        }
    }
}
