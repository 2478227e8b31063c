/*
 * Billing plugin for the framework. It keeps the Google Play billing settings it is built with and
 * hands them to each billing provider it creates. It reports a fixed identifier through the plugin
 * interface.
 */
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.Plugins;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeBilling.BillingProviders;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeBilling
{
    public class AndroidNativeBillingPlugin : IBillingPlugin, IPlugin
    {
        #region Public Methods

        public const string IDENTIFIER = "ANDROID_NATIVE_BILLING_DRAVONEX_PLUGIN";

        private readonly IGooglePlayBillingSetting billingSetting;

        public AndroidNativeBillingPlugin(IGooglePlayBillingSetting billingSetting)
        {
            this.billingSetting = billingSetting;
        }

        /// <summary>
        /// Each call builds a new provider, and every provider shares the same settings object
        /// given to the constructor.
        /// </summary>
        IBillingProvider IBillingPlugin.CreateBillingProvider()
        {
            return new GooglePlayBillingProvider(billingSetting);
        }

        #endregion

        #region IPlugin implementation

        public string Identifier
        {
            get
            {
                return IDENTIFIER;
            }
        }

        #endregion
    }
}
