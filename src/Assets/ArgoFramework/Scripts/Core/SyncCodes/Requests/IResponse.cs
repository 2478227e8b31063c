/*
 * A response whose only member reports whether it succeeded.
 */
namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests
{
	public interface IResponse
	{
		bool IsSuccess { get; }
	}
}
