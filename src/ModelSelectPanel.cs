/*
 * Fills pooled ModelSelectItem rows from a model list and highlights the row for the given
 * selection. When a row is clicked, OnSwitchModel reports the previous and new model, and then the
 * highlight moves to that row. UpdateData calls Clear first, which resets OnSwitchModel to a
 * no-op, so handlers must be assigned after each UpdateData call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Bim
{
    using Model;
    using System;

    public class ModelSelectPanel : MonoBehaviour
    {
        [Serializable]
        public class Pool : PoolCollection<ModelSelectItem> { }

        public Pool pool;

        Bim.Model.BaseModel lastSelect;

        public Action<Bim.Model.BaseModel, Bim.Model.BaseModel> OnSwitchModel = (a, b) => { };

        public void Active(bool b)
        {
            gameObject.SetActive(b);
        }

        public void UpdateData(List<Bim.Model.BaseModel> list, Bim.Model.BaseModel select)
        {
            Clear();

            lastSelect = select;
            foreach (var each in list)
            {
                var item = pool.Create("Item " + each.gameObject.name);
                // Keeps the rows in the same order as the list, whichever pooled object was reused
                // for each row.
                item.transform.SetAsLastSibling();

                item.UpdateData(each);
                if (each == select)
                {
                    item.ActiveOperate(true);
                }
                else
                {
                    item.ActiveOperate(false);
                }

                item.OnClick = OnItemClick;
                pool.Add(item);
            }
        }

        void OnItemClick(ModelSelectItem item)
        {
            var select = item.GetModel();
            // OnSwitchModel runs before lastSelect is updated, so it receives (old, new). Clicking
            // the row that is already selected reports the same model twice.
            OnSwitchModel(lastSelect, select);
            Select(item);

            lastSelect = select;
        }

        void Select(ModelSelectItem target)
        {
            foreach (var each in pool.List)
            {
                each.ActiveOperate(false);
            }

            target.ActiveOperate(true);
        }

        public void Clear()
        {
            // Each row is cleared as it goes back to the pool, which drops its model and click
            // handler.
            pool.Clear(a => a.Clear());
            lastSelect = null;
            OnSwitchModel = (a, b) => { };
        }
    }
}
