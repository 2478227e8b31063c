/*
 * Opens an Android share dialog with the given text followed by a blank line and the configured
 * application URL, attaching the texture when one is given, and reports success as soon as the
 * dialog is started.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;
using UnityEngine;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Posts.Requests
{
    public class GCSocialPostRequest :
        SocialPostRequest<GCSocialPostProvider, GameCircleSocialPlatformProvider, IGameCircleSocialSettings>
    {
        public GCSocialPostRequest(string text, Texture2D texture, GCSocialPostProvider provider) : base(provider)
        {
            text = text + "\n\n" + Provider.PlatformProvider.Settings.ApplicationUrl;
            if (texture != null)
            {
                AndroidSocialGate.StartShareIntent("Share", text, texture, string.Empty);
            }
            else
            {
                AndroidSocialGate.StartShareIntent("Share", text, string.Empty);
            }
            Complete(true);
        }
    }
}
