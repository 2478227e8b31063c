/*
 * Sync operation that stays incomplete while a successfully shown interstitial is on screen. It
 * finishes when the manager reports the interstitial destroyed for the same provider type, or when
 * the optional timer runs out. A failed response completes at once, with no event subscription and
 * no timer.
 */
using System.Collections;
using Assets.ArgoFramework.Scripts.Core.Ads.Responses;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using UnityEngine;
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Ads
{
    public class ShowInterstialOperation : ILogContext, ISyncOperation
    {
        private bool isComplete;
        private readonly AdsProviderType providerType;
        private readonly IAdsManager manager;
        private readonly IEnumerator timer;

        public ShowInterstialOperation(IAdsManager manager, AdsResponse response, float time = -1f)
        {
            this.manager = manager;
            this.providerType = response.ProviderType;

            if(response.IsSuccess)
            {
                manager.OnAdInterstitialDestroyed += AdsManager_OnAdInterstitialDestroyed;
                SyncCode.Instance.StartCoroutine(timer = timerCoroutine(time));
            }
            else
            {
                isComplete = true;
            }
        }

        private void AdsManager_OnAdInterstitialDestroyed(AdsProviderType adsProviderType)
        {
            if(providerType != adsProviderType)
            {
                return;
            }

            complete();
        }

        /// <summary>
        /// Stops the timer and drops the event subscription so that neither can complete the
        /// operation a second time.
        /// </summary>
        private void complete()
        {
            SyncCode.Instance.StopCoroutine(timer);
            manager.OnAdInterstitialDestroyed -= AdsManager_OnAdInterstitialDestroyed;
            isComplete = true;
        }

        public bool IsComplete()
        {
            return isComplete;
        }

        /// <summary>
        /// A time of zero or less, including the default -1, ends the coroutine at once without
        /// completing, which leaves the destroyed event as the only way to finish.
        /// </summary>
        private IEnumerator timerCoroutine(float time)
        {
            if(time <= 0)
            {
                yield break;
            }

            yield return new WaitForSeconds(time);
            complete();
        }
    }
}
