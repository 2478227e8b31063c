/*
 * Events of the engagement funnel, from app launch to mini sessions.
 */
namespace Assets.Scripts.CommonImpl.Analytics.AnalyticsModules
{
    public enum EngagementFunnelAnalyticsEvent
    {
        OnAppLunch,
        OnPlayButtonClick,
        OnTeachingComplite,
        OnStartMiniSession
    }
}
