/*
 * Base billing provider that stores its settings and billing type once at construction and leaves
 * item listing, buying and purchase restoring to subclasses.
 */
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Billing.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Billing
{
    public abstract class BillingProvider<TSettings> : IBillingProvider
        where TSettings : IBillingSettings
    {
        readonly TSettings settings;
        readonly BillingType billingType;

        protected BillingProvider(TSettings settings, BillingType billingType)
        {
            this.billingType = billingType;
            this.settings = settings;
        }

        public abstract IGetItemsRequest GetItems();
        public abstract IBuyItemsRequest BuyItem(BillingProduct billingProduct);
        public abstract bool IsRestorePurchasesEnable();
        public abstract IRestorePurchasesRequest RestorePurchases();
        /// <summary>
        /// This explicit implementation gives interface callers the same settings object as
        /// IBillingSettings, while the public Settings keeps the concrete TSettings type.
        /// </summary>
        IBillingSettings IBillingProvider.Settings { get { return settings; } }

        public BillingType BillingType
        {
            get { return billingType; }
        }

        public TSettings Settings
        {
            get { return settings; }
        }
    }
}
