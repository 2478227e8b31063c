/*
 * Builds the friends leaderboard in the scroll view from the current user's best result and the
 * friend scores held by the game's FriendScoresManager. Social user changes, player changes and
 * score cache clears all lead to UpdateData. It either shows a single logged-out widget with a
 * login button, or rebuilds the sorted list from pooled widgets keyed by user ID. Update shows a
 * wait indicator and disables dragging while friend scores load. UpdateScore raises the self score
 * and defers a full rebuild until loading completes.
 */
namespace Assets.Scripts.Scenes.ExternalGameOverScene
{
    using System;
    using System.Collections.Generic;

    using Assets.ArgoFramework.Scripts.Core.Collections;
    using Assets.ArgoFramework.Scripts.Core.Helpers;
    using Assets.ArgoFramework.Scripts.Core.Singletons;
    using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
    using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
    using Assets.ArgoFramework.Scripts.Core.SyncCodes;
    using Assets.ArgoFramework.Scripts.Core.TimeUtils;
    using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users;
    using Assets.Scripts.CommonImpl.Players;
    using Assets.Scripts.CommonImpl.SocialPlatforms;
    using Assets.Scripts.Scenes;

    using UnityEngine;

    public class LeaderboardListController : MonoBehaviour
    {
        #region Fields

        [SerializeField]
        private SocialPlatformType platformType;

        #endregion

        #region Fields

        public LeadearboadScrollView ScrollView;

        [SerializeField]
        public SocialUserScoreWidget userWidgetPrefab;

        [SerializeField]
        public GameObject LoginButton;

        [SerializeField]
        public GameObject TopButton;

        [SerializeField]
        public GameObject InviteButton;

        [SerializeField]
        private RequestWaiterController requestWaiter;

        /// <summary>
        /// Widgets are taken from and released back to this pool; none are destroyed here.
        /// </summary>
        private UnityObjectPool<SocialUserScoreWidget> userWidgetsPool;

        /// <summary>
        /// Set only in logged-out mode, where it stands alone outside the scroll view.
        /// </summary>
        private SocialUserScoreWidget selfWidget;

        /// <summary>
        /// Created once and kept across user changes; only its User and Score are replaced.
        /// </summary>
        private SocialUserScore selfScore;

        /// <summary>
        /// Countdown between load-state checks in Update.
        /// </summary>
        private float waitValidateTime;

        /// <summary>
        /// Set by UpdateScore while friends are loading, so the next UpdateData rebuilds fully and
        /// springs to the self entry.
        /// </summary>
        private bool needShowPosition;

        /// <summary>
        /// Set on a user change so the next UpdateData re-reads the best result.
        /// </summary>
        private bool needUpdateScore;

        #endregion

        #region Properties

        public SocialUserScore SelfScore
        {
            get
            {
                return this.selfScore;
            }
        }

        #endregion

        #region  Methods

        private void Awake()
        {
            // Pooled widgets are parented under a dedicated child object of this controller.
            var allUserWidgetsTransform = new GameObject("UserWidgetsPool");
            PrefabHelper.AppendTo(this.gameObject, allUserWidgetsTransform, true);
            this.userWidgetsPool = new UnityObjectPool<SocialUserScoreWidget>(
                this.userWidgetPrefab,
                allUserWidgetsTransform,
                10);
            this.userWidgetsPool.GenerateSlots(20);

            // Whole widgets that fit in the view; Height 500 with widget height 90 gives 5.
            this.ScrollView.CanShowCount = (int)Mathf.Floor(this.ScrollView.Height / this.userWidgetPrefab.Height);

            // Both handlers on this event run in subscription order, so the first resets and
            // clears the list and the second rebuilds it.
            Singleton<CreepSocialManager>.Instance.CurrentUserChanged += this.onCurrentUserChanged;
            Singleton<CreepSocialManager>.Instance.CurrentUserChanged += this.onCurrentUserChangedUpdate;
            CreepSocialManagerEventer.ClearScoreCache += this.onClearCache;
            // Sets up the self score at start; the list itself is built later by UpdateData.
            this.onCurrentUserChanged(this.platformType);

            Singleton<Game>.Instance.PlayerChanged += this.onPlayerChanged;
        }

