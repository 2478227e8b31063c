using System;

namespace Assets.Scripts.Scenes.Stars
{
    [Serializable]
    public class StarState
    {
        public string SpriteName;
    }
}
