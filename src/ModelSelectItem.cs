/*
 * Shows one row of a model list: the model's name and a selection marker on the select child.
 * Button clicks are reported through OnClick, which the owning panel assigns when the row is
 * filled and resets when the row is cleared.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Bim
{
    using Model;

    public class ModelSelectItem : MonoBehaviour
    {
        Bim.Model.BaseModel target;

        public Text text;
        public Button button;

        public RectTransform select;

        public void Start()
        {
            // The lambda reads OnClick when the click happens, so a handler assigned or reset
            // later takes effect without registering the listener again.
            button.onClick.AddListener(() => OnClick(this));
        }

        public void Active(bool b)
        {
            gameObject.SetActive(b);
        }

        public void ActiveOperate(bool b)
        {
            select.gameObject.SetActive(b);
        }

        public Action<ModelSelectItem> OnClick = a => { };

        public void UpdateData(Bim.Model.BaseModel model)
        {
            target = model;

            // Example: a LINEARITY model on object Pipe with modelName A shows "Pipe-A". If
            // modelName is empty, it shows just "Pipe".
            if (model.ModelType == ModelType.LINEARITY)
            {
                text.text = string.IsNullOrEmpty(model.modelName) ? model.gameObject.name :
                    $"{model.gameObject.name}-{model.modelName}";
            }
            else
            {
                text.text = model.gameObject.name;
            }
        }

        public void Clear()
        {
            target = null;
            text.text = "";
            ActiveOperate(false);
            // OnClick is reset to a no-op rather than null, so the button listener can still call
            // it safely after the row goes back to the pool.
            OnClick = a => { };
        }

        public Bim.Model.BaseModel GetModel()
        {
            return target;
        }
    }
}
