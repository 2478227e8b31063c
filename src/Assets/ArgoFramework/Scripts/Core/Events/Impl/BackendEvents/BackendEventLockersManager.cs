/*
 * Keeps, for each backend event type, a list of lockers registered for it; AddLocker groups them
 * by its type argument and creates that type's list the first time the type is given.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.BackendEvents.EventLockers;

namespace Assets.ArgoFramework.Scripts.Core.Events.Impl.BackendEvents
{
    /// <summary>
    /// The lockers that may lock the queue of each backend event type.
    /// </summary>
    public class BackendEventLockersManager
    {
        private readonly Dictionary<Type, List<AbstractBackendEventLocker>> lockers =
            new Dictionary<Type, List<AbstractBackendEventLocker>>();

        public void AddLocker<T>(AbstractBackendEventLocker locker) where T : BackendEvent
        {
            List<AbstractBackendEventLocker> list;
            if (!lockers.TryGetValue(typeof(T), out list))
            {
                lockers[typeof(T)] = list = new List<AbstractBackendEventLocker>();
            }
            // Nothing stops the same locker from being added twice, in which case it appears twice
            // in the list.
            list.Add(locker);
        }
    }
}
