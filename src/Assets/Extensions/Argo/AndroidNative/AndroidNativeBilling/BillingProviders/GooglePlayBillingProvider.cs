/*
 * Adapts the Android Native plugin's Google Play billing to the framework's billing provider. The
 * constructor copies the configured product IDs and the public key into the plugin's shared
 * settings before any request runs. Each operation then returns a new request object bound to this
 * provider. Products holds a catalogue that requests can set and read, and restore is reported as
 * available.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Billing.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeBilling.BillingProviders.Items;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeBilling.BillingProviders.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeBilling.BillingProviders
{
    public class GooglePlayBillingProvider : BillingProvider<IGooglePlayBillingSetting>
    {
        #region Public Methods

        public GooglePlayBillingProvider(IGooglePlayBillingSetting settings) : base(settings, BillingType.GooglePlay)
        {
            // Only the keys of ProductInfos are used, as the product ID list. Construction
            // overwrites whatever the plugin's singleton settings held, so if two providers are
            // built, the one built last sets the values.
            AndroidNativeSettings.Instance.InAppProducts = new List<string>(settings.ProductInfos.Keys);
            AndroidNativeSettings.Instance.base64EncodedPublicKey = settings.Base64Key;
        }


        public override IGetItemsRequest GetItems()
        {
            return new GooglePlayGetItemsRequest(this);
        }


        public override IBuyItemsRequest BuyItem(BillingProduct billingProduct)
        {
            return new GooglePlayBuyItemsRequest(billingProduct, this);
        }


        public override bool IsRestorePurchasesEnable()
        {
            return true;
        }


        public override IRestorePurchasesRequest RestorePurchases()
        {
            return new GooglePlayRestorePurchasesRequest(this);
        }

        #endregion

        #region Properties

        private Dictionary<string, BillingProduct> products;

        public Dictionary<string, BillingProduct> Products
        {
            get
            {
                return products;
            }
            set
            {
                products = value;
            }
        }

        #endregion
    }
}
