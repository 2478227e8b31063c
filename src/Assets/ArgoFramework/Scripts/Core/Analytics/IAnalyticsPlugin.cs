/*
 * Plugin contract that creates a single analytics provider.
 */
using Assets.ArgoFramework.Scripts.Core.Plugins;

namespace Assets.ArgoFramework.Scripts.Core.Analytics
{

    public interface IAnalyticsPlugin : IPlugin
    {

        IAnalyticsProvider CreateAnalyticsProvider();

    }

}//Assets.ArgoFramework.Scripts.Core.Analytics
