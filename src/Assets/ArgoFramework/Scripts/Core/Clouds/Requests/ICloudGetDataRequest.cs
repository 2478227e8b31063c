/*
 * A read request generic over the CloudData subtype, so Data comes back already typed.
 */
using Assets.ArgoFramework.Scripts.Core.Clouds.Datas;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Clouds.Requests
{
    public interface ICloudGetDataRequest<TCloudData> : IRequest where TCloudData : CloudData
    {
        TCloudData Data { get; }
    }
}
