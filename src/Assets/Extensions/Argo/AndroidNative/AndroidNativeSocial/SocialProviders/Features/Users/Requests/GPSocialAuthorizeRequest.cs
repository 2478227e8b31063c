/*
 * Signs the player in to Google Play Games and stores the result as the platform's current user.
 * An existing connection finishes at once. Otherwise the request subscribes to the connection's
 * static result event and calls Connect, and Dispose removes that subscription.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Users.Requests
{
    /// <summary>
    /// Connects to Google Play Games; on success the connected player becomes the current user.
    /// </summary>
    public class GPSocialAuthorizeRequest : SocialAuthorizeRequest<GPSocialUsersProvider, GooglePlaySocialPlatformProvider, IGooglePlaySocialSettings>
    {
        private bool isSubscribed;

        public GPSocialAuthorizeRequest(GPSocialUsersProvider provider) : base(provider)
        {
            if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
            {
                // Already connected: completes synchronously in the constructor without
                // subscribing, so isSubscribed stays false and Dispose has nothing to remove.
                onConnected(true);
                return;
            }
            GooglePlayConnection.ActionConnectionResultReceived += onConnectionResult;
            isSubscribed = true;
            SA_Singleton<GooglePlayConnection>.Instance.Connect();
        }

        private void onConnectionResult(GooglePlayConnectionResult result)
        {
            if (!IsComplete())
                onConnected(result.IsSuccess);
        }

        private void onConnected(bool success)
        {
            // On failure CurrentUser is set to null, so a failed sign-in also clears any user that
            // was stored before.
            Provider.PlatformProvider.CurrentUser = success ? new GPSocialUser(SA_Singleton<GooglePlayManager>.Instance.player) : null;
            Complete(success);
        }

        public override void Dispose()
        {
            if (isSubscribed)
                GooglePlayConnection.ActionConnectionResultReceived -= onConnectionResult;
            base.Dispose();
        }
    }
}
