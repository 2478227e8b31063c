/*
 * Wraps a Google product template as a framework billing product. ID, title, description and
 * currency code pass straight through from the template. Price normalises the template's price
 * text, while PriceWithCurrency returns it unchanged.
 */
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using System.Globalization;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeBilling.BillingProviders.Items
{
    public class GooglePlayBillingProduct : BillingProduct
    {
        #region Public Methods

        private readonly GoogleProductTemplate template;

        /// <summary>
        /// The base constructor looks up this product's info in the settings by the template SKU,
        /// so that SKU must have an entry there.
        /// </summary>
        public GooglePlayBillingProduct(IGooglePlayBillingSetting setting, GoogleProductTemplate template) : base(setting.ProductInfos[template.SKU], BillingType.GooglePlay)
        {
            this.template = template;
        }

        #endregion

        #region Properties
        public override string ID
        {
            get
            {
                return template.SKU;
            }
        }

        public override string Title
        {
            get
            {
                return template.title;
            }
        }

        public override string Description
        {
            get
            {
                return template.description;
            }
        }

        /// <summary>
        /// Price is resolved in stages. A null price gives "0". Text that parses as an
        /// invariant-culture decimal is reformatted, so "1,234.50" becomes "1234.50" because
        /// decimal keeps its scale. Otherwise StringHelper.TryGetPrice is tried. If both fail, the
        /// raw text is returned.
        /// </summary>
        public override string Price
        {
            get
            {
                if (template.price == null)
                {
                    return "0";
                }
                decimal result;
                if (decimal.TryParse(template.price, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
                {
                    return result.ToString(CultureInfo.InvariantCulture);
                }
                string priceString;
                if (StringHelper.TryGetPrice(template.price, out priceString))
                {
                    return priceString;
                }
                return template.price;
            }
        }

        public override string CurrencyCode
        {
            get
            {
                return template.priceCurrencyCode;
            }
        }

        public override string PriceWithCurrency
        {
            get
            {
                return template.price;
            }
        }
        #endregion
    }
}
