/*
 * Reads and posts scores through FBHelper.ApiRequest, checks each reply with
 * FBHelper.ValidateResult and reports the outcome to the caller's callback.
 */
namespace Assets.Extensions.Argo.Facebook.SocialProviders
{
    using System.Collections;
    using System.Collections.Generic;
    using global::Facebook.Unity;
    using ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
    using ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
    using ArgoFramework.Scripts.Core.SocialPlatforms.ScoreManagers;
    using Features.Leaderboards;

    /// <summary>
    /// Score manager on the Graph scores API of the application: the player's and friends' scores.
    /// </summary>
    public class DefaultFbScoreManager : IScoreManager
    {
        /// <summary>
        /// Graph object whose scores GetScores requests; it is used as the prefix of the request
        /// path.
        /// </summary>
        private readonly string appId;

        public DefaultFbScoreManager(string appId)
        {
            this.appId = appId;
        }

        public void GetScores(string leaderboardID, ScoreTypeFilter scoreType, ScoreDateFilter scoreDate, GetScoreEventHandler callback)
        {
            FBHelper.ApiRequest(appId + "/scores?fields=score,user", HttpMethod.GET, result =>
            {
                IDictionary<string, object> js;
                // An invalid reply reports false with a null list.
                if (!FBHelper.ValidateResult(result, out js))
                {
                    callback(false, null);
                    return;
                }
                var scores = new List<SocialScore>();
                // Each data entry becomes one score built from the user's id and the score text,
                // e.g. {"score":120,"user":{"id":"42"}} gives user "42" with "120".
                foreach (Dictionary<string, object> item in (IList)js["data"])
                    scores.Add(new FBSocialScore(((Dictionary<string, object>)item["user"])["id"].ToString(), item["score"].ToString()));
                callback(true, scores);
            });
        }

        public void UpdateScore(string leaderboardID, long value, SetScoreEventHandler callback)
        {
            // Posts the value as text under "score" to the current user's scores; the callback
            // only learns whether the reply validated.
            FBHelper.ApiRequest("me/scores", HttpMethod.POST, result => callback(FBHelper.ValidateResult(result)),
                new Dictionary<string, string> { { "score", value.ToString() } });
        }

        /// <summary>
        /// Keeps no per-user state, so a user change needs no work.
        /// </summary>
        public void OnUserChanged(SocialUser user)
        {
        }
    }
}
