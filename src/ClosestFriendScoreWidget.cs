/*
 * Shows the next score the player must beat during a run. That target is the closest friend's
 * score from the friend scores manager, or the player's daily record held in LastSessionResult.
 * Awake subscribes to coin, closest-friend, near-friends and current-user events, and OnDestroy
 * removes them. When coins reach the shown score, a hide scenario slides the row down, fades it
 * and asks the manager for the closest friend above the current coins. The update that follows
 * runs a show scenario: it waits for the hide to finish, moves the row aside, fills in the new
 * target and slides and fades the row back in.
 */
using System;

using ArgoFramework;

using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.FriendsScoresManagers;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.SocialPlatforms;
using Assets.Scripts.Scenes;

using UnityEngine;

public class ClosestFriendScoreWidget : SocialUserScoreWidget
{
  [SerializeField]
  private UILabel scoreDiffLabel;
  [SerializeField]
  private Texture2D topTexture;

  /// <summary>
  /// Stands for the player's daily record. Its User and Score are filled again each time the
  /// current user changes on the manager's platform.
  /// </summary>
  public readonly SocialUserScore LastSessionResult = new SocialUserScore
  {
    User = new FBSocialUser(string.Empty, "You", string.Empty)
  };

  /// <summary>
  /// Allows more friends to be loaded in onClosestFriendUpdated. It is set from each near-friends
  /// load and set back to true when coins drop to zero.
  /// </summary>
  private bool couldLoadMore;

  /// <summary>
  /// The running hide and show sequences. Each one waits for the other to complete before its own
  /// steps start.
  /// </summary>
  private ISyncScenarioItem hideScenarioItem, showScenarioItem;

  #region Constants

  public const string DAILY_RECORD = "Daily";
  public const string HIGH_SCORE = "Best";
  /// <summary>
  /// Added to current coins when asking for the closest friend, so with 250 coins the request is
  /// made for 251.
  /// </summary>
  public const int NEXT_FRIEND_SCORE_DIFF = 1;

  public const int MIN_FRIEND_LIST_BUFFER = 5;

  #endregion

  public SocialUserScore Current
  {
    get
    {
      return currentUserScore;
    }
  }

  protected override void Awake()
  {
    base.Awake();

    Game.Instance.CurrentCoinsChanged += onCurrentScoreChanged;
    Game.Instance.FriendScoresManager.ClosestFriendUpdated += onClosestFriendUpdated;
    Game.Instance.FriendScoresManager.NearFriendsLoaded += onNearFriendsLoaded;
    Singleton<CreepSocialManager>.Instance.CurrentUserChanged += onCurrentUserChanged;
    // Called once with the manager's own platform type, so LastSessionResult is filled before any
    // event arrives.
    onCurrentUserChanged(Game.Instance.FriendScoresManager.PlatformType);
  }

  protected override void OnDestroy()
  {
    base.OnDestroy();
    // At quit the singletons may already be gone.
    if (Game.Instance != null)
    {
      Game.Instance.CurrentCoinsChanged -= onCurrentScoreChanged;
      Game.Instance.FriendScoresManager.ClosestFriendUpdated -= onClosestFriendUpdated;
      Game.Instance.FriendScoresManager.NearFriendsLoaded -= onNearFriendsLoaded;
    }
    if (Singleton<CreepSocialManager>.Instance != null)
    {
      Singleton<CreepSocialManager>.Instance.CurrentUserChanged -= onCurrentUserChanged;
    }
  }

  private void onCurrentUserChanged(SocialPlatformType pt)
  {
    SocialPlatformType currentType = Game.Instance.FriendScoresManager.PlatformType;
    if (currentType != pt)
      return;

    // User fallback order: the current user on this platform, then the first authorized user, then
    // a plain "You" user.
    if (Singleton<CreepSocialManager>.Instance.GetCurrentUser(currentType) != null)
      LastSessionResult.User = Singleton<CreepSocialManager>.Instance.GetCurrentUser(currentType);
    else if (Singleton<CreepSocialManager>.Instance.FirstAuthorizedUser() != null)
      LastSessionResult.User = Singleton<CreepSocialManager>.Instance.FirstAuthorizedUser();
    else
      LastSessionResult.User = new FBSocialUser(string.Empty, "You", string.Empty);

    LastSessionResult.Score = Game.Instance.Player.DaylyRecored;

    // Position 0 redraws the row and, if couldLoadMore is set, loads more friends, since 0 is
    // below MIN_FRIEND_LIST_BUFFER.
    onClosestFriendUpdated(0);
  }

  private void onNearFriendsLoaded(int lowerMeCount, int higherMeCount)
  {
    couldLoadMore = higherMeCount <= Game.Instance.FriendScoresManager.HigherMeCount;
    Game.Instance.FriendScoresManager.UpdateClosestFriend(Game.Instance.CurrentCoins + ClosestFriendScoreWidget.NEXT_FRIEND_SCORE_DIFF);
  }

