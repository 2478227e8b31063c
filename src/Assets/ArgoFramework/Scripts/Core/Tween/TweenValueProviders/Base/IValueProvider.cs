/*
 * A loggable holder of one readable and writable value of type TValue.
 */
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base
{
	public interface IValueProvider<TValue> : ILogContext
	{
		TValue Value { get; set; }
	}
}
