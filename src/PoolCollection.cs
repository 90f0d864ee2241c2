using System;
using System.Collections.Generic;
using UnityEngine;

namespace Bim
{
    /// <summary>
    /// A reusable set of UI items made from one template. Create hands out a free item (or a new
    /// copy of the template under parent), Add marks it as in use, and Clear hides every item in
    /// use and keeps it for the next Create.
    /// </summary>
    [Serializable]
    public class PoolCollection<T> where T : UnityEngine.Component
    {
        public T template;
        public Transform parent;

        private List<T> items = new List<T>();
        private Stack<T> free = new Stack<T>();

        public IEnumerable<T> List
        {
            get { return items; }
        }

        public T Create(string name)
        {
            T item = null;
            while (item == null && free.Count > 0)
                item = free.Pop();
            if (item == null)
                item = UnityEngine.Object.Instantiate(template, parent);
            item.name = name;
            item.gameObject.SetActive(true);
            return item;
        }

        public void Add(T item)
        {
            if (!items.Contains(item))
                items.Add(item);
        }

        public void Clear(Action<T> onClear)
        {
            foreach (T item in items)
            {
                if (item == null)
                    continue;
                if (onClear != null)
                    onClear(item);
                item.gameObject.SetActive(false);
                free.Push(item);
            }
            items.Clear();
        }
    }
}
