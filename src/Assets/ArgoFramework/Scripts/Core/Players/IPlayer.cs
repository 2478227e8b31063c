/*
 * A player whose only member reports whether it is empty.
 */
namespace Assets.ArgoFramework.Scripts.Core.Players
{
	public interface IPlayer
	{
		bool IsEmpty { get; }
	}
}
