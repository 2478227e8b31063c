/*
 * User activity events: button clicks, session start and close, and mini session start; Undefined
 * comes first, so it takes number 0.
 */
namespace Assets.Scripts.CommonImpl.Analytics.AnalyticsModules
{
    public enum UserActivityAnalyticsGameEvent
    {
        Undefined,
        RateItClick,
        GiftNotificationsClick,
        InviteSmsClick,
        InviteFacebookClick,
        ShareClick,
        VideoAddResurrectionClick,
        VideoAddMoreBoostersClick,
        OnStartSession,
        OnCloseSession,
        MiniSessionStart
    }
}
