/*
 * Result of an ads request: whether it succeeded and which provider type produced it. Both values
 * are fixed in the constructor and exposed read-only.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Ads.Responses
{
    /// <summary>
    ///     Базовый класс ответа провайдера рекламы
    /// </summary>
    public class AdsResponse : IResponse
    {
        private readonly bool isSuccess;
        private readonly AdsProviderType adsProviderType;

        public AdsResponse(bool isSuccess, AdsProviderType adsProviderType)
        {
            this.isSuccess = isSuccess;
            this.adsProviderType = adsProviderType;
        }

        /// <summary>
        ///     Получить результат выполнения запроса.
        /// </summary>
        public bool IsSuccess { get { return isSuccess; } }

        /// <summary>
        /// Operations compare this value with the provider type in manager events, so that they
        /// react only to their own provider.
        /// </summary>
        public AdsProviderType ProviderType { get { return adsProviderType; } }
    }
}
