/*
 * Achievement type for the Facebook platform, passing SocialPlatformType.Facebook to the
 * SocialAchievement base constructor.
 */
namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Achievements
{
	using System;
	using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
	using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
	
    public class FBSocialAchievement : SocialAchievement
	{
		/// <summary>
		/// Takes no arguments, because the platform tag is fixed here instead of supplied by
		/// callers.
		/// </summary>
		public FBSocialAchievement() : base(SocialPlatformType.Facebook)
		{
		}
		
        public override string ID { get { throw new NotImplementedException(); } }
        public override AchievementType Type { get { throw new NotImplementedException(); } }
        public override float Progress { get { throw new NotImplementedException(); } }
    }
}
