/*
 * Callback that reports whether the var server start succeeded.
 */
namespace Assets.ArgoFramework.Scripts.Core.VarServers
{
	public delegate void VarServerEnableEventHadler ( bool success );
}
