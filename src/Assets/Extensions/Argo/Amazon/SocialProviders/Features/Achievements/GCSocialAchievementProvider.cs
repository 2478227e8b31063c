/*
 * Supplies the GameCircle achievement requests. Each method returns a new request object tied to
 * this provider, so every operation gets its own request and nothing is cached here. The
 * achievements request shown here starts its work in its own constructor, so creating it already
 * sends the call.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;
using Assets.Extensions.Argo.Amazon.SocialProviders.Features.Achievements.Requests;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Achievements
{
    public class GCSocialAchievementProvider : SocialAchievementProvider<GameCircleSocialPlatformProvider, IGameCircleSocialSettings>
    {
        public GCSocialAchievementProvider(GameCircleSocialPlatformProvider platformProvider) : base(platformProvider)
        {
        }

        public override ISocialShowAchievementsRequest ShowAchievements()
        {
            return new GCSocialShowAchievementsRequest(this);
        }

        public override ISocialGetAchievementsRequest GetAchievements()
        {
            return new GCSocialGetAchievementsRequest(this);
        }

        /// <summary>
        /// The achievement and the progress value are handed to the request unchanged; this
        /// provider does no checking or scaling.
        /// </summary>
        public override ISocialUpdateAchievementRequest Update(SocialAchievement achievement, float progress)
        {
            return new GCSocialUpdateAchievementRequest(achievement, progress, this);
        }
    }
}
