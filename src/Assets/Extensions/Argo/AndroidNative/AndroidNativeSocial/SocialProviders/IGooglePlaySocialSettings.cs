using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders
{
    public interface IGooglePlaySocialSettings : ISocialSettings
    {
        /// <summary>
        /// Resource name to Google Play ID.
        /// </summary>
        Dictionary<string, string> AchievementsIDs { get; }
        /// <summary>
        /// Resource name to Google Play ID.
        /// </summary>
        Dictionary<string, string> LeaderBoardIDs { get; }
    }
}
