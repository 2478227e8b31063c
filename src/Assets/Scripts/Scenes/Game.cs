/*
 * Holds the shared game state as a singleton. Coins, crystals, sound and music read and write the
 * current player, which is looked up again on each access. Run counters and the game mode live in
 * fields. Most value setters raise their change event only when the value differs, and
 * field-listener components use these events to refresh labels. Init hooks player-change and
 * score-update events and runs the player-change handler once, which pushes audio settings and may
 * grant the one-time Facebook booster pack. It also builds the screenshot maker.
 */
using System;
using Assets.Scripts.CommonImpl;
using Assets.ArgoFramework.Scripts.Core.Configuration;
using Assets.ArgoFramework.Scripts.Core.Players;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.Players.Boosters;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.CommonImpl.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.FriendsScoresManagers;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.Levels.Waves;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes.MainScene.Boosters.Packs;
using UnityEngine;
using ArgoFramework;

namespace Assets.Scripts.Scenes
{
    public class Game : Singleton<Game>
    {
        public IFriendScoresManager FriendScoresManager;
        public CreepScreenShotMaker ScreenShotMaker;
        /// <summary>
        /// Starts as true, so IsStartedAndNotPaused stays false until something clears it and
        /// SessionState becomes Started.
        /// </summary>
        public bool IsPaused = true;
        public SessionState SessionState;

        /// <summary>
        /// Both statistic containers are created once and live as long as the singleton. They are
        /// exposed through getter-only properties.
        /// </summary>
        private readonly Statistic<PlayerStatisticKey> _savedStatistic = new Statistic<PlayerStatisticKey>();
        private readonly Statistic<SessionStatisticKey> _sessionStatistic = new Statistic<SessionStatisticKey>();

        /// <summary>
        /// Per-run coin counter, kept apart from the player's stored CoinsCount.
        /// </summary>
        private int _currentCoins;
        private int _currentStarsCount;
        /// <summary>
        /// A null value means PlayerPrefs has not been read yet. After the first read, the result
        /// is cached here.
        /// </summary>
        private bool? earnFbLoginAward;
        private GameMode _gameMode;

        public event PlayerManager<CreepPlayerManager, Player, CreepPlayerData>.PlayerChangedEventHandler PlayerChanged;
        public event Action CoinsCountChanged;
        public event Action CurrentCoinsChanged;
        public event Action CurrentStarsCountChanged;
        public event Action GameModeChanged;
        public event Action SapphiresCountChanged;
        public event Action EarnedFbLoginAward;

        /// <summary>
        /// The player is resolved on every access, so all player-backed properties follow a player
        /// switch without extra work.
        /// </summary>
        public Player Player { get { return Singleton<CreepPlayerManager>.Instance.CurrentPlayer; } }
        public bool IsStartedAndNotPaused { get { return SessionState == SessionState.Started && !IsPaused; } }

        /// <summary>
        /// Очки
        /// </summary>
        public long CoinsCount
        {
            get { return Player.CoinsCount; }
            set
            {
                // Writing an equal value returns before the event, so listeners are not refreshed
                // needlessly.
                if (Player.CoinsCount == value)
                    return;

                Player.CoinsCount = value;

                if (CoinsCountChanged != null)
                    CoinsCountChanged();
            }
        }

        /// <summary>
        /// Кристаллы
        /// </summary>
        public long CrystalsCount
        {
            // Crystals map onto the player's sapphires, and a change raises SapphiresCountChanged.
            get { return Player.SapphiresCount; }
            set
            {
                if (Player.SapphiresCount == value)
                    return;

                Player.SapphiresCount = value;

                if (SapphiresCountChanged != null)
                    SapphiresCountChanged();
            }
        }

        public int CurrentCoins
        {
            get { return _currentCoins; }
            set
            {
                if (_currentCoins == value)
                    return;

                _currentCoins = value;

                if (CurrentCoinsChanged != null)
                    CurrentCoinsChanged();
            }
        }

        public bool BeatSomebody { get; set; }

        public int CurrentStarsCount
        {
            get { return _currentStarsCount; }
            set
            {
                if (_currentStarsCount == value)
                    return;

                _currentStarsCount = value;

                if (CurrentStarsCountChanged != null)
                    CurrentStarsCountChanged();
            }
        }

        /// <summary>
        /// Заработал ли игрок награду за фейсбук
        /// </summary>
        public bool EarnFbLoginAward
        {
            get
            {
                // HasKey checks only that the key exists, so any stored value counts as already
                // earned.
                if (earnFbLoginAward == null)
                    earnFbLoginAward = PlayerPrefs.HasKey("EarnFbLoginAward");

                return earnFbLoginAward.Value;
            }

            set
            {
                // Only a change from not earned to earned stores the key and raises the event.
                // Assigning false does nothing, so the flag cannot be cleared through this setter.
                // For example, the first true writes 1 and fires EarnedFbLoginAward; a second true
                // is a no-op.
                if (value && (earnFbLoginAward == null || !earnFbLoginAward.Value))
                {
                    earnFbLoginAward = true;

                    PlayerPrefs.SetInt("EarnFbLoginAward", 1);

                    if (EarnedFbLoginAward != null)
                        EarnedFbLoginAward();

                }
            }
        }

