/*
 * Makes an icon button available only for playable levels whose lock state matches OnLocked.
 */
using UnityEngine;
using Assets.Scripts.CommonImpl.Players;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonUIImpl.Buttons;

namespace Assets.Scripts.Scenes.Levels.LevelDependents.LockingDependents
{
    [RequireComponent(typeof(IconButton))]
    public class IconLevelDependent : ComponentLevelDependent<IconButton>
    {
        public bool OnLocked;

        public override void OnLevelChanged(int level, bool changed)
        {
            // With OnLocked true, the icon is available on levels the player has not yet
            // satisfied; with OnLocked false, it is available on satisfied ones.
            Component.IsAvailable = PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.IsPlayableLevel(level) &&
                OnLocked == !Singleton<Game>.Instance.Player.IsSatisfy(level);
        }
    }
}
