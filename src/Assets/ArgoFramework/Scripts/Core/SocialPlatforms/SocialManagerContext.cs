/*
 * Request context naming which social platform a request targets. Instances come only from the
 * Create factories, since the constructor is private.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms
{
    public class SocialManagerContext : IRequestContext
    {
        public readonly SocialPlatformType PlatformType;

        private SocialManagerContext(SocialPlatformType plathformType)
        {
            PlatformType = plathformType;
        }

        public static SocialManagerContext Create(SocialPlatformType platformType)
        {
            return new SocialManagerContext(platformType);
        }

        /// <summary>
        /// Builds one context per platform type, in the same order; an empty array gives an empty
        /// array, and a null array throws NullReferenceException on Length.
        /// </summary>
        public static SocialManagerContext[] Create(SocialPlatformType[] platformTypes)
        {
            var contexts = new SocialManagerContext[platformTypes.Length];
            for (int i = 0; i < platformTypes.Length; i++)
            {
                contexts[i] = new SocialManagerContext(platformTypes[i]);
            }

            return contexts;
        }
    }
}
