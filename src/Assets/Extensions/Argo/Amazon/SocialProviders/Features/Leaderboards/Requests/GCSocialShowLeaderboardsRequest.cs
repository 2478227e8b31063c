/*
 * Opens the GameCircle leaderboards overlay and completes successfully at once; without
 * authorization it fails straight away and shows nothing.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Leaderboards.Requests
{
    public class GCSocialShowLeaderboardsRequest :
        SocialShowLeaderboardsRequest<GCSocialLeaderboardProvider, GameCircleSocialPlatformProvider,
            IGameCircleSocialSettings>
    {
        public GCSocialShowLeaderboardsRequest(GCSocialLeaderboardProvider provider) : base(provider)
        {
            if (!IsAuthorized)
            {
                Complete(false);
                return;
            }

            // Success means only that the overlay was asked for.
            AGSLeaderboardsClient.ShowLeaderboardsOverlay();
            Complete(true);
        }
    }
}
