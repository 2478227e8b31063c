// Stand-in for the Amazon In-App Purchasing v2 Unity plugin (com.amazon.device.iap.cpt): product data from the SKUs
// asked for; purchases fail and purchase updates are empty unless a test sets a SKU paid.
using System.Collections.Generic;
using System.Linq;
using SdkStandIns;

namespace com.amazon.device.iap.cpt
{
    public class SkuInput { public string Sku; }
    public class SkusInput { public List<string> Skus; }
    public class ResetInput { public bool Reset; }
    public class RequestOutput { public string RequestId; }

    public class ProductData { public string Sku, Title, Description, Price; }
    public class PurchaseReceipt { public string Sku; }

    public class PurchaseResponse { public string RequestId, Status; public PurchaseReceipt PurchaseReceipt; }
    public class GetProductDataResponse { public string RequestId, Status; public Dictionary<string, ProductData> ProductDataMap; }
    public class GetPurchaseUpdatesResponse { public string RequestId, Status; public bool HasMore; public List<PurchaseReceipt> Receipts; }

    public delegate void PurchaseResponseDelegate(PurchaseResponse response);
    public delegate void GetProductDataResponseDelegate(GetProductDataResponse response);
    public delegate void GetPurchaseUpdatesResponseDelegate(GetPurchaseUpdatesResponse response);

    public class AmazonIapV2Impl
    {
        static AmazonIapV2Impl instance;
        int lastId;
        PurchaseResponseDelegate purchase;
        GetProductDataResponseDelegate productData;
        GetPurchaseUpdatesResponseDelegate purchaseUpdates;

        public static AmazonIapV2Impl Instance { get { return instance ??= new AmazonIapV2Impl(); } }

        /// <summary>Test hooks: SKUs whose purchase succeeds, and SKUs bought before (listed in purchase updates; a
        /// successful purchase adds its SKU).</summary>
        public static readonly HashSet<string> Paid = new HashSet<string>(), Owned = new HashSet<string>();

        public void AddPurchaseResponseListener(PurchaseResponseDelegate listener) { purchase += listener; }
        public void AddGetProductDataResponseListener(GetProductDataResponseDelegate listener) { productData += listener; }
        public void AddGetPurchaseUpdatesResponseListener(GetPurchaseUpdatesResponseDelegate listener) { purchaseUpdates += listener; }

        public RequestOutput Purchase(SkuInput input)
        {
            var id = next();
            Later.Run(() =>
            {
                bool ok = Paid.Contains(input.Sku);
                if (ok) Owned.Add(input.Sku);
                purchase?.Invoke(new PurchaseResponse { RequestId = id, Status = ok ? "SUCCESSFUL" : "FAILED",
                    PurchaseReceipt = ok ? new PurchaseReceipt { Sku = input.Sku } : null });
            });
            return new RequestOutput { RequestId = id };
        }

        public RequestOutput GetProductData(SkusInput input)
        {
            var id = next();
            Later.Run(() => productData?.Invoke(new GetProductDataResponse { RequestId = id, Status = "SUCCESSFUL",
                ProductDataMap = input.Skus.Distinct().ToDictionary(s => s, s => new ProductData { Sku = s, Title = s, Description = "", Price = "0" }) }));
            return new RequestOutput { RequestId = id };
        }

        public RequestOutput GetPurchaseUpdates(ResetInput input)
        {
            var id = next();
            Later.Run(() => purchaseUpdates?.Invoke(new GetPurchaseUpdatesResponse { RequestId = id, Status = "SUCCESSFUL",
                Receipts = Owned.Select(s => new PurchaseReceipt { Sku = s }).ToList() }));
            return new RequestOutput { RequestId = id };
        }

        string next() { return (++lastId).ToString(); }
    }
}
