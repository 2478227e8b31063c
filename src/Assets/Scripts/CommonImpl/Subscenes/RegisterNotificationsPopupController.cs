/*
 * Controls the popup that asks for notification permission. "ChangeOnClose" stores the context.
 * Closing either requests all notification permissions first or skips the request, then fades out
 * the RegisterNotificationsRoot subscene and reports the choice to the context's callback.
 */
using System.Collections;
using Assets.ArgoFramework.Scripts.Core.Notifications;
using Assets.ArgoFramework.Scripts.Core.Notifications.Responses;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.Scripts.CommonImpl.Notifications;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonUIImpl.CustomPopups;

namespace Assets.Scripts.CommonImpl.Subscenes
{
	public class RegisterNotificationsPopupController : CreepsLifecyclePopup, ISubsceneObjectController
	{
		private RegisterNotificationsPopupContext _context;
		
		public void UpdateData(string eventType, object popupContext)
		{
			switch (eventType)
			{
				case "ChangeOnClose":
					_context = (RegisterNotificationsPopupContext)popupContext;
					break;
			}
		}
	
		public void OnCloseButtonClick(bool tryRequest)
		{
			Singleton<SyncCode>.Instance.StartCoroutine(Close(tryRequest));
		}
		
		public IEnumerator Close(bool tryRequest)
		{
			InteractiveUIManager.Instance.BlockUI();
			if (tryRequest)
			{
				// The request is marked on the player before asking, and the empty callback
				// discards the permission response.
				SharedPlayer.NotificationPermsWasRequested = true;
				yield return CreepNotificationManager.Instance.AddPermissions(NotificationPermissions.All, response => {});
			}
			yield return SubsceneManager.Instance.UpdateView(SubsceneViewActionType.FADE, subscenesNames: new[] {"Prefabs/Subscenes/RegisterNotificationsRoot"});
			InteractiveUIManager.Instance.UnblockUI();
			// The callback receives tryRequest, meaning whether a request was made, not the
			// permission result.
			if (_context.OnClose != null)
				 _context.OnClose(tryRequest);
		}
	}
}
