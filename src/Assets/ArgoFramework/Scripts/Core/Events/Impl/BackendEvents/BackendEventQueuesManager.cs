/*
 * Counts locks per exact event type and holds back raised events of any type whose count is above
 * zero. Lock and Unlock are meant to be paired per type. Each Unlock delivers, through the base
 * collection's Raise and in the order they were queued, every held event whose type is no longer
 * locked.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Events.Core;

namespace Assets.ArgoFramework.Scripts.Core.Events.Impl.BackendEvents
{
    /// <summary>
    /// Delivers backend events; events of a locked type are queued and delivered in order once every lock
    /// of that type is released.
    /// </summary>
    public class BackendEventQueuesManager : GameEventCollection
    {
        public static readonly BackendEventQueuesManager Instance = new BackendEventQueuesManager();

        /// <summary>
        /// Keyed by the event's runtime type from e.GetType(), so locking a base type does not hold
        /// back events of its subtypes.
        /// </summary>
        private readonly Dictionary<Type, int> locks = new Dictionary<Type, int>();
        private readonly List<GameEvent> queue = new List<GameEvent>();

        public void Lock(Type eventType)
        {
            locks[eventType] = LockCount(eventType) + 1;
        }

        public void Unlock(Type eventType)
        {
            // Clamped at zero, so an extra Unlock cannot leave a negative count that would cancel
            // out a later Lock.
            locks[eventType] = Math.Max(0, LockCount(eventType) - 1);
            foreach (var e in queue.FindAll(e => !IsLocked(e)))
            {
                queue.Remove(e);
                base.Raise(e);
            }
        }

        public override void Raise(GameEvent e)
        {
            if (IsLocked(e))
            {
                queue.Add(e);
            }
            else
            {
                base.Raise(e);
            }
        }

        private int LockCount(Type eventType)
        {
            int count;
            locks.TryGetValue(eventType, out count);
            return count;
        }

        private bool IsLocked(GameEvent e)
        {
            return LockCount(e.GetType()) > 0;
        }
    }
}
