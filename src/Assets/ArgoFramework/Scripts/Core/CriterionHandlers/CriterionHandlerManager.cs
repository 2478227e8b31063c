/*
 * Keeps criterion handlers until they finish: each is initialized right as it is added, and every
 * Update drops the ones reporting complete.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.CriterionHandlers
{
    /// <summary>
    /// Keeps the added criterion handlers (each initialized when added) until they report complete.
    /// </summary>
    public class CriterionHandlerManager : Singleton<CriterionHandlerManager>
    {
        private readonly List<ICriterionHandler> handlers = new List<ICriterionHandler>();

        protected override void Init(GameObject root)
        {
        }

        public void AddCriterionHandler(ICriterionHandler handler)
        {
            handlers.Add(handler);
            handler.Initialization();
        }

        private void Update()
        {
            // IsComplete is asked once per handler per call, and all finished handlers go in one
            // pass.
            handlers.RemoveAll(handler => handler.IsComplete());
        }
    }
}
