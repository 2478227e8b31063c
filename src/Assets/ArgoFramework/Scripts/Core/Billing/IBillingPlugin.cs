/*
 * Plugin contract that creates a single billing provider.
 */
using Assets.ArgoFramework.Scripts.Core.Plugins;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.ArgoFramework.Scripts.Core.Billing {
    
    public interface IBillingPlugin : IPlugin {

        IBillingProvider CreateBillingProvider();

    }

}
