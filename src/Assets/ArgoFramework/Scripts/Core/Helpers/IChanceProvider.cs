/*
 * Exposes a single float chance value.
 */
namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
	public interface IChanceProvider
	{
		float Chance { get; }
	}
}
