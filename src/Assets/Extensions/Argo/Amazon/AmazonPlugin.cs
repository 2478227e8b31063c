/*
 * Joins Amazon billing and GameCircle social support in one plugin, identified by IDENTIFIER. It
 * holds the two settings objects and passes each one to a new provider when the framework asks
 * through the explicitly implemented factory methods.
 */
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.Extensions.Argo.Amazon.BillingProviders;
using Assets.Extensions.Argo.Amazon.SocialProviders;

namespace Assets.Extensions.Argo.Amazon
{
    /// <summary>
    /// Amazon Appstore: in-app purchasing and GameCircle.
    /// </summary>
    public class AmazonPlugin : IBillingPlugin, ISocialPlugin
    {
        public const string IDENTIFIER = "AMAZON_ARGO_PLUGIN";

        private readonly IAmazonBillingSetting billingSetting;
        private readonly IGameCircleSocialSettings socialSettings;

        public AmazonPlugin(IAmazonBillingSetting billingSetting, IGameCircleSocialSettings socialSettings)
        {
            this.billingSetting = billingSetting;
            this.socialSettings = socialSettings;
        }

        public string Identifier
        {
            get { return IDENTIFIER; }
        }

        /// <summary>
        /// Every call creates a new provider from the same settings; nothing is cached.
        /// </summary>
        IBillingProvider IBillingPlugin.CreateBillingProvider()
        {
            return new AmazonBillingProvider(billingSetting);
        }

        ISocialPlatformProvider ISocialPlugin.CreateSocialPlatformProvider(ISocialManager manager)
        {
            return new GameCircleSocialPlatformProvider(manager, socialSettings);
        }
    }
}
