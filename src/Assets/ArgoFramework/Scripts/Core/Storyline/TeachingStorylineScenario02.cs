/*
 * Runs the second teaching step, which starts on level 0 once scenario 1 has completed. After a
 * "BLOCK METEORS" prompt, one CompositeItem holds two sequences. The first starts the teaching
 * triggers and spawns two meteors while TimeModifier is raised to 6. The second waits for two
 * meteor CreepPassEvent raises. Afterwards speed is set back to 1, the triggers end, and the
 * hand's clicking and text are cleared.
 */
namespace Assets.ArgoFramework.Scripts.Core.Storyline
{
    using System.Collections.Generic;

    using Assets.ArgoFramework.Scripts.Core.Singletons;
    using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
    using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
    using Assets.ArgoFramework.Scripts.Core.Tween;
    using Assets.Scripts.CommonImpl.Storyline;
    using Assets.Scripts.CommonImpl.Storyline.Criterions;
    using Assets.Scripts.CommonImpl.Storyline.Scenarios;
    using Assets.Scripts.Scenes;
    using Assets.Scripts.Scenes.Levels;
    using Assets.Scripts.Scenes.MainScene.Teaching;

    public class TeachingStorylineScenario02 : StorylineScenario
    {
        public const int ID = 2;
        private readonly List<IStorylineCriterion> storylineCriteria = new List<IStorylineCriterion>();
        public TeachingStorylineScenario02()
        {
            this.storylineCriteria.Add(new StorylineCritreion_LevelDependent(0));
            // The literal 1 is TeachingStorylineScenario01.ID, but it is not written through the
            // constant the later steps use, so the two values must be changed together.
            this.storylineCriteria.Add(new StorylineCriterion_CompleteStorylineScenario(1));
        }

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
            return this.storylineCriteria;
        }

        protected override List<ISyncScenarioItem> GenerateScenarioItems()
        {
            List<ISyncScenarioItem> generatedItems = new List<ISyncScenarioItem>();

            generatedItems.Add(new ActionScenarioItem(() =>
                {
                    // This step never calls ShowHand or SetPosition, so the text is shown on the
                    // hand in whatever state it already has.
                    TeachingTriggersController.Instance.Hand.ShowText("BLOCK METEORS", 0.3f);
                }));
            // The first branch does the spawning and timing, and the second waits for two meteor
            // passes and sets TimeModifier to 1 after the first. Speed is set to 1 in both
            // branches and again in the next action, so normal speed returns at whichever of these
            // is reached first.
            generatedItems.Add(
                new CompositeItem(
                    new ISyncScenarioItem[]
                        {
                            new SyncScenario(
                                new ISyncScenarioItem[]
                                    {
                                        new ActionScenarioItem(
                                            () =>
                                                {
                                                    TeachingTriggersController.Instance.Start();
                                                    // The first spawn passes 4 in the same argument slot
                                                    // that the next action names position (33).
                                                    // TimeModifier stays at 6 from here until the action
                                                    // after the 0.2 wait.
                                                    int num = 4;
                                                    Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, num, 4f, 0.9f);
                                                    Singleton<TimeManager>.Instance.TimeModifier = 6f;
                                                }),
                                        new TimeWaiterScenarioItem(0.1f, true),
                                        new ActionScenarioItem(
                                            () =>
                                                {
                                                    int position = 33;
                                                    Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, position, 4f, 0.9f);
                                                }),
                                        new TimeWaiterScenarioItem(0.2f, true),
                                        new ActionScenarioItem(() => { Singleton<TimeManager>.Instance.TimeModifier = 1f; })
                                    }),
                            new SyncScenario(
                                new ISyncScenarioItem[]
                                    {
                                        new GlobalEventConditionWaiter<CreepPassEvent>(e => e.CreepType == CreepType.Meteor),
                                        new ActionScenarioItem(() => { Singleton<TimeManager>.Instance.TimeModifier = 1f; }),
                                        new GlobalEventConditionWaiter<CreepPassEvent>(e => e.CreepType == CreepType.Meteor)
                                    })
                        }));

            // After the composite, TimeModifier is set to 1 once more, the triggers started inside
            // it are ended, and the hand's clicking and text are cleared; the hand stays visible.
            generatedItems.Add(new ActionScenarioItem(() =>
                {
                    Singleton<TimeManager>.Instance.TimeModifier = 1f;
                    TeachingTriggersController.Instance.End();
                    TeachingTriggersController.Instance.Hand.StopClicking();
                    TeachingTriggersController.Instance.Hand.HideText(0.3f);
                }));

            return generatedItems;
        }

        /// <summary>
        /// This repeats the normal-end cleanup, because an interrupt may come while TimeModifier is
        /// still 6 or the text is showing. It also hides the hand, which the normal path leaves
        /// shown.
        /// </summary>
        public override void AfterInterrupt()
        {
            base.AfterInterrupt();
            Singleton<TimeManager>.Instance.TimeModifier = 1f;
            TeachingTriggersController.Instance.Hand.StopClicking();
            TeachingTriggersController.Instance.Hand.HideText(0.3f);
            TeachingTriggersController.Instance.Hand.HideHand();
        }
    }
}
