/*
 * Sends local-notification requests to one provider, which Init picks from the platform's plugins.
 * Each public method starts a coroutine that runs DoOne with the shared context, builds a response
 * from the finished request and passes it to the callback. UpdateNotification chains three steps
 * in order: remove the old notification, optionally check permissions, then create the new one.
 */
using System;
using System.Collections;
using Assets.ArgoFramework.Scripts.Core.Notifications.Responses;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Notifications
{
    public class NotificationManagerContext : IRequestContext
    {
    }

    /// <summary>
    /// Local notifications through the first notification plugin of the configuration. Without one,
    /// every request answers with failure.
    /// </summary>
    public abstract class NotificationManager<T> : RequestManager<NotificationManagerContext, INotificationProvider, T>
        where T : NotificationManager<T>
    {
        private INotificationProvider provider;
        private readonly NotificationManagerContext context = new NotificationManagerContext();

        protected override void Init(GameObject root)
        {
            // Takes the first plugin that both is an INotificationPlugin and returns a non-null
            // provider. A plugin that returns null is skipped and the search goes on. If no plugin
            // qualifies, provider stays null.
            foreach (var plugin in PlatformSettings.Instance.Configuration.Plugins)
            {
                var notificationPlugin = plugin as INotificationPlugin;
                if (notificationPlugin != null && (provider = notificationPlugin.CreateNotificationProvider()) != null)
                    break;
            }
        }

        protected override INotificationProvider GetProvider(NotificationManagerContext requestContext)
        {
            return provider;
        }

        public Coroutine GetPermissions(Action<NotificationResponseWithItem<NotificationPermissions>> callback)
        {
            // When no request was made, Item is null.
            return StartCoroutine(DoOne(context, callback, p => p == null ? null : p.GetPermissions(),
                (r, c) => new NotificationResponseWithItem<NotificationPermissions>(IsRequestSuccess(r), r == null ? null : r.Permissions)));
        }

        /// <summary>
        /// True when alerts may be shown, so a notification can be created.
        /// </summary>
        public Coroutine ValidateCretePermissions(Action<bool> callback)
        {
            // IsSuccess is tested first, so Item is read only on success.
            return GetPermissions(r => callback(r.IsSuccess && r.Item.Has(NotificationPermissions.AlertAllowed)));
        }

        public Coroutine AddPermissions(NotificationPermissions permissions, Action<NotificationResponse> callback)
        {
            return StartCoroutine(DoOne(context, callback, p => p == null ? null : p.AddPermissions(permissions), getResponse));
        }

        public Coroutine RemoveNotification(string id, Action<NotificationResponse> callback)
        {
            return StartCoroutine(DoOne(context, callback, p => p == null ? null : p.RemoveNotification(id), getResponse));
        }

        /// <summary>
        /// Removes the notification oldId (if any) and schedules a new one at time (taken as UTC unless it
        /// is local); newId gets the new ID, or an empty string when none was created.
        /// </summary>
        public Coroutine UpdateNotification(string title, string text, DateTime time, string oldId, Action<string> newId, bool checkPermissions)
        {
            // The provider receives local time. For example, a UTC time of 12:00 on a device at
            // UTC+3 becomes 15:00.
            return StartCoroutine(updateNotification(title, text, time.ToLocalTime(), oldId, newId, checkPermissions));
        }

        private IEnumerator updateNotification(string title, string text, DateTime time, string oldId, Action<string> newId, bool checkPermissions)
        {
            // The result of the removal is ignored, so a failed removal does not stop the new
            // notification from being created.
            if (!string.IsNullOrEmpty(oldId))
                yield return RemoveNotification(oldId, r => { });
            // Without checkPermissions, allowed stays true and the notification is created.
            var allowed = true;
            if (checkPermissions)
                yield return ValidateCretePermissions(r => allowed = r);
            // id stays empty when creation is not allowed or fails, because the builder reads r.ID
            // only on success.
            var id = string.Empty;
            if (allowed)
                yield return StartCoroutine(DoOne(context, r => id = r.Item, p => p == null ? null : p.CreateNotification(title, text, time),
                    (r, c) => new NotificationResponseWithItem<string>(IsRequestSuccess(r), IsRequestSuccess(r) ? r.ID : string.Empty)));
            // newId is called once, after all the steps have finished.
            newId(id);
        }

        /// <summary>
        /// Shared response builder for requests whose only result is success or failure.
        /// </summary>
        private static NotificationResponse getResponse(IRequest request, NotificationManagerContext requestContext)
        {
            return new NotificationResponse(IsRequestSuccess(request));
        }
    }
}
