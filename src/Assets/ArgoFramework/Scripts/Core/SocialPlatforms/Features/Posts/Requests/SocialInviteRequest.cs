/*
 * Base for invite requests of a posts provider. It only ties SocialRequest to
 * ISocialInviteRequest.
 */
namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests
{
    public abstract class SocialInviteRequest<TProvider, TPlatformProvider, TSettings> : SocialRequest<TProvider, TPlatformProvider, TSettings>, ISocialInviteRequest
        where TProvider : SocialPostProvider<TPlatformProvider, TSettings>
        where TPlatformProvider : SocialPlatformProvider<TSettings>
        where TSettings : ISocialSettings
    {
        /// <summary>
        /// Passes the provider on to SocialRequest unchanged.
        /// </summary>
        protected SocialInviteRequest(TProvider provider)
            :base(provider) {}
    }
}
