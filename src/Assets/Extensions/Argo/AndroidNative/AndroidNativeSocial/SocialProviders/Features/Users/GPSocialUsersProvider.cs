/*
 * Creates the Google Play sign-in and sign-out requests for the shared social layer. Each call
 * builds a new request bound to this provider, and the remaining user features return null, which
 * callers must check for.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Users.Requests;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Users
{
    /// <summary>
    /// Sign-in only: users and friends are not offered by Google Play here (null requests fail).
    /// </summary>
    public class GPSocialUsersProvider : SocialUsersProvider<GooglePlaySocialPlatformProvider, IGooglePlaySocialSettings>
    {
        public GPSocialUsersProvider(GooglePlaySocialPlatformProvider platformProvider) : base(platformProvider)
        {
        }

        /// <summary>
        /// onStart is ignored, so a sign-in at start-up and an explicit one take the same path and
        /// may both show the connection flow.
        /// </summary>
        public override ISocialAuthorizeRequest Authorize(bool onStart)
        {
            return new GPSocialAuthorizeRequest(this);
        }

        public override ISocialDeauthorizeRequest Deauthorize()
        {
            // Sign-out uses the framework's generic request closed over this provider's types; no
            // Google Play disconnect is called from this class.
            return new SimpleSocialDeauthorizeRequest<GPSocialUsersProvider, GooglePlaySocialPlatformProvider, IGooglePlaySocialSettings>(this);
        }

        public override ISocialGetUsersRequest GetUsers(string[] userIDs)
        {
            return null;
        }

        public override ISocialGetUsersRequest GetFriends()
        {
            return null;
        }

        public override ISocialFriendRequestRequest FriendRequest(string userID)
        {
            return null;
        }
    }
}
