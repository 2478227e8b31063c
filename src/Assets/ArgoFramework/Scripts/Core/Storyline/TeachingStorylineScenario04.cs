/*
 * Runs the fourth teaching step, which starts on level 0 once scenario 3 has completed. After an
 * "ACTIVATE SHIELD" prompt, eight meteors spawn, and after a 2.6 wait the player gets a
 * BombDefence-and-Defence pack, the boosters menu is prepared and the teaching manager is told to
 * end teaching. The menu is then shown and TimeModifier is set to 0 while the hand points at
 * BombDefence. Speed returns only after that booster is clicked and the big creep's disposable
 * bomb defence shows.
 */
namespace Assets.ArgoFramework.Scripts.Core.Storyline
{
    using System.Collections.Generic;

    using Assets.ArgoFramework.Scripts.Core.Singletons;
    using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
    using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
    using Assets.ArgoFramework.Scripts.Core.Tween;
    using Assets.Scripts.CommonImpl.Players;
    using Assets.Scripts.CommonImpl.Storyline;
    using Assets.Scripts.CommonImpl.Storyline.Criterions;
    using Assets.Scripts.CommonImpl.Storyline.Scenarios;
    using Assets.Scripts.Scenes;
    using Assets.Scripts.Scenes.Levels;
    using Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching;
    using Assets.Scripts.Scenes.MainScene.Boosters.Packs;
    using Assets.Scripts.Scenes.MainScene.Teaching;

    public class TeachingStorylineScenario04 : StorylineScenario
    {
        public const int ID = 4;
        private readonly List<IStorylineCriterion> storylineCriteria = new List<IStorylineCriterion>();
        public TeachingStorylineScenario04()
        {
            this.storylineCriteria.Add(new StorylineCritreion_LevelDependent(0));
            this.storylineCriteria.Add(new StorylineCriterion_CompleteStorylineScenario(TeachingStorylineScenario03.ID));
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
            // As in scenario 3, this EventWaiter is built on each call and placed as the
            // composite's second part, here with 8.
            EventWaiter eventWaiter = new EventWaiter(8);
            eventWaiter.AddGlobalEvent<CreepPassEvent>();

            List<ISyncScenarioItem> generatedItems = new List<ISyncScenarioItem>();
            
            generatedItems.Add(
                new ActionScenarioItem(
                    () =>
                    {
                        TeachingTriggersController.Instance.Hand.ShowText("ACTIVATE SHIELD", 0.3f);
                    }));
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
                                                // These eight positions are a subset of scenario 3's
                                                // fourteen; 70, 16, 18, 34, 52 and 60 are left out.
                                                Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 68, 4, 0.9f);
                                                Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 0, 4, 0.9f);
                                                Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 4, 4, 0.9f);
                                                Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 24, 4, 0.9f);
                                                Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 32, 4, 0.9f);
                                                Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 36, 4, 0.9f);
                                                Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 40, 4, 0.9f);
                                                Singleton<TeachingStorylineManager>.Instance.FakeSpawnStrategy.Spawn(CreepType.Meteor, 54, 4, 0.9f);
                                            }),
                                        new TimeWaiterScenarioItem(2.6f, true),
                                        new ActionScenarioItem(
                                            () =>
                                            {
                                                // PrepareGame runs after Append, so the pack is
                                                // already in Player.Boosters when it does.
                                                // EndTeaching is called here, mid-step, while the
                                                // rest of this scenario still goes on.
                                                Player.BoostersCollection playerBoosters = Singleton<Game>.Instance.Player.Boosters;
                                                playerBoosters.Append(new BoosterPackInfo { BoosterTypes = new List<BoosterType> { BoosterType.BombDefence, BoosterType.Defence }, Count = 1 });
                                                Singleton<Game>.Instance.GameController.BoostersMenu.PrepareGame();
                                                Singleton<TeachingStorylineManager>.Instance.EndTeaching();
                                            }),
                                        Singleton<Game>.Instance.GameController.BoostersMenu.ShowScenario(),
                                        new ActionScenarioItem(
                                            () =>
                                            {
                                                // BombDefence clicking is enabled before the hand
                                                // points at it. TimeModifier 0 stays in force
                                                // through the click wait and the disposable-defence
                                                // wait that follow. On this path the only reset is
                                                // the action after the 0.3 wait, and AfterInterrupt
                                                // resets it if the step is cut short.
                                                Singleton<Game>.Instance.GameController.BoostersMenu.EnableClicking(BoosterType.BombDefence, true);
                                                TeachingTriggersController.Instance.Hand.StartClicking(BoosterType.BombDefence);
                                                Singleton<TimeManager>.Instance.TimeModifier = 0f;
                                            }),
                                        new GlobalEventConditionWaiter<TeachingClickEvent>(e => e.BoosterType == BoosterType.BombDefence),
                                        new ActionScenarioItem(() => { TeachingTriggersController.Instance.Hand.StopClicking(); }),
                                        new SimpleConditionWaiter(() => Singleton<Game>.Instance.GameController.BigCreep.BombDisposableDefence.IsShowing),
                                        new TimeWaiterScenarioItem(0.3f, true),
                                        new ActionScenarioItem(() => { Singleton<TimeManager>.Instance.TimeModifier = 1f; })
                                    }),
                            eventWaiter
                        }));
            // This waits on BombDefence, a different property from the BombDisposableDefence
            // checked inside the composite.
            generatedItems.Add(new SimpleConditionWaiter(() => !Singleton<Game>.Instance.GameController.BigCreep.BombDefence.IsShowing));
            // The normal end only hides the text, because clicking was already stopped right after
            // the booster click.
            generatedItems.Add(new ActionScenarioItem(() =>
                {
                    TeachingTriggersController.Instance.Hand.HideText(0.3f);
                }));

            return generatedItems;
        }

        /// <summary>
        /// This is the same cleanup as in the earlier steps. The TimeModifier reset matters most
        /// here, since this step holds it at 0 until the booster is clicked.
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
