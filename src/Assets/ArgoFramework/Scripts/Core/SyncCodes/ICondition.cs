/*
 * A parameterless condition that reports whether it is triggered.
 */
namespace Assets.ArgoFramework.Scripts.Core.SyncCodes
{
	public interface ICondition
	{
		bool IsTriggered();
	}
}
