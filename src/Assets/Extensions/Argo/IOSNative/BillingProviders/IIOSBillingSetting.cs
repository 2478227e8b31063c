/*
 * Billing settings for the iOS store, adding the app id.
 */
using Assets.ArgoFramework.Scripts.Core.Billing;

namespace Assets.Extensions.Argo.IOSNative.BillingProviders
{
    public interface IIOSBillingSetting : IBillingSettings
    {
        string AppID { get; }
    }
}
