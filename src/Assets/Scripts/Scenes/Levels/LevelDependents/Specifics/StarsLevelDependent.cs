/*
 * Shows the stars earned on the current level through a StarsCollection and hides itself on
 * unplayable levels. The level is stored so that OnEnable can refresh the display when the object
 * is activated again.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.Scenes.Stars;
using Assets.Scripts.CommonImpl.Players.Statistics;

namespace Assets.Scripts.Scenes.Levels.LevelDependents.Specifics
{
    [RequireComponent(typeof(StarsCollection))]
	public class StarsLevelDependent : ComponentLevelDependent<StarsCollection>
    {
        /// <summary>
        /// Stays 0 until the first OnLevelChanged, so an earlier OnEnable shows level 0.
        /// </summary>
        private int currentLevel;
        public override void OnLevelChanged(int level, bool changed)
        {
            currentLevel = level;
            changeText();
        }

        private void OnEnable()
        {
            changeText();
        }

        private void changeText()
        {
            if (!PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.IsPlayableLevel(currentLevel))
            {
                gameObject.SetActive(false);
                return;
            }

            // If the object was inactive, this activation can run OnEnable, which calls changeText
            // again before the value below is set.
            gameObject.SetActive(true);
            Component.SetValue(Singleton<Game>.Instance.Player.LevelResults[currentLevel][LevelStatisticKey.StarsCount]);
        }
    }
}
