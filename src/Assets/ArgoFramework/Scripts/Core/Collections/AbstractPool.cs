/*
 * Generic object pool built on a stack, in which subclasses supply createSlot and may override
 * destroySlot. Slots are made in batches by GenerateSlots, or on demand when TakeSlot finds the
 * stack empty. Public delegate fields let callers hook creation, taking, releasing and
 * destruction. Clear destroys only the slots currently in the stack, so slots that are taken out
 * and never released are not destroyed.
 */
using System;
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.Collections
{
    public abstract class AbstractPool<T> : global::ArgoFramework.ILogContext
    {
        protected Stack<T> stack;
        /// <summary>
        /// Number of slots made when TakeSlot runs out. The default is 1; with 0 or a negative
        /// value nothing is added, and Stack.Pop then throws InvalidOperationException.
        /// </summary>
        protected int additionalSize;

        public System.Action<T> OnSlotCreate;
        public System.Action<T> OnAfterTake;
        public System.Action<T> OnBeforeRelease;
        public System.Action<T> OnAfterRelease;
        public System.Action<T> OnBeforeDestroy;

        protected AbstractPool(int additionalSize = 1)
        {
            this.additionalSize = additionalSize;
            stack = new Stack<T>();
        }

        protected virtual void onSlotCreate(T slot)
        {
            if (OnSlotCreate != null)
            {
                OnSlotCreate(slot);
            }
        }

        protected virtual void onAfterTake(T slot)
        {
            if (OnAfterTake != null)
            {
                OnAfterTake(slot);
            }
        }

        protected virtual void onBeforeRelease(T slot)
        {
            if (OnBeforeRelease != null)
            {
                OnBeforeRelease(slot);
            }
        }

        protected virtual void onAfterRelease(T slot)
        {
            if (OnAfterRelease != null)
            {
                OnAfterRelease(slot);
            }
        }

        protected virtual void onBeforeDestroy(T slot)
        {
            if (OnBeforeDestroy != null)
            {
                OnBeforeDestroy(slot);
            }
        }

        protected abstract T createSlot();
        
        protected virtual void destroySlot(T slot)
        {
        }

        public void GenerateSlots(int size)
        {
            generateMoreSlots(size);
        }

        public T TakeSlot()
        {
            if (stack.Count == 0)
            {
                // Example: with an empty stack and additionalSize 3, three slots are created and
                // one is popped, leaving two in the stack.
                global::ArgoFramework.DebugController.LogWarning<AbstractPool<T>>("Not enough slot presetupped!", null);
                // instead of strict warning (in case not left slots)
                generateMoreSlots(additionalSize);
            }
            T slot = stack.Pop();
            onAfterTake(slot);
            return slot;
        }

        /// <summary>
        /// No check is made that the slot came from this pool or is not already in the stack, so
        /// releasing it twice puts it in the stack twice.
        /// </summary>
        public void ReleaseSlot(T slot)
        {
            onBeforeRelease(slot);
            stack.Push(slot);
            onAfterRelease(slot);
        }

        /// <summary>
        /// Each slot gets onBeforeDestroy before destroySlot, so hooks still see a live object.
        /// </summary>
        public void Clear()
        {
            while (stack.Count > 0)
            {
                T slot = stack.Pop();
                onBeforeDestroy(slot);
                destroySlot(slot);
            }
        }

        private void generateMoreSlots(int size)
        {
            for (int i = 0; i < size; i++)
            {
                stack.Push(generateSlot());
            }
        }

        /// <summary>
        /// onSlotCreate runs once per created slot, before it is pushed.
        /// </summary>
        private T generateSlot()
        {
            T slot = createSlot();
            onSlotCreate(slot);
            return slot;
        }
    }
}
