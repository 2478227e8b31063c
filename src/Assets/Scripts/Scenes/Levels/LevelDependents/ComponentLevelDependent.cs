/*
 * Base for level dependents that act on a component of type TComponent, fetched with GetComponent
 * on first use and then cached.
 */
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.LevelDependents
{
    public abstract class ComponentLevelDependent<TComponent> : LevelDependent where TComponent : Component
    {
        private TComponent component;

        public TComponent Component
        {
            get { return component ?? (component = GetComponent<TComponent>()); }
        }
    }
}
