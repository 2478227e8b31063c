/*
 * Drives the teaching scenarios as a storyline manager whose completion is one shared flag rather
 * than per-scenario records. DeclareTeachingScenarios registers the five teaching scenarios. Clear
 * stops whatever is running, lets each scenario undo its side effects and reinitializes.
 * EndTeaching sets the flag that IsDone and IsEnded read.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Storyline;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.Levels.Waves;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies;
using Assets.Scripts.Scenes.MainScene.Teaching;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Storyline

{
    public class TeachingStorylineManager : AbstractStorylineScenariosManager<TeachingStorylineManager>
    {
        public const string TapToRotateText = "TAP TO ROTATE";
        public const string TapToDefendText = "BLOCK METEORS";
        public const string TapToPassText = "PASS THE SHUTTLE";
        public const string TapOnBoosterText = "ACTIVATE SHIELD";
        public const string WellDoneText = "WELL DONE!";

        private const string DoneKey = "UseBoosterDefence";

        public FakeSpawnStrategy FakeSpawnStrategy;

        protected override void Awake()
        {
            base.Awake();

            // Wraps the spawn strategy of the first level's infinity wave, so Levels must hold at
            // least one entry when Awake runs.
            FakeSpawnStrategy = new FakeSpawnStrategy(PrefabSingleton<
                LevelsController, 
                LevelsController.PrefabPath>.Instance.Levels[0].InfinityWave.SpawnStrategy);
        }

        public void Clear()
        {
            foreach (var scenario in activeScenarios)
            {
                scenario.Value.Stop();
                // The declared scenario for each running one gets AfterInterrupt, so scenarios
                // such as 05 restore time and hide the teaching hand before state is reset.
                StorylineScenariosDeclaration.ScenariosDeclaration[scenario.Key].AfterInterrupt();
            }

            availableScenarios.Clear();
            completeScenarios.Clear();

            Initialize();
        }

        public void EndTeaching()
        {
            TeachingDoneIds.Instanse.Add(DoneKey);
        }

        public bool IsEnded()
        {
            return TeachingDoneIds.Instanse.Contains(DoneKey);
        }

        /// <summary>
        /// The id is ignored: once DoneKey is stored, every scenario reports done, and before that
        /// none does.
        /// </summary>
        public override bool IsDone(int scenarioId)
        {
            return IsEnded();
        }

        /// <summary>
        /// Left empty, so finishing a single scenario is not persisted; only EndTeaching records
        /// completion.
        /// </summary>
        public override void SaveAsDone(int scenarioId) { }

        public static void DeclareTeachingScenarios()
        {
            StorylineScenariosDeclaration.AddScenarioDeclaration(new TeachingStorylineScenario01());
            StorylineScenariosDeclaration.AddScenarioDeclaration(new TeachingStorylineScenario02());
            StorylineScenariosDeclaration.AddScenarioDeclaration(new TeachingStorylineScenario03());
            StorylineScenariosDeclaration.AddScenarioDeclaration(new TeachingStorylineScenario04());
            StorylineScenariosDeclaration.AddScenarioDeclaration(new TeachingStorylineScenario05());
        }
    }
}
