/*
 * Member-less IRequest markers telling cloud init and cloud data-setting requests apart.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Clouds.Requests
{
    public interface ICloudInitRequest : IRequest
    {
    }

    public interface ICloudSetDataRequest : IRequest
    {
    }
}
