namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario
{
    /// <summary>
    /// Item that waits for a condition; IsTriggered tells whether it has been met.
    /// </summary>
    public interface IConditionWaiter : ICondition
    {
    }
}
