/*
 * Scenario item that brings a named external scene to the foreground and stays incomplete until a
 * lifecycle event of the chosen type arrives. If the scene is already active, Play completes at
 * once without showing anything. The listener is made once in the constructor, subscribed in Play
 * and unsubscribed in Stop, so a finished item receives no further events. The item cannot be
 * paused or interrupted.
 */
using ArgoFramework;

using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Events.Core;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations
{
    public class ActualizeExternalSceneOnForegroundScenarioItem : ILogContext, ISyncScenarioInterruptable, ISyncScenarioItem
    {
        private string externalSceneName;
        private object externalSceneContext;
        private ExternalSceneLifeCycleEventType completeLifeCycleEventType;
        private readonly IGameEventListener completeListener;
        private bool complete;

        public ActualizeExternalSceneOnForegroundScenarioItem(
            string externalSceneName,
            object externalSceneContext,
            ExternalSceneLifeCycleEventType completeLifeCycleEventType
        )
        {
            this.complete = false;
            this.externalSceneName = externalSceneName;
            this.externalSceneContext = externalSceneContext;
            this.completeLifeCycleEventType = completeLifeCycleEventType;
            completeListener = new GlobalGameEventListener<ExternalSceneLifeCycleEvent>(onExternalSceneLifeCycleEvent);
        }

        /// <summary>
        /// Any lifecycle event of the chosen type completes the item; the scene named in the event
        /// is only logged and is not compared with externalSceneName.
        /// </summary>
        private void onExternalSceneLifeCycleEvent(ExternalSceneLifeCycleEvent e)
        {
            if (completeLifeCycleEventType == e.GetEventType())
            {
                DebugController.Log("ActualizeExternalSceneOnForegroundScenarioItem.onExternalSceneLifeCycleEvent(sceneName = " + e.GetScene() + ", completeEventType = " + e.GetEventType() + ")");
                Stop();
            }
        }

        public bool IsComplete()
        {
            return complete;
        }

        public void Play()
        {
            DebugController.Log("-------------------------------------------------ActualizeExternalSceneOnForegroundScenarioItem.Play(externalSceneName = " + externalSceneName + ", completeLifeCycleEventType = " + completeLifeCycleEventType + ") : ExternalScenesManager.Instance.IsActive(externalSceneName) = " + Singleton<ExternalScenesManager>.Instance.IsActive(externalSceneName));
            // An already active scene counts as done, so no listener is started and the show call
            // is skipped.
            if (Singleton<ExternalScenesManager>.Instance.IsActive(externalSceneName))
            {
                Stop();
            }
            else
            {
                // Listening starts before the show call, so an event raised during that call is
                // still caught.
                completeListener.StartListening();
                Singleton<SceneManager>.Instance.ShowExternalSceneOnForeground(externalSceneName, externalSceneContext);
            }
        }

        /// <summary>
        /// Called from Play, from the event handler, and possibly from outside; it sets the flag
        /// and unsubscribes, so each path ends in the same state.
        /// </summary>
        public void Stop()
        {
            complete = true;
            completeListener.StopListening();
        }

        /// <summary>
        /// Only logs; the item keeps waiting on its event.
        /// </summary>
        public void Pause()
        {
            DebugController.LogError("Warning! ActualizeExternalSceneOnForegroundScenarioItem don't support Pause() method");
        }

        public bool IsCanBeInterrupted()
        {
            return false;
        }
    }
}
