namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario
{
    /// <summary>
    /// Context shared by the items of a scenario.
    /// </summary>
    public interface IScenarioContext
    {
    }
}
