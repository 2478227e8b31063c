/*
 * Base for any object tied to one social platform, storing the platform type given at construction
 * with no way to change it.
 */
namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms
{
    public abstract class SocialItem
    {
        private readonly SocialPlatformType platformType;

        protected SocialItem(SocialPlatformType platformType)
        {
            this.platformType = platformType;
        }

        public SocialPlatformType PlatformType
        {
            get { return platformType; }
        }
    }
}
