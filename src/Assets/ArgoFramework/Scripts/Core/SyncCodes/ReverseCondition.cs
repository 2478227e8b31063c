/*
 * Wraps another condition and reports its opposite, asking the inner condition again on every call
 * instead of caching a result.
 */
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes
{
    public class ReverseCondition : ICondition 
    {
        private readonly ICondition condition;

        public ReverseCondition(ICondition condition)
        {
            this.condition = condition;
        }

        #region ICondition implementation

        public virtual bool IsTriggered()
        {
            return !condition.IsTriggered();
        }

        #endregion
    }
}
