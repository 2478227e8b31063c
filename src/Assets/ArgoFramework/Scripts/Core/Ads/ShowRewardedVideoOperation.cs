/*
 * Sync operation for a rewarded video. It completes only after two events for the same provider
 * type: the video-complete event, which also sets IsSuccess, and the destroyed event.
 */
using System;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Ads.Responses;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.ArgoFramework.Scripts.Core.Ads
{
    public class ShowRewardedVideoOperation : ILogContext, ISyncOperation
    {
        /// <summary>
        /// The flags combine with bitwise OR. Closed alone gives 2, and only both events together
        /// reach AllComplete, which is 3.
        /// </summary>
        [Flags]
        private enum State
        {
            None = 0,
            VideoComplete = 1 << 0,
            Closed = 1 << 1,

            AllComplete = VideoComplete | Closed
        }

        private State state;
        private readonly AdsProviderType providerType;
        private readonly IAdsManager manager;

        public ShowRewardedVideoOperation(IAdsManager manager, AdsResponse response)
        {
            providerType = response.ProviderType;
            this.manager = manager;

            // A failed response is done at once, with IsSuccess false and both flags set.
            if(response.IsSuccess)
            {
                manager.OnAdRewardVideoComplete += AdsManager_OnAdRewardVideoComplete;
                manager.OnAdRewardVideoDestroyed += AdsManager_OnAdRewardVideoDestroyed;
            }
            else
            {
                IsSuccess = false;
                state = State.AllComplete;
            }
        }

        public bool IsSuccess { get; private set; }

        /// <summary>
        /// Each handler unsubscribes after its first matching event. A second event of the same
        /// kind does not change the state.
        /// </summary>
        void AdsManager_OnAdRewardVideoDestroyed(AdsProviderType adsProviderType)
        {
            if(providerType != adsProviderType)
            {
                return;
            }

            manager.OnAdRewardVideoDestroyed -= AdsManager_OnAdRewardVideoDestroyed;
            state |= State.Closed;
        }

        private void AdsManager_OnAdRewardVideoComplete(AdsProviderType adsProviderType, bool result)
        {
            if(providerType != adsProviderType)
            {
                return;
            }

            manager.OnAdRewardVideoComplete -= AdsManager_OnAdRewardVideoComplete;
            state |= State.VideoComplete;

            IsSuccess = result;
        }

        public bool IsComplete()
        {
            return state == State.AllComplete;
        }
    }
}
