/*
 * Reports the game-started storyline condition by forwarding SessionStateChangedEvent
 * notifications to a callback between StartConditionListening and StopConditionListening.
 */
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Events;
using Assets.ArgoFramework.Scripts.Core.Events.Core;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.Storyline;
using Assets.Scripts.Scenes.MainScene.Events;

namespace Assets.Scripts.CommonImpl.Storyline.Criterions
{
    public class StorylineCriterionCondition_GameStarted : IStorylineCriterionCondition
    {
        public const string GAME_STARTED_CRITERION_CONDITION = "GAME_STARTED_CRITERION_CONDITION";

        IGameEventListener StartGameListener;
        Callback callback;

        /// <summary>
        /// Fires on every SessionStateChangedEvent without inspecting the event, passing this
        /// class's name to the callback.
        /// </summary>
        void onSessionStateChanged(SessionStateChangedEvent e)
        {
            callback.Invoke("StorylineCriterionCondition_GameStarted");
        }

        public string ConditionId()
        {
            return GAME_STARTED_CRITERION_CONDITION;
        }

        /// <summary>
        /// Must run before StopConditionListening, which uses the listener created here. Calling it
        /// again replaces the stored listener and callback, and only the newest listener can then
        /// be stopped.
        /// </summary>
        public void StartConditionListening(Callback callback)
        {
            this.callback = callback;
            StartGameListener = new GlobalGameEventListener<SessionStateChangedEvent>(
                onSessionStateChanged);
            StartGameListener.StartListening();


        }

        public void StopConditionListening()
        {
            StartGameListener.StopListening();
        }
    }
}
