/*
 * Abstract product holding a ProductInfo and billing type, leaving ID, title, price and currency
 * strings to subclasses; ToString joins them, so ID "coins", title "Coins", price "0.99", currency
 * "USD" gives "[coins:Coins] 0.99 USD".
 */
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Billing.Items
{
    public abstract class BillingProduct : BillingItem
    {
        private readonly ProductInfo info;

        protected BillingProduct(ProductInfo info, BillingType billingType) : base(billingType)
        {
            this.info = info;
        }

        public ProductInfo Info
        {
            get { return info; }
        }

        public override string ToString()
        {
            return string.Format("[{0}:{1}] {2} {3}", ID, Title, Price, CurrencyCode);
        }

        public abstract string ID { get; }
        public abstract string Title { get; }
        public abstract string Description { get; }
        public abstract string Price { get; }
        public abstract string CurrencyCode { get; }
        public abstract string PriceWithCurrency { get; }
    }
}
