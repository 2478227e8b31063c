namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations
{
    /// <summary>
    /// Waits for an operation to complete (a null one counts as complete). Play also plays it when it is an
    /// unfinished scenario item; with stopOperation, stopping the waiter stops the operation too.
    /// </summary>
    public class CompleteScenarioItemConditionWaiter : ConditionWaiter
    {
        private readonly ISyncOperation operation;
        private readonly bool stopOperation;

        public CompleteScenarioItemConditionWaiter(ISyncOperation operation, bool stopOperation = true)
        {
            this.operation = operation;
            this.stopOperation = stopOperation;
        }

        public override bool IsTriggered()
        {
            return operation == null || operation.IsComplete();
        }

        public override void Play()
        {
            base.Play();
            var item = operation as ISyncScenarioItem;
            if (!item.IsNullOrComplete())
            {
                item.Play();
            }
        }

        public override void Stop()
        {
            base.Stop();
            var item = operation as ISyncScenarioItem;
            if (stopOperation && !item.IsNullOrComplete())
            {
                item.Stop();
            }
        }
    }
}
