/*
 * Decides when to show the prompt that asks the player to allow notifications.
 * TryRegisterNotifications keeps a start-call counter on SharedPlayer, wrapped by the strategy's
 * NotificationStep. It starts the prompt coroutine only when permissions were never requested, the
 * call is not at the end, and the counter read before the increment is zero. The coroutine checks
 * permissions first, and shows the popup subscene only if the check reports false.
 */
using System.Collections;
using Assets.ArgoFramework.Scripts.Core.Notifications;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.Subscenes;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Notifications
{
    public class CreepNotificationManager : NotificationManager<CreepNotificationManager>
    {
        public bool CanShowNotification(bool onEnd)
        {
            return !SharedPlayer.NotificationPermsWasRequested && !onEnd &&
                   SharedPlayer.NotificationRequestsCountOnStart == 0;
        }

        public void TryRegisterNotifications(bool onEnd)
        {
            // The check is taken before the counter changes. With NotificationStep 3 and the
            // counter at 0, this call passes and leaves 1, the next two calls fail, and the
            // counter then wraps back to 0.
            var validate = CanShowNotification(onEnd);

            if (!onEnd)
            {
                SharedPlayer.NotificationRequestsCountOnStart++;
                SharedPlayer.NotificationRequestsCountOnStart %= ShowingRateStrategy.Current.NotificationStep;
            }

            if (!validate)
                return;

            StartCoroutine(tryRegisterNotifications());
        }

        private IEnumerator tryRegisterNotifications()
        {
            var canNotify = false;
            // The callback may set canNotify before the call returns, and in that case the
            // coroutine is not waited on.
            var coroutine = ValidateCretePermissions(response => { canNotify = response; });
            if (!canNotify)
                yield return coroutine;

            // A true permission response ends here without showing the popup.
            if (canNotify)
                yield break;

            var context = new RegisterNotificationsPopupContext
            {
                OnClose = result =>
                {
                    if (result)
                    {
                        // Accepting the popup updates the player's gift-progress notification.
                        Singleton<Scenes.Game>.Instance.Player.GiftProgress.UpdateNotification();
                    }
                }
            };

            Singleton<SubsceneManager>.Instance.FireSubsceneEvent("ChangeOnClose", context,
                "Prefabs/Subscenes/RegisterNotificationsRoot");
            // UI input stays blocked while the popup's show transition runs, and is unblocked
            // afterwards.
            Singleton<InteractiveUIManager>.Instance.BlockUI();
            yield return
                Singleton<SubsceneManager>.Instance.UpdateView(SubsceneViewActionType.SHOW,
                    "Prefabs/Subscenes/RegisterNotificationsRoot");
            Singleton<InteractiveUIManager>.Instance.UnblockUI();
        }
    }
}
