/*
 * Two enums of keys for analytics config values, one for the engagement funnel module and one for
 * user activity; each value's number follows its position.
 */
namespace Assets.Scripts.CommonImpl.Analytics.AnalyticsModules
{
    public enum EngagementFunnelAnalyticsConfigKeys
    {
        Enable,
        FirstStart,
        FirstStartDate,
        PlayButtonClicked,
        TeachingComplete,
        TestedVar,
        TestedVarValueName,
        MiniSessionIndex
    }

    public enum UserActivityAnalyticsConfigKeys
    {
        AnalitycsDay,
        SessionsPerDay,
        MiniSessionsPerDay,
        MiniSessionsPerSession
    }
}
