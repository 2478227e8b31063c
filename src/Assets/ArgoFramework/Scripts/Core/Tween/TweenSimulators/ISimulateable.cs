/*
 * A loggable object with an Init step and a Simulate call that takes a time.
 */
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators
{
	public interface ISimulateable : ILogContext
	{
		void Simulate ( float time );

		void Init ();
	}
}
