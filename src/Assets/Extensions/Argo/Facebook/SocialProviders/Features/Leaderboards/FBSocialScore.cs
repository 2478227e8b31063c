/*
 * One Facebook leaderboard entry. The score and date arrive as strings and are parsed into a long
 * and a DateTime. Rank starts at 0 and is assigned later, after FBSocialLeaderboard sorts its
 * entries.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;

namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Leaderboards
{
  public class FBSocialScore:SocialScore
  {
    private readonly string userID;

    private long value;
    private DateTime date;
    private int rank;

    public FBSocialScore(string userID, string value, string date = null) : base(SocialPlatformType.Facebook)
    {
      this.userID = userID;
      // If parsing fails, TryParse leaves value at 0. Construction then continues with that 0
      // unless ExceptionHelper.MaybeThrow throws.
      if (!long.TryParse(value, out this.value))
      {
        ExceptionHelper.MaybeThrow(new ArgumentException(" value must be long", "value"));
      }
      // A null or empty date becomes DateTime.MinValue. In the leaderboard ordering this counts as
      // the oldest date, so among equal values such an entry sorts after the dated ones.
      if (!string.IsNullOrEmpty(date))
      {
        // DateTime.TryParse reads the text using the current culture. On failure, date is left as
        // DateTime.MinValue.
        if (!DateTime.TryParse(date, out this.date))
        {
          ExceptionHelper.MaybeThrow(new ArgumentException(" date must be DateTime", "date"));
        }
      }
      else
      {
        this.date = DateTime.MinValue;
      }
    }

    public override string UserID
    {
      get { return userID; }
    }

    public override long Value
    {
      get { return value; }
    }

    /// <summary>
    /// A write-only setter that lets other code overwrite the parsed value. Setting it does not
    /// re-sort a leaderboard that already holds this score.
    /// </summary>
    public long ValueInternal
    {
      set { this.value = value; }
    }

    public override int Rank
    {
      get { return rank; }
    }

    /// <summary>
    /// Internal setter used by FBSocialLeaderboard after sorting. Until that happens, Rank reads 0.
    /// </summary>
    internal int RankInternal
    {
      set { rank = value; }
    }

    public DateTime Date
    {
      get { return date; }
    }


    public override string ToString()
    {
      return string.Format("FBSocialScore[{0}:{1}]", UserID, Value);
    }
  }
}
