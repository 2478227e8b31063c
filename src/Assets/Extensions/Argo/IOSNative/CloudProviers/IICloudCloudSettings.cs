/*
 * iCloud settings with no members of their own, and the stages of iCloud initialization.
 */
using Assets.ArgoFramework.Scripts.Core.Clouds;

namespace Assets.Extensions.Argo.IOSNative.CloudProviers
{
    public interface IICloudCloudSettings : ICloudSettings
    {
    }

    public enum ICloudInitState
    {
        NonInited,
        Initing,
        Inited
    }
}
