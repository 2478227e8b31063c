/*
 * Controls the new planet popup. UpdateData with "ChangeOnClose" shows the star count for the
 * current level and stores the context. Both buttons fade out the NewPlanetRoot subscene before
 * invoking the context's close callback. Close reads _context, so UpdateData must run before
 * either button is used.
 */
using System.Collections;
using Assets.Scripts.CommonUIImpl.CustomPopups;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.Scripts.Scenes;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.Players.Statistics;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Subscenes
{
	public class NewPlanetPopupController : CreepsLifecyclePopup, ISubsceneObjectController
	{
		[SerializeField] 
		private Scenes.Stars.StarsCollection starsCollection;
		
		private NewPlanetPopupContext _context;
		
		public void UpdateData(string eventType, object popupContext)
		{
			switch (eventType)
			{
				case "ChangeOnClose":
					// Stars are skipped when no collection is assigned; the count comes from the
					// player's results for SharedPlayer.CurrentLevel.
					if (starsCollection != null)
						starsCollection.SetValue(Singleton<Game>.Instance.Player.LevelResults[SharedPlayer.CurrentLevel][LevelStatisticKey.StarsCount]);
					_context = (NewPlanetPopupContext)popupContext;
					break;
			}
		}
		
		public void OnPlayNewPlanet()
		{
			// The start scene is opened with the new level before the popup's own close begins.
			CreepSceneLoader.Instance.Open(Scenes.CreepSceneLoaders.CreepSceneName.Start, 0.3f, true, NewLevelIndicator.GetNewLevel());
			Singleton<SyncCode>.Instance.StartCoroutine(Close());
		}
			
		public void OnCloseButtonClick()
		{
			Singleton<SyncCode>.Instance.StartCoroutine(Close());
		}

		public IEnumerator Close()
		{
			// Input is blocked for the whole fade, and the callback runs only after input is
			// unblocked.
			InteractiveUIManager.Instance.BlockUI();
			yield return SubsceneManager.Instance.UpdateView(SubsceneViewActionType.FADE, subscenesNames: new[] {"Prefabs/Subscenes/NewPlanetRoot"});
			InteractiveUIManager.Instance.UnblockUI();
			if (_context.OnClose != null)
				 _context.OnClose();
		}
	}
}
