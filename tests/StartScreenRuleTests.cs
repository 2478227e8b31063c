// Rules the start screen's jobs rest on: gift progress and choice, the player's save and its files, purchases
// granted or not by the stores' answers and restored, and the lock of a level by stars or purchase.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.ArgoFramework.Scripts.Core.Players;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.TimeUtils;
using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.CommonImpl.Billing;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.Gifts;
using UnityEngine;
using Xunit;

public class StartScreenRuleTests
{
    /// <summary>
    /// Builds a GiftProgress from the bytes Deserialize reads: an int gift index, an int progress,
    /// and the ticks of the last gift time, ago before WebTime.UtcNow. That is 4 + 4 + 8 = 16
    /// bytes.
    /// </summary>
    private static GiftProgress savedProgress(int index, int progress, TimeSpan ago)
    {
        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        writer.Write(index);
        writer.Write(progress);
        writer.Write((WebTime.UtcNow - ago).Ticks);
        // Rewinds, so the reader starts at the index that was just written.
        stream.Position = 0;
        var result = new GiftProgress();
        result.Deserialize(new BinaryReader(stream));
        return result;
    }

    [Fact]
    public void AGiftIsReadyByProgressOrTimeAndEachTakenGiftAsksMore()
    {
        StartScreenTests.Boot();
        var fresh = new GiftProgress();
        // A fresh progress needs 50. CanTakeGift without a score is false; with a score it is true
        // from 50 on. TakeGift below the need gives null and leaves the index at 0.
        Assert.Equal(50, fresh.NeedScore);
        Assert.False(fresh.CanTakeGift());
        Assert.False(fresh.CanTakeGift(49));
        Assert.True(fresh.CanTakeGift(50));
        Assert.Null(fresh.TakeGift());
        Assert.Equal(0, fresh.GiftIndex);

        // Progress 60 against a need of 50 gives a gift, moves the index to 1 and resets progress
        // to 0, so the extra 10 is not carried over. The next need is 80.
        fresh.CurrentProgress = 60;
        Assert.NotNull(fresh.TakeGift());
        Assert.Equal(1, fresh.GiftIndex);
        Assert.Equal(0, fresh.CurrentProgress);
        Assert.Equal(80, fresh.NeedScore);

        // The first gift comes 10 minutes after the last one, the next 20 minutes after it.
        Assert.True(savedProgress(0, 0, TimeSpan.FromMinutes(11)).CanTakeGift());
        Assert.False(savedProgress(0, 0, TimeSpan.FromMinutes(9)).CanTakeGift());
        // Index 1 with 79 of 80 is not ready by score. It becomes ready only once more than 20
        // minutes have passed since the last gift.
        Assert.False(savedProgress(1, 79, TimeSpan.FromMinutes(19)).CanTakeGift());
        Assert.True(savedProgress(1, 79, TimeSpan.FromMinutes(21)).CanTakeGift());
        // By index 9, the need has grown to 200.
        Assert.Equal(200, savedProgress(9, 0, TimeSpan.Zero).NeedScore);
        GameBoot.Frames(5);
    }

    [Fact]
    public void GiftsAreDrawnByTheirChance()
    {
        StartScreenTests.Boot();
        var progress = new GiftProgress();
        var drawn = new List<IGift>();
        for (var i = 0; i < 200; i++)
        {
            // Setting progress to the current need makes each TakeGift give a gift, 200 in all.
            progress.CurrentProgress = progress.NeedScore;
            drawn.Add(progress.TakeGift());
        }
        GameBoot.Frames(5);
        // No coin gifts are drawn, and the Cast below holds only because every gift drawn is a
        // booster gift.
        Assert.DoesNotContain(drawn, gift => gift.GiftType == GiftType.Coin);
        var kinds = drawn.Cast<IBoosterGift>().GroupBy(gift => gift.BoosterType).ToDictionary(g => g.Key, g => g.Count());
        // The wide ranges leave room for random draws while still checking Defence against
        // BombDefence.
        Assert.InRange(kinds[BoosterType.Defence], 80, 150);
        Assert.InRange(kinds[BoosterType.BombDefence], 50, 120);
    }

    /// <summary>
    /// The player saved and loaded again; cut is the number of bytes the save of an older version lacks at its end.
    /// </summary>
    private static Player reload(Player player, int cut = 0)
    {
        var stream = new MemoryStream();
        player.Serialize(new BinaryWriter(stream));
        // Trims cut bytes off the end to copy a shorter save from an older version; Deserialize
        // must then stop at the end of the stream.
        stream.SetLength(stream.Length - cut);
        stream.Position = 0;
        var loaded = new Player();
        loaded.Deserialize(new BinaryReader(stream));
        return loaded;
    }

