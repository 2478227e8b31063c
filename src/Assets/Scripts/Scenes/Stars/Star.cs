/*
 * Holds a star's sprite and the two states it switches between.
 */
using UnityEngine;

namespace Assets.Scripts.Scenes.Stars
{
    public class Star : MonoBehaviour
    {
        public StarState ScoredStar;
        public StarState NotScoredStar;

        public UISprite Sprite;
    }
}