        private void onPlayerChanged(bool playerDataChanged)
        {
            this.onCurrentUserChanged(this.platformType);
        }

        private void onCurrentUserChangedUpdate(SocialPlatformType pt)
        {
            if (pt == this.platformType)
            {
                this.UpdateData(false);
            }
        }

        private void OnDestroy()
        {
            // At quit the social manager may already be gone.
            if (Singleton<CreepSocialManager>.Instance != null)
            {
                Singleton<CreepSocialManager>.Instance.CurrentUserChanged -= this.onCurrentUserChanged;
                Singleton<CreepSocialManager>.Instance.CurrentUserChanged -= this.onCurrentUserChangedUpdate;
            }
            if (Singleton<Game>.Instance != null)
            {
                Singleton<Game>.Instance.PlayerChanged -= this.onPlayerChanged;
            }
            CreepSocialManagerEventer.ClearScoreCache -= this.onClearCache;
        }

        /// <summary>
        /// Nothing is checked while waitValidateTime counts down. Once it expires, an unfinished
        /// loading scenario disables dragging, shows the waiter and restarts a 0.5 second wait.
        /// Dragging is re-enabled by UpdateData or UpdateScore, not here.
        /// </summary>
        private void Update()
        {
            if (this.waitValidateTime > 0)
            {
                this.waitValidateTime -= ArgoTime.DeltaTime;
            }
            else
            {
                if (Singleton<Game>.Instance.FriendScoresManager.LoadingScenarioItem.IsNullOrComplete())
                {
                    if (this.requestWaiter.gameObject.activeSelf)
                    {
                        this.requestWaiter.gameObject.SetActive(false);
                    }
                }
                else
                {
                    this.ScrollView.DragCarousel.enabled = false;
                    this.requestWaiter.gameObject.SetActive(true);

                    if (this.waitValidateTime <= 0)
                    {
                        this.waitValidateTime = 0.5f;
                    }
                }
            }
        }

        /// <summary>
        /// Ignores other platforms. The self user is the current user on this platform, else the
        /// first authorized user, else a placeholder FBSocialUser whose score UpdateData does not
        /// re-read.
        /// </summary>
        private void onCurrentUserChanged(SocialPlatformType pt)
        {
            if (this.platformType != pt)
            {
                return;
            }

            // Rank -1 sorts the self entry ahead of friends with the same score, as long as the
            // Rank is left unchanged.
            this.selfScore = this.selfScore ?? new SocialUserScore { Rank = -1 };
            this.needUpdateScore = true;

            if (Singleton<CreepSocialManager>.Instance.GetCurrentUser(this.platformType) != null)
            {
                this.selfScore.User = Singleton<CreepSocialManager>.Instance.GetCurrentUser(this.platformType);
            }
            else if (Singleton<CreepSocialManager>.Instance.FirstAuthorizedUser() != null)
            {
                this.selfScore.User = Singleton<CreepSocialManager>.Instance.FirstAuthorizedUser();
            }
            else
            {
                this.selfScore.User = new FBSocialUser(string.Empty, "You", string.Empty);
                this.needUpdateScore = false;
            }
            this.selfScore.Score = Singleton<Game>.Instance.GetSelfBestResult();
            // Clears widgets and resets the scroll offset; nothing is rebuilt until UpdateData
            // runs.
            this.clearAll();
        }

        /// <summary>
        /// The counts are unused. Appending keeps the scroll offset unless UpdateData forces a full
        /// rebuild.
        /// </summary>
        public void OnNearFriendsLoaded(int lowerMeCount, int higherMeCount)
        {
            this.UpdateData(true);
        }

        private void onClearCache(SocialPlatformType arg1, LeaderboardType arg2)
        {
            this.UpdateData(false);
        }

