/*
 * Empty marker context so cloud requests satisfy IRequestContext.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Clouds
{
    public class CloudManagerContext : IRequestContext
    {
    }
}
