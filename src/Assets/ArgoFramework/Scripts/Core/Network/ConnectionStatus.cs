/*
 * Two network states; Connected is the default zero value.
 */
namespace Assets.ArgoFramework.Scripts.Core.Network
{
	public enum ConnectionStatus
	{
		Connected,
		Disconnected
	}
}
