/*
 * GameCircle social settings add nothing beyond the shared social settings contract.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;

namespace Assets.Extensions.Argo.Amazon.SocialProviders
{
    public interface IGameCircleSocialSettings : ISocialSettings
    {
    }
}
