using System.Collections.Generic;
using Assets.DravonexFramework.Scripts.Core.Billing;
using Assets.DravonexFramework.Scripts.Core.Billing.Items;
using Assets.DravonexFramework.Scripts.Core.Billing.Requests;
using Assets.Extensions.Dravonex.AndroidNative.AndroidNativeBilling.BillingProviders.Items;
using Assets.Extensions.Dravonex.AndroidNative.AndroidNativeBilling.BillingProviders.Requests;
using Assets.Extensions.Dravonex.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;

namespace Assets.Extensions.Dravonex.AndroidNative.AndroidNativeBilling.BillingProviders
{
    public class GooglePlayBillingProvider : BillingProvider<IGooglePlayBillingSetting>
    {
        #region Public Methods

        public GooglePlayBillingProvider(IGooglePlayBillingSetting settings) : base(settings, BillingType.GooglePlay)
        {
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
