/*
 * Shows or hides a UI widget's object by the same rule as IconLevelDependent: the level must be
 * playable and its lock state must equal OnLocked.
 */
using UnityEngine;
using Assets.Scripts.CommonImpl.Players;
using Assets.ArgoFramework.Scripts.Core.Singletons;

namespace Assets.Scripts.Scenes.Levels.LevelDependents.LockingDependents
{
    [RequireComponent(typeof(UIWidget))]
    public class LockingDepenentLevelDependent : ComponentLevelDependent<UIWidget>
    {
        public bool OnLocked;

        public override void OnLevelChanged(int level, bool changed)
        {
            // The widget comes from GetComponent on this object, so this call also deactivates the
            // dependent itself.
            Component.gameObject.SetActive(PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.IsPlayableLevel(level) &&
                OnLocked == !Singleton<Game>.Instance.Player.IsSatisfy(level));
        }
    }
}
