/*
 * Shows advertisements as pairs (top and bottom) in a horizontally scrolling pool inside a panel
 * that slides vertically between three positions. Awake derives those positions from the starting
 * position, subscribes to two swipe areas and rebuilds the pairs each time ads load. Swipes go
 * through swipe. A vertical drag moves the panel, and on release it animates to a shown or hidden
 * state. A horizontal drag scrolls the pool, and on release it snaps to a neighbouring pair.
 * currentState gates all input. Each show/hide run stops the previous one, and UI blocking is
 * paired around the moves.
 */
using Assets.ArgoFramework.Scripts.Core.Events.Core;
using Assets.ArgoFramework.Scripts.Core.Events.EventsModels;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.AreaEvents;
using Assets.ArgoFramework.Scripts.Core.ServerAssets.Updaters.Ads;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OurGamesController : MonoBehaviour
{
    public PauseController PauseController;
    public Collider BlockAllCollider;
    public AdsUpdater AdsUpdater;
    public BoxCollider TopCollider, BottomCollider;
    public GameObject GamesPool;
    public GameObject prevButton, nextButton;
    public float ShowHideSpeed, SwipeGamesSpeed, openMoveY;

    /// <summary>
    /// Index in games of the pair currently centred. updateGames resets it to 0, and showGame sets
    /// it once a snap finishes.
    /// </summary>
    int currentGameIndex;

    /// <summary>
    /// HideAll is 100 units above the resting HideAds position. ShowAds is openMoveY away from
    /// rest.
    /// </summary>
    enum ShowingState
    {
        HideAll,
        HideAds,
        ShowAds,
    }
    /// <summary>
    /// The panel starts at rest, with ads hidden but the panel still reachable by swipe.
    /// </summary>
    ShowingState currentState = ShowingState.HideAds;

    enum SwipeType
    {
        Horizontal,
        Vertical,
    }
    /// <summary>
    /// Rebuilt by updateGames. Every entry has a top, and only the last may lack a bottom.
    /// </summary>
    List<TwoGameInfo> games = new List<TwoGameInfo>();
    Vector3 hideAllPosition, hideAdsPosition, showedAdsPosition;
    SwipeType swipeType;
    /// <summary>
    /// Running sum of drag deltas on the chosen axis, reset at each swipe START. The END branch
    /// judges the release by it.
    /// </summary>
    float swipeValue;
    Coroutine showHideOurGamesCoroutine;
    /// <summary>
    /// The running show/hide coroutine and tween are kept so that a new move can stop them first.
    /// </summary>
    ISyncScenarioItem showHideOurGamesItem;

    void Awake()
    {
        hideAdsPosition = transform.localPosition;
        showedAdsPosition = hideAdsPosition;
        showedAdsPosition.y += openMoveY;
        hideAllPosition = hideAdsPosition;
        // Computed once from the starting local position, so later moves are all relative to where
        // the panel was placed.
        hideAllPosition.y += 100;

        // The first area allows both swipe axes, and the second only vertical ones.
        StandardEventsModels.LoadSubscriptionModel(gameObject, SubscriptionModel.AWAKE_DESTROY,
            new AreaGameEventListener<SwipeAreaEvent>("SwipeOurGamesArea", onSwipe),
            new AreaGameEventListener<SwipeAreaEvent>("ShowHideOurGamesArea", onSwipeOnlyVertical)
        );

        // Rebuilds on every ads load and once now, with whatever ads are already present.
        AdsUpdater.OnAdsLoaded += updateGames;
        updateGames();
    }
    void onSwipe(SwipeAreaEvent e)
    {
        swipe(e, true);
    }
    void onSwipeOnlyVertical(SwipeAreaEvent e)
    {
        swipe(e, false);
    }

    void onShowHideOurGames()
    {
        // Ignored while fully hidden, since otherAdsState would otherwise bring the panel back.
        if (currentState == ShowingState.HideAll)
        {
            return;
        }

        ArgoFramework.DebugController.Log("OurGamesController.onShowHideOurGames");

        showHideOurGamesCoroutine = SyncCode.Instance.StartCoroutine(showHideOurGames(otherAdsState()));
    }
    void onOpenNextGame()
    {
        if (currentState != ShowingState.ShowAds)
        {
            return;
        }

        ArgoFramework.DebugController.Log("OurGamesController.onOpenNextGame");

        // Out-of-range indices are clamped by showGame, so pressing next on the last pair just
        // re-centres it.
        StartCoroutine(showGame(currentGameIndex + 1));
    }
    void onOpenPrevGame()
    {
        if (currentState != ShowingState.ShowAds)
        {
            return;
        }

        ArgoFramework.DebugController.Log("OurGamesController.onOpenPrevGame");

        StartCoroutine(showGame(currentGameIndex - 1));
    }
    void onShowTopGame()
    {
        if (currentState != ShowingState.ShowAds)
        {
            return;
        }

        ArgoFramework.DebugController.Log("OurGamesController.onShowTopGame");

        games[currentGameIndex].GameInfoTop.Advertisement.OpenPath();
    }
    void onShowBottomGame()
    {
        if (currentState != ShowingState.ShowAds)
        {
            return;
        }

        ArgoFramework.DebugController.Log("OurGamesController.onShowBottomGame");

        games[currentGameIndex].GameInfoBottom.Advertisement.OpenPath();
    }

    /// <summary>
    /// Destroys old texture objects and pairs the ads, with even indices going to the top and odd
    /// ones to the bottom: 5 ads give 3 pairs, the last without a bottom. Pairs are laid out left
    /// to right, each spaced by the larger of the two half-width sums and App.LayoutW. For example,
    /// widths 800 then 600 with LayoutW 1080 give (800+600)/2 = 700, so the spacing is 1080. A
    /// bottom sits below its top by half their heights, so their edges touch.
    /// </summary>
    void updateGames()
    {
        foreach (var game in games)
        {
            if (game.GameInfoTop != null && game.GameInfoTop.UiTexture != null)
            {
                Destroy(game.GameInfoTop.UiTexture.gameObject);
            }
            if (game.GameInfoBottom != null && game.GameInfoBottom.UiTexture != null)
            {
                Destroy(game.GameInfoBottom.UiTexture.gameObject);
            }
        }
        if (games.Count > 0)
        {
            games.Clear();
            // Runs only when earlier entries existed, after their texture objects were queued for
            // destruction.
            System.GC.Collect();
            Resources.UnloadUnusedAssets();
        }

        var ads = AdsUpdater.Advertisements;
        for (int i = 0; i < ads.Count; i++)
        {
            if (i % 2 == 0)
            {
                games.Add(new TwoGameInfo());
                games[i / 2].GameInfoTop = new GameInfo()
                {
                    Advertisement = ads[i],
                };
            }
            else
            {
                games[i / 2].GameInfoBottom = new GameInfo()
                {
                    Advertisement = ads[i],
                };
            }
        }

        if (games.Count == 0)
        {
            // With no ads the whole panel is switched off, and the code below never runs on an
            // empty list.
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }

        // games[0] always has a top, since a pair is created together with its top.
        var previous = createTexture(games[0].GameInfoTop);
        var prevBottom = createTexture(games[0].GameInfoBottom);
        previous.transform.localPosition = Vector3.zero;
        float maxX;
        if (prevBottom != null)
        {
            prevBottom.transform.localPosition = Vector3.zero - (Vector3)new Vector2(0, (previous.localSize.y + prevBottom.localSize.y) / 2);
            maxX = Mathf.Max(previous.localSize.x, prevBottom.localSize.x);
        }
        else
        {
            maxX = previous.localSize.x;
        }
        for (int i = 1; i < games.Count; i++)
        {
            var current = createTexture(games[i].GameInfoTop);
            var currentBottom = createTexture(games[i].GameInfoBottom);
            var pos = previous.transform.localPosition;
            float currentMaxX = currentBottom != null ? Mathf.Max(current.localSize.x, currentBottom.localSize.x) : current.localSize.x;
            // Each pair is at least one screen width from the last, so only one pair is visible at
            // a time.
            pos.x += Mathf.Max((maxX + currentMaxX) / 2, App.LayoutW);
            current.transform.localPosition = pos;
            if (currentBottom != null)
            {
                currentBottom.transform.localPosition = pos - (Vector3)new Vector2(0, (current.localSize.y + currentBottom.localSize.y) / 2);
            }
            previous = current;
            maxX = currentMaxX;
        }

        var v = TopCollider.size;
        v.x = App.LayoutW;
        TopCollider.size = v;
        v = BottomCollider.size;
        v.x = App.LayoutW;
        BottomCollider.size = v;

        // Centres the first pair, matching the reset of currentGameIndex.
        GamesPool.transform.localPosition = new Vector3(0, GamesPool.transform.localPosition.y, GamesPool.transform.localPosition.z);
        currentGameIndex = 0;
        updateButtons();
    }

    void swipe(SwipeAreaEvent e, bool horizontalAllowed)
    {
        if (currentState == ShowingState.HideAll)
        {
            return;
        }

        switch (e.GetState())
        {
            case SwipeTouchEventType.START:
                // The axis is fixed at START and kept for the whole drag. Left and right count as
                // horizontal only where allowed, and everything else is vertical.
                swipeType = horizontalAllowed && (e.GetDirection() == SwipeTouchEventDirection.LEFT || e.GetDirection() == SwipeTouchEventDirection.RIGHT) ? SwipeType.Horizontal : SwipeType.Vertical;
                swipeValue = 0;

                if (swipeType == SwipeType.Vertical)
                {
                    onStartShow();
                }
                break;
            case SwipeTouchEventType.PROGRESS:
                if (swipeType == SwipeType.Vertical)
                {
                    // Runs on every PROGRESS event, so the pool is active and the game paused
                    // throughout a vertical drag.
                    onStartShow();
                }
                if (swipeType == SwipeType.Vertical)
                {
                    processVerticalSwipe(e);
                }
                else
                {
                    processHorizontalSwipe(e);
                }
                break;
            case SwipeTouchEventType.END:
                if (swipeType == SwipeType.Vertical)
                {
                    // The drag is signed so that opening and closing compare alike, and it toggles
                    // when it passes a quarter of openMoveY. With openMoveY = -400 the threshold
                    // is 100. From HideAds a drag of -150 gives 150 > 100 and opens, but -50 gives
                    // 50 and the panel animates back to HideAds.
                    showHideOurGamesCoroutine = SyncCode.Instance.StartCoroutine(showHideOurGames((currentState == ShowingState.ShowAds ? 1 : -1) * swipeValue > -openMoveY / 4 ? otherAdsState() : currentState, true));
                }
                else
                {
                    // A horizontal release beyond a quarter of the screen moves one pair against
                    // the drag sign. With LayoutW 1080, a swipeValue of -300 passes 270 and opens
                    // the next pair.
                    if (Mathf.Abs(swipeValue) > App.LayoutW / 4)
                    {
                        StartCoroutine(showGame(currentGameIndex - System.Math.Sign(swipeValue)));
                    }
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Moves the panel by the vertical delta, clamped so that it never passes hideAdsPosition
    /// upward or showedAdsPosition downward. This holds as long as openMoveY is negative.
    /// </summary>
    void processVerticalSwipe(SwipeAreaEvent e)
    {
        var delta = e.GetDelta().y;
        swipeValue += delta;

        if (transform.localPosition.y + delta > hideAdsPosition.y)
        {
            transform.localPosition = hideAdsPosition;
        }
        else if (transform.localPosition.y + delta < showedAdsPosition.y)
        {
            transform.localPosition = showedAdsPosition;
        }
        else
        {
            var pos = transform.localPosition;
            pos.y += delta;
            transform.localPosition = pos;
        }
    }
    /// <summary>
    /// A pair is centred when the pool's x equals minus its top texture's x. The delta is clamped
    /// so that the pool stops exactly at the next or previous pair. For example, with the next pair
    /// at x = 1080, the pool at -1000 and a delta of -200, the delta becomes -80 and the pool lands
    /// at -1080.
    /// </summary>
    void processHorizontalSwipe(SwipeAreaEvent e)
    {
        var delta = e.GetDelta().x;
        swipeValue += delta;

        var current = games[currentGameIndex];
        var next = games.Count > currentGameIndex + 1 ? games[currentGameIndex + 1] : null;
        var left = (next ?? current).GameInfoTop.UiTexture.transform.localPosition.x;
        if (-(GamesPool.transform.localPosition.x + delta) > left)
        {
            delta = -left - GamesPool.transform.localPosition.x;
        }
        var prev = currentGameIndex > 0 ? games[currentGameIndex - 1] : null;
        var right = (prev ?? current).GameInfoTop.UiTexture.transform.localPosition.x;
        if (-(GamesPool.transform.localPosition.x + delta) < right)
        {
            delta = -right - GamesPool.transform.localPosition.x;
        }

        var pos = GamesPool.transform.localPosition;
        pos.x += delta;
        GamesPool.transform.localPosition = pos;
    }

    IEnumerator showHideOurGames(bool isShowing, bool withoutEffect = false)
    {
        return showHideOurGames(isShowing ? ShowingState.ShowAds : ShowingState.HideAds, withoutEffect);
    }
    /// <summary>
    /// Stops any earlier show/hide coroutine and tween so that only one move drives the transform.
    /// </summary>
    IEnumerator showHideOurGames(ShowingState state, bool withoutEffect = false)
    {
        if (showHideOurGamesCoroutine != null)
            SyncCode.Instance.StopCoroutine(showHideOurGamesCoroutine);
        if (showHideOurGamesItem != null)
            showHideOurGamesItem.Stop();

        Vector3 position = getMovingToPosition(state);

        if (state == ShowingState.ShowAds)
        {
            onStartShow();
        }
        // Already at the target, as after a drag to the end: the state is taken without a move, and the UI is not
        // blocked.
        if (transform.localPosition.y == position.y)
        {
            currentState = state;
            BlockAllCollider.enabled = state == ShowingState.ShowAds;
            GamesPool.SetActive(state == ShowingState.ShowAds);
            yield break;
        }

        if (state != ShowingState.HideAll)
        {
            Singleton<InteractiveUIManager>.Instance.BlockUI();
        }
        // The duration is distance over speed, five times slower when moving to or from HideAll:
        // 100 units at speed 500 take 0.2 s, or 1 s. Opening eases out. Closing is linear when
        // withoutEffect is set and eases in otherwise.
        showHideOurGamesItem = new MoveTween(gameObject, position,
            Mathf.Abs(position.y - transform.localPosition.y) / (ShowHideSpeed * (state == ShowingState.HideAll || currentState == ShowingState.HideAll ? 0.2f : 1)),
            state == ShowingState.ShowAds ? EaseType.QuadOut : withoutEffect ? EaseType.Linear : EaseType.QuadIn);
        showHideOurGamesItem.Play();
        yield return SyncCode.Instance.WaitOperations(showHideOurGamesItem);
        currentState = state;
        // The full-screen blocker is on only while ads are shown.
        BlockAllCollider.enabled = state == ShowingState.ShowAds;
        if (state != ShowingState.ShowAds)
        {
            GamesPool.SetActive(false);
        }

        // Moves involving HideAll neither block nor unblock, so the block and unblock calls stay
        // balanced.
        if (state != ShowingState.HideAll)
        {
            Singleton<InteractiveUIManager>.Instance.UnblockUI();
        }
    }
    Vector3 getMovingToPosition(ShowingState state)
    {
        switch (state)
        {
            case ShowingState.ShowAds:
                return showedAdsPosition;
            case ShowingState.HideAds:
                return hideAdsPosition;
            case ShowingState.HideAll:
            default:
                return hideAllPosition;
        }
    }
    ShowingState otherAdsState()
    {
        // HideAds gives ShowAds and any other state gives HideAds. Callers return on HideAll
        // first.
        return currentState == ShowingState.HideAds ? ShowingState.ShowAds : ShowingState.HideAds;
    }

    void onStartShow()
    {
        if (!GamesPool.activeSelf)
        {
            GamesPool.SetActive(true);
        }
        // Pauses the game on every call, including each vertical PROGRESS event.
        PauseController.OnPauseTrueButtonClick();
    }
    IEnumerator showGame(int index)
    {
        // Clamps the index: with 3 pairs, 5 becomes 2 and -1 becomes 0.
        if (index > games.Count - 1)
        {
            index = games.Count - 1;
        }
        if (index < 0)
        {
            index = 0;
        }

        var gameInfo = games[index].GameInfoTop;
        // Moves only when the pool isn't already centred on the pair. The move is linear at
        // SwipeGamesSpeed and blocks UI until it ends.
        if (GamesPool.transform.localPosition.x != -gameInfo.UiTexture.transform.localPosition.x)
        {
            Singleton<InteractiveUIManager>.Instance.BlockUI();
            var position = GamesPool.transform.localPosition;
            position.x = -gameInfo.UiTexture.transform.localPosition.x;
            var moveAnimation = new MoveTween(GamesPool, position,
                Mathf.Abs(position.x - GamesPool.transform.localPosition.x) / SwipeGamesSpeed,
                EaseType.Linear);
            moveAnimation.Play();
            yield return this.WaitOperations(moveAnimation);
            Singleton<InteractiveUIManager>.Instance.UnblockUI();
        }

        currentGameIndex = index;
        updateButtons();
    }

    /// <summary>
    /// The arrows show only where a neighbour exists. The colliders take the heights of the current
    /// pair's textures, and the bottom one sits directly under the top one, as in the layout.
    /// </summary>
    void updateButtons()
    {
        prevButton.SetActive(currentGameIndex > 0);
        nextButton.SetActive(currentGameIndex < games.Count - 1);

        TwoGameInfo currentInfo = games[currentGameIndex];
        if (currentInfo.GameInfoTop != null)
        {
            TopCollider.size = new Vector3(TopCollider.size.x, currentInfo.GameInfoTop.UiTexture.localSize.y, 1);
            TopCollider.enabled = true;
        }
        else
        {
            TopCollider.enabled = false;
        }
        if (currentInfo.GameInfoBottom != null)
        {
            BottomCollider.size = new Vector3(BottomCollider.size.x, currentInfo.GameInfoBottom.UiTexture.localSize.y, 1);
            BottomCollider.center = new Vector3(0, -(TopCollider.size.y + BottomCollider.size.y) / 2, 0);
            BottomCollider.enabled = true;
        }
        else
        {
            BottomCollider.enabled = false;
        }
    }

    /// <summary>
    /// Returns null for a missing bottom. Otherwise it adds a child of the pool on the pool's
    /// layer, sized by MakePixelPerfect; updateGames later reads that size through localSize for
    /// spacing.
    /// </summary>
    UITexture createTexture(GameInfo gameInfo)
    {
        if (gameInfo == null)
        {
            return null;
        }
        var go = new GameObject();
        go.name = gameInfo.Advertisement.Texture.name;
        go.transform.parent = GamesPool.transform;
        go.layer = GamesPool.gameObject.layer;
        go.transform.localScale = Vector3.one;
        gameInfo.UiTexture = go.AddComponent<UITexture>();
        gameInfo.UiTexture.mainTexture = gameInfo.Advertisement.Texture;
        gameInfo.UiTexture.depth = 3;
        gameInfo.UiTexture.MakePixelPerfect();
        return gameInfo.UiTexture;
    }

    class GameInfo
    {
        public Advertisement Advertisement;
        public UITexture UiTexture;
    }
    class TwoGameInfo
    {
        public GameInfo GameInfoTop, GameInfoBottom;
    }

    /// <summary>
    /// currentState is set before the move, so input stops at once and the slower HideAll speed
    /// applies.
    /// </summary>
    public void Hide()
    {
        if (currentState == ShowingState.HideAll)
        {
            return;
        }

        currentState = ShowingState.HideAll;
        showHideOurGamesCoroutine = SyncCode.Instance.StartCoroutine(showHideOurGames(ShowingState.HideAll, true));
    }
    public void Show()
    {
        if (currentState != ShowingState.HideAll)
        {
            return;
        }
        
        // currentState remains HideAll until the move ends, so swipes and buttons stay ignored
        // during it.
        showHideOurGamesCoroutine = SyncCode.Instance.StartCoroutine(showHideOurGames(ShowingState.HideAds, true));
    }
}
