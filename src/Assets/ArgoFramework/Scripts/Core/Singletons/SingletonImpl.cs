using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Singletons
{
    public abstract class SingletonImpl : MonoBehaviour
    {
        private readonly Dictionary<IEnumerator, IEnumerator> routines = new Dictionary<IEnumerator, IEnumerator>();

        /// <summary>
        /// Receives the owning GameObject through SendMessage right after the singleton is created.
        /// </summary>
        protected abstract void Init(GameObject root);

        /// <summary>
        /// Framework coroutine: a yielded ISyncOperation (a request, a scenario item) or a collection of them
        /// is waited for until complete, not for one frame.
        /// </summary>
        public new Coroutine StartCoroutine(IEnumerator routine)
        {
            var wrapped = SyncCodeExtensions.WaitYielded(routine, () => routines.Remove(routine));
            routines[routine] = wrapped;
            return base.StartCoroutine(wrapped);
        }

        /// <summary>
        /// Stops a coroutine started with the same enumerator.
        /// </summary>
        public new void StopCoroutine(IEnumerator routine)
        {
            IEnumerator wrapped;
            if (routines.TryGetValue(routine, out wrapped))
            {
                routines.Remove(routine);
                routine = wrapped;
            }
            base.StopCoroutine(routine);
        }
    }
}
