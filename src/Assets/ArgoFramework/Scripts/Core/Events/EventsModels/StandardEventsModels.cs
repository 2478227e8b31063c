/*
 * Ties event listeners to a GameObject's lifetime by adding an EventsSubscriber component that
 * starts and stops them from Unity's enable, disable and destroy messages.
 */
using Assets.ArgoFramework.Scripts.Core.Events.Core;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Events.EventsModels
{
    public static class StandardEventsModels
    {
        /// <summary>
        /// Ties the listeners to the host's life: listening from now until it is destroyed (AWAKE_DESTROY),
        /// or while it is enabled (ENABLE_DISABLE).
        /// </summary>
        public static void LoadSubscriptionModel(GameObject host, SubscriptionModel model, params IGameEventListener[] listeners)
        {
            var subscriber = host.AddComponent<EventsSubscriber>();
            subscriber.Model = model;
            subscriber.Listeners = listeners;
            // On an active host AddComponent has already run OnEnable before Model and Listeners
            // were set, so listening starts here; an inactive ENABLE_DISABLE host waits for its
            // first OnEnable.
            if (model == SubscriptionModel.AWAKE_DESTROY || host.activeInHierarchy)
            {
                subscriber.SetListening(true);
            }
        }
    }

    public class EventsSubscriber : MonoBehaviour
    {
        public SubscriptionModel Model;
        public IGameEventListener[] Listeners;

        public void SetListening(bool listening)
        {
            // Listeners may still be null if OnEnable runs inside AddComponent, before it is set.
            foreach (var listener in Listeners ?? new IGameEventListener[0])
            {
                if (listening)
                {
                    listener.StartListening();
                }
                else
                {
                    listener.StopListening();
                }
            }
        }

        private void OnEnable()
        {
            if (Model == SubscriptionModel.ENABLE_DISABLE)
            {
                SetListening(true);
            }
        }

        private void OnDisable()
        {
            if (Model == SubscriptionModel.ENABLE_DISABLE)
            {
                SetListening(false);
            }
        }

        private void OnDestroy()
        {
            // Stops listening whatever the model, so an AWAKE_DESTROY subscription ends with its
            // host.
            SetListening(false);
        }
    }
}
