/*
 * Supplies the store product IDs and the public key for the Google Play billing provider. The
 * constructor registers the same product types and IDs as CreepAmazonBillingSetting: ad removal
 * and Level2 to Level6 as non-consumable, and three booster packs as consumable.
 * CreepBillingManager reads the IDs through CurrentSettings, while Base64Key meets
 * IGooglePlayBillingSetting.
 */
using Assets.Extensions.Argo.AndroidNative.AndroidNativeBilling.BillingProviders;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;

namespace Assets.Scripts.CommonImpl.Billing.Types
{
    public class CreepGooglePlayBillingSetting : CreepBillingSettings, IGooglePlayBillingSetting
    {
        /// <summary>
        /// Returned unchanged by Base64Key.
        /// </summary>
        private const string _BASE64_KEY = "YOUR_GOOGLE_PLAY_BASE64_PUBLIC_KEY";


        /// <summary>
        /// Each AddProduct call fills ProductIDs and ProductInfos together; registering a
        /// ProductType again would replace its ID, but the ProductInfos entry under the old ID
        /// would remain.
        /// </summary>
        public CreepGooglePlayBillingSetting() 
            : base()
        {
            //Реклама
            AddProduct(ProductType.RemoveAds, "com.bradator.defendtheplanet.iap.adsfree",   new ProductInfo(ProductType.RemoveAds.ToString()  , ConsumptionType.NonConsumable));

            //Уровни
            AddProduct(ProductType.Level2   , "com.bradator.defendtheplanet.iap.level2", new ProductInfo(ProductType.Level2.ToString()  , ConsumptionType.NonConsumable));
            AddProduct(ProductType.Level3   , "com.bradator.defendtheplanet.iap.level3", new ProductInfo(ProductType.Level3.ToString()  , ConsumptionType.NonConsumable));

            AddProduct(ProductType.Level4   , "com.bradator.defendtheplanet.iap.level4", new ProductInfo(ProductType.Level4.ToString()  , ConsumptionType.NonConsumable));
            AddProduct(ProductType.Level5   , "com.bradator.defendtheplanet.iap.level5", new ProductInfo(ProductType.Level5.ToString()  , ConsumptionType.NonConsumable));

            AddProduct(ProductType.Level6   , "com.bradator.defendtheplanet.iap.level6", new ProductInfo(ProductType.Level6.ToString()  , ConsumptionType.NonConsumable));

            //Пачки бустеров
            AddProduct(ProductType.BoostersPack1, "com.bradator.defendtheplanet.iap.boosters1", new ProductInfo(ProductType.BoostersPack1.ToString(), ConsumptionType.Consumable));
            AddProduct(ProductType.BoostersPack2, "com.bradator.defendtheplanet.iap.boosters2", new ProductInfo(ProductType.BoostersPack2.ToString(), ConsumptionType.Consumable));
            AddProduct(ProductType.BoostersPack3, "com.bradator.defendtheplanet.iap.boosters3", new ProductInfo(ProductType.BoostersPack3.ToString(), ConsumptionType.Consumable));
        }

        /// <summary>
        /// Exposes the constant through IGooglePlayBillingSetting.
        /// </summary>
        public string Base64Key { get { return _BASE64_KEY; } }
    }
}
