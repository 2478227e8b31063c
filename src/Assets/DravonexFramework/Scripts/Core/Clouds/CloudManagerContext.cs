using Assets.DravonexFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.DravonexFramework.Scripts.Core.Clouds
{
    /// <summary>
    /// Empty context for cloud requests. It carries no data.
    /// </summary>
    public class CloudManagerContext : IRequestContext
    {
    }
}
