/*
 * Player data that holds string ids per social platform, with a membership check, a way to add
 * ids, and a list of the platforms present.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.Players
{
	public interface IPlayerData
	{
		bool IsDefault { get; }

		bool ContainsID (SocialPlatformType platformType, string id);

		void AddID (SocialPlatformType platformType, string id);

		IEnumerable<SocialPlatformType> PlatformTypes { get; }
	}
}
