/*
 * Shows a count as a row of stars: the first stars get the scored sprite and the rest get the
 * not-scored one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Scenes.Stars
{
    public class StarsCollection : MonoBehaviour
    {
        public List<Star> Stars; 

        public void SetValue(long value)
        {
            for (int i = 0; i < Stars.Count; i++)
            {
                // With value 3 and five stars, indices 0–2 are scored and 3–4 are not; zero or a
                // negative value leaves every star unscored.
                if (i < value)
                {
                    Stars[i].Sprite.spriteName = Stars[i].ScoredStar.SpriteName;
                }
                else
                {
                    Stars[i].Sprite.spriteName = Stars[i].NotScoredStar.SpriteName;
                }
            }
        }
    }
}
