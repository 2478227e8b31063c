/*
 * Abstract purchase result giving the bought product's ID and its purchase state, tagged with a
 * billing type.
 */
namespace Assets.ArgoFramework.Scripts.Core.Billing.Items
{
    public abstract class PurchasingResponse : BillingItem
    {
        protected PurchasingResponse(BillingType billingType) : base(billingType)
        {
        }

        public abstract string ProductID { get; }
        public abstract BillingPurchaseState PurchaseState { get; }
    }
}
