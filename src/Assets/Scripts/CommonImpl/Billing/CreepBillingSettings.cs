/*
 * Holds the per-store product data that the settings classes share: ProductIDs maps a ProductType
 * to its store ID, and ProductInfos maps that ID to its info. Subclasses fill both through
 * AddProduct, which keeps them in step; re-adding a type overwrites its ID.
 */
using System.Collections.Generic;

using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;


namespace Assets.Scripts.CommonImpl.Billing
{
    public abstract class CreepBillingSettings : IBillingSettings
    {
        private readonly Dictionary<ProductType, string> productIDs = new Dictionary<ProductType, string>();
        public Dictionary<ProductType, string> ProductIDs
        {
            get
            {
                return productIDs;
            }
        }

        private readonly Dictionary<string, ProductInfo> productInfos = new Dictionary<string, ProductInfo>();
        public Dictionary<string, ProductInfo> ProductInfos
        {
            get
            {
                return productInfos;
            }
        }


        protected void AddProduct(ProductType productType, string id, ProductInfo info)
        {
            ProductIDs[productType] = id;
            ProductInfos[id] = info;
        }
    }
}
