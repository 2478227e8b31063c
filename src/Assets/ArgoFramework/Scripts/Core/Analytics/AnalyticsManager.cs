/*
 * Sends analytics events and purchase events to providers that the platform configuration
 * supplies. Init walks the configured plugins and keeps those implementing IAnalyticsPlugin. It
 * asks each one for a provider and stores any non-null result keyed by its AnalyticsType. Every
 * public send method either targets all stored providers or only the types listed, through
 * selectProviders.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using ArgoFramework;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Analytics
{
    /// <summary>
    ///     Класс-контроллер для отправки аналитики.
    /// </summary>
    public class AnalyticsManager : Singleton<AnalyticsManager>
    {
        /// <summary>
        /// There is one provider per AnalyticsType. A later plugin whose provider has the same type
        /// replaces the earlier one.
        /// </summary>
        private readonly Dictionary<AnalyticsType, IAnalyticsProvider> providers =
            new Dictionary<AnalyticsType, IAnalyticsProvider>();

        public AnalyticsManager()
        { }

        protected override void Init(GameObject root)
        {
            var configuration = SettingsSingleton<PlatformSettings, PlatformSettings.PathSettings>.Instance.Configuration;

            for(var i = 0; i < configuration.Plugins.Length; i++)
            {
                // Plugins that do not implement IAnalyticsPlugin give null from the cast and are
                // skipped.
                var analyticsPlugin = configuration.Plugins[i] as IAnalyticsPlugin;
                if(analyticsPlugin == null)
                {
                    continue;
                }
                var provider = analyticsPlugin.CreateAnalyticsProvider();
                if(provider != null)
                {
                    AddProvider(provider);
                }
            }
        }

        protected virtual void AddProvider(IAnalyticsProvider provider)
        {
            providers[provider.AnalyticsType] = provider;
            DebugController.Log("!!!!!!!!!!!!!!!AddProvider " + provider.GetType().Name + " [ " + provider.AnalyticsType + "] !!!!!!!!!!!!");
        }

        /// <summary>
        ///     Отправить событие.
        /// </summary>
        /// <param name="id">Уникальный идентификатор.</param>
        /// <param name="value">Необязательный параметр.</param>
        /// <param name="analyticsTypes">Список систем аналитики, куда отправить сообщение.</param>
        public void SendEvent(string id, float? value, params AnalyticsType[] analyticsTypes)
        {
            sendEvent(id, value, selectProviders(analyticsTypes));
        }

        /// <summary>
        ///     Отправить событие во все системы аналитики.
        /// </summary>
        /// <param name="id">Уникальный идентификатор.</param>
        /// <param name="value">Необязательный параметр.</param>
        public void SendEvent(string id, float? value = null)
        {
            sendEvent(id, value, providers.Values);
        }

        /// <summary>
        /// The routing is the same as SendEvent: only listed types that have a stored provider
        /// receive the purchase, and leaving out the types picks the overload that sends to all
        /// providers.
        /// </summary>
        public void SendPurcaseEvent(string currency, float value, string itemType, string itemID, string cartType, params AnalyticsType[] analyticsTypes)
        {
            sendPurcaseEvent(currency, value, itemType, itemID, cartType, selectProviders(analyticsTypes));
        }

        public void SendPurcaseEvent(string currency, float value, string itemType, string itemID, string cartType)
        {
            sendPurcaseEvent(currency, value, itemType, itemID, cartType, providers.Values);
        }

        private static void sendEvent(string id, float? value, IEnumerable<IAnalyticsProvider> analyticsTypes)
        {
            foreach(var analyticsProvider in analyticsTypes)
            {
                analyticsProvider.SendEvent(id, value);
            }
        }

        private static void sendPurcaseEvent(string currency, float value, string itemType, string itemID, string cartType, IEnumerable<IAnalyticsProvider> analyticsTypes)
        {
            foreach(var analyticsProvider in analyticsTypes)
            {
                analyticsProvider.SendPurcaseEvent(currency, value, itemType, itemID, cartType);
            }
        }

        /// <summary>
        /// The iterator is lazy, so the dictionary lookups run while sendEvent or sendPurcaseEvent
        /// loops over the result.
        /// </summary>
        private IEnumerable<IAnalyticsProvider> selectProviders(IEnumerable<AnalyticsType> analyticsTypes)
        {
            foreach(var item in analyticsTypes)
            {
                if(providers.ContainsKey(item))
                {
                    yield return providers[item];
                }
            }
        }
    }
}
