/*
 * Checks single game rules on real game objects: how wave conditions give stars and end a wave,
 * when a creep or wave spawn strategy lets a creep out, how angles are chosen, how a booster's
 * delay and the pause gate its clicks, and how a rewarded video revives a session. PlayScene
 * supplies the built game scene and GameBoot the booted settings and frame stepping. Tests that
 * change shared player or ad state put it back in finally blocks.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Ads;
using Assets.Scripts.Base.Angles;
using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Boosters;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Templates;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using UnityEngine;
using Xunit;

public class PlayRuleTests
{

    /// <summary>Counts the spawns the wave timing asks for.</summary>
    private class CountingSpawns : WaveSpawnStrategyBase
    {
        /// <summary>
        /// Counts each Spawn call that the base strategy's Update lets through.
        /// </summary>
        public int Spawns;
        public CountingSpawns(SpawnStrategyTemplate template) : base(template) { }
        protected override void Spawn() { Spawns++; }
        /// <summary>
        /// Exposes the protected cooldown's current value, so a test can size an Update to land
        /// just past it.
        /// </summary>
        public float Wait { get { return Cooldown.CurrentValue; } }
    }

    /// <summary>
    /// The index is zero-based: Level(2) is the third level, the one PlayScene starts by default.
    /// Settings must already be loaded by GameBoot.Ensure or a PlayScene.
    /// </summary>
    private static LevelTemplate Level(int level)
    {
        return SettingsSingleton<LevelSettings, LevelSettings.Path>.Instance.CurrentSettings.LevelTemplates[level];
    }

    [Fact]
    public void WaveConditionsCountStarsByTheWeakestCreepTypeAndAWrongPassEndsTheWave()
    {
        using var scene = new PlayScene();
        scene.Start();
        var wave = scene.Controller.CurrentWave;
        var holder = PlayScene.Child(scene.Root, "Fakes");
        // The fakes sit under an inactive object, so Unity runs none of their Awake or Update and
        // they never fly; they only serve as arguments to wave.Passed.
        holder.SetActive(false);
        // Gives the creep its type's pool and a spawn strategy whose template holds the passing
        // rule and booster that the wave checks.
        CreepBase Fake(CreepType type, PassingType passing, CreepBoosterType booster = CreepBoosterType.Undefined)
        {
            var creep = holder.AddComponent<SpaceShip>();
            creep.Pool = scene.Controller.SpawnController.PoolsDic[type];
            creep.SpawnStrategy = new CreepSpawnStrategy(new CreepSpawnStrategyTemplate { CreepType = type, PassingType = passing, BoosterType = booster });
            return creep;
        }

        // Level 3 needs 8 meteors and 2 ships for the first star.
        for (var i = 0; i < 8; i++)
        {
            // Passed is true when the creep went the way its template asks: here a catch creep
            // that was caught.
            Assert.True(wave.Passed(Fake(CreepType.Meteor, PassingType.Catch), PassingType.Catch));
        }
        Assert.Equal(0, Game.Instance.CurrentStarsCount);
        // The first condition view shows the meteor count against a total of 20, not against the
        // first star's 8.
        Assert.Equal("8/20", scene.Controller.WaveView.CreepConditionViews[0].Label.text);
        wave.Passed(Fake(CreepType.SpaceShip, PassingType.Pass), PassingType.Pass);
        wave.Passed(Fake(CreepType.SpaceShip, PassingType.Pass), PassingType.Pass);
        // The eight meteors alone gave no star; the second ship completes the weaker type's share
        // and brings the first star.
        Assert.Equal(1, Game.Instance.CurrentStarsCount);
        Assert.Equal("star_on", scene.Controller.WaveView.StarsCollections[0].Stars[0].Sprite.spriteName);

        // A booster creep counts only when it passes and never costs the life.
        Assert.False(wave.Passed(Fake(CreepType.Meteor, PassingType.Pass, CreepBoosterType.Bomb), PassingType.Catch));
        // A Pass booster creep that was caught reports false, yet the wave stays NotDone.
        Assert.Equal(DoneType.NotDone, wave.DoneType());
        // A plain catch meteor that passed is a wrong pass: Passed reports false and the wave
        // becomes Done.
        Assert.False(wave.Passed(Fake(CreepType.Meteor, PassingType.Catch), PassingType.Pass));
        Assert.Equal(DoneType.Done, wave.DoneType());
        // The session is only seen Ended after a few frames have run.
        GameBoot.Frames(3);
        Assert.Equal(SessionState.Ended, Game.Instance.SessionState);
        // Resetting the conditions clears the wrong pass, so the same wave reads NotDone again.
        wave.ResetConditions();
        Assert.Equal(DoneType.NotDone, wave.DoneType());
    }

    [Fact]
    public void CreepSpawnStrategyStartsAtItsSlotThenSpawnsOncePerCycleBetweenMinAndMax()
    {
        // StartFrom 4 refuses slot 3 and grants slot 4, the first spawn.
        var strategy = new CreepSpawnStrategy(new CreepSpawnStrategyTemplate { StartFrom = 4, Min = 3, Max = 6 });
        Assert.False(strategy.CanSpawn(3));
        Assert.True(strategy.CanSpawn(4));
        strategy.SetSpawed();
        strategy.IncrementCount();
        strategy.IncrementCount();
        // Two slots counted since the spawn are fewer than Min 3, so slot 6 is refused.
        Assert.False(strategy.CanSpawn(6));
        for (var i = 0; i < 4; i++)
        {
            strategy.IncrementCount();
        }
        // Six slots counted since the spawn reach Max 6, and slot 10 is granted.
        Assert.True(strategy.CanSpawn(10));
        strategy.SetSpawed();
        // Right after SetSpawed the next slot is refused again.
        Assert.False(strategy.CanSpawn(11));
        strategy.IncrementCount();
        for (var i = 0; i < 6; i++)
        {
            strategy.IncrementCount();
        }
        // Seven slots counted since the last spawn, past Max, so slot 18 is granted.
        Assert.True(strategy.CanSpawn(18));

        // Count 1 caps the strategy at one spawn in all: after it, every later slot is refused.
        var limited = new CreepSpawnStrategy(new CreepSpawnStrategyTemplate { Count = 1 });
        Assert.True(limited.CanSpawn(1));
        limited.SetSpawed();
        Assert.False(limited.CanSpawn(2));
    }

    [Fact]
    public void WaveSpawnsWhenTheCooldownRunsOutAndTheCooldownShrinksToItsEnd()
    {
        GameBoot.Ensure();
        var template = Level(2).InfinityWave.SpawnStrategy;
        var spawns = new CountingSpawns(template);
        // The first Update spawns at once, with no cooldown waited out.
        spawns.Update(0.02f);
        Assert.Equal(1, spawns.Spawns);
        // In total this stays 0.08 s under the start cooldown, so no second spawn comes.
        spawns.Update(template.Cooldown.StartValue - 0.1f);
        Assert.Equal(1, spawns.Spawns);
        spawns.CoolDownModifier = 2;
        spawns.Update(0.2f);
        Assert.Equal(2, spawns.Spawns);
        // With the modifier at 2, a little more than half of the current cooldown is enough for
        // the next spawn.
        spawns.Update(spawns.Wait / 2 + 0.01f);
        Assert.Equal(3, spawns.Spawns);
        // Duration updates of 10 s each carry the shrinking cooldown down to EndValue, where it is
        // expected to stay.
        for (var i = 0; i < template.Cooldown.Duration; i++)
        {
            spawns.Update(10);
        }
        Assert.Equal(template.Cooldown.EndValue, spawns.Wait);
    }

    [Fact]
    public void AngleStrategyTakesPatternPartsInTurnAndFreeAnglesInsideTheRange()
    {
        var info = AnglesHelper.DefencesGroupInfos[DefencesGroupType.TwoQuarters];
        var strategy = new SelectAngleStrategy();
        strategy.Init(new SelectAngleStrategyTemplate
        {
            DefencesGroupType = DefencesGroupType.TwoQuarters,
            Strategies = new List<AngleStrategy> { new AngleStrategy { Parts = { -1 } }, new AngleStrategy { Parts = { 8, 76 } } },
        });
        // Pattern parts are handed out in turn and then start over, so the three calls give 8, 4
        // and 8 again.
        strategy.ChangeStrategy(7);
        Assert.Equal(new[] { 8, 4, 8 }, new[] { strategy.GetRandomAngleIndex(), strategy.GetRandomAngleIndex(), strategy.GetRandomAngleIndex() });
        Assert.Equal(2, info.GetRangeByIndex(40));

        // Pattern 0 holds only -1. The loop checks 50 random picks: never one of
        // NotAwailableAngles and, when range 3 is passed, always inside range 3.
        strategy.ChangeStrategy(0);
        for (var i = 0; i < 50; i++)
        {
            Assert.DoesNotContain(strategy.GetRandomAngleIndex(), info.NotAwailableAngles);
            var inRange = strategy.GetRandomAngleIndex(3);
            Assert.Equal(3, info.GetRangeByIndex(inRange));
            Assert.DoesNotContain(inRange, info.NotAwailableAngles);
        }
    }

    [Fact]
    public void BoosterWaitsOutItsDelayAndDoesNothingWhileTheGameIsPaused()
    {
        using var scene = new PlayScene();
        var boosters = Game.Instance.Player.Boosters;
        // The player's real bomb count is saved and put back in finally, since the test sets its
        // own.
        var count = boosters[BoosterType.BombDefence];
        try
        {
            boosters[BoosterType.BombDefence] = 3;
            scene.Start();
            // No creeps: the random ones could end the session or be caught mid-hit by the pause.
            scene.Controller.SpawnLocked = true;
            var bomb = scene.Booster(BoosterType.BombDefence);
            // The first click spends one of the three bombs.
            bomb.OnClick();
            Assert.Equal(2, boosters[BoosterType.BombDefence]);
            // Hide(true) takes the bomb ring away again, so that only the booster's delay is left
            // to watch.
            scene.Big.BombDisposableDefence.Hide(true);
            GameBoot.Frames(1);
            // DelayLabel.fillAmount follows the delay: near 0 right after use, 1 once the booster
            // can be used again.
            Assert.InRange(bomb.DelayLabel.fillAmount, 0f, 0.01f);
            scene.Play(5);
            // Five seconds into the delay the fill is between 0.2 and 0.5, and a click is ignored
            // without costing a bomb.
            bomb.OnClick();
            Assert.Equal(2, boosters[BoosterType.BombDefence]);
            Assert.InRange(bomb.DelayLabel.fillAmount, 0.2f, 0.5f);
            scene.Play(15, () => bomb.DelayLabel.fillAmount >= 1);
            scene.Big.BombDisposableDefence.Hide(true);
            scene.Controller.SetPause(true);
            // While the game is paused a click is ignored even though the delay has run out.
            bomb.OnClick();
            Assert.Equal(2, boosters[BoosterType.BombDefence]);
            scene.Controller.SetPause(false);
            bomb.OnClick();
            // Once unpaused, the same click spends a bomb.
            Assert.Equal(1, boosters[BoosterType.BombDefence]);
        }
        finally
        {
            boosters[BoosterType.BombDefence] = count;
        }
    }

    [Fact]
    public void ARewardedVideoRevivesTheSessionWithItsCoinsOnceALevel()
    {
        using var scene = new PlayScene();
        var panel = scene.GameOverPanel();
        try
        {
            // Sets the ad SDK's static flags so that a rewarded video is reported ready and every
            // video is reported watched to the end.
            ChartboostSDK.Chartboost.HasRewardedVideos = ChartboostSDK.Chartboost.RewardCompleted = true;
            // Waits until ad selection offers a provider for rewarded video, since the offer
            // depends on it.
            Assert.True(ServiceTests.Until(() => AdsSelectionStrategy.Current.SelectRewardedVideo() != AdsProviderType.Undefined, 20));
            scene.Start();
            scene.Play(2);
            // Gives the session exactly the level's revive price in coins.
            Game.Instance.CurrentCoins = Level(2).NeedScoreToRevive;
            // Without taps the creeps go by wrongly and end the session. Frames run until the
            // revive offer is shown, at most 900.
            for (var i = 0; i < 900 && !panel.ReviveController.gameObject.activeSelf; i++)
            {
                GameBoot.Frames(1);
            }
            Assert.Equal(SessionState.Ended, Game.Instance.SessionState);
            // Coins at game over, which the revive must keep.
            var coins = Game.Instance.CurrentCoins;
            GameBoot.Frames(20);
            panel.ReviveController.ShowVideo();
            Assert.True(ServiceTests.Until(() => Game.Instance.SessionState == SessionState.Started, 10));
            // Reviving keeps at least these coins, restarts the session with a fresh wave, and
            // CanShow is then false, so the offer is spent.
            Assert.True(Game.Instance.CurrentCoins >= coins);
            Assert.Equal(DoneType.NotDone, scene.Controller.CurrentWave.DoneType());
            Assert.False(panel.ReviveController.CanShow());
        }
        finally
        {
            ChartboostSDK.Chartboost.HasRewardedVideos = ChartboostSDK.Chartboost.RewardCompleted = false;
            // The video loaded again after the one shown is used up, so none stays loaded for the later tests.
            Singleton<CreepAdsManager>.Instance.ShowRewardedVideoWithWaiting(AdsProviderType.Chartboost, video => { });
            // Waits for no video to be offered and for the overlay to release its collider lock,
            // then unloads the panel subscene that GameOverPanel loaded.
            ServiceTests.Until(() => AdsSelectionStrategy.Current.SelectRewardedVideo() == AdsProviderType.Undefined
                && !Assets.ArgoFramework.Scripts.Core.IoC.IoCContainer.GetInstance<IOverlieController>().IsAllCollidersLocked());
            Singleton<SubsceneManager>.Instance.UnloadSubscenes();
        }
    }
}
