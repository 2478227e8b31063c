using System;
using System.Collections;
using System.Collections.Generic;

using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Responses;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms
{
	/// <summary>
	/// Coroutine-based score lookup; results arrive through the callback, not the enumerator.
	/// </summary>
	public interface ISocialScoreManager
	{
		/// <summary>
		/// Get self score
		/// </summary>
		/// <returns>self score</returns>
		/// <param name="platformType">platform type</param>
		/// <param name="userIDs">user IDs</param>
		IEnumerator GetScores (SocialPlatformType platformType, Action<SocialResponseWithItems<SocialScore>> callback, params string[] userIDs);

		/// <summary>
		/// Get scores between from and from + count
		/// </summary>
		/// <returns>scores</returns>
		/// <param name="platformType">platform type</param>
		/// <param name="from">from</param>
		/// <param name="count">count</param>
		IEnumerator GetScores (SocialPlatformType platformType, Action<SocialResponseWithItems<SocialScore>> callback, int from, int count);
	}
}
