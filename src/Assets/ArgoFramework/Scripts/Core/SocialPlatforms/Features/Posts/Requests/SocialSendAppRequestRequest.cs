/*
 * Base for a request that sends an app request through a post provider; the platform subclass
 * supplies the resulting identifiers.
 */
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests
{
    public abstract class SocialSendAppRequestRequest<TProvider, TPlatformProvider, TSettings> : SocialRequest<TProvider, TPlatformProvider, TSettings>, ISocialSendAppRequestRequest
        where TProvider : SocialPostProvider<TPlatformProvider, TSettings>
        where TPlatformProvider : SocialPlatformProvider<TSettings>
        where TSettings : ISocialSettings
    {
        /// <summary>
        /// Identifiers for the sent request; their contents and when they are filled are left to
        /// the subclass.
        /// </summary>
        public abstract List<string> RequestIDs { get; }

        protected SocialSendAppRequestRequest(TProvider provider)
            :base(provider) {}
    }
}
