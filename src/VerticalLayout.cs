using System.Collections.Generic;
using UnityEngine;

namespace Bim
{
    /// <summary>
    /// The side panel's stacking layout. Layouts form a tree (AddChild, AutoParent) over
    /// RectTransforms that hang from their parent's top edge (y grows downward as negative
    /// anchoredPosition.y). UpdateLayout measures every element bottom-up: an inactive element
    /// takes no room; a leaf is as tall as its own rect; a container is as tall as the lowest
    /// bottom of its active children (and at least its own size with usePersonalSize).
    /// Settings used by the panel prefab: 背景/Panel updateSize; 模型 and 收缩 updatePosition; each
    /// section usePersonalSize, updatePosition and updateSize; each section's TextScript
    /// updateSize.
    /// </summary>
    public class VerticalLayout : MonoBehaviour
    {
        /// <summary>The element is at least as tall as its own rect had been (its header or row).</summary>
        public bool usePersonalSize;
        /// <summary>The parent places this element right below the previous child.</summary>
        public bool updatePosition;
        /// <summary>The element's rect is resized to its measured height.</summary>
        public bool updateSize;
        /// <summary>Every child counts as constChildSize tall, whatever its own rect says.</summary>
        public bool useConstChildSize;
        public float constChildSize;

        private List<VerticalLayout> children = new List<VerticalLayout>();
        private VerticalLayout parentLayout;
        private bool personalSizeKnown;
        private float personalSize;

        private RectTransform Rect
        {
            get { return transform as RectTransform; }
        }

        public void AddChild(VerticalLayout child)
        {
            if (child == null || child == this)
                return;
            if (child.parentLayout != null && child.parentLayout != this)
                child.parentLayout.children.Remove(child);
            child.parentLayout = this;
            child.GetPersonalSize();
            if (!children.Contains(child))
                children.Add(child);
        }

        /// <summary>
        /// Starts this layout afresh (no children) and hangs it under the nearest layout among its
        /// transform's ancestors.
        /// </summary>
        public void AutoParent()
        {
            for (int i = 0; i < children.Count; i++)
            {
                if (children[i] != null)
                    children[i].parentLayout = null;
            }
            children.Clear();
            Transform t = transform.parent;
            while (t != null)
            {
                VerticalLayout layout = t.GetComponent<VerticalLayout>();
                if (layout != null)
                {
                    layout.AddChild(this);
                    break;
                }
                t = t.parent;
            }
        }

        /// <summary>
        /// Called on the root once the panel has been filled: records the sizes the elements
        /// came with, then lays everything out.
        /// </summary>
        public void Init()
        {
            RecordSizes();
            UpdateLayout();
        }

        public void UpdateLayout()
        {
            Measure();
        }

        private void RecordSizes()
        {
            GetPersonalSize();
            for (int i = 0; i < children.Count; i++)
            {
                if (children[i] != null)
                    children[i].RecordSizes();
            }
        }

        private float GetPersonalSize()
        {
            if (!personalSizeKnown)
            {
                RectTransform rect = Rect;
                personalSize = rect == null ? 0 : rect.rect.height;
                personalSizeKnown = true;
            }
            return personalSize;
        }

        /// <summary>
        /// Lays out the children and returns this element's height.
        /// </summary>
        private float Measure()
        {
            children.RemoveAll(c => c == null);
            if (children.Count == 0)
            {
                return GetPersonalSize();
            }
            float bottom = 0;
            for (int i = 0; i < children.Count; i++)
            {
                VerticalLayout child = children[i];
                if (!child.gameObject.activeSelf)
                    continue;
                float h = child.Measure();
                if (useConstChildSize)
                    h = constChildSize;
                RectTransform rect = child.Rect;
                if (rect == null)
                    continue;
                float top;
                if (child.updatePosition)
                {
                    top = bottom;
                    rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -top);
                }
                else
                {
                    top = -rect.anchoredPosition.y;
                }
                bottom = Mathf.Max(bottom, top + h);
            }
            float height = bottom;
            if (usePersonalSize)
                height = Mathf.Max(height, GetPersonalSize());
            if (updateSize && Rect != null)
                Rect.sizeDelta = new Vector2(Rect.sizeDelta.x, height);
            return height;
        }
    }
}
