using System;
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes
{
    public static class SyncCodeExtensions
    {
        /// <summary>
        /// Runs on owner until every operation is complete (null counts as complete). Does not start them.
        /// </summary>
        public static Coroutine WaitOperations(this MonoBehaviour owner, params ISyncOperation[] operations)
        {
            return owner.StartCoroutine(Wait(operations));
        }

        public static Coroutine WaitOperations(this MonoBehaviour owner, IEnumerable<ISyncOperation> operations)
        {
            return owner.StartCoroutine(Wait(operations));
        }

        public static bool AreComplete(IEnumerable<ISyncOperation> operations)
        {
            if (operations != null)
            {
                foreach (var operation in operations)
                {
                    if (operation != null && !operation.IsComplete())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public static IEnumerator Wait(IEnumerable<ISyncOperation> operations)
        {
            while (!AreComplete(operations))
            {
                yield return null;
            }
        }

        /// <summary>
        /// Passes the routine's yields on, except that a yielded ISyncOperation or collection of them is
        /// polled every frame until complete. onEnd runs when the routine ends (also when disposed).
        /// </summary>
        public static IEnumerator WaitYielded(IEnumerator routine, Action onEnd)
        {
            try
            {
                while (routine.MoveNext())
                {
                    var current = routine.Current;
                    var operation = current as ISyncOperation;
                    var operations = operation != null ? new[] { operation } : current as IEnumerable<ISyncOperation>;
                    if (operations == null)
                    {
                        yield return current;
                        continue;
                    }
                    while (!AreComplete(operations))
                    {
                        yield return null;
                    }
                }
            }
            finally
            {
                if (onEnd != null)
                {
                    onEnd();
                }
            }
        }

        public static T PlayAndReturnSelf<T>(this T item) where T : ISyncScenarioItem
        {
            item.Play();
            return item;
        }

        /// <summary>
        /// Plays a tween made without a target on all the given targets.
        /// </summary>
        public static ISyncScenarioItem PlayAndReturnSelf<T>(this IEnumerable<T> targets, BaseTween tween)
        {
            tween.Target = targets;
            tween.Play();
            return tween;
        }

        public static bool IsNullOrComplete(this ISyncScenarioItem item)
        {
            return item == null || item.IsComplete();
        }
    }
}
