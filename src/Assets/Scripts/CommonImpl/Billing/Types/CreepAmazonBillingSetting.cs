/*
 * Supplies the store product IDs for the Amazon billing provider. The constructor registers ad
 * removal, Level2 to Level6 and three booster packs, each under its own ID, with the ProductInfo
 * name set to the enum name. CreepBillingManager reads these IDs through CurrentSettings to
 * validate, fetch and buy products and to match restored purchases.
 */
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.Extensions.Argo.Amazon.BillingProviders;

namespace Assets.Scripts.CommonImpl.Billing.Types
{
    public class CreepAmazonBillingSetting : CreepBillingSettings, IAmazonBillingSetting
    {
        /// <summary>
        /// Ad removal and levels are NonConsumable, while booster packs are Consumable; a
        /// ProductType left out here fails validateProduct in CreepBillingManager, so it cannot be
        /// bought with these settings and getItemCoroutine hands back its default product.
        /// </summary>
        public CreepAmazonBillingSetting()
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
    }
}
