/*
 * A criterion with an initialization step and a completion check.
 */
namespace Assets.ArgoFramework.Scripts.Core.CriterionHandlers
{
	public interface ICriterionHandler
	{
		bool IsComplete();
		void Initialization();
	}
}
