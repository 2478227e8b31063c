/*
 * A storyline criterion with a boolean check and a list of conditions.
 */
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.Storyline
{
	public interface IStorylineCriterion
	{
		bool IsCriterion();
		List<IStorylineCriterionCondition> GetConditions ();
	}
}
