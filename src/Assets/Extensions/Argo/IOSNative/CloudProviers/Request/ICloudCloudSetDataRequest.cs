/*
 * Writes cloud data through ICloudDataProvider and completes at once. It fails only when the
 * provider is disabled, and it does not wait for any confirmation from iCloud.
 */
using Assets.ArgoFramework.Scripts.Core.Clouds.Datas;
using Assets.ArgoFramework.Scripts.Core.Clouds.Requests;

namespace Assets.Extensions.Argo.IOSNative.CloudProviers.Request
{
    public class ICloudCloudSetDataRequest<TCloudData> : CloudSetDataRequest<ICloudCloudProvider, IICloudCloudSettings> where TCloudData : CloudData
    { 
         public ICloudCloudSetDataRequest(TCloudData data, ICloudCloudProvider provider) : base(provider)
         {
             if (!Provider.Enable)
             {
                 Complete(false);
             }
             else
             {
                 ICloudDataProvider.SetData(data); 
                 Complete(true);
             }
         }
    }
}
