/*
 * Holds the starting booster count, 3.
 */
namespace Assets.Scripts.Scenes.MainScene.Boosters {
    public class BoostersModel {
        public const int StartBoosters = 3;
    }
}
