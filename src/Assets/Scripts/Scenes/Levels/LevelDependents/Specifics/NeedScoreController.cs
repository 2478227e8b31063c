/*
 * Writes the required star count of a newly selected playable level into the Score label.
 */
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Players;

namespace Assets.Scripts.Scenes.Levels.LevelDependents.Specifics
{
    public class NeedScoreController : LevelDependent
    {
        public UILabel Score;

        public override void OnLevelChanged(int level, bool changed)
        {
            if (!changed) return;
            // An unplayable level leaves the previous text in place.
            if (!PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.IsPlayableLevel(level)) return;

            Score.text = PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Levels[level].Condition.NeedStars.ToString();
        }
    }
}
