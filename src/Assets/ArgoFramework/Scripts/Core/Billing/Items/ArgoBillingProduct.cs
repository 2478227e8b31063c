/*
 * A billing product whose id, title, description, price and currency code are fixed at
 * construction and returned unchanged by the overridden properties. The base gets the ProductInfo
 * with BillingType.Undefined, so this class sets no billing type of its own. Only
 * PriceWithCurrency is computed, on each read, by passing Price and CurrencyCode to StringHelper.
 */
using Assets.ArgoFramework.Scripts.Core.Helpers;

namespace Assets.ArgoFramework.Scripts.Core.Billing.Items
{
    public class ArgoBillingProduct : BillingProduct
    {
        private readonly string id;
        private readonly string title;
        private readonly string description;
        private readonly string price;
        private readonly string currencyCode;

        public ArgoBillingProduct(ProductInfo info, string id, string title, string description, string price, string currencyCode):base(info, BillingType.Undefined)
        {
            this.id = id;
            this.title = title;
            this.description = description;
            this.price = price;
            this.currencyCode = currencyCode;
        }

        public override string ID { get { return id; } }

        public override string Title { get { return title; } }

        public override string Description { get { return description; } }

        public override string Price { get { return price; } }

        public override string CurrencyCode { get { return currencyCode; } }

        public override string PriceWithCurrency { get { return StringHelper.GetPriceWithCurrency(Price, CurrencyCode); } }
    }
}
