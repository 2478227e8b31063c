/*
 * Drives a tutorial prompt's label and input locker during a paused teaching step. Awake builds
 * two reusable animations: a show item that fades the label in and moves it to LabelShowedPos, and
 * a hide item that slides it to LabelHiddenPos. PrepareTeaching stops both animations and resets
 * the label and locker before a step. SetText then runs a coroutine that shows the text, pauses
 * the game and points the hand at the booster. It waits for a matching TeachingClickEvent, whose
 * handler unpauses the game, re-enables the locker and plays the hide animation.
 */
using System.Collections;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.Scripts.Scenes.MainScene.Teaching;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching
{
    public class TeachingWaveConditionView : MonoBehaviour
    {
        #region Editor fields

        public UILabel Label;

        public Collider Locker;

        public Vector3 LabelShowedPos;

        public Vector3 LabelHiddenPos;
        
        #endregion

        private ISyncScenarioItem _showItem;
        private ISyncScenarioItem _hideItem;

        #region Unity methods

        private void Awake()
        {
            // The label starts invisible so nothing shows before the show animation fades it to
            // full alpha.
            Label.alpha = 0f;
            // The 0.2 s fade and the 0.4 s BackOut move are grouped into one item, so callers
            // play, stop and wait on them as a single unit.
            _showItem = new CompositeItem(
                new SyncScenario(
                    new AlphaTween(Label, 1f, 0.2f)),
                new MoveTween(Label, LabelShowedPos, 0.4f, EaseType.BackOut));
            _hideItem = new MoveTween(Label, LabelHiddenPos, 0.2f, EaseType.SineOut);
        }

        #endregion

        public void PrepareTeaching(bool isDone)
        {
            // The locker collider is enabled only for a step still to be taught; a step already
            // done leaves it off.
            Locker.enabled = !isDone;
            Label.alpha = 0f;
            // Both animations are stopped before the position is reset, so a running tween cannot
            // move the label away from LabelHiddenPos afterwards.
            _hideItem.Stop();
            _showItem.Stop();
            Label.transform.localPosition = LabelHiddenPos;
        }

        public void EndTeaching()
        {
            Locker.enabled = false;
            Label.alpha = 0f;
        }

        public void SetText(TeachingText text)
        {
            StartCoroutine(setTextEnumerator(text));
        }

        private IEnumerator setTextEnumerator(TeachingText text)
        {
            // A hide slide still running from the previous step is stopped so that it and the show
            // move do not both drive the label's position.
            if (((ISyncOperation)_hideItem).IsComplete() == false)
            {
                _hideItem.Stop();
            }
            Label.text = text.Text;
            // The game stays paused from here until the matching click arrives in the handler
            // below.
            Singleton<Game>.Instance.GameController.SetPause(true);
            // Input is unlocked and the hand shown only after the show animation has finished.
            yield return this.WaitOperations(_showItem.PlayAndReturnSelf());
            // Turning the locker off lets the player click while the prompt is up; it is turned
            // back on once the expected click arrives.
            Locker.enabled = false;
            BoosterBase booster = null;
            if (text.BoosterType != BoosterType.Undefined)
            {
                booster = Singleton<Game>.Instance.GameController.BoostersMenu.Boosters.Find(b => b.BoosterType == text.BoosterType);
                booster.StartBlink();
            }
            // The hand is moved to the default position only when it was hidden; a hand already
            // shown keeps its place before StartClicking gets the booster type.
            if (TeachingTriggersController.Instance.Hand.IsShown == false)
            {
                TeachingTriggersController.Instance.Hand.SetPosition(BoosterType.Undefined);
            }
            TeachingTriggersController.Instance.Hand.ShowHand();
            TeachingTriggersController.Instance.Hand.StartClicking(text.BoosterType, 0.3f);
            // The predicate runs for each TeachingClickEvent, and returning true ends the wait.
            // Clicks for another booster type return false and leave the game paused. With
            // BoosterType.Undefined the lookup above is skipped and booster stays null, which is
            // why StopBlink is guarded.
            new SyncScenario(
                new GlobalEventConditionWaiter<TeachingClickEvent>(
                    e =>
                    {
                        var result = e.BoosterType == text.BoosterType;
                        if (result)
                        {
                            TeachingTriggersController.Instance.Hand.StopClicking();
                            TeachingTriggersController.Instance.Hand.HideHand();
                            Singleton<Game>.Instance.GameController.SetPause(false);
                            Locker.enabled = true;
                            if (booster != null)
                            {
                                booster.StopBlink();
                            }
                            _hideItem.Play();
                        }
                        return result;
                    }))
                    .Play();
        }
    }
}
