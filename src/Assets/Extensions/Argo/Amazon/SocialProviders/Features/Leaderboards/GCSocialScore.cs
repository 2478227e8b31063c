/*
 * Holds a player's rank, score value and player ID, copied once from either a leaderboard score
 * entry or a single-player score response, and reports them through the framework score type
 * tagged with the GameCircle platform.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Leaderboards
{
    public class GCSocialScore : SocialScore
    {
        private readonly int rank;
        private readonly long value;
        private readonly string playerID;

        /// <summary>
        /// Reads the player ID through score.player, so the entry must carry a player object.
        /// </summary>
        public GCSocialScore(AGSScore score) : base(SocialPlatformType.GameCircle)
        {
            rank = score.rank;
            value = score.scoreValue;
            playerID = score.player.playerId;
        }

        public GCSocialScore(AGSRequestScoreForPlayerResponse response) : base(SocialPlatformType.GameCircle)
        {
            rank = response.rank;
            value = response.score;
            playerID = response.playerId;
        }

        public override string UserID
        {
            get { return playerID; }
        }

        public override long Value
        {
            get { return value; }
        }

        public override int Rank
        {
            get { return rank; }
        }
    }
}
