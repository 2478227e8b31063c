/*
 * A completable, loggable operation that can be played, stopped and paused.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.TimeUtils;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario
{
	public interface ISyncScenarioItem : ISyncOperation, ILogContext
	{
		void Play ();

		void Stop ();

		void Pause ();
	}
}
