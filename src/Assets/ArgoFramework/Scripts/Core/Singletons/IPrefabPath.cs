/*
 * Supplies a prefab path string.
 */
namespace Assets.ArgoFramework.Scripts.Core.Singletons
{
	public interface IPrefabPath
	{
		string GetPrefabPath();
	}
}
