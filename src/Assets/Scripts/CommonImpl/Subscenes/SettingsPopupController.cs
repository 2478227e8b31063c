/*
 * Controls the settings or pause popup. UpdateData fills the icon buttons, the caption and the
 * close button's sprite from the context. Every close path fades out the SettingsRoot subscene and
 * reports a SettingsCloseType. Besides the buttons, buying a pack that contains the context's
 * booster closes the popup on its own, through the billing event subscribed in Awake.
 */
using System.Collections;
using UnityEngine;
using Assets.Scripts.CommonImpl.Billing;
using Assets.Scripts.CommonUIImpl.Buttons;
using Assets.Scripts.CommonUIImpl.CustomPopups;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes.MainScene.Boosters.Packs;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.Scripts.CommonImpl.Subscenes
{
	public class SettingsPopupController : CreepsLifecyclePopup, ISubsceneObjectController
	{
		public SimpleIconButtonsController IconButtonsController;
		public UILabel Label;
		
		private SettingsPopupContext _context;

		protected override void Awake()
		{
			base.Awake();
			CreepBillingManager.Instance.BoostersBuyerd += onBoostersBuyerd;
		}

		public void UpdateData(string eventType, object popupContext)
		{
			switch (eventType)
			{
				case "ChangeOnClose":
					_context = (SettingsPopupContext)popupContext;
					IconButtonsController.ShowButtons(_context.IconButtons);
					
					Label.text = _context.Label;
					// An empty or null caption hides the label.
					Label.enabled = !string.IsNullOrEmpty(_context.Label);
					((UISprite)CloseButton).spriteName = _context.IsPause ? "play" : "mini_close";
					break;
			}
		}

		private void onBoostersBuyerd(ProductType productType)
		{
			// Closes only when the context names a booster and the bought product's pack includes
			// it; a null BoosterType ignores every purchase.
			if (_context.BoosterType != null && BoosterPackSettings.Instance[productType].BoosterTypes.Contains(_context.BoosterType.Value))
				Singleton<SyncCode>.Instance.StartCoroutine(Close(SettingsCloseType.BoostersBuyed));
		}

		/// <summary>
		/// stopGame true leads to StopGame, false leads to DefaultClose.
		/// </summary>
		public void OnCloseButtonClick(bool stopGame)
		{
			Singleton<SyncCode>.Instance.StartCoroutine(Close(stopGame ? SettingsCloseType.StopGame : SettingsCloseType.DefaultClose));
		}
		
		/// <summary>
		/// Needs _context from UpdateData; OnClose runs after the fade, once input is unblocked
		/// again.
		/// </summary>
		public IEnumerator Close(SettingsCloseType closeType)
		{
			InteractiveUIManager.Instance.BlockUI();
			yield return SubsceneManager.Instance.UpdateView(SubsceneViewActionType.FADE, subscenesNames: new[] {"Prefabs/Subscenes/SettingsRoot"});
			InteractiveUIManager.Instance.UnblockUI();
			if (_context.OnClose != null)
				 _context.OnClose(closeType);
		}
	}
}
