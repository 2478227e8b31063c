/*
 * Common base of the billing requests. It ties a SyncCodes request to one BillingProvider of
 * settings type TSettings, so subclasses reach the provider with its own type.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Billing.Requests
{
    public abstract class Request<TProvider, TSettings> : Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests.Request
        where TProvider : BillingProvider<TSettings>
        where TSettings : IBillingSettings
    {
        protected TProvider Provider { get; private set; }

        protected Request(TProvider provider)
        {
            Provider = provider;
        }
    }
}
