// Stand-in only (no Unity counterpart): the host's UI driver, doing what a user does with the mouse and keyboard on the UI.
//
// Host API:
//   UIDriver.Click(string path)              a pointer click on the object: enter, down, up, click, then exit, each sent
//                                            to the object or its nearest ancestor that handles it (ExecuteEvents
//                                            .ExecuteHierarchy); Button.onClick / Toggle / IPointerClickHandler run as
//                                            in Unity (only when active and interactable). Returns true when a click
//                                            handler was found.
//   UIDriver.Type(string path, string text)  focuses the InputField at path, replaces its text (validated as typed),
//                                            fires onValueChanged, then onEndEdit (the user pressing Enter).
//   UIDriver.Select(string path, int index)  Dropdown: value = index (onValueChanged when it changes); Toggle: isOn =
//                                            index != 0; Slider: value = index.
//   UIDriver.Dump(TextWriter writer)         prints the active UI tree under each active root Canvas: one line per
//                                            object (indented by depth) with its enabled widgets and their texts.
//   UIDriver.Find(string path)               the GameObject a path names (used by the above).
// A path names a GameObject by its hierarchy path ("UICanvas(Clone)/背景/Panel/收缩/Button"): the active object
// whose full path is exactly the path, else the first active object whose full path ends with "/" + path.
// Every call throws UIDriverException (with a message for the user) when the path is not found, names an
// inactive object, or the object lacks the widget or cannot take the input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class UIDriverException : Exception
    {
        public UIDriverException(string message) : base(message)
        {
        }
    }

    public static class UIDriver
    {
        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new UIDriverException("empty UI path");
            }
            path = path.Trim().Trim('/');
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in Roots())
            {
                Collect(root.transform, all);
            }

            GameObject inactiveMatch = null;
            foreach (GameObject go in all)
            {
                if (FullPath(go) == path)
                {
                    if (go.activeInHierarchy)
                    {
                        return go;
                    }
                    inactiveMatch = inactiveMatch ?? go;
                }
            }
            string suffix = "/" + path;
            foreach (GameObject go in all)
            {
                if (FullPath(go).EndsWith(suffix, StringComparison.Ordinal))
                {
                    if (go.activeInHierarchy)
                    {
                        return go;
                    }
                    inactiveMatch = inactiveMatch ?? go;
                }
            }
            if (inactiveMatch != null)
            {
                throw new UIDriverException("'" + FullPath(inactiveMatch) + "' is not active");
            }
            throw new UIDriverException("no object at UI path '" + path + "'");
        }

        public static bool Click(string path)
        {
            GameObject go = Find(path);
            EventSystem es = EventSystem.current;
            PointerEventData data = new PointerEventData(es);
            data.button = PointerEventData.InputButton.Left;
            data.position = ScreenPosition(go);
            data.pressPosition = data.position;
            data.clickCount = 1;

            if (es != null)
            {
                es.pointerOver = go;
            }
            try
            {
                data.pointerEnter = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerEnterHandler);

                // A press on something that is not the current selection clears the selection first.
                if (es != null && ExecuteEvents.GetEventHandler<ISelectHandler>(go) != es.currentSelectedGameObject)
                {
                    es.SetSelectedGameObject(null, data);
                }
                GameObject pressed = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
                GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
                data.pointerPress = pressed ?? clickHandler;

                ExecuteEvents.ExecuteHierarchy(data.pointerPress ?? go, data, ExecuteEvents.pointerUpHandler);
                if (clickHandler != null)
                {
                    ExecuteEvents.Execute(clickHandler, data, ExecuteEvents.pointerClickHandler);
                }

                ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerExitHandler);
                return clickHandler != null;
            }
            finally
            {
                if (es != null)
                {
                    es.pointerOver = null;
                }
            }
        }

        public static void Type(string path, string text)
        {
            GameObject go = Find(path);
            InputField field = go.GetComponent<InputField>();
            if (field == null)
            {
                throw new UIDriverException("'" + FullPath(go) + "' has no InputField");
            }
            if (!field.IsActive() || !field.IsInteractable())
            {
                throw new UIDriverException("the InputField at '" + FullPath(go) + "' is not interactable");
            }
            if (field.readOnly)
            {
                throw new UIDriverException("the InputField at '" + FullPath(go) + "' is read-only");
            }
            field.TypeAndSubmit(text ?? "");
        }

        public static void Select(string path, int index)
        {
            GameObject go = Find(path);
            Selectable target = (Selectable)go.GetComponent<Dropdown>() ?? (Selectable)go.GetComponent<Toggle>() ?? go.GetComponent<Slider>();
            if (target == null)
            {
                throw new UIDriverException("'" + FullPath(go) + "' has no Dropdown, Toggle or Slider");
            }
            if (!target.IsActive() || !target.IsInteractable())
            {
                throw new UIDriverException("the " + target.GetType().Name + " at '" + FullPath(go) + "' is not interactable");
            }
            Dropdown dropdown = target as Dropdown;
            if (dropdown != null)
            {
                if (index < 0 || index >= dropdown.options.Count)
                {
                    throw new UIDriverException("option " + index + " is out of range: the Dropdown at '" + FullPath(go) + "' has " + dropdown.options.Count + " options");
                }
                dropdown.value = index;
                return;
            }
            Toggle toggle = target as Toggle;
            if (toggle != null)
            {
                toggle.isOn = index != 0;
                return;
            }
            ((Slider)target).value = index;
        }

        public static void Dump(TextWriter writer)
        {
            foreach (GameObject root in Roots())
            {
                DumpCanvases(root.transform, writer);
            }
        }

        // ---------------- helpers ----------------

        private static IEnumerable<GameObject> Roots()
        {
            foreach (Transform t in Object.FindObjectsOfType<Transform>(true))
            {
                if (t.parent == null)
                {
                    yield return t.gameObject;
                }
            }
        }

        private static void Collect(Transform t, List<GameObject> into)
        {
            into.Add(t.gameObject);
            for (int i = 0; i < t.childCount; i++)
            {
                Collect(t.GetChild(i), into);
            }
        }

        public static string FullPath(GameObject go)
        {
            StringBuilder sb = new StringBuilder(go.name);
            Transform t = go.transform.parent;
            while (t != null)
            {
                sb.Insert(0, t.name + "/");
                t = t.parent;
            }
            return sb.ToString();
        }

        private static Vector2 ScreenPosition(GameObject go)
        {
            Canvas canvas = go.GetComponentInParent<Canvas>();
            Camera cam = canvas != null && canvas.rootCanvas.renderMode != RenderMode.ScreenSpaceOverlay ? canvas.rootCanvas.worldCamera : null;
            return RectTransformUtility.WorldToScreenPoint(cam, go.transform.position);
        }

        /// <summary>Finds the active root canvases below t and prints each one's tree.</summary>
        private static void DumpCanvases(Transform t, TextWriter writer)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null && canvas.enabled)
            {
                DumpNode(t, 0, writer);
                return;
            }
            for (int i = 0; i < t.childCount; i++)
            {
                DumpCanvases(t.GetChild(i), writer);
            }
        }

        private static void DumpNode(Transform t, int depth, TextWriter writer)
        {
            StringBuilder line = new StringBuilder();
            if (depth == 0)
            {
                line.Append("[Canvas] ").Append(FullPath(t.gameObject));
            }
            else
            {
                line.Append(' ', depth * 2).Append(t.name);
            }
            foreach (string widget in Widgets(t.gameObject))
            {
                line.Append("  ").Append(widget);
            }
            writer.WriteLine(line.ToString());
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (!child.gameObject.activeSelf)
                {
                    continue;
                }
                Canvas nested = child.GetComponent<Canvas>();
                if (nested != null && !nested.enabled)
                {
                    continue;
                }
                DumpNode(child, depth + 1, writer);
            }
        }

        private static IEnumerable<string> Widgets(GameObject go)
        {
            foreach (Component c in go.GetComponents<Component>())
            {
                Behaviour b = c as Behaviour;
                if (b == null || !b.enabled)
                {
                    continue;
                }
                if (c is Text)
                {
                    yield return "Text " + Quote(((Text)c).text);
                }
                else if (c is InputField)
                {
                    InputField f = (InputField)c;
                    yield return "InputField " + Quote(f.text) + Flags(f) + (f.readOnly ? " (read-only)" : "");
                }
                else if (c is Dropdown)
                {
                    Dropdown d = (Dropdown)c;
                    StringBuilder sb = new StringBuilder("Dropdown ");
                    sb.Append(Quote(d.captionText != null ? d.captionText.text : "")).Append(" [");
                    for (int i = 0; i < d.options.Count; i++)
                    {
                        if (i > 0)
                        {
                            sb.Append(" | ");
                        }
                        sb.Append(i).Append(':').Append(d.options[i].text);
                        if (i == d.value)
                        {
                            sb.Append('*');
                        }
                    }
                    sb.Append(']').Append(Flags(d));
                    yield return sb.ToString();
                }
                else if (c is Toggle)
                {
                    Toggle tg = (Toggle)c;
                    yield return "Toggle " + (tg.isOn ? "on" : "off") + Flags(tg);
                }
                else if (c is Slider)
                {
                    Slider s = (Slider)c;
                    yield return "Slider " + s.value.ToString("0.###", CultureInfo.InvariantCulture) + Flags(s);
                }
                else if (c is Button)
                {
                    // The button's sprite stands for how it looks (white or black view and mode icons).
                    Image image = c.GetComponent<Image>();
                    yield return "Button" + Flags((Button)c) + (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : "");
                }
                else if (c is Image && ((Image)c).type == Image.Type.Filled)
                {
                    yield return "Image fill=" + ((Image)c).fillAmount.ToString("0.###", CultureInfo.InvariantCulture);
                }
            }
        }

        private static string Flags(Selectable s)
        {
            return s.interactable ? "" : " (disabled)";
        }

        private static string Quote(string s)
        {
            return "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n") + "\"";
        }
    }
}
