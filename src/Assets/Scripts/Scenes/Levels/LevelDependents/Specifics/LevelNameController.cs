/*
 * Shows the one-based number of SharedPlayer.CurrentLevel and ignores the level argument, so index
 * 0 is shown as 1.
 */
using UnityEngine;
using Assets.Scripts.CommonImpl.Players;

namespace Assets.Scripts.Scenes.Levels.LevelDependents.Specifics
{
    [RequireComponent(typeof(UILabel))]
    public class LevelNameController : ComponentLevelDependent<UILabel>
    {
        public override void OnLevelChanged(int level, bool changed)
        {
            Component.text = (SharedPlayer.CurrentLevel + 1).ToString();
        }
    }
}
