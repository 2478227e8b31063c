/*
 * Base for billing objects, recording which billing type produced them; the type is fixed at
 * construction.
 */
namespace Assets.ArgoFramework.Scripts.Core.Billing.Items
{
    public abstract class BillingItem
    {
        private readonly BillingType billingType;

        protected BillingItem(BillingType billingType)
        {
            this.billingType = billingType;
        }

        public BillingType BillingType { get { return billingType; } }
    }
}
