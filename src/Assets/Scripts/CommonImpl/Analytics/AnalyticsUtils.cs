/*
 * Thin helpers that send GameAnalytics events through the AnalyticsManager singleton, with an
 * optional numeric value.
 */
using Assets.ArgoFramework.Scripts.Core.Analytics;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Storyline;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Analytics
{
    public static class AnalyticsUtils
    {
        public static void SendEvent(string id, float? value = null)
        {
            Singleton<AnalyticsManager>.Instance.SendEvent(id, value, AnalyticsType.GameAnalytics);
        }

        public static void SendOnBuyLevel(int level)
        {
            // For level 5 this sends "Lvl5:Buyed:StrSum" with the player's total stars across all
            // levels as the value.
            sendEventOnLevel(level, "Buyed:StrSum", Singleton<Scenes.Game>.Instance.Player.LevelResults.StarsSum);
        }

        private static void sendEventOnLevel(int level, string id, float? value = null)
        {
            SendEvent(string.Format("Lvl{0}:{1}", level, id), value);
        }

    }

}
