using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;
using UnityEngine;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Posts.Requests
{
    public class GPSocialPostRequest : SocialPostRequest<GPSocialPostProvider, GooglePlaySocialPlatformProvider, IGooglePlaySocialSettings>
    {
        /// <summary>
        /// Opens the share sheet with the text and the application URL; whether the player shares is not known.
        /// </summary>
        public GPSocialPostRequest(string text, Texture2D texture, GPSocialPostProvider provider) : base(provider)
        {
            text = text + "\n\n" + Provider.PlatformProvider.Settings.ApplicationUrl;
            if (texture != null)
                AndroidSocialGate.StartShareIntent("Share", text, texture, string.Empty);
            else
                AndroidSocialGate.StartShareIntent("Share", text, string.Empty);
            Complete(true);
        }
    }
}
