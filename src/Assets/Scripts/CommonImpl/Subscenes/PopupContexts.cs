/*
 * Data handed to popups when they open: each carries an OnClose callback, and the gift popup also
 * gets the gift and its controller.
 */
using System;
using Assets.Scripts.Scenes.ExternalStartScreenScene.Gifts;
using Assets.Scripts.Scenes.Gifts;

namespace Assets.Scripts.CommonImpl.Subscenes
{
	public class BuyLevelPopupContext
	{
		public Action OnClose;
	}

	public class GiftPopupContext
	{
		public IGift Gift;
		public Action OnClose;
		public GiftController GiftController;
	}

	public class NewPlanetPopupContext
	{
		public Action OnClose;
	}

	public class NewVersionPopupContext
	{
		public Action OnClose;
	}

	/// <summary>
	/// OnClose gets true when the player agreed to the notifications.
	/// </summary>
	public class RegisterNotificationsPopupContext
	{
		public Action<bool> OnClose;
	}
}
