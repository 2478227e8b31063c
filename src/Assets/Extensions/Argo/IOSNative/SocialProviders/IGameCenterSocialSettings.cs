using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders
{
	public interface IGameCenterSocialSettings : ISocialSettings
	{
		List<string> LeaderBoardIDs { get; }
		List<string> AchievementsIDs { get; }
		string AppID { get; }
		/// <summary>
		/// Seconds to wait for sign-in; negative waits without limit.
		/// </summary>
		float AuthorizeTimeout { get; }
	}
}
