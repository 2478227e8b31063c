/*
 * Runs the first teaching step: the teaching hand is shown with a "TAP TO ROTATE" prompt and a
 * clicking animation, three MoveGateEvent raises are awaited, and then the clicking stops and the
 * prompt fades out. Its only start criterion is the level-dependent one with 0, and AfterInterrupt
 * undoes the hand changes if the step is cut short.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Storyline;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.Scripts.Scenes.MainScene.Teaching;
using Assets.Scripts.CommonImpl.Storyline.Criterions;

namespace Assets.ArgoFramework.Scripts.Core.Storyline
{
    public class TeachingStorylineScenario01 : StorylineScenario
    {
        /// <summary>
        /// StorylineScenariosDeclaration keys this scenario by this value, and
        /// TeachingStorylineScenario02's start criterion names it.
        /// </summary>
        public const int ID = 1;

        readonly List<IStorylineCriterion> storylineCriteria = new List<IStorylineCriterion>()
        {
            new StorylineCritreion_LevelDependent(0)
        };

        public TeachingStorylineScenario01()
        {
        }

        public override int GetId()
        {
            return ID;
        }

        public override int[] UsedDialogs()
        {
            return new int[0];
        }

        public override List<IStorylineCriterion> GetStartCriterions()
        {
            return storylineCriteria;
        }

		protected override List<ISyncScenarioItem> GenerateScenarioItems()
        {
            List<ISyncScenarioItem> scripts = new List<ISyncScenarioItem>();

            scripts.Add(new ActionScenarioItem(() =>
            {
                TeachingTriggersController.Instance.Hand.SetPosition(BoosterType.Undefined);
                TeachingTriggersController.Instance.Hand.ShowHand();
                TeachingTriggersController.Instance.Hand.ShowText("TAP TO ROTATE", 0.3f, EaseType.CubicOut);
                TeachingTriggersController.Instance.Hand.StartClicking(BoosterType.Undefined, 1f);
            }));

            // Each waiter accepts any MoveGateEvent, so these three waiters need three gate moves,
            // whatever the events contain.
            scripts.Add(new GlobalEventConditionWaiter<MoveGateEvent>((e) => true ));
            scripts.Add(new GlobalEventConditionWaiter<MoveGateEvent>((e) => true ));
            scripts.Add(new GlobalEventConditionWaiter<MoveGateEvent>((e) => true ));

            // On normal completion the hand is not hidden; only AfterInterrupt calls HideHand.
            scripts.Add(new ActionScenarioItem(() =>
            {
                TeachingTriggersController.Instance.Hand.StopClicking();
                TeachingTriggersController.Instance.Hand.HideText(0.3f, EaseType.CubicIn);
            }));

            return scripts;
        }

        /// <summary>
        /// base.AfterInterrupt runs first. Then the hand's clicking, text and visibility are all
        /// reset, because an interrupt can arrive while any of them is active.
        /// </summary>
        public override void AfterInterrupt()
        {
            base.AfterInterrupt();
            TeachingTriggersController.Instance.Hand.StopClicking();
            TeachingTriggersController.Instance.Hand.HideText(0.3f, EaseType.CubicIn);
            TeachingTriggersController.Instance.Hand.HideHand();
        }
    }
}