        /// <summary>
        /// When appending is true, existing widgets and the scroll offset are kept; when false, the
        /// list is cleared and springs to the self entry.
        /// </summary>
        public void UpdateData(bool appending)
        {
            if (this.needUpdateScore)
            {
                this.needUpdateScore = false;
                this.selfScore.Score = Singleton<Game>.Instance.GetSelfBestResult();
            }
            // An empty user ID means logged out: a standalone self widget is placed at the
            // TopButton position, and repeat calls return early while it exists.
            if (string.IsNullOrEmpty(this.SelfScore.User.ID))
            {
                if (this.selfWidget != null)
                {
                    return;
                }
                this.clearAll();
                this.LoginButton.SetActive(true);
                this.InviteButton.SetActive(false);
                this.ScrollView.gameObject.SetActive(false);
                this.selfWidget = this.userWidgetsPool.TakeSlot();
                this.selfWidget.transform.localRotation = Quaternion.identity;
                this.selfWidget.UpdateData(this.selfScore, this.selfScore.User.Name, true, true, null);
                PrefabHelper.AppendTo(this.gameObject, this.selfWidget.gameObject, true);
                this.selfWidget.transform.localPosition = this.TopButton.transform.localPosition;
            }
            else
            {
                // A hidden list, an empty list or a pending needShowPosition turns an append into
                // a full rebuild.
                if (!this.ScrollView.gameObject.activeSelf || this.scores.Count == 0 || this.needShowPosition)
                {
                    appending = false;
                }

                // Dragging is disabled only while loading, so this records that a load just
                // finished and the offset needs a bounds correction.
                bool fixOffset = !this.ScrollView.DragCarousel.enabled;
                this.ScrollView.DragCarousel.enabled = true;
                this.needShowPosition = false;
                this.ScrollView.gameObject.SetActive(true);
                this.InviteButton.SetActive(true);

                if (this.selfWidget != null)
                {
                    this.userWidgetsPool.ReleaseSlot(this.selfWidget);
                    this.selfWidget = null;
                }
                this.LoginButton.SetActive(false);

                if (!appending)
                {
                    this.clearAll();
                }
                else
                {
                    // Only the scores are dropped; widgets stay in scoreWidgets and are reused by
                    // user ID in addItem.
                    this.scores.Clear();
                }
                var friends = Singleton<Game>.Instance.FriendScoresManager.FriendScores;

                // Self is added first, and any friend entry with the same user ID is skipped, so
                // self appears once.
                this.scores.Add(this.SelfScore);

                for (int i = 0; i < friends.Count; i++)
                {
                    if (friends[i].UserID == this.SelfScore.User.ID)
                    {
                        continue;
                    }
                    SocialScore score = friends[i];
                    this.scores.Add(
                        new SocialUserScore
                            {
                                Rank = score.Rank,
                                Score = score.Value,
                                User =
                                    Singleton<Game>.Instance.FriendScoresManager.Friends[score.UserID]
                            });
                }

                // Highest score comes first; equal scores fall back to ascending Rank.
                this.scores.Sort(
                    (a, b) =>
                        {
                            if (b.Score == a.Score)
                            {
                                return a.Rank.CompareTo(b.Rank);
                            }
                            return b.Score.CompareTo(a.Score);
                        });
                // The position of self after sorting becomes the scroll view's anchor index.
                int selfIndex = this.scores.IndexOf(this.SelfScore);

                for (int i = 0; i < this.scores.Count; i++)
                {
                    this.addItem(i, selfIndex);
                }
                this.reposition(selfIndex, appending);

                // After a full rebuild or the end of loading, the container is snapped back inside
                // bounds.
                if (!appending || fixOffset)
                {
                    this.ScrollView.OnStoppedMoving();
                }
            }
        }

