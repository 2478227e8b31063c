/*
 * Keeps one local "gift ready" notification in step with the notification manager, storing the id
 * it returns under a single PlayerPrefs key. UpdateNotification passes the stored id to the
 * manager and saves whatever id comes back in the callback. RemoveNotification asks the manager to
 * delete the notification and clears the key only once the manager calls back.
 * IsNotificationCreated only checks whether an id is stored.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.Notifications;
using Assets.ArgoFramework.Scripts.Core.Notifications.Responses;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Notifications;
using UnityEngine;

namespace Assets.Scripts.Scenes.Gifts
{
    /// <summary>
    /// Утилки для получения подарков
    /// </summary>
    public static class GiftNotificationUtils
    {
        /// <summary>
        /// Holds the notification id returned by the manager, not the notification text.
        /// </summary>
        private const string _NOTIFICATION_KEY = "DefenceThePlanet:GitProgressNotification";

        private const string _NOTIFICATION_TITLE = "Your gift is ready!";
        private const string _NOTIFICATION_TEXT = "Your gift is ready, come and get it!";

        /// <summary>
        /// Создано ли пуш-сообщение?
        /// </summary>
        public static bool IsNotificationCreated()
        {
            // Unity returns the given default when the key is missing, so a null result means no
            // id was ever stored.
            return PlayerPrefs.GetString(_NOTIFICATION_KEY, null) != null;
        }

        /// <summary>
        /// Удалить пуш сообщение
        /// </summary>
        public static void RemoveNotification()
        {
            var notificationKey = PlayerPrefs.GetString(_NOTIFICATION_KEY, null);
            // With no stored id, the manager is not called and nothing changes.
            if (!string.IsNullOrEmpty(notificationKey))
            {
                Singleton<CreepNotificationManager>.Instance.RemoveNotification(notificationKey, r =>
                {
                    // The key is deleted only in the callback, so it survives if the manager never
                    // calls back.
                    PlayerPrefs.DeleteKey(_NOTIFICATION_KEY);
                    PlayerPrefs.Save();
                });
            }
        }

        public static void UpdateNotification(DateTime onTime)
        {
            Singleton<CreepNotificationManager>.Instance.UpdateNotification(
                _NOTIFICATION_TITLE, _NOTIFICATION_TEXT,
                NotificatopnSleepingRange.Default.Apply(onTime), PlayerPrefs.GetString(_NOTIFICATION_KEY), n =>
                {
                    // Saving the new id lets later updates and removals target the same
                    // notification.
                    PlayerPrefs.SetString(_NOTIFICATION_KEY, n);
                    PlayerPrefs.Save();
                }, true);
        }
    }
}
