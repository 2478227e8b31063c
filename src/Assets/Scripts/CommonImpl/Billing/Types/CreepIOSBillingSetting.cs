/*
 * Registers the game's iOS store products when the object is constructed. Each product type is
 * mapped to its store identifier and to a ProductInfo that carries the type's name and its
 * consumption kind. The remove-ads unlock and the level 2 to level 6 unlocks are non-consumable.
 * The three booster packs are consumable. AppID supplies the App Store id as a fixed string.
 */
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.Extensions.Argo.IOSNative.BillingProviders;

namespace Assets.Scripts.CommonImpl.Billing.Types
{
    public class CreepIOSBillingSetting : CreepBillingSettings, IIOSBillingSetting
    {
        public CreepIOSBillingSetting()
        {
            // The ProductInfo name comes from the enum member's ToString. Renaming a ProductType
            // member therefore changes the stored name, while the store identifier string stays
            // the same.
            AddProduct(ProductType.RemoveAds, "com.bradator.defendtheplanet.iap.adsfree", new ProductInfo(
                ProductType.RemoveAds.ToString(), ConsumptionType.NonConsumable));
            AddProduct(ProductType.Level2, "com.bradator.defendtheplanet.iap.level2", new ProductInfo(
                ProductType.Level2.ToString(), ConsumptionType.NonConsumable));
            AddProduct(ProductType.Level3, "com.bradator.defendtheplanet.iap.level3", new ProductInfo(
                ProductType.Level3.ToString(), ConsumptionType.NonConsumable));
            AddProduct(ProductType.Level4, "com.bradator.defendtheplanet.iap.level4", new ProductInfo(
                ProductType.Level4.ToString(), ConsumptionType.NonConsumable));
            AddProduct(ProductType.Level5, "com.bradator.defendtheplanet.iap.level5", new ProductInfo(
                ProductType.Level5.ToString(), ConsumptionType.NonConsumable));
            AddProduct(ProductType.Level6, "com.bradator.defendtheplanet.iap.level6", new ProductInfo(
                ProductType.Level6.ToString(), ConsumptionType.NonConsumable));
            // Booster packs are the only Consumable entries, so they can be bought repeatedly,
            // unlike the unlocks above.
            AddProduct(ProductType.BoostersPack1, "com.bradator.defendtheplanet.iap.boosters1", new ProductInfo(
                ProductType.BoostersPack1.ToString(), ConsumptionType.Consumable));
            AddProduct(ProductType.BoostersPack2, "com.bradator.defendtheplanet.iap.boosters2", new ProductInfo(
                ProductType.BoostersPack2.ToString(), ConsumptionType.Consumable));
            AddProduct(ProductType.BoostersPack3, "com.bradator.defendtheplanet.iap.boosters3", new ProductInfo(
                ProductType.BoostersPack3.ToString(), ConsumptionType.Consumable));
        }

        public string AppID
        {
            get { return "YOUR_APP_STORE_ID"; }
        }
    }
}
