/*
 * Controls the new version popup. "ChangeOnClose" stores the context, and both buttons fade out
 * the NewVersionRoot subscene with input blocked, then call the context's close callback. The open
 * button first triggers the social manager's Rate action.
 */
using System.Collections;
using Assets.Scripts.CommonUIImpl.CustomPopups;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.Scripts.CommonImpl.SocialPlatforms;

namespace Assets.Scripts.CommonImpl.Subscenes
{
	public class NewVersionPopupController : CreepsLifecyclePopup, ISubsceneObjectController
	{
		private NewVersionPopupContext _context;
		
		public void UpdateData(string eventType, object popupContext)
		{
			switch (eventType)
			{
				case "ChangeOnClose":
					_context = (NewVersionPopupContext)popupContext;
					break;
			}
		}
		
		public void OnOpenNewVersion()
		{
			CreepSocialManager.Instance.Rate();
			Singleton<SyncCode>.Instance.StartCoroutine(Close());
		}
			
		public void OnCloseButtonClick()
		{
			Singleton<SyncCode>.Instance.StartCoroutine(Close());
		}

		/// <summary>
		/// Needs _context from UpdateData; OnClose is skipped when it is null.
		/// </summary>
		public IEnumerator Close()
		{
			InteractiveUIManager.Instance.BlockUI();
			yield return SubsceneManager.Instance.UpdateView(SubsceneViewActionType.FADE, subscenesNames: new[] {"Prefabs/Subscenes/NewVersionRoot"});
			InteractiveUIManager.Instance.UnblockUI();
			if (_context.OnClose != null)
				 _context.OnClose();
		}
	}
}
