/*
 * Computes, once per creep group, the fraction of the path from the space level to the defence
 * ring and from the catcher to that ring, and caches both on the group.
 */
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes.Levels;

// ReSharper disable AccessToStaticMemberViaDerivedType
// ReSharper disable StaticFieldInGenericType

namespace Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes
{
    public class RocketUtils
    {
        #region Fields

        // Процент пути который проходит крипер от уровня космоса до уровня цели
        public float PathPartFromSpaceToDefence;
        // Процент пути который проходит крипер от уровня Земли до уровня цели
        public float PathPartFromEarthToDefence;

        #endregion

        #region Methods

        public static void Initialize(BigCreep bigCreep, float radius)
        {
            initializeDirection(bigCreep, radius);
        }

        private static void initializeDirection(BigCreep bigCreep, float radius)
        {
            // A group that already has values keeps them, so later calls with another radius
            // change nothing.
            if (bigCreep.CurrentGroup.RocketUtils != null)
                return;
            var defences = bigCreep.CurrentGroup.Defences;
            float maxscaleX = 0;
            int maxWidth = 0;
            foreach (var t in defences)
            {
                foreach(var sprite in t.Views)
                {
                    if (maxscaleX < sprite.transform.lossyScale.x)
                        maxscaleX = sprite.transform.lossyScale.x;
                    if(maxWidth < sprite.Sprite.width)
                        maxWidth = sprite.Sprite.width;
                }    
            }
            // The scale and width maxima may come from different sprites. Example: radius 10,
            // scale 0.01, width 400 and catcher scale 1 give a half width of 2. Space part is then
            // (10-2)/10 = 0.8 and earth part (2-0.5)/10 = 0.15.
            var halfDefenceWidth = maxscaleX*maxWidth/2;
            var rocketUtils = new RocketUtils
            {
                PathPartFromSpaceToDefence = (radius - halfDefenceWidth)/radius,
                PathPartFromEarthToDefence = (halfDefenceWidth - PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.CreepCatcher.transform.lossyScale.x/2)/radius
            };
            bigCreep.CurrentGroup.RocketUtils = rocketUtils;
        }

        #endregion
    }
}
