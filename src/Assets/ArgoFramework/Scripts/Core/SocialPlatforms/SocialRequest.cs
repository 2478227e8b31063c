/*
 * Base for feature requests. It keeps the typed feature provider and exposes that provider's
 * IsAuthorized, so a request can check the sign-in state before it acts.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms
{
	/// <summary>
	/// Base for the requests of one feature provider.
	/// </summary>
	public abstract class SocialRequest<TProvider, TPlatformProvider, TSettings> : Request
		where TProvider : SocialFeatureProvider<TPlatformProvider, TSettings>
		where TPlatformProvider : SocialPlatformProvider<TSettings>
		where TSettings : ISocialSettings
	{
		protected SocialRequest (TProvider provider)
		{
			this.Provider = provider;
		}

		protected TProvider Provider { get; private set; }

		protected bool IsAuthorized {
			get { return this.Provider.IsAuthorized; }
		}
	}
}