    [Fact]
    public void APlayerComesBackAsSavedByThisOrAnOlderVersionWithAStaleDailyRecordCleared()
    {
        StartScreenTests.Boot();
        var player = new Player { CoinsCount = 123, Sound = false, IsFirstGame = false };
        player.BuyedProductTypes.Add(ProductType.Level3);
        player.Boosters[BoosterType.Defence] = 7;
        player.LevelResults[2].Append(new LevelResult(3, 44, 2));
        player.ReachedAchievements.Add((AchievementKey)1);
        player.GiftProgress.CurrentProgress = 30;
        // Dating the daily record today keeps the 55 through the reload.
        player.Statistic.SetValue(PlayerStatisticKey.DailyRecordDay, DateTime.Now.Date.Ticks);
        player.DaylyRecored = 55;

        var loaded = reload(player);
        Assert.Equal(123, loaded.CoinsCount);
        Assert.False(loaded.Sound);
        Assert.False(loaded.IsFirstGame);
        Assert.Equal(new[] { ProductType.Level3 }, loaded.BuyedProductTypes);
        Assert.Equal(7, loaded.Boosters[BoosterType.Defence]);
        Assert.Equal(3, loaded.LevelResults[2][LevelStatisticKey.StarsCount]);
        Assert.Equal(44, loaded.LevelResults[2][LevelStatisticKey.MaxCoins]);
        Assert.Equal(2, loaded.LevelResults[2][LevelStatisticKey.GamesCount]);
        // The first level comes back reached, although the test never marked it.
        Assert.True(loaded.LevelResults[0].IsAchieved);
        Assert.Equal(new[] { (AchievementKey)1 }, loaded.ReachedAchievements);
        Assert.Equal(30, loaded.GiftProgress.CurrentProgress);
        Assert.Equal(55, loaded.DaylyRecored);

        // Saves of the versions before the gift progress (16 bytes) and before the achievements (a count and its keys).
        var beforeGifts = reload(player, 16);
        Assert.Equal(new[] { (AchievementKey)1 }, beforeGifts.ReachedAchievements);
        Assert.Equal(0, beforeGifts.GiftProgress.CurrentProgress);
        // 24 is the 16 gift bytes plus 8 bytes for the achievement count and its one key. Without
        // them, coins still load and the achievements are empty.
        var beforeAchievements = reload(player, 24);
        Assert.Equal(123, beforeAchievements.CoinsCount);
        Assert.Empty(beforeAchievements.ReachedAchievements);

        // A record dated yesterday is dropped on load, so the daily record comes back as 0.
        player.Statistic.SetValue(PlayerStatisticKey.DailyRecordDay, DateTime.Now.Date.AddDays(-1).Ticks);
        Assert.Equal(0, reload(player).DaylyRecored);
    }

    /// <summary>
    /// A player manager of another device (its own data folder), made as the singleton makes one, but asleep.
    /// </summary>
    internal static CreepPlayerManager deviceManager(out GameObject go)
    {
        // An inactive GameObject keeps Unity from calling Awake on the added component. Init is
        // then called by reflection with this object as the root, and the manager reads its files
        // from Application.persistentDataPath.
        go = new GameObject("OtherDevice");
        go.SetActive(false);
        var manager = go.AddComponent<CreepPlayerManager>();
        typeof(PlayerManager<CreepPlayerManager, Player, CreepPlayerData>)
            .GetMethod("Init", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, new object[] { go });
        return manager;
    }