        public Statistic<PlayerStatisticKey> SavedStatistic { get { return _savedStatistic; } }
        public Statistic<SessionStatisticKey> SessionStatistic { get { return _sessionStatistic; } }

        public IBoostersCollection CurrentSessionBoosters
        {
            get
            {
                switch (GameMode)
                {
                    case GameMode.Help:
                        if (GameController != null && GameController.CurrentWave != null)
                        {
                            // In Help mode the current wave is expected to be a HelpWave; any
                            // other wave type makes this cast throw.
                            var helpWave = (HelpWave)GameController.CurrentWave;
                            return helpWave.Boosters;
                        }

                        // With no controller or no current wave yet, the player's own boosters are
                        // used.
                        return Player.Boosters;

                    default:
                        // In other modes, a teaching wave's boosters are used only while that wave
                        // exists and is not done.
                        return GameController != null && GameController.CurrentTeachingWave != null && !GameController.CurrentTeachingWave.IsDone()
                        ? GameController.CurrentTeachingWave.BoostersCollection
                        : Player.Boosters;
                }
            }
        }

        /// <summary>
        /// Звук
        /// </summary>
        public bool Sound
        {
            get { return Player.Sound; }
            set
            {
                // The value is stored on the player, and master volume is set at once to 1 (on) or
                // 0 (off).
                Player.Sound = value;

                // Управлять быстрее звуком
                Singleton<AudioController>.Instance.MasterVolume = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Музыка
        /// </summary>
        public bool Music
        {
            get { return Player.Music; }
            set
            {
                Player.Music = value;

                // Music is switched through the audio prefab's volume adjustment, 1 for on and 0
                // for off.
                PrefabSingleton<CreepsAudio, CreepsAudio.CreepsAudioSingletonPrefabPath>.Instance.VolumeAdjusting = value ? 1 : 0;
            }
        }

        public GameMode GameMode
        {
            get { return _gameMode; }

            set
            {
                if (value == _gameMode)
                    return;

                _gameMode = value;

                if (GameModeChanged != null)
                    GameModeChanged();
            }
        }

        public GameController GameController { get; set; }
        /// <summary>
        /// Assigned only in Init, from verifySlowGadget, which returns false.
        /// </summary>
        public bool IsSlowGadget { get; private set; }

        public long GetSelfBestResult()
        {
            // Returns the larger of the stored overall max coins and the social self score, with a
            // null score counted as 0. For example, 120 and null give 120, while 120 and 150 give
            // 150. FriendScoresManager must be assigned before this is called.
            return Math.Max(Player.LevelResults.OverallMaxCoins, FriendScoresManager.CurrentSelfScore == null ? 0 : FriendScoresManager.CurrentSelfScore.Value);
        }

        protected override void Init(GameObject root)
        {
            // The handler is subscribed before the manual call below, so later player switches
            // take the same path.
            Singleton<CreepPlayerManager>.Instance.OnPlayerChanged += onPlayerChanged;
            Everyplay.ReadyForRecording += OnReadyForRecording;
            
            // The first run passes true, so subscribers treat the initial player as changed data.
            onPlayerChanged(true);

            IsSlowGadget = verifySlowGadget();

            Singleton<CreepSocialManager>.Instance.OnScoresUpdated += onScoresUpdated;


            // The capture rectangle is a 440 by 440 square. Its x is (640 - 440) / 2 = 100, which
            // centres it horizontally in the 640-wide frame, and it sits at y 154.
            ScreenShotMaker = new CreepScreenShotMaker(640, 960, new Rect((640f - 440f) / 2f, 154f, 440f, 440f));
        }

        private void OnReadyForRecording(bool ready) {
            DebugController.Log("OnReadyForRecording " + ready);
        }
        private static bool verifySlowGadget()
        {
            return false;
        }

        private void onPlayerChanged(bool playerDataChanged)
        {
            DebugController.Log(string.Format("changeToPlayer : {0}", Player));

            // Применяем настройки
            Music = Player.Music;
            // Like the Music line above, assigning the player's own value back exists for the
            // setter's side effect of applying the volume.
            Sound = Player.Sound;

            if (PlayerChanged != null)
                PlayerChanged(playerDataChanged);

            // Raised without a comparison because a new player's coins may differ even though the
            // CoinsCount setter was not used.
            if (CoinsCountChanged != null)
                CoinsCountChanged();

            // Если не давали подарок за фейсбук, и игрок вошёл в фейсбук
            if (!EarnFbLoginAward && Singleton<CreepSocialManager>.Instance.GetCurrentUser(SocialPlatformType.Facebook) != null)
            {
                // The pack is appended first and the flag set afterwards, so a player already
                // marked as earned gets no second pack.
                Player.Boosters.Append(SettingsSingleton<BoosterPackSettings, BoosterPackSettings.SettingsPath>.Instance.FbBoosterPack);
                EarnFbLoginAward = true;
            }
        }

        private void onScoresUpdated()
        {
            // Near-friend scores are loaded only while a Facebook user is signed in.
            if (Singleton<CreepSocialManager>.Instance.GetCurrentUser(SocialPlatformType.Facebook) != null)
                FriendScoresManager.LoadNearFriends(10, 10);
        }
    }
}
