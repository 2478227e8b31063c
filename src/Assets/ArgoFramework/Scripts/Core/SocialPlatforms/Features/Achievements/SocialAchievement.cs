/*
 * Platform-independent view of one achievement, its ID, type and progress, filled in by each
 * platform's subclass.
 */
namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements
{
    public abstract class SocialAchievement : SocialItem
    {
        public abstract string ID { get; }
        public abstract AchievementType Type { get; }
        public abstract float Progress { get; }
        
        protected SocialAchievement(SocialPlatformType platformType)
            : base(platformType) {}
        
        /// <summary>
        /// Named bounds 0 and 100 for Progress; nothing here clamps to them.
        /// </summary>
        public const float PROGRESS_MAX_VALUE = 100F;
        public const float PROGRESS_MIN_VALUE = 0F;
    }
}
