/*
 * Runs the third teaching step, which starts on level 0 once scenario 2 has completed. Under a
 * "PASS THE SHUTTLE" prompt, one CompositeItem holds three parts: a sequence that spawns a
 * SpaceShip at TimeModifier 3 and then fourteen meteors at 1, a sequence that waits for the
 * SpaceShip to pass, and an EventWaiter registered for CreepPassEvent. After the composite, the
 * step waits until the big creep's BombDefence stops showing, then ends the triggers and clears
 * the hand's clicking and text.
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

    public class TeachingStorylineScenario03 : StorylineScenario
    {
        public const int ID = 3;
        private readonly List<IStorylineCriterion> storylineCriteria = new List<IStorylineCriterion>();
        public TeachingStorylineScenario03()
        {
            this.storylineCriteria.Add(new StorylineCritreion_LevelDependent(0));
            // Using TeachingStorylineScenario02.ID means a renumbered scenario 2 is followed here
            // without further edits.
            this.storylineCriteria.Add(new StorylineCriterion_CompleteStorylineScenario(TeachingStorylineScenario02.ID));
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
            // The EventWaiter is given 15, registered for CreepPassEvent, and placed as the
            // composite's third part. A new instance is made on each GenerateScenarioItems call,
            // so nothing in it is shared between generated item lists.
            EventWaiter eventWaiter = new EventWaiter(15);
            eventWaiter.AddGlobalEvent<CreepPassEvent>();

            List<ISyncScenarioItem> generatedItems = new List<ISyncScenarioItem>();
            
            generatedItems.Add(new ActionScenarioItem(() =>
            {
                TeachingTriggersController.Instance.Hand.ShowText("PASS THE SHUTTLE", 0.3f);
            }));
            // In the second branch, a SpaceShip CreepPassEvent is followed by a TimeModifier reset
            // to 1. That makes it a second place, besides the action after the 0.4 wait, where
            // speed returns to normal.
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
                                                // TimeModifier 3 holds only across the 0.4 wait
                                                // below, because the next action sets it back to 1
                                                // before any meteor spawns. The triggers started
                                                // here are ended only in the closing action.
                                                Singleton<TimeManager>.Instance.TimeModifier = 3f;
                                                TeachingTriggersController.Instance.Start();
                                                
                                                int position = 30;
                                                Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.SpaceShip, position, 4f, 0.9f);
                                            }),
                                        new TimeWaiterScenarioItem(0.4f, true),
                                        new ActionScenarioItem(
                                            () =>
                                                {
                                                    // All fourteen meteors spawn in one action at
                                                    // TimeModifier 1. Each takes a different
                                                    // second-argument value, and the remaining arguments
                                                    // match the SpaceShip spawn.
                                                    Singleton<TimeManager>.Instance.TimeModifier = 1f;

                                                    Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 68, 4, 0.9f);
                                                    Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 70, 4, 0.9f);
                                                    Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 0, 4, 0.9f);
                                                    Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 4, 4, 0.9f);
                                                    Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 16, 4, 0.9f);
                                                    Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 18, 4, 0.9f);
                                                    Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 24, 4, 0.9f);
                                                    Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 32, 4, 0.9f);
                                                    Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 34, 4, 0.9f);
                                                    Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 36, 4, 0.9f);
                                                    Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 40, 4, 0.9f);
                                                    Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 52, 4, 0.9f);
                                                    Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 54, 4, 0.9f);
                                                    Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 60, 4, 0.9f);
                                                })
                                    }),
                            new SyncScenario(
                                new ISyncScenarioItem[]
                                    {
                                        new GlobalEventConditionWaiter<CreepPassEvent>(e => e.CreepType == CreepType.SpaceShip),
                                        new ActionScenarioItem(() => { Singleton<TimeManager>.Instance.TimeModifier = 1f; })
                                    }),
                            eventWaiter
                        }));
            // The lambda reads Game.GameController.BigCreep.BombDefence anew on every evaluation,
            // so it reflects the defence's current state rather than its state when the items were
            // built.
            generatedItems.Add(new SimpleConditionWaiter(() => !Singleton<Game>.Instance.GameController.BigCreep.BombDefence.IsShowing));

            // This is the normal end: the triggers started in the first branch are ended and the
            // clicking and text are cleared, while the hand itself stays visible.
            generatedItems.Add(new ActionScenarioItem(() =>
                {
                    TeachingTriggersController.Instance.End();
                    TeachingTriggersController.Instance.Hand.StopClicking();
                    TeachingTriggersController.Instance.Hand.HideText(0.3f);
                }));

            return generatedItems;
        }

        /// <summary>
        /// Interrupt cleanup also forces TimeModifier to 1, which covers an interrupt during the
        /// 0.4 stretch at 3, and it hides the hand.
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
