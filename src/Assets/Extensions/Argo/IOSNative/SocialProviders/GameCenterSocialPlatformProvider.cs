/*
 * Builds the users, achievement, leaderboard and post providers once in the constructor, each
 * given this object as its owner, and hands out the same instances through the overridden feature
 * properties for the provider's whole life.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Achievements;
using Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Leaderboards;
using Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Posts;
using Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Users;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders
{
	/// <summary>
	/// Game Center in the shared layer: one provider per feature.
	/// </summary>
	public class GameCenterSocialPlatformProvider : SocialPlatformProvider<IGameCenterSocialSettings>
	{
		/// <summary>
		/// These are readonly and set only in the constructor, so every property read returns the
		/// same feature instance.
		/// </summary>
		private readonly GCSocialUsersProvider gcSocialUsersProvider;
		private readonly GCSocialAchievementProvider gcSocialAchievementProvider;
		private readonly GCSocialLeaderboardProvider gcSocialLeaderboardProvider;
		private readonly GCSocialPostProvider gcSocialPostProvider;

		/// <summary>
		/// Registers with the base class as the Game Center platform, together with the manager and
		/// settings.
		/// </summary>
		public GameCenterSocialPlatformProvider(ISocialManager manager, IGameCenterSocialSettings settings)
			: base(manager, settings, SocialPlatformType.GameCenter)
		{
			gcSocialAchievementProvider = new GCSocialAchievementProvider(this);
			gcSocialUsersProvider = new GCSocialUsersProvider(this);
			// The user cache is assigned right after the users provider is built, so it starts
			// empty and exists before any feature call can run.
			gcSocialUsersProvider.CashedUsers = new Dictionary<string, SocialUser>();
			gcSocialLeaderboardProvider = new GCSocialLeaderboardProvider(this);
			gcSocialPostProvider = new GCSocialPostProvider(this);
		}

		/// <summary>
		/// Returns the users provider whose cache was set in the constructor.
		/// </summary>
		public override ISocialUsersProvider SocialUsersProvider {
			get { return gcSocialUsersProvider; }
		}

		public override ISocialAchievementProvider SocialAchievementProvider {
			get { return gcSocialAchievementProvider; }
		}

		public override ISocialLeaderboardProvider SocialLeaderboardProvider {
			get { return gcSocialLeaderboardProvider; }
		}

		public override ISocialPostProvider SocialPostProvider {
			get { return gcSocialPostProvider; }
		}
	}
}
