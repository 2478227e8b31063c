/*
 * A disposable sync operation that also reports success.
 */
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests
{
	public interface IRequest : System.IDisposable, ILogContext, ISyncOperation
	{
		bool IsSuccess { get; }
	}
}
