/*
 * Wraps an Amazon IAP product record as a BillingProduct. SKU, title, description and the raw
 * price text pass straight through, while a numeric price and a currency code are derived from
 * that text on every read.
 */
using System;
using System.Globalization;
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Helpers;

namespace Assets.Extensions.Argo.Amazon.BillingProviders.Items
{
    public class AmazonProduct : BillingProduct
    {
        #region variables

        private readonly com.amazon.device.iap.cpt.ProductData template;

        #endregion

        #region constructors

        /// <summary>
        /// The base settings entry is looked up by this product's SKU, so the SKU is expected to be
        /// a key in the setting's ProductInfos.
        /// </summary>
        public AmazonProduct(IAmazonBillingSetting setting, com.amazon.device.iap.cpt.ProductData template) 
            : base(setting.ProductInfos[template.Sku], BillingType.Amazon)
        {
            this.template = template;
        }

        #endregion

        #region properties

        public override string ID { get { return template.Sku; } }

        public override string Title { get { return template.Title; } }

        public override string Description { get { return template.Description; } }

        public override string Price
        {
            get
            {
                if (template.Price == null) return "0";

                decimal result;

                // Plain numbers parse under the invariant culture, so "1.99" comes back as "1.99"
                // whatever the device locale; text it rejects falls through to the helper.
                if (decimal.TryParse(template.Price, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
                    return result.ToString(CultureInfo.InvariantCulture);

                string pricString;

                #region double

                if (StringHelper.TryGetPrice(template.Price, out pricString))
                    return pricString;

                #endregion

                return template.Price;
            }
        }

        public override string CurrencyCode
        {
            get
            {
                if (template.Price == null) return "USD";

                var newPriceString = template.Price;

                // Spaces, digits, dots and commas are stripped so only the currency marker
                // remains; for example, "$1.99" becomes "$".
                foreach (var character in " 0123456789.,")
                    newPriceString = newPriceString.Replace(character.ToString(), string.Empty);

                string code;

                try
                {
                    var cultureInfo = StringHelper.TryGetCultureInfo(newPriceString);

                    #region recover code

                    // Any failure in the culture lookup or region construction lands in the catch,
                    // which returns the stripped marker itself, such as "$".
                    var region = new RegionInfo(cultureInfo.LCID);

                    code = region.ISOCurrencySymbol;

                    #endregion
                }
                catch
                {
                    code = newPriceString;
                }

                return code;
            }
        }

        public override string PriceWithCurrency { get { return template.Price; } }

        #endregion
    }
}
