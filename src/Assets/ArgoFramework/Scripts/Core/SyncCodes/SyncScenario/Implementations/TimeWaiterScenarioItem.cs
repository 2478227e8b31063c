using Assets.ArgoFramework.Scripts.Core.TimeUtils;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations
{
    /// <summary>
    /// Completes after the given seconds of played time (see SimulateScenarioItem for the time source).
    /// </summary>
    public class TimeWaiterScenarioItem : SimulateScenarioItem
    {
        public TimeWaiterScenarioItem(float seconds, bool useRealTime = false, IArgoTimeManager timeManager = null)
            : base(null, seconds)
        {
            this.useRealTime = useRealTime;
            TimeManager = timeManager;
        }
    }
}