  private void onClosestFriendUpdated(int closestFriendPosition)
  {
    var next = getNextScore();

    // The change is animated when nothing is shown yet, there is no target, the target user
    // changed, or the daily record is showing. Otherwise the row is updated in place.
    if (currentUserScore == null || next == null || currentUserScore.User.ID != next.User.ID || currentUserScore == LastSessionResult)
    {
      // A hide runs only if something is shown and no hide is already playing. The show scenario
      // waits for it either way.
      if (hideScenarioItem.IsNullOrComplete() && currentUserScore != null)
        createHideScenario();

      createShowScenario();
    }
    else
    {
      // Same user: puts the content back at rest and at full opacity, in case a hide had moved it,
      // and then refreshes the data.
      content.transform.localPosition = Vector3.zero;
      content.alpha = 1f;
      UpdateData(next, next == LastSessionResult ? DAILY_RECORD : HIGH_SCORE);
    }

    // Loads more friends when the closest friend's position is under 5 and the last load allowed
    // more.
    if (couldLoadMore && closestFriendPosition < MIN_FRIEND_LIST_BUFFER)
      FriendScoresHelper.LoadMoreFriends(Game.Instance.FriendScoresManager, 0, MIN_FRIEND_LIST_BUFFER);
  }

  private SocialUserScore getNextScore()
  {
    // The closest friend is the target when coins already reach the daily record, or when that
    // friend's score is at most the record. Otherwise the record is the target. Example: record
    // 500, coins 300, friend at 450 gives the friend; a friend at 600 gives the record. The friend
    // entry becomes null if it is not in the friends list.
    var next = Game.Instance.CurrentCoins >= LastSessionResult.Score
      || Game.Instance.FriendScoresManager.ClosestFriend != null
      && Game.Instance.FriendScoresManager.ClosestFriend.Value <= LastSessionResult.Score
        ? GetUserScoreOrNull(Game.Instance.FriendScoresManager.ClosestFriend)
        : LastSessionResult;
    return next;
  }

  private void onCurrentScoreChanged()
  {
    // Zero coins means a new run, so loading more friends is allowed again.
    if (Game.Instance.CurrentCoins == 0)
      couldLoadMore = true;

    // Runs only while no animation plays. The label is clamped at zero: a target of 400 with 380
    // coins shows 20, and 410 coins gives -10, shows 0 and starts the hide.
    if (hideScenarioItem.IsNullOrComplete() && showScenarioItem.IsNullOrComplete() && currentUserScore != null)
    {
      long diff = currentUserScore.Score - Game.Instance.CurrentCoins;
      scoreDiffLabel.text = Math.Max(0, diff).ToString();

      if (diff <= 0)
      {
        DebugController.Log("You beat the record!");
        // BeatSomebody is set only if the beaten score was above the player's own best.
        if (currentUserScore.Score > Game.Instance.GetSelfBestResult())
          Game.Instance.BeatSomebody = true;
        createHideScenario();
      }
    }
  }

  private void createHideScenario()
  {
    // A running hide is stopped before it is replaced.
    if (!hideScenarioItem.IsNullOrComplete())
      hideScenarioItem.Stop();

    // Waits for any show to finish, then moves the row 100 units down while fading it out over
    // 0.5, then requests the next closest friend.
    hideScenarioItem = new SyncScenario(
          new CompleteScenarioItemConditionWaiter(showScenarioItem),
          new CompositeItem(
            new MoveTween(content, -100 * Vector3.up, 0.5f),
            new AlphaTween(content, 0.0f, 0.5f)),
          new ActionScenarioItem(() =>
            {
              Game.Instance.FriendScoresManager.UpdateClosestFriend(Game.Instance.CurrentCoins
                + ClosestFriendScoreWidget.NEXT_FRIEND_SCORE_DIFF);
            })
      ).PlayAndReturnSelf();
  }

  private void createShowScenario()
  {
    if (!showScenarioItem.IsNullOrComplete())
      showScenarioItem.Stop();

    // Waits for the hide, moves content 300 units to the right, and picks the target again,
    // because the closest friend may have changed meanwhile. Then it slides the row back to the
    // origin and fades it in over 0.5.
    showScenarioItem = new SyncScenario(
      new CompleteScenarioItemConditionWaiter(hideScenarioItem),
      new MoveTween(content, Vector3.right * 300),
      new ActionScenarioItem(() =>
                             {
                               var next = getNextScore();
                               if (next == LastSessionResult)
                               {
                                 UpdateData(LastSessionResult, DAILY_RECORD);
                               }
                               else
                               {
                                 UpdateData(Game.Instance.FriendScoresManager.ClosestFriend, HIGH_SCORE);
                               }
                             }),
      new CompositeItem(
        new MoveTween(content, Vector3.zero, 0.5f),
        new AlphaTween(content, 1f, 0.5f))).PlayAndReturnSelf();
  }

  public override void UpdateData(SocialUserScore userScore, string label, bool highlight = false, bool showMedal = false, int? fakeRank = null)
  {
    // A null score falls back to the player's own best. That is itself null unless current coins
    // are still below the overall maximum.
    var score = userScore ?? GetMyBestOrNull();
    base.UpdateData(score, label, highlight, showMedal, fakeRank);

    if (currentUserScore != null)
    {
      long diff = currentUserScore.Score - Game.Instance.CurrentCoins;
      // Unlike onCurrentScoreChanged, this difference is not clamped, so it can show a negative
      // number.
      scoreDiffLabel.text = diff.ToString();
      scoreDiffLabel.gameObject.SetActive(true);
    }
    else if (Game.Instance.Player.LevelResults.OverallMaxCoins >= 1L)
    {
      // There is no target but a best score exists: the top texture is shown, and the name and
      // difference are hidden.
      avatar.material.mainTexture = topTexture;
      avatar.RemoveFromPanel();
      scoreDiffLabel.gameObject.SetActive(false);
      userName.gameObject.SetActive(false);
      content.gameObject.SetActive(true);
    }
  }
}
