/*
 * Decides whether a level-specific storyline step applies: the session must be started, the mode
 * must be Infinity, and the shared player's current level must equal the number given at
 * construction.
 */
using Assets.ArgoFramework.Scripts.Core.Storyline;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.Levels;
using System.Collections.Generic;
using Assets.Scripts.CommonImpl.Storyline.Criterions;

namespace Assets.Scripts.CommonImpl.Storyline.Criterions
{
    public class StorylineCritreion_LevelDependent : IStorylineCriterion
    {
        readonly int levelNumber;

        public StorylineCritreion_LevelDependent(int levelNumber)
        {
            this.levelNumber = levelNumber;
        }

        /// <summary>
        /// For example, with levelNumber 3 this is true only while a started Infinity session has
        /// SharedPlayer.CurrentLevel at 3. Any other mode, state or level gives false.
        /// </summary>
        public bool IsCriterion()
        {
            return
                Singleton<Game>.Instance.SessionState == SessionState.Started &&
                Singleton<Game>.Instance.GameMode == GameMode.Infinity &&
                SharedPlayer.CurrentLevel == levelNumber;
        }

        /// <summary>
        /// Returns a new list holding one new StorylineCriterionCondition_GameStarted on each call,
        /// so callers never share listener state between calls.
        /// </summary>
        public List<IStorylineCriterionCondition> GetConditions()
        {
            List<IStorylineCriterionCondition> conditions = new List<IStorylineCriterionCondition>();
            conditions.Add(new StorylineCriterionCondition_GameStarted());
            return conditions;
        }
    }
}
