/*
 * Stores the manager, settings and platform type given at construction, tracks the signed-in user,
 * and leaves the four feature providers to subclasses. Handlers of CurrentUserChanged receive this
 * platform's type, so a listener on several platforms can tell which one changed.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms
{
	/// <summary>
	/// Base for one platform: holds its settings and signed-in user, and builds the feature providers.
	/// </summary>
	public abstract class SocialPlatformProvider<TSettings> : ISocialPlatformProvider
		where TSettings : ISocialSettings
	{
		private SocialUser currentUser;

		public event SocialCurrentUserChangedEventHandler CurrentUserChanged;

		protected SocialPlatformProvider (ISocialManager manager, TSettings settings, SocialPlatformType platformType)
		{
			this.Manager = manager;
			this.Settings = settings;
			this.PlatformType = platformType;
		}

		public ISocialManager Manager { get; private set; }

		public SocialPlatformType PlatformType { get; private set; }

		public TSettings Settings { get; private set; }

		/// <summary>
		/// The explicit interface property returns the same typed settings through ISocialSettings.
		/// </summary>
		ISocialSettings ISocialPlatformProvider.Settings {
			get { return this.Settings; }
		}

		/// <summary>
		/// Setting another user raises CurrentUserChanged; null means signed out.
		/// </summary>
		public virtual SocialUser CurrentUser {
			get { return this.currentUser; }
			set {
				// Assigning the current user again raises no event.
				if (this.currentUser == value) {
					return;
				}
				// The field is updated before the event is raised, so handlers that read
				// CurrentUser see the new user.
				this.currentUser = value;
				if (this.CurrentUserChanged != null) {
					this.CurrentUserChanged (this.PlatformType);
				}
			}
		}

		public abstract ISocialUsersProvider SocialUsersProvider { get; }

		public abstract ISocialAchievementProvider SocialAchievementProvider { get; }

		public abstract ISocialLeaderboardProvider SocialLeaderboardProvider { get; }

		public abstract ISocialPostProvider SocialPostProvider { get; }
	}
}
