/*
 * Drives a teaching step by reacting to four groups of triggers: correct, incorrect, critical
 * correct and critical incorrect. Awake registers the static instance, turns the component and
 * every trigger off, and gives each trigger a pair of callbacks. Start resets the state and turns
 * the triggers on, and End turns them off again. Each callback records a TeachingPosition, sets
 * the global time modifier and starts or stops the hand's clicking. The state gates the callbacks:
 * critical triggers do nothing until a normal trigger has fired since Start, and normal triggers
 * do nothing once a critical incorrect one has fired.
 */
using Assets.ArgoFramework.Scripts;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching.Events;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching.Prototype;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Scenes.MainScene.Teaching
{
    public class TeachingTriggersController : MonoBehaviour
    {
        public TeachingHand Hand;

        [SerializeField]
        TriggerContainer correctTriggers;
        [SerializeField]
        TriggerContainer incorrectTriggers;
        [SerializeField]
        TriggerContainer criticalCorrectTriggers;
        [SerializeField]
        TriggerContainer criticalIncorrectTriggers;

        /// <summary>
        /// Last reached position. Start sets it to None, and every callback checks it before
        /// acting.
        /// </summary>
        TeachingPosition state;
        /// <summary>
        /// Distinct objects that reached a critical-correct trigger while it counted; Start empties
        /// it.
        /// </summary>
        List<GameObject> catchedObjects = new List<GameObject>();

        /// <summary>
        /// Assigned in Awake, so the most recently awakened controller is the one exposed.
        /// </summary>
        public static TeachingTriggersController Instance { get; private set; }

        /// <summary>
        /// Public Start, so Unity also calls it once on the first frame; it clears caught objects and
        /// the last state and turns the triggers on.
        /// </summary>
        public void Start()
        {
            catchedObjects.Clear();
            state = TeachingPosition.None;
            {
                enabled =
                true;
            }
            updateColliders(true);
        }
        public void End()
        {
            {
                enabled =
                false;
            }
            updateColliders(false);

            // Restores normal speed, which an incorrect (0.2) or critical incorrect (0) trigger
            // may have left changed.
            Singleton<TimeManager>.Instance.TimeModifier = 1;
        }


        void Awake()
        {
            Instance = this;

            {
                enabled =
                false;
            }

            Hand.HideHand();

            // Triggers stay off until Start, so nothing reacts before the teaching step begins.
            updateColliders(false);
            foreach (var t in correctTriggers.Triggers)
            {
                // Each group passes its own callback first and the opposite group's callback
                // second. The incorrect groups swap the order, so each trigger's second action is
                // the reverse of its first.
                t.SetActions(correctTriggerActivated, incorrectTriggerActivated);
            }
            foreach (var t in incorrectTriggers.Triggers)
            {
                t.SetActions(incorrectTriggerActivated, correctTriggerActivated);
            }
            foreach (var t in criticalCorrectTriggers.Triggers)
            {
                t.SetActions(criticalCorrectTriggerActivated, criticalIncorrectTriggerActivated);
            }
            foreach (var t in criticalIncorrectTriggers.Triggers)
            {
                t.SetActions(criticalIncorrectTriggerActivated, criticalCorrectTriggerActivated);
            }
        }

        void updateColliders(bool on)
        {
            foreach (var t in correctTriggers.Triggers)
            {
                t.enabled = on;
            }
            foreach (var t in incorrectTriggers.Triggers)
            {
                t.enabled = on;
            }
            foreach (var t in criticalCorrectTriggers.Triggers)
            {
                t.enabled = on;
            }
            foreach (var t in criticalIncorrectTriggers.Triggers)
            {
                t.enabled = on;
            }
        }

        void correctTriggerActivated(Collider other)
        {
            // Once time is frozen by a critical incorrect trigger, normal triggers can't undo it;
            // only a critical correct trigger or End restores speed.
            if (state != TeachingPosition.CriticalIncorrect)
            {
                state = TeachingPosition.Correct;
                Singleton<TimeManager>.Instance.TimeModifier = 1;

                Hand.StopClicking();
            }
        }
        void incorrectTriggerActivated(Collider other)
        {
            if (state != TeachingPosition.CriticalIncorrect)
            {
                state = TeachingPosition.Incorrect;
                // Slows time to a fifth and makes the hand click to prompt the player.
                Singleton<TimeManager>.Instance.TimeModifier = 0.2f;

                Hand.StartClicking(BoosterType.Undefined, 0.3f);
            }
        }
        void criticalCorrectTriggerActivated(Collider other)
        {
            // Needs a normal trigger first. For example, after Start (None) a critical incorrect
            // hit is ignored. After a correct hit (Correct), the same hit sets CriticalIncorrect
            // and freezes time.
            if (state != TeachingPosition.None)
            {
                state = TeachingPosition.CriticalCorrect;
                Singleton<TimeManager>.Instance.TimeModifier = 1;

                Hand.StopClicking();
                // Re-entering the same object doesn't add it twice.
                if (!catchedObjects.Contains(other.gameObject))
                {
                    catchedObjects.Add(other.gameObject);
                }
            }
        }
        void criticalIncorrectTriggerActivated(Collider other)
        {
            if (state != TeachingPosition.None)
            {
                state = TeachingPosition.CriticalIncorrect;
                // A modifier of 0 halts time until a critical correct trigger or End sets it back
                // to 1.
                Singleton<TimeManager>.Instance.TimeModifier = 0;

                Hand.StartClicking(BoosterType.Undefined, 0.3f);
            }
        }

    }
}
