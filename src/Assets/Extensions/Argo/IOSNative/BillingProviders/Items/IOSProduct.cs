/*
 * Adapts a store-loaded product template to the framework's BillingProduct. The title,
 * description, price and currency are read from the template on each access.
 */
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Helpers;

namespace Assets.Extensions.Argo.IOSNative.BillingProviders.Items
{
    public class IOSProduct: BillingProduct
    {
        private readonly IOSProductTemplate template;

        /// <summary>
        /// The template ID must be a key in setting.ProductInfos. A store product missing from the
        /// settings throws when this indexer runs.
        /// </summary>
        public IOSProduct(IIOSBillingSetting setting, IOSProductTemplate template):base(setting.ProductInfos[template.Id], BillingType.IOS)
        {
            this.template = template;
        }

        public override string ID
        {
            get { return template.Id; }
        }

        public override string Title
        {
            get { return template.DisplayName; }
        }

        public override string Description
        {
            get { return template.Description; }
        }

        public override string Price
        {
            get
            {
                return template.Price.ToString();
            }
        }

        public override string CurrencyCode
        {
            get { return template.CurrencyCode; }
        }

        /// <summary>
        /// Combines the Price string and CurrencyCode through the framework helper, so it changes
        /// whenever either template value changes.
        /// </summary>
        public override string PriceWithCurrency
        {
            get { return StringHelper.GetPriceWithCurrency(Price, CurrencyCode); }
        }
    }
}
