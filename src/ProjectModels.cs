using System.Collections.Generic;
using Bim.Model;
using UnityEngine;

namespace Bim
{
    /// <summary>
    /// The structures and routes of a SHAPE project, each with the model it generated last, for
    /// the work that runs on the whole project (combining, volumes).
    /// </summary>
    public abstract class ProjectModels : MonoBehaviour
    {
        protected List<BuildAssistant> buildAssistants = new List<BuildAssistant>();
        protected List<LineAssistant> lineAssistants = new List<LineAssistant>();
        // The latest model each assistant generated.
        protected Dictionary<object, BaseModel> models = new Dictionary<object, BaseModel>();
        bool changed;

        protected void Watch(BuildAssistant b)
        {
            buildAssistants.Add(b);
            b.OnModelCreate += OnModelCreate;
            b.OnModelDestroy += OnModelDestroy;
        }

        public void AddLineAssistant(LineAssistant l)
        {
            lineAssistants.Add(l);
            l.OnModelCreate += OnModelCreate;
            l.OnModelDestroy += OnModelDestroy;
        }

        /// <summary>
        /// True once every assistant has a model and one of them is new since the last call.
        /// </summary>
        protected bool TakeChange()
        {
            if (changed && models.Count == buildAssistants.Count + lineAssistants.Count)
            {
                changed = false;
                return true;
            }
            return false;
        }

        void OnModelCreate(object sender, BaseModel model)
        {
            models[sender] = model;
            changed = true;
        }

        void OnModelDestroy(object sender, BaseModel model)
        {
            models.Remove(sender);
        }
    }
}
