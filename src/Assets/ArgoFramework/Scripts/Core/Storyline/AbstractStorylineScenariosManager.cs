/*
 * Tracks each declared scenario ID in one of three sets: available (waiting for its start
 * criteria), active (a running SyncScenario) or complete. Initialize must run first. It rebuilds
 * every condition listener, and each listener calls OnStorylineCondition by name on this
 * gameObject, which rechecks all available scenarios. The done flags live in PlayerPrefs, one key
 * per ID.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Storyline
{
    /// <summary>
    /// Runs the declared scenarios: each one not done yet is available, and starts as soon as all its start
    /// criteria hold (checked at Initialize and whenever one of their conditions fires). A scenario that
    /// plays to its end is complete, saved as done and announced by StorylineScenarioCompleteEvent.
    /// </summary>
    public abstract class AbstractStorylineScenariosManager<T> : Singleton<T>, IStorylineScenariosManager
        where T : SingletonImpl
    {
        /// <summary>
        /// An ID moves from available to active when its criteria hold, and to complete when it
        /// plays to its end.
        /// </summary>
        protected readonly Dictionary<int, SyncScenario> activeScenarios = new Dictionary<int, SyncScenario>();
        protected readonly List<int> availableScenarios = new List<int>();
        protected readonly List<int> completeScenarios = new List<int>();
        private readonly List<IStorylineCriterionCondition> conditions = new List<IStorylineCriterionCondition>();

        protected override void Init(GameObject root)
        {
        }

        protected virtual void Awake()
        {
        }

        public void Initialize()
        {
            // Old listeners are stopped and cleared first, so calling Initialize again does not
            // subscribe twice.
            conditions.ForEach(condition => condition.StopConditionListening());
            conditions.Clear();
            // The keys are copied because removing entries while enumerating the dictionary would
            // throw.
            foreach (var id in new List<int>(activeScenarios.Keys))
            {
                if (activeScenarios[id].IsComplete())
                {
                    activeScenarios.Remove(id);
                }
            }
            // The Contains checks keep repeated Initialize calls from adding an ID twice.
            foreach (var id in StorylineScenariosDeclaration.ScenariosDeclaration.Keys)
            {
                if (IsDone(id))
                {
                    if (!completeScenarios.Contains(id))
                    {
                        completeScenarios.Add(id);
                    }
                }
                else if (!activeScenarios.ContainsKey(id) && !availableScenarios.Contains(id))
                {
                    availableScenarios.Add(id);
                }
            }
            // Only available scenarios get listeners. Every condition of every start criterion is
            // watched.
            foreach (var id in availableScenarios)
            {
                foreach (var criterion in StorylineScenariosDeclaration.ScenariosDeclaration[id].GetStartCriterions())
                {
                    foreach (var condition in criterion.GetConditions())
                    {
                        // The callback targets the method by its name, so renaming
                        // OnStorylineCondition breaks every trigger.
                        condition.StartConditionListening(new Callback(gameObject, "OnStorylineCondition"));
                        conditions.Add(condition);
                    }
                }
            }
            StartReadyScenarios();
        }

        public bool IsStorylineScenarioComplete(int scenarioId)
        {
            return completeScenarios.Contains(scenarioId);
        }

        public bool IsStorylineScenarioActive(int scenarioId)
        {
            // Entries stay in the dictionary until Complete or Initialize removes them, so
            // IsComplete is checked as well.
            return activeScenarios.ContainsKey(scenarioId) && !activeScenarios[scenarioId].IsComplete();
        }

        public bool IsStorylineScenarioShouldBeStarted(int scenarioId)
        {
            // TrueForAll on an empty list is true, so a scenario with no criteria starts at the
            // first check.
            return availableScenarios.Contains(scenarioId) && StorylineScenariosDeclaration.ScenariosDeclaration[scenarioId]
                .GetStartCriterions().TrueForAll(criterion => criterion.IsCriterion());
        }

        public virtual bool IsDone(int scenarioId)
        {
            // A missing key reads 0, which means not done.
            return PlayerPrefs.GetInt(DoneKey(scenarioId), 0) == 1;
        }

        public virtual void SaveAsDone(int scenarioId)
        {
            PlayerPrefs.SetInt(DoneKey(scenarioId), 1);
            // Saving at once keeps the done flag even if the app is killed later.
            PlayerPrefs.Save();
        }

        private static string DoneKey(int scenarioId)
        {
            // For example, scenario 7 is stored under "StorylineScenarioDone_7".
            return "StorylineScenarioDone_" + scenarioId;
        }

        private void OnStorylineCondition(string conditionName)
        {
            StartReadyScenarios();
        }

        private void StartReadyScenarios()
        {
            // The loop iterates over a snapshot, because started IDs are removed from the list
            // inside it.
            foreach (var id in availableScenarios.ToArray())
            {
                if (!IsStorylineScenarioShouldBeStarted(id))
                {
                    continue;
                }
                // The ID is removed before Play, so a condition firing during Play cannot start
                // the same scenario again.
                availableScenarios.Remove(id);
                var scenarioId = id;
                var scenario = new SyncScenario(StorylineScenariosDeclaration.ScenariosDeclaration[id].CreateScenarioItems(),
                    (played, force) =>
                    {
                        // A forced end skips Complete. The scenario is not saved as done, and its
                        // entry stays in activeScenarios.
                        if (!force)
                        {
                            Complete(scenarioId);
                        }
                    });
                // The entry is stored before Play, so the scenario counts as active during Play. A
                // Complete that runs during Play then finds the entry to remove.
                activeScenarios[id] = scenario;
                scenario.Play();
            }
        }

        private void Complete(int scenarioId)
        {
            // The state is updated and saved before the event is raised, so listeners see the
            // scenario as complete.
            activeScenarios.Remove(scenarioId);
            completeScenarios.Add(scenarioId);
            SaveAsDone(scenarioId);
            GlobalEventManager.Instance.Raise(new StorylineScenarioCompleteEvent(scenarioId));
        }
    }
}
