/*
 * Where player data is found: unknown, device, cloud, or both.
 */
namespace Assets.ArgoFramework.Scripts.Core.Players.Cloud
{
	public enum PlayerPosition
	{
		Unknown,
		Device,
		Cloud,
		DeviceAndCloud
	}
}
