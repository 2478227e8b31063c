/*
 * Displays one social user's score row: name, score, an optional rank, medal and highlight, and an
 * avatar. The avatar starts as a default texture and is swapped for the user's own when it
 * finishes loading. UpdateData replaces the shown score and keeps at most one OnAvatarLoaded
 * subscription, on the current user only; OnDestroy drops it. Static helpers turn a leaderboard
 * score into a user score through the friends list, or build the player's own best score.
 */
using ArgoFramework;

using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.SocialPlatforms;
using Assets.Scripts.Scenes;

using UnityEngine;

public class SocialUserScoreWidget : MonoBehaviour
{
  public int Index { get; set; }

  public Vector3 ImLocalPosition { get; set; }

  /// <summary>
  /// These are the edges of the row around ImLocalPosition. For example, a y of 100 and a height of
  /// 40 give a top of 120 and a bottom of 80.
  /// </summary>
  public float ImTopBorder
  {
    get
    {
      return ImLocalPosition.y + Height / 2f;
    }
  }

  public float ImBottomBorder
  {
    get
    {
      return ImLocalPosition.y - Height / 2f;
    }
  }

  [SerializeField]
  protected UIWidget content;
  [SerializeField]
  protected UITexture avatar;
  [SerializeField]
  protected UILabel userName;
  [SerializeField]
  private UILabel score;
  [SerializeField]
  private UILabel rank;
  [SerializeField]
  private ToggleWidget highlight;
  [SerializeField]
  private UISprite medal;
  [SerializeField]
  private bool hideUnknown;
  [SerializeField]
  private Texture2D defaultAvatar;

  protected SocialUserScore currentUserScore;

  protected virtual void Awake()
  {
    // Each widget gets its own material copy, so setting mainTexture does not change other rows
    // that use the same material.
    avatar.material = new Material(avatar.material);
    avatar.material.name += " Clone";
  }

  protected virtual void OnDestroy()
  {
    if (currentUserScore != null && currentUserScore.User != null)
    {
      currentUserScore.User.OnAvatarLoaded -= onAvatarLoaded;
    }
  }

  public void UpdateData(SocialScore socialScore, string label, bool highlight = false, bool showMedal = false, int? fakeRank = null)
  {
    UpdateData(GetUserScoreOrNull(socialScore), label, highlight, showMedal, fakeRank);
  }

  public virtual void UpdateData(SocialUserScore userScore, string label, bool hightlight = false, bool showMedal = false, int? fakeRank = null)
  {
    // Drops the avatar subscription when the new score is empty or belongs to another user, so a
    // late load cannot overwrite this row.
    if (currentUserScore != null && (userScore == null || userScore.User == null || currentUserScore.User.ID != userScore.User.ID))
    {
      currentUserScore.User.OnAvatarLoaded -= onAvatarLoaded;
    }

    currentUserScore = userScore;
    if (userScore != null && userScore.User != null)
    {
      if (hideUnknown)
      {
        // With hideUnknown set, a label with any character the font cannot draw is blanked
        // entirely. Either a true-type font without the glyph or a missing bitmap-font symbol
        // counts.
        for (int i = 0; i < label.Length; i++)
        {
          if ((userName.trueTypeFont != null && !userName.trueTypeFont.HasCharacter(label[i]))
            || (userName.bitmapFont != null && !userName.bitmapFont.symbols.Exists(x => x.sequence == label[i].ToString())))
          {
            label = string.Empty;
            break;
          }
        }
      }
      userName.text = label;
      userName.gameObject.SetActive(true);
      if (score != null)
      {
        score.text = userScore.Score.ToString();
      }
      if (rank != null)
      {
        if (fakeRank != null)
        {
          rank.text = fakeRank.ToString();
          rank.gameObject.SetActive(true);
        }
        else
        {
          rank.gameObject.SetActive(false);
        }
      }
      if (userScore.User.Avatar == null)
      {
        avatar.material.mainTexture = defaultAvatar;
        // The default avatar shows until loading ends; onAvatarLoaded then puts in the real one
        // and unsubscribes.
        userScore.User.OnAvatarLoaded += onAvatarLoaded;
      }
      else
      {
        avatar.material.mainTexture = userScore.User.Avatar;
      }
      avatar.RemoveFromPanel();
      // The condition tests the highlight field, while the value set comes from the hightlight
      // parameter.
      if (highlight)
      {
        highlight.SetToggle(hightlight);
      }
      if (medal != null)
      {
        medal.gameObject.SetActive(showMedal);
      }
      content.gameObject.SetActive(true);
    }
    else
    {
      // A null score or a null user hides the whole row.
      content.gameObject.SetActive(false);
    }
  }

  private void onAvatarLoaded()
  {
    if (currentUserScore != null && currentUserScore.User != null)
    {
      avatar.material.mainTexture = currentUserScore.User.Avatar;
      avatar.RemoveFromPanel();
      currentUserScore.User.OnAvatarLoaded -= onAvatarLoaded;
    }
  }

  public int Height
  {
    get
    {
      return content.height;
    }
  }

  public static SocialUserScore GetUserScoreOrNull(SocialScore socialScore)
  {
    // Returns null when the score is null or its user is not among the manager's friends.
    return socialScore != null && Game.Instance.FriendScoresManager.Friends.ContainsKey(socialScore.UserID)
      ? new SocialUserScore
        {
          Score = socialScore.Value,
          User = Game.Instance.FriendScoresManager.Friends[socialScore.UserID]
        }
      : null;
  }

  public static SocialUserScore GetMyBestOrNull()
  {
    // Builds a score only while current coins are below the overall maximum; the score given is
    // GetSelfBestResult.
    return Game.Instance.CurrentCoins < Game.Instance.Player.LevelResults.OverallMaxCoins
      ? new SocialUserScore
        {
          Score = Game.Instance.GetSelfBestResult(),
          User = getCurrentUser()
        }
      : null;
  }

  protected static SocialUser getCurrentUser()
  {
    // User order: the Facebook user, then the first non-null user across the available platforms,
    // then a placeholder named "Best".
    SocialUser fb = Singleton<CreepSocialManager>.Instance.GetCurrentUser(SocialPlatformType.Facebook);

    if (fb != null)
      return fb;

    SocialUser[] users = Singleton<CreepSocialManager>.Instance.GetCurrentUsers(Singleton<CreepSocialManager>.Instance.GetAvailablePlatforms());

    for (int i = 0; i < users.Length; i++)
    {
      if (users[i] != null)
        return users[i];
    }

    return new SimpleSocialUser("fakeId", "Best", "Best", null);
  }
}
