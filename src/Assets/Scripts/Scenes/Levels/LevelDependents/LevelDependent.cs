/*
 * Base for behaviours that react to a change of the selected level.
 */
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.LevelDependents
{
    public abstract class LevelDependent : MonoBehaviour
    {
        public abstract void OnLevelChanged(int level, bool changed);
    }
}