        /// <summary>
        /// Reuses the widget already bound to this user ID, or takes one from the pool and adds it
        /// to the scroll view.
        /// </summary>
        private void addItem(int i, int selfIndex)
        {
            SocialUserScore score = this.scores[i];
            SocialUserScoreWidget userWidget;
            if (this.scoreWidgets.ContainsKey(score.User.ID))
            {
                userWidget = this.scoreWidgets[score.User.ID];
            }
            else
            {
                userWidget = this.userWidgetsPool.TakeSlot();
                this.scoreWidgets[score.User.ID] = userWidget;
                this.ScrollView.Items.Add(userWidget);
                PrefabHelper.AppendTo(this.ScrollView.gameObject, userWidget.gameObject, true);
            }
            // The fourth argument is true only for the first row when it has Rank 1 or is self;
            // the last is the 1-based place, so i 0 shows as 1.
            userWidget.UpdateData(
                score,
                score.User.Name,
                score.User.ID == this.SelfScore.User.ID,
                i == 0 && (score.Rank == 1 || i == selfIndex),
                i+1);
            // Index drives the sort in reposition, since reused widgets keep their old place in
            // Items.
            userWidget.Index = i;
        }

        /// <summary>
        /// Items are sorted by Index because UpdatePositions spaces items by list position. A full
        /// rebuild then springs to the self entry, while appending keeps the offset.
        /// </summary>
        private void reposition(int selfIndex, bool appending)
        {
            this.ScrollView.Items.Sort((a, b) => a.Index.CompareTo(b.Index));
            this.ScrollView.SelfIndex = selfIndex;
            this.ScrollView.UpdatePositions();

            if (appending || this.scores.Count == 0)
            {
                return;
            }

            this.ScrollView.SpringToItem(selfIndex);
        }

        /// <summary>
        /// Returns list widgets to the pool but leaves selfWidget alone. SelfIndex -1 stops
        /// UpdatePositions from touching the emptied list until reposition sets it again.
        /// </summary>
        private void clearAll()
        {
            foreach (SocialUserScoreWidget userScoreWidget in this.scoreWidgets.Values)
            {
                this.userWidgetsPool.ReleaseSlot(userScoreWidget);
            }
            this.scoreWidgets.Clear();
            this.ScrollView.Items.Clear();
            this.ScrollView.SelfIndex = -1;
            this.ScrollView.MovableObject.transform.localPosition = Vector3.zero;
            this.scores.Clear();
        }

        /// <summary>
        /// The new score is at least the manager's current self score, or zero when it has none. An
        /// unchanged score only re-enables dragging.
        /// </summary>
        public void UpdateScore(long maxScore)
        {
            maxScore = Math.Max(maxScore, Singleton<Game>.Instance.FriendScoresManager.CurrentSelfScore == null ? 0 : Singleton<Game>.Instance.FriendScoresManager.CurrentSelfScore.Value);
            var oldScore = this.selfScore.Score;

            if (oldScore == maxScore)
            {
                this.ScrollView.DragCarousel.enabled = true;
            }
            else
            {
                this.selfScore.Score = maxScore;
                if (this.selfWidget != null)
                {
                    this.selfWidget.UpdateData(this.selfScore, this.selfScore.User.Name, true, true, null);
                }
                else
                {
                    // While friends are loading the rebuild is deferred, and needShowPosition
                    // makes the next UpdateData, for example from OnNearFriendsLoaded, rebuild
                    // fully.
                    if (!Singleton<Game>.Instance.FriendScoresManager.LoadingScenarioItem.IsNullOrComplete())
                    {
                        this.needShowPosition = true;
                    }
                    else
                    {
                        this.ScrollView.DragCarousel.enabled = true;
                        this.UpdateData(false);
                    }
                }
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Widgets by user ID; this map owns every pooled widget in the list until clearAll
        /// releases them.
        /// </summary>
        private readonly Dictionary<string, SocialUserScoreWidget> scoreWidgets = new Dictionary<string, SocialUserScoreWidget>();

        private readonly List<SocialUserScore> scores = new List<SocialUserScore>();

        #endregion
    }
}
