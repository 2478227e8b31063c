/*
 * Player data that can also write and read itself with a binary writer and reader, and that adds a
 * Guid identifier, a settable device id and a settable storage position.
 */
using System;
using System.IO;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;

namespace Assets.ArgoFramework.Scripts.Core.Players.Cloud
{
	public interface ICloudPlayerData : ISerializable, IPlayerData
	{
		Guid Identifier { get; }

		PlayerPosition PlayerPosition { get; set; }

		string DeviceID { get; set; }
	}

	public interface ISerializable
	{
		void Serialize (BinaryWriter writer);

		void Deserialize (BinaryReader reader);
	}
}
