// Stand-in for Stan's Android Native Google Play billing: a product list from the products asked for, purchases
// fail and the inventory is empty unless a test sets a product paid.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;
using SdkStandIns;

public class AndroidNativeSettings
{
    public static AndroidNativeSettings Instance { get { return SA_Singleton<AndroidNativeSettings>.Instance; } }

    public List<string> InAppProducts = new List<string>();
    public string base64EncodedPublicKey;
}

public class GoogleProductTemplate
{
    public string SKU, title, description, price, priceCurrencyCode;
}

public class GooglePurchaseTemplate
{
    public string SKU;
    public GooglePurchaseState state;
}

public class BillingResult
{
    public BillingResult(bool success, GooglePurchaseTemplate purchase = null)
    {
        isSuccess = success;
        this.purchase = purchase;
    }

    public bool isSuccess { get; private set; }
    public GooglePurchaseTemplate purchase { get; private set; }
}

public class AndroidInventory
{
    public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
    public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();
}

public class AndroidInAppPurchaseManager
{
    /// <summary>Test hooks: SKUs whose purchase succeeds, and SKUs bought before (listed in the inventory; a successful
    /// purchase adds its SKU, a consume removes it).</summary>
    public static readonly HashSet<string> Paid = new HashSet<string>(), Owned = new HashSet<string>();

    public static event Action<BillingResult> ActionProductPurchased, ActionProductConsumed, ActionBillingSetupFinished,
        ActionRetrieveProducsFinished;

    public readonly AndroidInventory inventory = new AndroidInventory();

    public bool IsConnected { get; private set; }

    public void LoadStore()
    {
        Later.Run(() =>
        {
            IsConnected = true;
            inventory.purchases = Owned.Select(sku => new GooglePurchaseTemplate { SKU = sku }).ToList();
            ActionBillingSetupFinished?.Invoke(new BillingResult(true));
        });
    }

    public void RetrieveProducDetails()
    {
        Later.Run(() =>
        {
            inventory.products = AndroidNativeSettings.Instance.InAppProducts.Select(sku => new GoogleProductTemplate
                { SKU = sku, title = sku, description = "", price = "0", priceCurrencyCode = "USD" }).ToList();
            ActionRetrieveProducsFinished?.Invoke(new BillingResult(IsConnected));
        });
    }

    public void Purchase(string sku)
    {
        Later.Run(() =>
        {
            bool success = IsConnected && Paid.Contains(sku) && Owned.Add(sku);
            var purchase = new GooglePurchaseTemplate { SKU = sku, state = success ? GooglePurchaseState.PURCHASED : GooglePurchaseState.CANCELED };
            if (success) inventory.purchases.Add(purchase);
            ActionProductPurchased?.Invoke(new BillingResult(success, purchase));
        });
    }

    public void Consume(string sku)
    {
        Later.Run(() =>
        {
            var purchase = inventory.purchases.FirstOrDefault(p => p.SKU == sku);
            if (purchase != null) inventory.purchases.Remove(purchase);
            Owned.Remove(sku);
            ActionProductConsumed?.Invoke(new BillingResult(purchase != null, purchase ?? new GooglePurchaseTemplate { SKU = sku, state = GooglePurchaseState.CANCELED }));
        });
    }
}
