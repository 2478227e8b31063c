/*
 * Two sign choices, PLUS and MINUS, for string helpers.
 */
namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
	public enum StringHelperSign
	{
		PLUS,
		MINUS
	}
}
