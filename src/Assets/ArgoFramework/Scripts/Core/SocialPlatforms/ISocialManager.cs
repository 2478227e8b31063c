using System.Collections;
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms
{
	/// <summary>
	/// Aggregates all social platforms and raises CurrentUserChanged with the affected platform.
	/// </summary>
	public interface ISocialManager
	{
		event SocialCurrentUserChangedEventHandler CurrentUserChanged;
		/// <summary>
		/// Get current user by platform
		/// </summary>
		/// <returns>current user</returns>
		/// <param name="platformType">platform type</param>
		SocialUser GetCurrentUser (SocialPlatformType platformType);

		/// <summary>
		/// Get current user by specified platforms
		/// </summary>
		/// <returns>current users</returns>
		/// <param name="platformTypes">platform types</param>
		SocialUser[] GetCurrentUsers (params SocialPlatformType[] platformTypes);

		/// <summary>
		/// Get available social platforms
		/// </summary>
		/// <returns>available social platforms</returns>
		SocialPlatformType[] GetAvailablePlatforms ();

		/// <summary>
		/// Starts a Coroutine
		/// </summary>
		/// <returns>The Coroutine started.</returns>
		/// <param name="enumerator">Enumerator/</param>
		Coroutine StartCoroutine (IEnumerator enumerator);
	}
}
