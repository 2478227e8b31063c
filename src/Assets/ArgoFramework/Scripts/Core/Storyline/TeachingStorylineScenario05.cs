/*
 * Runs the shield-booster teaching step as an ordered list of scenario items. It shows a prompt,
 * then enables and points at the Defence booster with game time stopped. It waits for that click,
 * praises the player and resumes time, then waits for a gate move and hides the text. Last, it
 * logs and reports teaching completion. AfterInterrupt undoes the time and hand changes when the
 * sequence is cut short.
 */
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.Scripts.CommonImpl.Analytics.AnalyticsModules;
using Assets.Scripts.CommonImpl.Storyline.Criterions;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching;
using Assets.Scripts.Scenes.MainScene.Teaching;

namespace Assets.ArgoFramework.Scripts.Core.Storyline
{
    public class TeachingStorylineScenario05 : StorylineScenario
    {
        /// <summary>
        /// Returned by GetId; other scenarios can refer to this one by its id, just as this one
        /// names scenario 4 in its criteria.
        /// </summary>
        public const int ID = 5;

        /// <summary>
        /// Built once per instance, and GetStartCriterions returns this same list each time, so a
        /// caller that changes it changes this scenario's criteria.
        /// </summary>
        private readonly List<IStorylineCriterion> storylineCriteria = new List<IStorylineCriterion>
        {
            new StorylineCritreion_LevelDependent(0),
            new StorylineCriterion_CompleteStorylineScenario(4)
        };

        public override int GetId()
        {
            return ID;
        }

        public override int[] UsedDialogs()
        {
            return new int[] { };
        }

        public override List<IStorylineCriterion> GetStartCriterions()
        {
            return storylineCriteria;
        }

        protected override List<ISyncScenarioItem> GenerateScenarioItems()
        {
            List<ISyncScenarioItem> scenarioItems = new List<ISyncScenarioItem>();

            scenarioItems.Add(new ActionScenarioItem(delegate {
                TeachingTriggersController.Instance.Hand.ShowText("ACTIVATE SHIELD", .3f, EaseType.CubicOut);
            }));

            scenarioItems.Add(new ActionScenarioItem(delegate
            {
                Singleton<Game>.Instance.GameController.BoostersMenu.EnableClicking(BoosterType.Defence, true);
                TeachingTriggersController.Instance.Hand.StartClicking(BoosterType.Defence, .3f);
                // Modifier 0 holds game time while the player is expected to tap. Two paths set it
                // back to 1: the step after the click, or AfterInterrupt.
                Singleton<TimeManager>.Instance.TimeModifier = 0;
            }));

            // Blocks the sequence until a teaching click arrives for the Defence booster; clicks
            // on other boosters do not advance it.
            scenarioItems.Add(new GlobalEventConditionWaiter<TeachingClickEvent>(e => e.BoosterType == BoosterType.Defence));

            scenarioItems.Add(new ActionScenarioItem(delegate
            {
                TeachingTriggersController.Instance.Hand.ShowText("WELL DONE!", 0, EaseType.CubicOut);
                TeachingTriggersController.Instance.Hand.StopClicking();
                TeachingTriggersController.Instance.Hand.HideHand();
                Singleton<TimeManager>.Instance.TimeModifier = 1;
            }));

            // The predicate accepts any MoveGateEvent, so no gate-move filtering happens here.
            scenarioItems.Add(new GlobalEventConditionWaiter<MoveGateEvent>(e => true, 1));

            // HideText's result is added as a step, so hiding plays in sequence before completion
            // is logged and reported.
            scenarioItems.Add(TeachingTriggersController.Instance.Hand.HideText(.3f, EaseType.CubicIn));

            scenarioItems.Add(new ActionScenarioItem(delegate {
                DebugController.LogError("Teaching Ended!");
            }));

            scenarioItems.Add(new ActionScenarioItem(delegate
            {
                AnalyticsModule<EngagementFunnelAnalyticsModule, EngagementFunnelAnalyticsEvent>.Instance.ProcessEvent(EngagementFunnelAnalyticsEvent.OnTeachingComplite);
            }));

            return scenarioItems;
        }

        public override void AfterInterrupt()
        {
            base.AfterInterrupt();

            // Restores normal time first, so an interrupt during the click wait cannot leave the
            // game at modifier 0.
            Singleton<TimeManager>.Instance.TimeModifier = 1;

            TeachingTriggersController.Instance.Hand.StopClicking();
            TeachingTriggersController.Instance.Hand.HideText(.3f, EaseType.CubicIn);
            TeachingTriggersController.Instance.Hand.HideHand();
        }
    }
}
