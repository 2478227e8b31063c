/*
 * Completes the authorization request with the current Game Center authorization state, either at
 * once when the manager is already initialized or after the provider raises its auth-finished
 * event.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;
namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Users.Requests
{
	public class GCSocialAuthorizeRequest :  SocialAuthorizeRequest<GCSocialUsersProvider, GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
	{
		public GCSocialAuthorizeRequest(GCSocialUsersProvider provider) : base(provider)
		{

			if(GameCenterManager.IsInitialized) {
				Complete(IsAuthorized);
				return;
			}

			// Subscribing before calling Autorize lets a finish raised during that call still be
			// caught.
			Provider.OnAuthFinished += onAuthFinished;
			Provider.Autorize();

		}

		void onAuthFinished() {
			// The handler unsubscribes itself, so it runs only once.
			Provider.OnAuthFinished -= onAuthFinished;
			Complete(IsAuthorized);
		}
	}
}
