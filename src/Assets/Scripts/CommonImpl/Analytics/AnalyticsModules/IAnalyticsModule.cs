namespace Assets.Scripts.CommonImpl.Analytics.AnalyticsModules
{
    /// <summary>
    /// An analytics module; events wait until the remote vars are in.
    /// </summary>
    public interface IAnalyticsModule
    {
        void OnAllVarsLoaded();
    }
}
