/*
 * Settings contract that exposes only whether analytics is enabled.
 */
namespace Assets.ArgoFramework.Scripts.Core.Analytics
{

    public interface IAnalyticsSettings
    {
        bool Enable { get; }
        
    }

}//Assets.ArgoFramework.Scripts.Core.Analytics
