/*
 * Scenario item that loads a named scene through SceneManager unless it is already the current
 * scene, and stays incomplete until a scene lifecycle event of the chosen type arrives. Play does
 * not load directly but starts a coroutine on the SyncCode singleton, so the check and the load
 * happen in that coroutine. IsTriggered compares the current scene name with the target, so it
 * reports whether a load is still needed. The item cannot be paused or interrupted.
 */
using ArgoFramework;


using System.Collections;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Events.Core;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations
{
    class ActualizeSceneScenarioItem : ILogContext, ISyncScenarioInterruptable, IConditionWaiter
    {
        private string sceneName;
        private object sceneContext;
        private SceneLifeCycleEventType compliteLifeCycleEventType;
        private readonly IGameEventListener completeListener;
        private bool complete;

        public ActualizeSceneScenarioItem(
            string sceneName,
            object sceneContext,
            SceneLifeCycleEventType compliteLifeCycleEventType
        )
        {
            this.complete = false;
            this.sceneName = sceneName;
            this.sceneContext = sceneContext;
            this.compliteLifeCycleEventType = compliteLifeCycleEventType;
            completeListener = new GlobalGameEventListener<SceneLifeCycleEvent>(onSceneLifeCycleEvent);
        }

        /// <summary>
        /// Sets up the same state as the three-argument constructor.
        /// </summary>
        public ActualizeSceneScenarioItem(
            string sceneName,
            object sceneContext,
            SceneLifeCycleEventType compliteLifeCycleEventType,
            bool waitEndOfTeaching)
        {
            this.complete = false;
            this.sceneName = sceneName;
            this.sceneContext = sceneContext;
            this.compliteLifeCycleEventType = compliteLifeCycleEventType;
            completeListener = new GlobalGameEventListener<SceneLifeCycleEvent>(onSceneLifeCycleEvent);
        }

        /// <summary>
        /// Only the event type is checked, not which scene raised it.
        /// </summary>
        private void onSceneLifeCycleEvent(SceneLifeCycleEvent e)
        {
            if (compliteLifeCycleEventType == e.GetEventType())
            {
                Stop();
            }
        }

        public bool IsComplete()
        {
            return complete;
        }

        public void Play()
        {
            DebugController.LogError("-------------------------------------------------ActualizeSceneScenarioItem.Play()");
            Singleton<SyncCode>.Instance.StartCoroutine(playCoroutine());
        }

        /// <summary>
        /// Unsubscribes first and then marks the item complete, whether it ends by event, by the
        /// scene already being current, or from outside.
        /// </summary>
        public void Stop()
        {
            completeListener.StopListening();
            complete = true;
        }

        public void Pause()
        {
            DebugController.LogError("Warning! ActualizeSceneScenarioItem don't support Pause() method");
        }

        public bool IsCanBeInterrupted()
        {
            return false;
        }

        private IEnumerator playCoroutine()
        {
            // For example, with target "Menu" and current scene "Menu", IsTriggered is false and
            // the item completes without loading.
            if (IsTriggered())
            {
                // Subscribing before LoadScene means an event raised during the load call is still
                // seen.
                completeListener.StartListening();
                Singleton<SceneManager>.Instance.LoadScene(sceneName, sceneContext);
            }
            else
            {
                Stop();
            }

            yield return null;
        }

        public bool IsTriggered()
        {
            return Singleton<SceneManager>.Instance.GetCurrentSceneName() != sceneName;
        }
    }
}