    [Fact]
    public void TheOldSaveBecomesTheDeviceProfileWhoseFilesLoadOnTheNextStart()
    {
        StartScreenTests.Boot();
        var folder = Directory.CreateTempSubdirectory("creeps-device").FullName;
        var path = Application.persistentDataPath;
        GameObject first = null, second = null;
        try
        {
            // All player files go to the temporary folder until finally puts the path back.
            Application.persistentDataPath = folder;
            // A save in the older single-file form, PlayerData.dat.
            using (var writer = new BinaryWriter(File.Create(Path.Combine(folder, "PlayerData.dat"))))
                new Player { CoinsCount = 33 }.Serialize(writer);

            // Init turns the old save into one profile: 33 coins are loaded, PlayerData.dat is
            // removed, and a file named after the profile's Identifier with ".player" is written.
            var manager = deviceManager(out first);
            Assert.Equal(33, manager.CurrentPlayer.CoinsCount);
            Assert.False(File.Exists(Path.Combine(folder, "PlayerData.dat")));
            var data = Assert.Single(manager.PlayerDatas);
            Assert.True(File.Exists(Path.Combine(folder, data.Identifier + ".player")));

            // After this save, a second manager reading the same folder finds the same single
            // profile with 34 coins.
            manager.CurrentPlayer.CoinsCount = 34;
            manager.SaveCurrentPlayer();
            var next = deviceManager(out second);
            Assert.Equal(data.Identifier, Assert.Single(next.PlayerDatas).Identifier);
            Assert.Equal(34, next.CurrentPlayer.CoinsCount);
        }
        finally
        {
            Application.persistentDataPath = path;
            UnityEngine.Object.Destroy(first);
            UnityEngine.Object.Destroy(second);
            // Object.Destroy takes effect only at the end of a frame, so one frame is run before
            // the next test.
            GameBoot.Frames(1);
        }
    }

    [Fact]
    public void OnEachStoreProductsAreGrantedOnlyWhenPaidAndOwnedOnesAreNotBoughtAgain()
    {
        StartScreenTests.Boot();
        // Log position; only exceptions logged after it fail the test at the end.
        var pos = GameBoot.Log.Count;
        var billing = Singleton<CreepBillingManager>.Instance;
        var player = Singleton<Game>.Instance.Player;
        const string pack = "com.bradator.defendtheplanet.iap.boosters3", adsFree = "com.bradator.defendtheplanet.iap.adsfree";
        // The stubs' paid and owned id sets, indexed in the same order as the stores.
        var paid = new[] { AndroidInAppPurchaseManager.Paid, com.amazon.device.iap.cpt.AmazonIapV2Impl.Paid, IOSInAppPurchaseManager.Paid };
        var owned = new[] { AndroidInAppPurchaseManager.Owned, com.amazon.device.iap.cpt.AmazonIapV2Impl.Owned, IOSInAppPurchaseManager.Owned };
        var stores = new[] { PlatformType.GooglePlay, PlatformType.Amazon, PlatformType.IOS };
        // The booster counts at the start, restored after each store and in finally.
        var defence = player.Boosters[BoosterType.Defence];
        var bombs = player.Boosters[BoosterType.BombDefence];
        try
        {
            for (var i = 0; i < stores.Length; i++)
            {
                StartScreenTests.UseStore(stores[i]);
                // With nothing paid, neither purchase grants boosters or removes ads.
                billing.BuyItem(ProductType.BoostersPack3);
                billing.BuyItem(ProductType.RemoveAds);
                GameBoot.Frames(30);
                Assert.Equal(defence, player.Boosters[BoosterType.Defence]);
                Assert.False(player.AdsRemoved, stores[i] + " unpaid");

                paid[i].UnionWith(new[] { pack, adsFree });
                // Two packs raise Defence and BombDefence by 20 each, so one pack grants 10 of
                // each. The paid RemoveAds removes ads and turns off the ads manager.
                billing.BuyItem(ProductType.BoostersPack3);
                billing.BuyItem(ProductType.BoostersPack3);
                billing.BuyItem(ProductType.RemoveAds);
                GameBoot.Frames(60);
                Assert.Equal(defence + 20, player.Boosters[BoosterType.Defence]);
                Assert.Equal(bombs + 20, player.Boosters[BoosterType.BombDefence]);
                Assert.True(player.AdsRemoved, stores[i] + " paid");
                Assert.False(Singleton<CreepAdsManager>.Instance.IsAdsEnable);

                // Owned already: the store is not asked again.
                owned[i].Clear();
                billing.BuyItem(ProductType.RemoveAds);
                GameBoot.Frames(30);
                // The owned set staying empty after the extra buy is the check that this buy did
                // not reach the store.
                Assert.Empty(owned[i]);

                // Undoes the grants so the next store starts from the same state.
                paid[i].Clear();
                player.Boosters[BoosterType.Defence] = defence;
                player.Boosters[BoosterType.BombDefence] = bombs;
                player.BuyedProductTypes.Remove(ProductType.RemoveAds);
                Singleton<CreepAdsManager>.Instance.IsAdsEnable = true;
            }
        }
        finally
        {
            // Runs even when an assert fails, so the stub sets, boosters, ads and store are reset
            // for the tests that follow.
            for (var i = 0; i < stores.Length; i++)
            {
                paid[i].Clear();
                owned[i].Clear();
            }
            player.Boosters[BoosterType.Defence] = defence;
            player.Boosters[BoosterType.BombDefence] = bombs;
            player.BuyedProductTypes.Remove(ProductType.RemoveAds);
            Singleton<CreepAdsManager>.Instance.IsAdsEnable = true;
            StartScreenTests.UseStore(PlatformType.GooglePlay);
        }
        // Any exception logged during the purchases fails the test.
        Assert.Empty(GameBoot.ExceptionsSince(pos));
    }

