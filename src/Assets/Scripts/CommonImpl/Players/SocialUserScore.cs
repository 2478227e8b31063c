/*
 * Pairs a social user with that user's score and rank.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;

namespace Assets.Scripts.CommonImpl.Players
{
    public class SocialUserScore
    {
        public SocialUser User;
        public long Score;
        public int Rank;
    }
}
