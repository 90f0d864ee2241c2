/*
 * Keeps UI canvases, Vectrosity lines and IDynamicScreen objects scaled to the screen height. The
 * controller holds three registries with dirty flags. Each Update recomputes the scale and, when
 * it or the screen size changes, reapplies it to every registry. Adding a new item marks only its
 * registry dirty. DynamicScreenObject components register their own scaler, lines or the UI
 * manager through CommonUtils.dynamicScreen on enable and unregister on disable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;

namespace Bim
{
    public class DynamicScreenControler : MonoBehaviour
    {
        public HashSet<CanvasScaler> canvasList = new HashSet<CanvasScaler>();
        /// <summary>
        /// Stores each line's width at registration as its base. Every rescale multiplies this
        /// base, so repeated changes never compound; a width-3 line at scale 2 gets 6.
        /// </summary>
        public Dictionary<VectorLine, float> lineList = new Dictionary<VectorLine, float>();
        public HashSet<IDynamicScreen> objectList = new HashSet<IDynamicScreen>();

        bool flag_canvas = true;
        bool flag_line = true;
        bool flag_object = true;
        /// <summary>
        /// Negative starting values make the first Update see a change and scale everything
        /// registered.
        /// </summary>
        float lastScaleFactor = -1;
        int lastWidth = -1;
        int lastHeight = -1;

        private void Update()
        {
            float scaleFactor = GetScaleFactor();
            // A change marks all three registries dirty. A dirty registry is reapplied as a whole,
            // including items scaled before.
            if (scaleFactor != lastScaleFactor || lastWidth != Screen.width || lastHeight != Screen.height)
            {
                flag_canvas = true;
                flag_line = true;
                flag_object = true;
                lastWidth = Screen.width;
                lastHeight = Screen.height;
                lastScaleFactor = scaleFactor;
            }

            if (flag_canvas)
            {
                var e = canvasList.GetEnumerator();
                while (e.MoveNext())
                {
                    e.Current.scaleFactor = scaleFactor;
                }
                flag_canvas = false;
            }

            if (flag_line)
            {
                var e = lineList.GetEnumerator();
                while (e.MoveNext())
                {
                    float width = e.Current.Value;
                    e.Current.Key.SetWidth(width * scaleFactor);
                }
                flag_line = false;
            }

            if (flag_object)
            {
                var e = objectList.GetEnumerator();
                while (e.MoveNext())
                {
                    e.Current.UpdateCanvasLayout(scaleFactor);
                }
                flag_object = false;
            }
        }

        /// <summary>
        /// Screen height over 576, never below 1: 1152 pixels give 2, and 400 pixels give 1.
        /// </summary>
        private float GetScaleFactor()
        {
            float yScale = 576;
            float yFactor = 1f * Screen.height / yScale;
            float resultFactor = Mathf.Max(yFactor, 1);

            return resultFactor;
        }

        #region 对外接口
        public void AddObject(IDynamicScreen obj)
        {
            bool ret = objectList.Add(obj);

            if (ret)
            {
                flag_object = true;
            }
        }

        /// <summary>
        /// Removal sets no flag; the object keeps the last scale applied to it.
        /// </summary>
        public void RemoveObject(IDynamicScreen obj)
        {
            objectList.Remove(obj);
        }

        public void AddCanvas(CanvasScaler scale)
        {
            bool ret = canvasList.Add(scale);

            if (ret)
            {
                flag_canvas = true;
            }
        }

        public void RemoveCanvas(CanvasScaler scale)
        {
            canvasList.Remove(scale);
        }

        public void AddLine(VectorLine line)
        {
            if (!lineList.ContainsKey(line))
            {
                lineList.Add(line, line.lineWidth);
                flag_line = true;
            }
        }

        public void RemoveLine(VectorLine line)
        {
            if (lineList.ContainsKey(line))
            {
                lineList.Remove(line);
            }
        }

        /// <summary>
        /// Each call creates another GameObject with a new controller; it does not look for an
        /// existing one.
        /// </summary>
        public static DynamicScreenControler GetInstance()
        {
            GameObject obj = new GameObject();
            obj.name = "DynamicScreen";
            return obj.AddComponent<DynamicScreenControler>();
        }
        #endregion
    }



    public class DynamicScreenObject : MonoBehaviour
    {
        public enum Type
        {
            Canvas,
            LineOnject,
            MainCanvas
        }

        public Type type = Type.MainCanvas;

        private LineObject line;
        private CanvasScaler scaler;
        private IDynamicScreen obj;

        /// <summary>
        /// Components are looked up by type once and cached across enable cycles. If
        /// CommonUtils.dynamicScreen is not assigned yet, nothing registers. MainCanvas registers
        /// both the CanvasScaler and CommonUtils.UiManager. LineOnject only hooks the LineObject
        /// callbacks, so its lines register as they are created.
        /// </summary>
        private void OnEnable()
        {
            if (CommonUtils.dynamicScreen == null)
            {
                return;
            }

            if (type == Type.Canvas)
            {
                if (scaler == null)
                {
                    scaler = gameObject.GetComponent<CanvasScaler>();
                }
            }
            else if (type == Type.LineOnject)
            {
                if (line == null)
                {
                    line = gameObject.GetComponent<LineObject>();
                }
            }
            else if (type == Type.MainCanvas)
            {
                if (scaler == null)
                {
                    scaler = gameObject.GetComponent<CanvasScaler>();
                }
                if (obj == null)
                {
                    obj = CommonUtils.UiManager;
                }
            }

            if (scaler != null)
            {
                CommonUtils.dynamicScreen.AddCanvas(scaler);
            }
            if (obj != null)
            {
                CommonUtils.dynamicScreen.AddObject(obj);
            }
            if (line != null)
            {
                line.OnCreateLine = OnTargetCreateLine;
                line.OnDestoryLine = OnTargetDestoryLine;
            }
        }

        private void OnDisable()
        {
            if (CommonUtils.dynamicScreen == null)
            {
                return;
            }

            if (scaler != null)
            {
                CommonUtils.dynamicScreen.RemoveCanvas(scaler);
            }
            if (obj != null)
            {
                CommonUtils.dynamicScreen.RemoveObject(obj);
            }
            if (line != null)
            {
                // Unregisters the lines currently held before unhooking, so none stay scaled by
                // the controller after disable.
                OnTargetDestoryLine(line);
                line.OnCreateLine = null;
                line.OnDestoryLine = null;
            }
        }

        private void OnTargetCreateLine(LineObject line)
        {
            List<VectorLine> li = line.GetLineList();

            for (int i = 0; i < li.Count; ++i)
            {
                CommonUtils.dynamicScreen.AddLine(li[i]);
            }
        }

        private void OnTargetDestoryLine(LineObject line)
        {
            List<VectorLine> li = line.GetLineList();

            for (int i = 0; i < li.Count; ++i)
            {
                CommonUtils.dynamicScreen.RemoveLine(li[i]);
            }
        }
    }
}
