/*
 * Deauthorizes by clearing the platform provider's current user locally, with no platform call, so
 * the request is finished as soon as it is built.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests
{
    public class SimpleSocialDeauthorizeRequest<TProvider, TPlatformProvider, TSettings>
        : SocialDeauthorizeRequest<TProvider, TPlatformProvider, TSettings>
        where TProvider: SocialUsersProvider<TPlatformProvider, TSettings> 
        where TPlatformProvider: SocialPlatformProvider<TSettings> 
        where TSettings: ISocialSettings
    {
        public SimpleSocialDeauthorizeRequest(TProvider provider): base(provider)
        {
            // With CurrentUser null, SocialFeatureProvider.IsAuthorized returns false;
            // Complete(true) runs in the constructor, so the caller gets an already completed
            // request.
            provider.PlatformProvider.CurrentUser = null;
            Complete(true);
        }
    }
}
