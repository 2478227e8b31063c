/*
 * Analytics backends. Undefined is zero, so it is the default value.
 */
namespace Assets.ArgoFramework.Scripts.Core.Analytics
{

    public enum AnalyticsType
    {        
        Undefined,
        GameAnalytics,
        Leanplum,
        GoogleAnalytics
    }

}//Assets.ArgoFramework.Scripts.Core.Analytics
