/*
 * Signs the user in through the users provider and completes with the authorization state that
 * holds when the provider raises OnAuthFinished. A static field lets only the first waiting
 * request start authentication; later ones just subscribe and finish on the same event.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Users.Requests
{
    public class GCSocialAuthorizeRequest :
        SocialAuthorizeRequest<GCSocialUsersProvider, GameCircleSocialPlatformProvider, IGameCircleSocialSettings>
    {
        private static GCSocialAuthorizeRequest currentRequest;
        private bool isSubscrebed;

        public GCSocialAuthorizeRequest(GCSocialUsersProvider provider) : base(provider)
        {
            // Already signed in: succeed without subscribing or contacting GameCircle.
            if (IsAuthorized)
            {
                Complete(true);
                return;
            }

            Provider.OnAuthFinished += onAuthFinished;
            isSubscrebed = true;

            if (currentRequest != null)
                return;

            currentRequest = this;

            Provider.AuthorizeInternal();
        }

        private void onAuthFinished()
        {
            Complete(IsAuthorized);
            // Cleared after completing, so the next request starts a fresh sign-in attempt.
            currentRequest = null;
        }

        public override void Dispose()
        {
            base.Dispose();

            if (isSubscrebed)
                Provider.OnAuthFinished -= onAuthFinished;
        }
    }
}
