using System;
using System.Collections;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations
{
    /// <summary>
    /// A CoroutineScenarioItem whose coroutine is made at the first Play; a null one completes at once.
    /// </summary>
    public class LazyCoroutineScenarioItem : CoroutineScenarioItem
    {
        public LazyCoroutineScenarioItem(Func<IEnumerator> factory, bool waitOperations)
            : base(factory, waitOperations)
        {
        }
    }
}
