// Stand-in for the Chartboost Unity SDK (ChartboostSDK): no ad unless a test gives one; answers through its static events.
using System;
using System.Collections.Generic;
using SdkStandIns;
using UnityEngine;

namespace ChartboostSDK
{
    public sealed record CBLocation(string Name)
    {
        public static readonly CBLocation Default = new CBLocation("Default");
    }

    public enum CBImpressionError { NoAdFound }

    public class Chartboost : MonoBehaviour
    {
        /// <summary>Test hook: whether caching finds an interstitial / a rewarded video, and whether a shown video is watched to the end.</summary>
        public static bool HasInterstitials, HasRewardedVideos, RewardCompleted;

        static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>(), videos = new HashSet<CBLocation>();

        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissInterstitial, didCacheInterstitial, didDismissRewardedVideo, didCacheRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Func<CBLocation, bool> shouldDisplayInterstitial, shouldDisplayRewardedVideo;

        public static bool hasInterstitial(CBLocation location) { return interstitials.Contains(location); }
        public static bool hasRewardedVideo(CBLocation location) { return videos.Contains(location); }

        public static void cacheInterstitial(CBLocation location)
        {
            Later.Run(() =>
            {
                if (!HasInterstitials) { didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound); return; }
                interstitials.Add(location);
                didCacheInterstitial?.Invoke(location);
            });
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            Later.Run(() =>
            {
                if (!HasRewardedVideos) { didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound); return; }
                videos.Add(location);
                didCacheRewardedVideo?.Invoke(location);
            });
        }

        public static void showInterstitial(CBLocation location)
        {
            if (!interstitials.Contains(location) || shouldDisplayInterstitial?.Invoke(location) == false)
            {
                Later.Run(() => didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound));
                return;
            }
            interstitials.Remove(location);
            // No ad appears: after one empty step only the dismiss event fires. The SDK shows a
            // full-screen ad and raises that event when the user closes it.
            Later.Run(() => { }, () => didDismissInterstitial?.Invoke(location));
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (!videos.Contains(location) || shouldDisplayRewardedVideo?.Invoke(location) == false)
            {
                Later.Run(() => didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound));
                return;
            }
            videos.Remove(location);
            bool completed = RewardCompleted;
            // The reward is always 1 here. The SDK passes the reward amount set for the location.
            Later.Run(() => { if (completed) didCompleteRewardedVideo?.Invoke(location, 1); },
                () => didDismissRewardedVideo?.Invoke(location));
        }
    }
}
