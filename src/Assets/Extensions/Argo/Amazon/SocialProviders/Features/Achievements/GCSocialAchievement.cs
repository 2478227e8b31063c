/*
 * Wraps a GameCircle AGSAchievement as a framework achievement, reading ID and progress from the
 * wrapped object on each access rather than copying them.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Achievements
{
    /// <summary>
    /// GameCircle achievement; its progress is already a percentage.
    /// </summary>
    public class GCSocialAchievement : SocialAchievement
    {
        private readonly AGSAchievement achievement;

        public GCSocialAchievement(AGSAchievement achievement) : base(SocialPlatformType.GameCircle)
        {
            this.achievement = achievement;
        }

        public override string ID { get { return achievement.id; } }

        /// <summary>
        /// Every GameCircle achievement is reported as incremental, whatever kind it has on the
        /// service.
        /// </summary>
        public override AchievementType Type { get { return AchievementType.Incremental; } }

        public override float Progress { get { return achievement.progress; } }
    }
}
