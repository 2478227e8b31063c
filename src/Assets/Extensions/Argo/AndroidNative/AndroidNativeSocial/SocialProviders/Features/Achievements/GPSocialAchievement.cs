/*
 * Adapts a Google Play achievement to the framework's achievement type. It exposes the ID, maps
 * the achievement type, and computes progress as a percentage from 0 to 100.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Achievements
{
    public class GPSocialAchievement : SocialAchievement
    {
        private readonly GPAchievement achievement;

        public GPSocialAchievement(GPAchievement achievement) :
        base(SocialPlatformType.GooglePlay)
        {
            this.achievement = achievement;
        }

        public override string ID
        {
            get
            {
                return achievement.id;
            }
        }

        /// <summary>
        /// Only the incremental type maps to Incremental; every other type counts as not
        /// incremental.
        /// </summary>
        public override AchievementType Type
        {
            get
            {
                switch (achievement.type)
                {
                    case GPAchievementType.TYPE_INCREMENTAL:
                        return AchievementType.Incremental;
                    default:
                        return AchievementType.NotIncremental;
                }
            }
        }

        public override float Progress
        {
            get
            {
                // Standard achievements have no steps: their progress is their unlocked state.
                if (achievement.type != GPAchievementType.TYPE_INCREMENTAL)
                    return achievement.state == GPAchievementState.STATE_UNLOCKED ? 100f : 0f;
                // The multiply by 100f comes first, so the division is done in floating point and
                // not cut off as an integer. For example, 3 of 10 steps gives 30.
                return 100f * achievement.currentSteps / achievement.totalSteps;
            }
        }

        public GPAchievement GPAchievement
        {
            get
            {
                return achievement;
            }
        }
    }
}
