/*
 * A state with Enter, Execute and Exit hooks, each given the entity.
 */
namespace Assets.ArgoFramework.Scripts.Core.FiniteStateMachine
{
	public interface IFSMState<T>
	{
		void Enter (T entity);

		void Execute (T entity);

		void Exit (T entity);
	}
}
