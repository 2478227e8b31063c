using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Billing
{
    /// <summary>
    /// Buy button that shows the store price of ProductType; the store is asked again only after
    /// UpdatedOnce is cleared.
    /// </summary>
    public class BuyButtonController : MonoBehaviour
    {
        public UILabel Label;
        public ProductType ProductType;
        public bool UpdatedOnce;

        public void UpdateLabel()
        {
            if (UpdatedOnce) return;
            UpdatedOnce = true;
            Singleton<CreepBillingManager>.Instance.GetItem(ProductType, (product) =>
            {
                if (product != null) Label.text = product.PriceWithCurrency;
            });
        }
    }
}
