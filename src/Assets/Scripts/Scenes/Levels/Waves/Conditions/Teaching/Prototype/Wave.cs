/*
 * Serializable group of UI sprites that make up one wave entry.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching.Prototype
{
    [Serializable]
    public class Wave
    {
        public List<UISprite> Sprites;
    }
}
