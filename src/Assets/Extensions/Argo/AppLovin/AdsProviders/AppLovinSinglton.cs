/*
 * Wraps the global AppLovin API in a Unity singleton that makes one call at a time. Loads and
 * shows go through two separate FIFO queues, and each queue runs one action at a time. Each Load
 * or Show method enqueues an action whose lambda calls the SDK. onAppLovinEventReceived maps the
 * SDK's event strings to ending the current action of the matching queue with success or failure,
 * which runs its callback and starts the next one. Display events also freeze time and pause audio
 * until the ad is hidden or declined.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Singletons;

namespace Assets.Extensions.Argo.AppLovin.AdsProviders
{
	public class AppLovinSinglton : Singleton <AppLovinSinglton>
	{
		/// <summary>
		/// One queued SDK call: a name for logging, the lambda that starts it, and the callback
		/// that receives the outcome when the queue ends it.
		/// </summary>
		class action
		{
			public readonly string Name;
			public readonly Action StartAction;
			public readonly Action <bool> Callback;
		
			public action (string name, Action startAction, Action <bool> callback)
			{
				Name = name;
				StartAction = startAction;
				Callback = callback;
			}
		}

		/// <summary>
		/// An added action starts at once only if none is current; the rest wait until EndAction
		/// clears the current one.
		/// </summary>
		class ActionsQueue
		{
			readonly Queue <action> _actions = new Queue <action> ();
			
			action _currentAction;

			public ActionsQueue ()
			{
			}

			public void AddAction (action action)
			{
				DebugController.Log ("AppLovin Add Action: " + action.Name);

				_actions.Enqueue (action);
				tryStartNextAction ();
			}

			/// <summary>
			/// With no current action the success value is dropped. The callback runs before the
			/// current action is cleared, so an action enqueued inside it waits and is started by
			/// the tryStartNextAction below.
			/// </summary>
			public void EndAction (bool success)
			{
				if (_currentAction != null) {
					_currentAction.Callback (success);
					DebugController.Log ("AppLovin End Action: " + _currentAction.Name);
				}

				_currentAction = null;
				tryStartNextAction ();
			}

			void tryStartNextAction ()
			{
				if (_currentAction != null) return;
				if (_actions.Count == 0) return;
				
				// Assigned before StartAction runs, so the action counts as current while its SDK
				// call is under way.
				_currentAction = _actions.Dequeue ();
				_currentAction.StartAction ();
				DebugController.Log ("AppLovin Start Action: " + _currentAction.Name);
			}
		}

		const string _LOAD_INTERSTITIAL_ACTION_NAME = "LoadInterstitial";
		const string _SHOW_INTERSTITIAL_ACTION_NAME = "ShowInterstitial";

		const string _LOAD_REWARDED_VIDEO_ACTION_NAME = "LoadRewardedVideo";
		const string _SHOW_REWARDED_VIDEO_ACTION_NAME = "ShowRewardedVideo";

		/// <summary>
		/// Separate queues let a show run while a load is pending; within each queue, interstitial
		/// and rewarded actions share one order.
		/// </summary>
		readonly ActionsQueue _loaders = new ActionsQueue ();
		readonly ActionsQueue _showers = new ActionsQueue ();

		ALAdsProvider _provider;

		protected override void Init (UnityEngine.GameObject root)
		{
		}

		/// <summary>
		/// Only the first provider passed in is kept; later calls return at once, so the SDK key
		/// and logging flag come from that provider's settings.
		/// </summary>
		public void TryInitialize (ALAdsProvider prd)
		{
			if (_provider != null) return;
			
			_provider = prd;

			// The SDK is given this GameObject's name as its listener.
			global::AppLovin.SetUnityAdListener (gameObject.name);
			global::AppLovin.SetSdkKey (_provider.Settings.SdkKey);

			// VebroseLoggingEnable turns on verbose logging, passed to the SDK as the string
			// "true".
			if (_provider.Settings.VebroseLoggingEnable) {
				global::AppLovin.SetVerboseLoggingOn ("true");
			}

			global::AppLovin.InitializeSdk ();
		}
		
		public void LoadInterstitial (Action <bool> callback)
		{
			_loaders.AddAction (new action (_LOAD_INTERSTITIAL_ACTION_NAME, 
				                () => {
					global::AppLovin.PreloadInterstitial ();
				}, callback)
			);
		}

		public void ShowInterstitial (Action <bool> callback)
		{
			_showers.AddAction (new action (_SHOW_INTERSTITIAL_ACTION_NAME, 
				                () => {
					global::AppLovin.ShowInterstitial ();
				}, callback)
			);
		}

		public void LoadRewardedVideo (Action <bool> callback)
		{
			_loaders.AddAction (new action (_LOAD_REWARDED_VIDEO_ACTION_NAME, 
				                () => {
					global::AppLovin.LoadRewardedInterstitial ();
				}, callback)
			);
		}

		public void ShowRewardedVideo (Action <bool> callback)
		{
			_showers.AddAction (new action (_SHOW_REWARDED_VIDEO_ACTION_NAME, 
				                () => {
					global::AppLovin.ShowRewardedInterstitial ();
				}, callback)
			);
		}
		
		/// <summary>
		/// Event strings are matched exactly. Because one loader queue serves both formats, a load
		/// event ends whichever load action is current.
		/// </summary>
		void onAppLovinEventReceived (string ev)
		{
			DebugController.Log ("onAppLovinEventReceived: " + ev);

            if (string.Equals (ev, "DISPLAYEDINTER") || string.Equals (ev, "DISPLAYEDREWARDED"))
            {
                // A time scale of 0 stops scaled game time, and audio stays paused while the ad is
                // displayed.
                Time.timeScale = 0f;
                AudioListener.pause = true;
            }

            if (string.Equals (ev, "HIDDENINTER") || string.Equals (ev, "HIDDENREWARDED")) {
				Time.timeScale = 1f;
				AudioListener.pause = false;

				// Hiding counts as success for the current show action, for both interstitial and
				// rewarded ads.
				_showers.EndAction (true);
			}

			// These events restore time and audio too, then end the show with false.
			if (string.Equals (ev, "REWARDREJECTED") || string.Equals (ev, "USERDECLINED")) {
                Time.timeScale = 1f;
                AudioListener.pause = false;

                _showers.EndAction (false);
			}

			if (string.Equals (ev, "LOADEDINTER") || string.Equals (ev, "LOADEDREWARDED")) {
				_loaders.EndAction (true);
			}

			if (string.Equals (ev, "LOADINTERFAILED") || string.Equals (ev, "LOADREWARDEDFAILED")) {
				_loaders.EndAction (false);
			}
		}
	}
}
