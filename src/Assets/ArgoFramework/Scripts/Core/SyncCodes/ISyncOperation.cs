/*
 * A loggable operation that reports whether it is complete.
 */
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes
{
	public interface ISyncOperation :  ILogContext
	{
		bool IsComplete();
	}
}
