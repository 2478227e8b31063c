/*
 * Google Play billing settings add the base64 public key to the shared billing settings.
 */
using Assets.ArgoFramework.Scripts.Core.Billing;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeBilling.BillingProviders
{
    public interface IGooglePlayBillingSetting : IBillingSettings
    {
        string Base64Key { get; }
    }
}
