/*
 * Singleton registry of subscenes keyed by name, with coroutines that show, fade, enable or
 * disable their UI panels. LoadSubscenes rebuilds the registry in a fixed order: drop entries not
 * kept, add local subscenes, add external ones through ExternalSubsceneFactory, log the keys, load
 * the popups all registered subscenes declare, then send the LOAD event to every controller.
 * UpdateView starts a coroutine that dispatches on the action type: show and fade run lifecycle
 * hooks around alpha tweens, while the enable and disable variants switch panels at once. Lookups
 * by name skip unknown names.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SubsceneManager.Events;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SubsceneManager : Singleton<SubsceneManager>
{
	public ExternalSubsceneFactory ExternalSubsceneFactory;
	/// <summary>
	/// Keyed by SubsceneName; when a name is already present, later subscenes with that name are
	/// not added.
	/// </summary>
	private Dictionary<string, Subscene> Subscenes = new Dictionary<string, Subscene>();

	protected SubsceneManager() { }

	protected override void Init(GameObject root)
	{
		// The factory is added as a component on the root object the singleton passes to Init.
		ExternalSubsceneFactory = root.AddComponent<ExternalSubsceneFactory>();
	}

	public void UnloadSubscenes()
	{
		// An empty keep-list drops every entry: local ones always, external ones after unloading
		// them through the factory.
		unloadUnusedSubscenes(new string[] { });
	}

	public void LoadSubscenes(List<Subscene> subscenes, List<string> externalSubscenesNames)
	{
		LoadSubscenes(subscenes, externalSubscenesNames.ToArray());
	}

	public void LoadSubscenes(List<Subscene> subscenes, params string[] externalSubscenesNames)
	{
		// Unloading runs first, so locals from the previous load are gone and the new list
		// registers them again; external names that were already loaded stay and are not loaded a
		// second time.
		unloadUnusedSubscenes(externalSubscenesNames);
		loadLocalSubscenes(subscenes);
		loadExternalSubscenes(externalSubscenesNames);
		log();
		// Popups are gathered only after both kinds of subscene are registered, so local and
		// external ones both contribute.
		loadPopups();
		fireLoadEvent();
	}

	public Coroutine UpdateView(SubsceneViewActionType actionType, params string[] subscenesNames)
	{
		// Default duration is 0.3 seconds.
		return StartCoroutine(updateView(actionType, 0.3f, null, subscenesNames));
	}

	public Coroutine UpdateView(SubsceneViewActionType actionType, Callback callback, params string[] subscenesNames)
	{
		return StartCoroutine(updateView(actionType, 0.3f, callback, subscenesNames));
	}

	public Coroutine UpdateView(SubsceneViewActionType actionType, float? time, params string[] subscenesNames)
	{
		return StartCoroutine(updateView(actionType, time, null, subscenesNames));
	}

	public Coroutine UpdateView(SubsceneViewActionType actionType, float? time, Callback callback, params string[] subscenesNames)
	{
		return StartCoroutine(updateView(actionType, time, callback, subscenesNames));
	}

	public Coroutine UpdateView(float? deltaTime, SubsceneViewActionType actionType, float? time, Callback callback, params string[] subscenesNames)
	{
		return StartCoroutine(updateView(actionType, time, callback, subscenesNames));
	}

	/// <summary>
	/// ALL_EXCEPT applies the action to every registered name not listed; OTHERWISE applies one
	/// action to the listed names and the opposite to the rest. With A, B and C registered,
	/// ENABLE_OTHERWISE_DISABLE on B enables B and disables A and C.
	/// </summary>
	private IEnumerator updateView(SubsceneViewActionType actionType, float? time, Callback callback, params string[] subscenes)
	{
		if (actionType == SubsceneViewActionType.SHOW ||
			actionType == SubsceneViewActionType.FADE)
		{
			yield return StartCoroutine(doShowFadeViewAction(actionType, time, callback, subscenes));
		}
		else if (actionType == SubsceneViewActionType.ENABLE ||
			     actionType == SubsceneViewActionType.DISABLE)
		{
			doEnableDisableViewAction(actionType, callback, subscenes);
		}
		else if (actionType == SubsceneViewActionType.ENABLE_ALL_EXCEPT ||
				 actionType == SubsceneViewActionType.DISABLE_ALL_EXCEPT)
		{
			doEnableDisableViewAction(actionType == SubsceneViewActionType.ENABLE_ALL_EXCEPT ? SubsceneViewActionType.ENABLE : SubsceneViewActionType.DISABLE, callback, getExceptScenes(subscenes));
		}
		else if (actionType == SubsceneViewActionType.ENABLE_OTHERWISE_DISABLE ||
				 actionType == SubsceneViewActionType.DISABLE_OTHERWISE_ENABLE)
		{
			// Two passes, so a given callback is invoked twice.
			doEnableDisableViewAction(actionType == SubsceneViewActionType.ENABLE_OTHERWISE_DISABLE ? SubsceneViewActionType.ENABLE : SubsceneViewActionType.DISABLE, callback, subscenes);
			doEnableDisableViewAction(actionType == SubsceneViewActionType.ENABLE_OTHERWISE_DISABLE ? SubsceneViewActionType.DISABLE : SubsceneViewActionType.ENABLE, callback, getExceptScenes(subscenes));
		}
		else if (actionType == SubsceneViewActionType.ENABLE_ALL_EXCEPT_OTHERWISE_DISABLE ||
				 actionType == SubsceneViewActionType.DISABLE_ALL_EXCEPT_OTHERWISE_ENABLE)
		{
			// Here the listed names get the opposite: ENABLE_ALL_EXCEPT_OTHERWISE_DISABLE on B
			// disables B and enables A and C.
			doEnableDisableViewAction(actionType == SubsceneViewActionType.ENABLE_ALL_EXCEPT_OTHERWISE_DISABLE ? SubsceneViewActionType.DISABLE : SubsceneViewActionType.ENABLE, callback, subscenes);
			doEnableDisableViewAction(actionType == SubsceneViewActionType.ENABLE_ALL_EXCEPT_OTHERWISE_DISABLE ? SubsceneViewActionType.ENABLE : SubsceneViewActionType.DISABLE, callback, getExceptScenes(subscenes));
		}
		
		// Every action type ends with this one-frame yield, so a caller yielding on the returned
		// Coroutine resumes a frame after the work is done.
		yield return null;
	}

	/// <summary>
	/// An empty name list does nothing, and the callback is not invoked.
	/// </summary>
	private IEnumerator doShowFadeViewAction(SubsceneViewActionType actionType, float? time, Callback callback, params string[] subscenesNames)
	{
		if (subscenesNames.Length > 0)
		{
			// FADE marks the subscenes inactive from the start, since they end hidden.
			setSubscenesActiveState(actionType == SubsceneViewActionType.SHOW, subscenesNames);
			// Panels are collected once, so the fade-out below acts on the same objects that were
			// shown.
			var panels = getPanels(subscenesNames);

			if(actionType == SubsceneViewActionType.SHOW)
				UIAudioPlayer.Instance.PlaySound("SHOW_SUBSCENE");

			foreach (string subsceneName in subscenesNames)
				if (Subscenes.ContainsKey(subsceneName))
					yield return StartCoroutine(Subscenes[subsceneName].onBeforeShow());
			
			foreach (GameObject panel in panels)
				panel.SetActive(true);

			// With no panels the callback is never invoked, though the hooks still run.
			if (panels.Count > 0)
			{
				// The tween's operation is passed to SyncCode.WaitOperations and yielded on before
				// the after-show hooks start.
				if (time != null)
				{
					// The callback goes to the tween, and with FADE it is given to both tweens;
					// when time is null it is called directly instead.
					yield return Singleton<SyncCode>.Instance.WaitOperations(AlphaTween.Play(panels, 1f, time.Value, EaseType.Linear, TweenEndValueType.To, callback));
				}
				else
				{
					// Without a time, alpha is set straight to 1 through the value providers
					// instead of tweening.
					foreach (IValueProvider<float> valueProvider in ValueProviderBuilder.Instance.GetProviders<float>(TweenType.Alpha, panels))
						valueProvider.Value = 1f;
					if (callback != null)
						callback.Invoke();
				}
			}

			foreach (string subsceneName in subscenesNames)
				if (Subscenes.ContainsKey(subsceneName))
					yield return StartCoroutine(Subscenes[subsceneName].onAfterShow());
			
			// Raised for FADE too, with the full name list, including names that are not
			// registered.
			GlobalEventManager.Instance.Raise(new SubsceneLifeCycleEvent(subscenesNames, SubsceneLifeCycleEventType.ON_AFTER_SUBSCENE_SHOW));
			
			// FADE runs the hide half straight after: hooks, fade to 0 over the same time,
			// deactivate, hooks, then the fade event.
			if (actionType == SubsceneViewActionType.FADE)
			{
				foreach (string subsceneName in subscenesNames)
					if (Subscenes.ContainsKey(subsceneName))
						yield return StartCoroutine(Subscenes[subsceneName].onBeforeHide());


				if (panels.Count > 0)
				{
					if (time != null)
					{
						yield return Singleton<SyncCode>.Instance.WaitOperations(AlphaTween.Play(panels, 0f, time.Value, EaseType.Linear, TweenEndValueType.To, callback));
					}
					else
					{
						// With a null time alpha drops straight to 0, and unlike the show half no
						// callback is invoked here.
						foreach (IValueProvider<float> valueProvider in ValueProviderBuilder.Instance.GetProviders<float>(TweenType.Alpha, panels))
							valueProvider.Value = 0f;
					}
				}

				// Deactivated only after the fade to 0, so the fade-out is visible.
				foreach (GameObject panel in panels)
					panel.SetActive(false);
				
				foreach (string subsceneName in subscenesNames)
					if (Subscenes.ContainsKey(subsceneName))
						yield return StartCoroutine(Subscenes[subsceneName].onAfterHide());
				
				GlobalEventManager.Instance.Raise(new SubsceneLifeCycleEvent(subscenesNames, SubsceneLifeCycleEventType.ON_AFTER_SUBSCENE_FADE));
			}
		}
	}

	private void doEnableDisableViewAction(SubsceneViewActionType actionType, Callback callback, List<string> subscenesNames)
	{
		doEnableDisableViewAction(actionType, callback, subscenesNames.ToArray());
	}

	/// <summary>
	/// Switches at once: no lifecycle hooks, tweens or events run here.
	/// </summary>
	private void doEnableDisableViewAction(SubsceneViewActionType actionType, Callback callback, params string[] subscenesNames)
	{
		setSubscenesActiveState(actionType == SubsceneViewActionType.ENABLE ? true : false, subscenesNames);

		var panels = getPanels(subscenesNames);
		foreach (GameObject panel in panels)
		{
			// Alpha is set along with the active state, so a later SHOW tween starts from 0 and a
			// later ENABLE shows the panel at full alpha.
			panel.GetComponent<UIPanel>().alpha = (actionType == SubsceneViewActionType.ENABLE) ? 1 : 0;
			panel.SetActive(actionType == SubsceneViewActionType.ENABLE);
		}


		if (callback != null)
		{
			callback.Invoke();
		}
	}

	/// <summary>
	/// The context passed on is null.
	/// </summary>
	public void FireSubsceneEvent(string eventType, params string[] subsceneName)
	{
		FireSubsceneEvent(eventType, null, subsceneName);
	}

	public void FireSubsceneEvent(string eventType, object context, params string[] subscenes)
	{
		foreach (string subscene in subscenes)
		{
			// Each name goes to the single-name overload, which is picked over the params one
			// because a plain string is the closer match.
			FireSubsceneEvent(eventType, context, subscene);
		}
	}

	public void FireSubsceneEvent(string eventType, object context, string subsceneName)
	{
		// Unknown names are ignored.
		if (!Subscenes.ContainsKey(subsceneName)) return;

		Subscene subscene = Subscenes[subsceneName];

		foreach (GameObject controller in subscene.Controllers)
		{
			// Every MonoBehaviour implementing ISubsceneObjectController gets UpdateData, so one
			// controller object can hold several receivers.
			foreach (MonoBehaviour item in controller.GetComponents<MonoBehaviour>())
			{
				if (item is ISubsceneObjectController)
				{
					((ISubsceneObjectController)item).UpdateData(eventType, context);
				}
			}
		}
	}

	/// <summary>
	/// Returns the first controller component of type T found, or null when there is none.
	/// </summary>
	public T GetSubsceneController<T>(string subsceneName) where T : class, ISubsceneObjectController
	{
		if (!Subscenes.ContainsKey(subsceneName)) return null;

		Subscene subscene = Subscenes[subsceneName];

		// Searched in Controllers order, then in component order on each object.
		foreach (GameObject controller in subscene.Controllers)
		{
			foreach (MonoBehaviour item in controller.GetComponents<MonoBehaviour>())
			{
				if (item is T)
				{
					return item as T;
				}
			}
		}
		return null;
	}

	public bool IsSubsceneActive(string subsceneName)
	{
		// Unknown names report inactive.
		if (!Subscenes.ContainsKey(subsceneName)) return false;

		return Subscenes[subsceneName].IsActive();
	}

	#region private methods

	private void loadExternalSubscenes(params string[] externalSubscenesNames)
	{
		foreach (string subsceneName in externalSubscenesNames)
		{
			// Names already registered keep their entry, so externals that survived the unload are
			// not loaded again.
			if (!Subscenes.ContainsKey(subsceneName))
			{
				Subscenes.Add(subsceneName, ExternalSubsceneFactory.LoadExternalSubscene(subsceneName));
			}
		}
	}

	private void loadLocalSubscenes(List<Subscene> subscenes)
	{
		foreach (Subscene subscene in subscenes)
		{
			// Null entries are skipped.
			if (subscene == null) continue;

			// Panels are hidden and zeroed even when the name is already registered and the
			// subscene itself is not added.
			foreach (UIPanel item in subscene.Objects)
			{
				if (null != item)
				{
                    item.gameObject.SetActive(false);
					item.alpha = 0;
                }
			}

            if (!Subscenes.ContainsKey(subscene.SubsceneName))
			{
				Subscenes.Add(subscene.SubsceneName, subscene);
				// Newly added local subscenes start inactive.
				subscene.SetActive(false);
			}
		}
	}

	private void unloadUnusedSubscenes(string[] externalSubscenesNames)
	{
		// Only names already registered count as kept; new external names are added later by
		// loadExternalSubscenes.
		HashSet<string> stayExternal = new HashSet<string>();
		foreach (string sceneName in externalSubscenesNames)
		{
			if (Subscenes.ContainsKey(sceneName))
				stayExternal.Add(sceneName);
		}

		// Keys are copied first because entries are removed inside the loop, and changing a
		// dictionary while enumerating its keys throws.
		ArrayList scenesNames = new ArrayList(Subscenes.Keys);
		foreach (string sceneName in scenesNames)
		{
			if (Subscenes[sceneName].IsExternal())
			{
				if (!stayExternal.Contains(sceneName))
				{
					ExternalSubsceneFactory.UnloadExternalSubscene(sceneName);
					Subscenes.Remove(sceneName);
				}
			}
			else
			{
				// Local subscenes are always removed, so each load must pass them in again.
				Subscenes.Remove(sceneName);
			}
		}
	}

	private void loadPopups()
	{
		List<PopupDeclaration> popupsToLoad = new List<PopupDeclaration>();


		foreach (var subscene in Subscenes)
		{
			if (subscene.Value.Popups != null)
			{
				foreach (var popup in subscene.Value.Popups)
				{
					// A declaration listed by several subscenes is added only once.
					if (!popupsToLoad.Contains(popup))
					{
						popupsToLoad.Add(popup);
					}
				}
			}
			
		}

		// The popup manager is called only when at least one declaration exists.
		if (popupsToLoad.Count > 0)
		{
			PopupManager.Instance.LoadPopups(popupsToLoad.ToArray());
		}
	}

	private List<GameObject> getPanels(params string[] subsceneNames)
	{
		List<GameObject> panels = new List<GameObject>();

		foreach (string subsceneName in subsceneNames)
		{
			// Unknown names and a null Objects list add nothing; null panel entries are skipped.
			if (Subscenes.ContainsKey(subsceneName) && Subscenes[subsceneName].Objects != null)
				foreach (UIPanel item in Subscenes[subsceneName].Objects)
					if (null != item)
						panels.Add(((Component)item).gameObject);
		}

		return panels;
	}

	private void log()
	{
		// With keys A and B the message ends in "A, B, ", keeping the trailing separator.
		string keys = ">>>>>>>>>> Load Subscenes: ";

		foreach (string key in Subscenes.Keys)
		{
			keys += key + ", ";
		}

		DebugController.Log(keys);
	}

	private void fireLoadEvent()
	{
		foreach (string key in Subscenes.Keys)
		{
			// Resolves to the params overload with one name and a null context.
			FireSubsceneEvent(SubscenesMainEventModel.LOAD, key);
		}
	}

	private List<string> getExceptScenes(params string[] subscenes)
	{
		// Starts from all registered names; listed names that are not registered are ignored.
		// Registered A, B and C with B listed gives A and C.
		List<string> exceptScenes = new List<string>(Subscenes.Keys);
		foreach (var subscene in subscenes)
		{
			if (exceptScenes.Contains(subscene))
				exceptScenes.Remove(subscene);
		}

		return exceptScenes;
	}

	private void setSubscenesActiveState(bool active, params string[] subscenes)
	{
		foreach (string subsceneName in subscenes)
		{
			// Unknown names are ignored.
			if (Subscenes.ContainsKey(subsceneName))
			{
				Subscenes[subsceneName].SetActive(active);
			}
		}
	}
	#endregion
}
