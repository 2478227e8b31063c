/*
 * Base request that holds the ads provider it was created for, typed to the provider class and its
 * settings, for subclasses to use.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Ads {
    public abstract class AdsRequest<TProvider, TSettings> : Request
            where TProvider : AdsProvider<TSettings>
            where TSettings : IAdsSettings {
        protected AdsRequest(TProvider provider) {
            Provider = provider;
        }
        protected TProvider Provider { get; private set; }
    }
}
