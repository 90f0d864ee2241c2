using System.Collections.Generic;
using Bim.Component;
using Bim.Model;
using UnityEngine;

namespace Bim
{
    /// <summary>
    /// Base of every generated part and model: its mesh components, its dimension lines, and the
    /// selection that a click or a side-panel row makes. The selection lives in CommonUtils
    /// (objSelect, objSelectName, objSelectClick) and the displayed model in
    /// CommonUtils.UiDisplayModel.
    /// </summary>
    [RequireComponent(typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider))]
    public abstract class BaseObject : MonoBehaviour
    {
        /// <summary>
        /// Colour of the highlight on the selected part.
        /// </summary>
        public static readonly Color selectColor = Color.yellow;

        /// <summary>
        /// A press and release further apart than this many pixels is a drag of the camera, not a
        /// click.
        /// </summary>
        private const float CLICK_TOLERANCE = 5f;

        public MeshFilter meshFilter;
        public MeshRenderer meshRenderer;
        public MeshCollider meshCollider;
        public HighlightableObject highlightableObject;

        /// <summary>
        /// Dimension lines made by CreateLineObject, in order. They are drawn while this object is
        /// the displayed model or the selected part.
        /// </summary>
        public List<LineObject> lineObjects = new List<LineObject>();

        private Vector3 mouseDownPosition;

        public abstract void Generate(Vector3 position);

        public virtual void GenerateCost()
        {
        }

        public virtual void GenerateCad()
        {
        }

        public List<LineObject> GetLineObjects()
        {
            return lineObjects;
        }

        /// <summary>
        /// Adds a dimension line as a child object; the points are in this object's local space.
        /// Nothing is drawn until the object is shown (SendMouseMessage or ObjSelectOnComponent).
        /// </summary>
        public LineObject CreateLineObject(DrawlineStyleEnum style, Vector3 positionStart, Vector3 positionEnd, Vector3 originORdirection, string describe, string describeOther = null)
        {
            GameObject go = new GameObject("LineObject");
            // Activated once both components are set, so DynamicScreenObject.OnEnable registers
            // the line's widths with the screen controller.
            go.SetActive(false);
            go.transform.SetParent(transform, false);
            LineObject lineObject = go.AddComponent<LineObject>();
            go.AddComponent<DynamicScreenObject>().type = DynamicScreenObject.Type.LineOnject;
            go.SetActive(true);
            lineObject.Create(style, positionStart, positionEnd, originORdirection, describe, describeOther);
            lineObjects.Add(lineObject);
            return lineObject;
        }

        private void HighLightOn()
        {
            if (highlightableObject != null)
                highlightableObject.ConstantOn(selectColor);
        }

        public void HighLightOff()
        {
            if (highlightableObject != null)
                highlightableObject.ConstantOff();
        }

        /// <summary>
        /// Selects this part of model: it becomes CommonUtils.objSelect and is highlighted, the
        /// lines of the part selected before are removed and its own are drawn, and its info panel
        /// opens.
        /// </summary>
        public virtual void ObjSelectOnComponent(BaseModel model, BaseMultiComponent component)
        {
            GameObject before = CommonUtils.objSelect;
            if (before != null && before != gameObject)
            {
                BaseObject old = before.GetComponent<BaseObject>();
                if (old != null)
                {
                    old.HighLightOff();
                    DestroyLines(old.lineObjects);
                }
            }
            CommonUtils.objSelect = gameObject;
            CommonUtils.objSelectName = name;
            HighLightOn();
            DrawLines(lineObjects);

            if (component != null)
            {
                if (component.model == null)
                    component.model = model;
                ComponentUIPanel.baseMultiComponent = component;
                ComponentUIPanel.CreatCompontentPanel();
            }
        }

        /// <summary>
        /// Makes the model this object belongs to the displayed one: the side panel is rebuilt,
        /// the camera aims at it and its lines are drawn. For the model already displayed it only
        /// draws the lines again.
        /// </summary>
        public void SendMouseMessage()
        {
            BaseModel model = this as BaseModel;
            if (model == null)
                model = GetComponentInParent<BaseModel>();
            if (model == null)
                return;

            BaseModel before = CommonUtils.UiDisplayModel;
            if (before != model)
            {
                if (before != null)
                    DestroyLines(before.lineObjects);
                CommonUtils.UiDisplayModel = model;
                CommonUtils.modelType = model.ModelType;
                CommonUtils.UiNeedRebuild = true;
                if (Camera.main != null)
                {
                    ModelCamera modelCamera = Camera.main.GetComponent<ModelCamera>();
                    if (modelCamera != null)
                        modelCamera.ResetCamera();
                }
            }
            DrawLines(model.lineObjects);
        }

        /// <summary>
        /// Mouse press on this object's collider (sent by the engine).
        /// </summary>
        private void OnMouseDown()
        {
            mouseDownPosition = Input.mousePosition;
        }

        /// <summary>
        /// A click on this object's collider. Over the UI, or after a camera drag, nothing happens.
        /// A click on a model other than the displayed one displays it; in component mode a click
        /// on a part of the displayed model selects that part.
        /// </summary>
        private void OnMouseUpAsButton()
        {
            if (CommonUtils.mouseIsEnterUI)
                return;
            if ((Input.mousePosition - mouseDownPosition).magnitude > CLICK_TOLERANCE)
                return;
            BaseModel model = GetComponentInParent<BaseModel>();
            if (model == null)
                return;
            if (CommonUtils.UiDisplayModel != model)
            {
                model.SendMouseMessage();
                return;
            }
            if (CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)
                return;
            BaseMultiComponent component = FindModelPart(model);
            if (component == null)
                return;
            component.ObjSelectOnComponent(model, component);
            CommonUtils.objSelectClick = true;
        }

        /// <summary>
        /// The part of model this object belongs to: the first object upward that the model lists
        /// as one of its parts, else the nearest part.
        /// </summary>
        private BaseMultiComponent FindModelPart(BaseModel model)
        {
            Transform t = transform;
            while (t != null && t != model.transform)
            {
                BaseMultiComponent part = t.GetComponent<BaseMultiComponent>();
                if (part != null && model.lstComponents.Contains(part))
                    return part;
                t = t.parent;
            }
            return GetComponentInParent<BaseMultiComponent>();
        }

        private static void DrawLines(List<LineObject> lines)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (lines[i] != null)
                    lines[i].StartDrawLine();
            }
        }

        private static void DestroyLines(List<LineObject> lines)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (lines[i] != null)
                    lines[i].DestroyLine();
            }
        }

        /// <summary>
        /// World-space box around every mesh of this object and its children. Without any mesh,
        /// both corners are the object's position.
        /// </summary>
        public void GetModelBounds(out Vector3 min, out Vector3 max)
        {
            bool found = false;
            min = max = transform.position;
            MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
            for (int i = 0; i < filters.Length; i++)
            {
                Mesh mesh = filters[i].sharedMesh;
                if (mesh == null || mesh.vertexCount == 0)
                    continue;
                Bounds b = mesh.bounds;
                Matrix4x4 m = filters[i].transform.localToWorldMatrix;
                for (int c = 0; c < 8; c++)
                {
                    Vector3 corner = new Vector3(
                        (c & 1) == 0 ? b.min.x : b.max.x,
                        (c & 2) == 0 ? b.min.y : b.max.y,
                        (c & 4) == 0 ? b.min.z : b.max.z);
                    Vector3 p = m.MultiplyPoint3x4(corner);
                    if (!found)
                    {
                        min = max = p;
                        found = true;
                    }
                    else
                    {
                        min = Vector3.Min(min, p);
                        max = Vector3.Max(max, p);
                    }
                }
            }
        }

        /// <summary>
        /// The box min..max seen along the camera axes. Each corner is projected on right (x), up
        /// (y) and forward (z); [0] is (left, bottom), [1] (right, bottom), [2] (left, top), [3]
        /// (right, top) of the box's outline on the view plane, and [4] holds the box's depth along
        /// forward in x, with its nearest and farthest forward distances in y and z.
        /// </summary>
        public Vector3[] GetModelProjectBounds(Vector3 up, Vector3 right, Vector3 forward, Vector3 min, Vector3 max)
        {
            float rMin = float.MaxValue, rMax = float.MinValue;
            float uMin = float.MaxValue, uMax = float.MinValue;
            float fMin = float.MaxValue, fMax = float.MinValue;
            for (int c = 0; c < 8; c++)
            {
                Vector3 corner = new Vector3(
                    (c & 1) == 0 ? min.x : max.x,
                    (c & 2) == 0 ? min.y : max.y,
                    (c & 4) == 0 ? min.z : max.z);
                float r = Vector3.Dot(corner, right);
                float u = Vector3.Dot(corner, up);
                float f = Vector3.Dot(corner, forward);
                rMin = Mathf.Min(rMin, r);
                rMax = Mathf.Max(rMax, r);
                uMin = Mathf.Min(uMin, u);
                uMax = Mathf.Max(uMax, u);
                fMin = Mathf.Min(fMin, f);
                fMax = Mathf.Max(fMax, f);
            }
            return new Vector3[]
            {
                new Vector3(rMin, uMin, 0),
                new Vector3(rMax, uMin, 0),
                new Vector3(rMin, uMax, 0),
                new Vector3(rMax, uMax, 0),
                new Vector3(fMax - fMin, fMin, fMax)
            };
        }

        /// <summary>
        /// Volume of this object's own mesh in world units (the mesh volume times the object's
        /// scale); 0 without a mesh.
        /// </summary>
        public float GetVolume()
        {
            if (meshFilter == null)
                meshFilter = GetComponent<MeshFilter>();
            if (meshFilter == null || meshFilter.sharedMesh == null)
                return 0;
            Vector3 s = transform.lossyScale;
            return Volume.GetInstance().VolumeOfMesh(meshFilter.sharedMesh) * Mathf.Abs(s.x * s.y * s.z);
        }
    }
}
