/*
 * Amazon billing settings add nothing beyond the shared billing settings contract.
 */
using Assets.ArgoFramework.Scripts.Core.Billing;

namespace Assets.Extensions.Argo.Amazon.BillingProviders
{
    public interface IAmazonBillingSetting : IBillingSettings
    {
    }
}
