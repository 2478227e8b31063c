/*
 * Game events for complexity analytics: game over, star record, booster purchase.
 */
namespace Assets.Scripts.CommonImpl.Analytics.AnalyticsModules
{
    public enum GameComplexityAnalitycsGameEvents
    {
        OnGameOver,
        OnStarsRecord,
        OnBuyBooster
    }
}
