/*
 * Runs coroutines one after another on an owner MonoBehaviour, in the order Add is called. Each
 * call wraps its enumerator in a scenario item, snapshots the items already queued, appends its
 * own, waits on that snapshot, then plays its item, waits on it and removes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;

namespace Assets.Scripts.CommonImpl.Billing
{
    public class CoroutineQueue
    {
        private readonly MonoBehaviour _owner;
        private readonly List<ISyncOperation> _queue = new List<ISyncOperation>();

        public CoroutineQueue(MonoBehaviour owner)
        {
            _owner = owner;
        }

        public Coroutine Add(IEnumerator coroutine)
        {
            return _owner.StartCoroutine(_add(coroutine));
        }

        private IEnumerator _add(IEnumerator coroutine)
        {
            var scenarioItem = new CoroutineScenarioItem(coroutine, true);

            // The snapshot is taken before adding, so an item never waits on itself.
            var needWaiteRequests = _queue.ToArray();
            _queue.Add(scenarioItem);

            yield return _owner.WaitOperations(needWaiteRequests);
            scenarioItem.Play();
            yield return _owner.WaitOperations(scenarioItem);

            _queue.Remove(scenarioItem);
        }
    }
}
