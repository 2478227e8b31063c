/*
 * Shows the buy-level button only while the player has not satisfied the selected level, and then
 * writes that level's required star count into the optional label.
 */
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.Tracking;

namespace Assets.Scripts.Scenes.Levels.LevelDependents.Specifics
{
    [RequireComponent(typeof(BuyLevelButtonController))]
    public class BuyLevelLevelDependentController : ComponentLevelDependent<BuyLevelButtonController>
    {
        public UILabel NeedStarsLabel;

        public override void OnLevelChanged(int level, bool changed)
        {
            // Nothing is updated when the level did not change.
            if (!changed) return;

            if (!Singleton<Game>.Instance.Player.IsSatisfy(level))
            {
                gameObject.SetActive(true);
                if (NeedStarsLabel)
                {
                    // Assumes level is a valid index into Levels; no playability check is made
                    // here.
                    NeedStarsLabel.text = PrefabSingleton<LevelsController, LevelsController.PrefabPath>.
                        Instance.Levels[level].Condition.NeedStars.ToString();
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
