/*
 * Gives a settings location split into folder and file name.
 */
namespace Assets.ArgoFramework.Scripts.Core.Singletons
{
	public interface ISettingsPath
	{
		string GetFolder();
		string GetFileName ();
	}
}
