/*
 * Scenario item that shows a named external scene through ExternalScenesManager and stays
 * incomplete until a lifecycle event of the chosen type arrives. If the scene is already active,
 * Play completes at once. The listener is created in the constructor, subscribed only when a show
 * is issued, and unsubscribed in Stop. Pause only logs, and the item reports that it cannot be
 * interrupted.
 */
using ArgoFramework;


using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Events.Core;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations
{
    class ActualizeExternalSceneScenarioItem : ILogContext, ISyncScenarioInterruptable
    {
        private string externalSceneName;
        private object externalSceneContext;
        private ExternalSceneLifeCycleEventType completeLifeCycleEventType;
        private readonly IGameEventListener completeListener;
        private bool complete;

        public ActualizeExternalSceneScenarioItem(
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
        /// The event's scene name is only logged; any event whose type matches completes the item.
        /// </summary>
        private void onExternalSceneLifeCycleEvent(ExternalSceneLifeCycleEvent e)
        {
            if (completeLifeCycleEventType == e.GetEventType())
            {
                DebugController.Log("ActualizeExternalSceneScenarioItem.onExternalSceneLifeCycleEvent(sceneName = " + e.GetScene() + ", completeEventType = " + e.GetEventType() + ")");
                Stop();
            }
        }

        public bool IsComplete()
        {
            return complete;
        }

        public void Play()
        {
            DebugController.Log("-------------------------------------------------ActualizeExternalSceneScenarioItem.Play(externalSceneName = " + externalSceneName + ", completeLifeCycleEventType = " + completeLifeCycleEventType + ")");
            // Listening starts before ShowScene so that an event raised during the show call is
            // not missed.
            if (!Singleton<ExternalScenesManager>.Instance.IsActive(externalSceneName))
            {
                completeListener.StartListening();
                Singleton<ExternalScenesManager>.Instance.ShowScene(externalSceneName, externalSceneContext);
            }
            else
            {
                Stop();
            }
        }

        /// <summary>
        /// Shared end point for the event handler, the already active case and external callers.
        /// </summary>
        public void Stop()
        {
            complete = true;
            completeListener.StopListening();
        }

        public void Pause()
        {
            DebugController.LogError("Warning! ActualizeExternalSceneScenarioItem don't support Pause() method");
        }

        public bool IsCanBeInterrupted()
        {
            return false;
        }
    }
}
