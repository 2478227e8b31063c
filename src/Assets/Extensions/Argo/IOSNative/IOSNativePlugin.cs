/*
 * One plugin object serves the billing, social and notification managers: it keeps a separate
 * settings object for each and passes it to a new provider whenever the matching create method is
 * called.
 */
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.Notifications;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.Extensions.Argo.IOSNative.BillingProviders;
using Assets.Extensions.Argo.IOSNative.NotificationProviders;
using Assets.Extensions.Argo.IOSNative.SocialProviders;

namespace Assets.Extensions.Argo.IOSNative
{
    /// <summary>
    /// Stan's iOS Native: App Store billing, Game Center and local notifications.
    /// </summary>
    public class IOSNativePlugin : IBillingPlugin, ISocialPlugin, INotificationPlugin
    {
        public const string IDENTIFIER = "IOS_NATIVE_ARGO_PLUGIN";

        private readonly IIOSBillingSetting billingSetting;
        private readonly IGameCenterSocialSettings socialSettings;
        private readonly IIOSNotificationSettings notificationSettings;

        /// <summary>
        /// Nothing is checked here; each settings object goes only to its own provider.
        /// </summary>
        public IOSNativePlugin(IIOSBillingSetting billingSetting, IGameCenterSocialSettings socialSettings, IIOSNotificationSettings notificationSettings)
        {
            this.billingSetting = billingSetting;
            this.socialSettings = socialSettings;
            this.notificationSettings = notificationSettings;
        }

        public string Identifier
        {
            get { return IDENTIFIER; }
        }

        /// <summary>
        /// Explicit implementations are reachable only through the interface type, so each manager
        /// sees just its own create method.
        /// </summary>
        IBillingProvider IBillingPlugin.CreateBillingProvider()
        {
            return new IOSBillingProvider(billingSetting);
        }

        /// <summary>
        /// The manager is passed on to the Game Center provider; the plugin keeps no reference to
        /// it.
        /// </summary>
        ISocialPlatformProvider ISocialPlugin.CreateSocialPlatformProvider(ISocialManager manager)
        {
            return new GameCenterSocialPlatformProvider(manager, socialSettings);
        }

        INotificationProvider INotificationPlugin.CreateNotificationProvider()
        {
            return new IOSNotificationProvider(notificationSettings);
        }
    }
}
