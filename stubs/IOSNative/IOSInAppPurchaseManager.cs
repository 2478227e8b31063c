// Stand-in for Stan's iOS Native StoreKit purchases: a product list from the products asked for, purchases fail,
// a restore succeeds with nothing and receipt verification refuses, unless a test sets a product paid.
using System;
using System.Collections.Generic;
using System.Linq;
using SdkStandIns;

public class IOSStoreKitResult
{
    public string ProductIdentifier, Receipt;
    public InAppPurchaseState State;
}

public class IOSStoreKitVerificationResponse
{
    /// <summary>0 only for a receipt the stand-in issued for a paid product; 21003 (not authenticated) otherwise.</summary>
    public int status;
}

public class IOSInAppPurchaseManager
{
    static IOSInAppPurchaseManager instance;
    static readonly HashSet<string> receipts = new HashSet<string>();

    /// <summary>Test hooks: products whose purchase succeeds (and verifies), and products bought before (restored;
    /// a successful purchase of a non-consumable adds it).</summary>
    public static readonly HashSet<string> Paid = new HashSet<string>(), Owned = new HashSet<string>();

    public static IOSInAppPurchaseManager Instance { get { return instance ??= new IOSInAppPurchaseManager(); } }

    public static event Action<IOSStoreKitResult> OnTransactionComplete;
    public static event Action<ISN_Result> OnStoreKitInitComplete, OnRestoreComplete;
    public static event Action<IOSStoreKitVerificationResponse> OnVerificationComplete;

    public List<IOSProductTemplate> Products { get; private set; } = new List<IOSProductTemplate>();

    public bool IsInAppPurchasesEnabled { get { return true; } }

    public void LoadStore()
    {
        Later.Run(() =>
        {
            Products = IOSNativeSettings.Instance.InAppProducts.Select(p => new IOSProductTemplate
                { Id = p.Id, ProductType = p.ProductType, DisplayName = p.Id, Description = "", CurrencyCode = "USD" }).ToList();
            OnStoreKitInitComplete?.Invoke(new ISN_Result(true));
        });
    }

    public void BuyProduct(string productId)
    {
        Later.Run(() =>
        {
            bool success = Paid.Contains(productId);
            if (success && IOSNativeSettings.Instance.InAppProducts.Any(p => p.Id == productId && p.ProductType == ISN_InAppType.NonConsumable))
                Owned.Add(productId);
            OnTransactionComplete?.Invoke(transaction(productId, success ? InAppPurchaseState.Purchased : InAppPurchaseState.Failed));
        });
    }

    public void RestorePurchases()
    {
        var restored = Owned.Select(id => (Action)(() => OnTransactionComplete?.Invoke(transaction(id, InAppPurchaseState.Restored))));
        Later.Run(restored.Append(() => OnRestoreComplete?.Invoke(new ISN_Result(true))).ToArray());
    }

    public void VerifyReceipt(string receipt, string url)
    {
        Later.Run(() => OnVerificationComplete?.Invoke(new IOSStoreKitVerificationResponse { status = receipts.Contains(receipt ?? "") ? 0 : 21003 }));
    }

    static IOSStoreKitResult transaction(string productId, InAppPurchaseState state)
    {
        var result = new IOSStoreKitResult { ProductIdentifier = productId, State = state };
        if (state != InAppPurchaseState.Failed) receipts.Add(result.Receipt = "receipt-" + productId + "-" + receipts.Count);
        return result;
    }
}
