/*
 * Store backends for billing. Undefined is zero, so it is the default value.
 */
namespace Assets.ArgoFramework.Scripts.Core.Billing {
	public enum BillingType {
        Undefined,
        IOS,
        GooglePlay,
        Amazon,
        Vendor
    }
}
