/*
 * Supplies a list of constant strings when asked.
 */
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.ConstantsContainers
{
	public interface IConstantsContainer
	{
		List<string> GetConstants();
	}
}
