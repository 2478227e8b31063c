/*
 * A condition checked against an entity of type T.
 */
namespace Assets.ArgoFramework.Scripts.Core.FiniteStateMachine
{
	public interface IFSMCondition<T>
	{
		bool IsTriggered (T entity);
	}
}
