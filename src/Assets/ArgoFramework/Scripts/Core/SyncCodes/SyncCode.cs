using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes
{
    /// <summary>
    /// Host of the framework's coroutines, kept across scene loads.
    /// </summary>
    public class SyncCode : Singleton<SyncCode>
    {
        protected override void Init(GameObject root)
        {
        }

        /// <summary>
        /// Finishes once every operation is complete (null counts as complete). Does not start them.
        /// </summary>
        public Coroutine WaitOperations(params ISyncOperation[] operations)
        {
            return base.StartCoroutine(SyncCodeExtensions.Wait(operations));
        }
    }
}
