using System;
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.Events.Impl.BackendEvents.EventLockers
{
    /// <summary> Abstract locker for locking event processing by event type. This class should be derived and inited in EventControllerHelper class.</summary>
    public abstract class AbstractBackendEventLocker
    {
        /// <summary> Remember specified type of backend event and optionally adds it to appropriate locker.
        ///  This method should called from Init. </summary>
        protected void AddEvent<T>(bool canBeUsedForLock) where T : BackendEvent
        {
            // The type is recorded even when canBeUsedForLock is false, so lock and unlock still
            // reach its queue. Adding the same type twice records it twice.
            LockableBackendEventTypes.Add(typeof(T));
            // Only here is this locker registered with LockersManager for T, so Init must set
            // LockersManager before calling AddEvent.
            if(canBeUsedForLock)
                LockersManager.AddLocker<T>(this);
        }

        /// <summary> Lock all queues appropriate to all types of added events. </summary>
        public virtual void OnLockAppropriateQueues()
        {
            // Queues are locked in the order their types were added.
            foreach (var eventType in LockableBackendEventTypes)
            {
                BackendEventQueuesManager.Instance.Lock(eventType);
            }
        }

        /// <summary> Unlock all queues appropriate to all types of added events. </summary>
        public virtual void OnUnlockAppropriateQueues()
        {
            foreach (var eventType in LockableBackendEventTypes)
            {
                BackendEventQueuesManager.Instance.Unlock(eventType);
            }
        }

        /// <summary> Number of event that periodically locker should processed event. </summary>
        public int LastEventNumber { get; set; }

        /// <summary> Lockers manager. </summary>
        protected BackendEventLockersManager LockersManager;

        /// <summary> Init function thats setups table for processing. </summary>
        public abstract void Init(BackendEventLockersManager lockersManager);

        protected readonly List<Type> LockableBackendEventTypes = new List<Type>(); 
    }
}