    [Fact]
    public void EachStoreRestoresTheProductsOwnedThere()
    {
        StartScreenTests.Boot();
        var pos = GameBoot.Log.Count;
        const string adsFree = "com.bradator.defendtheplanet.iap.adsfree", level = "com.bradator.defendtheplanet.iap.level3";
        var owned = new[] { AndroidInAppPurchaseManager.Owned, com.amazon.device.iap.cpt.AmazonIapV2Impl.Owned, IOSInAppPurchaseManager.Owned };
        var stores = new[] { PlatformType.GooglePlay, PlatformType.Amazon, PlatformType.IOS };
        var player = Singleton<Game>.Instance.Player;
        try
        {
            for (var i = 0; i < stores.Length; i++)
            {
                StartScreenTests.UseStore(stores[i]);
                // With nothing owned at this store, a restore grants nothing.
                Singleton<CreepBillingManager>.Instance.RestorePurchases();
                GameBoot.Frames(30);
                Assert.False(player.AdsRemoved, stores[i] + " nothing owned");

                // Bought on another device, then the game starts again here.
                owned[i].UnionWith(new[] { adsFree, level });
                // With the ids in the store's owned set, a restore grants both the ads removal and
                // Level3.
                StartScreenTests.UseStore(stores[i]);
                Singleton<CreepBillingManager>.Instance.RestorePurchases();
                GameBoot.Frames(30);
                Assert.True(player.AdsRemoved, stores[i] + " owned");
                Assert.Contains(ProductType.Level3, player.BuyedProductTypes);
                // Cleared so the next store's checks start without these grants.
                player.BuyedProductTypes.Clear();
                owned[i].Clear();
            }
        }
        finally
        {
            foreach (var set in owned)
                set.Clear();
            player.BuyedProductTypes.Clear();
            StartScreenTests.UseStore(PlatformType.GooglePlay);
            Singleton<CreepAdsManager>.Instance.IsAdsEnable = true;
        }
        Assert.Empty(GameBoot.ExceptionsSince(pos));
    }

    [Fact]
    public void ALevelOpensByStarsOrByItsPurchaseAndIsMarkedReachedWhenShown()
    {
        StartScreenTests.Boot();
        var player = new Player();
        // A new player can open level 1 but not level 2.
        Assert.True(player.IsSatisfy(1));
        Assert.False(player.IsSatisfy(2));
        // Level 1 first gets 1 star and 30 coins, then 2 stars and 20 coins. It keeps the most
        // stars (2), the most coins (30) and a game count of 2.
        player.LevelResults[0].Append(new LevelResult(3, 10));
        player.LevelResults[1].Append(new LevelResult(1, 30));
        player.LevelResults[1].Append(new LevelResult(2, 20), true);
        Assert.Equal(2, player.LevelResults[1][LevelStatisticKey.StarsCount]);
        Assert.Equal(30, player.LevelResults[1][LevelStatisticKey.MaxCoins]);
        Assert.Equal(2, player.LevelResults[1][LevelStatisticKey.GamesCount]);
        // 3 + 2 = 5 stars in all, which opens level 2.
        Assert.Equal(5, player.LevelResults.StarsSum);
        Assert.True(player.IsSatisfy(2));
        // Owning Level3 opens level 2 without any stars.
        Assert.True(new Player { BuyedProductTypes = { ProductType.Level3 } }.IsSatisfy(2));

        var current = Singleton<Game>.Instance.Player;
        var reached = current.LevelResults[1].IsAchieved;
        try
        {
            // Setting CurrentLevel to 2 leaves level 2 unreached for the current player, while
            // setting it to 1 marks level 1 as reached.
            SharedPlayer.CurrentLevel = 2;
            Assert.False(current.LevelResults[2].IsAchieved);
            SharedPlayer.CurrentLevel = 1;
            Assert.True(current.LevelResults[1].IsAchieved);
        }
        finally
        {
            // Puts the shared level and the reached flag back as they were before the test.
            SharedPlayer.CurrentLevel = 0;
            current.LevelResults[1].IsAchieved = reached;
        }
    }
}
