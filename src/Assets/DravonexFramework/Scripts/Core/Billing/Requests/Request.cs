using Assets.DravonexFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.DravonexFramework.Scripts.Core.Billing.Requests
{
    public abstract class Request<TProvider, TSettings> : Assets.DravonexFramework.Scripts.Core.SyncCodes.Requests.Request
        where TProvider : BillingProvider<TSettings>
        where TSettings : IBillingSettings
    {
        /// <summary>
        /// Set only in the constructor. The TProvider type lets subclasses reach provider-specific
        /// members without a cast.
        /// </summary>
        protected TProvider Provider { get; private set; }

        protected Request(TProvider provider)
        {
            Provider = provider;
        }
    }
}
