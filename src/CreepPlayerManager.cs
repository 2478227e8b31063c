/*
 * Stores players on the local device for the generic PlayerManager base. Each CreepPlayerData goes
 * to "{Identifier}.playerdata" and its Player to "{Identifier}.player" in
 * Application.persistentDataPath, so the Guid ties the two files together. The overrides load all
 * player data, find or create the default player with no linked platforms, and create, save, load
 * and delete players. They also merge several players into one and forward social calls to the
 * CreepSocialManager singleton. Analytics gets the count of connected players when player data is
 * created, or when non-default data is removed.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Analytics;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Players;
using Assets.ArgoFramework.Scripts.Core.Players.Cloud;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.SocialPlatforms;

public class CreepPlayerManager : PlayerManager<CreepPlayerManager, Player, CreepPlayerData>
{
    private const string _PLAYER_FILE_TEMPLATE = "{0}.player";
    private const string _PLAYER_DATA_FILE_TEMPLATE = "{0}.playerdata";
    private const string _USER_CONNECTED_TO_SOCIAL_PLATFORMS_ANALYTIC_KEY = "Creeps:Players:ConnectedToSocialPlatforms";
    private const string _CLOUD_PLAYERS_KEY = "CreepsPlayers";

    public CreepPlayerManager()
    {
    }

    protected override void LoadPlayerDatas()
    {
        // Formatting the template with '*' gives the search pattern "*.playerdata", which matches
        // every saved player data.
        string[] files = Directory.GetFiles(Application.persistentDataPath, string.Format(_PLAYER_DATA_FILE_TEMPLATE, '*'));
        foreach (string file in files)
        {
            using (FileStream fstr = new FileStream(file, FileMode.Open))
            using (BinaryReader reader = new BinaryReader(fstr))
            {
                CreepPlayerData playerData = new CreepPlayerData();
                playerData.Deserialize(reader);
                // PlayerPosition is not part of the serialized form, so every loaded entry is
                // marked as on the device.
                playerData.PlayerPosition = PlayerPosition.Device;
                this.PlayerDatas.Add(playerData);
                DebugController.Log(string.Format("CreepPlayerManager: Loaded PlayerData: {0}", playerData));
            }
        }
    }

    /// <summary>
    /// Returns the first player data with no social IDs. If there is none, a new one is created and
    /// added to PlayerDatas.
    /// </summary>
    protected override CreepPlayerData GetDefaultPlayerData()
    {
        foreach (var playerData in PlayerDatas)
        {
            if (playerData.IsDefault)
            {
                return playerData;
            }
        }

        DebugController.Log("create new Default PlayerData");
        var defaultPlayerData = new CreepPlayerData();
        defaultPlayerData.PlayerPosition = PlayerPosition.Device;
        PlayerDatas.Add(defaultPlayerData);
        // If a file named PlayerData.dat exists, it is renamed to the new default player's
        // ".player" file, so LoadPlayer picks it up for that Guid.
        string priorGuidPlayerFile = Path.Combine(Application.persistentDataPath, "PlayerData.dat");
        FileInfo priorGuidPlayerFileInfo = new FileInfo(priorGuidPlayerFile);
        if (priorGuidPlayerFileInfo.Exists)
        {
            priorGuidPlayerFileInfo.MoveTo(Path.Combine(Application.persistentDataPath, string.Format(_PLAYER_FILE_TEMPLATE, defaultPlayerData.Identifier)));
        }

        return defaultPlayerData;
    }

    protected override CreepPlayerData CreateNewPlayerData(SocialPlatformType platformType, string id)
    {
        var playerData = new CreepPlayerData();
        playerData.AddID(platformType, id);
        // Saving first stamps the device ID and writes the ".playerdata" file, before the entry
        // joins PlayerDatas.
        this.SavePlayerData(playerData);
        this.PlayerDatas.Add(playerData);
        playerData.PlayerPosition = PlayerPosition.Device;
        Singleton<AnalyticsManager>.Instance.SendEvent(_USER_CONNECTED_TO_SOCIAL_PLATFORMS_ANALYTIC_KEY, this.NotDefaultPlayerDatasCount + 1, AnalyticsType.GameAnalytics);
        return playerData;
    }

    protected override Player LoadPlayer(CreepPlayerData playerData)
    {
        return CreepPlayerManager.loadPlayer(playerData);
    }

    /// <summary>
    /// A missing file yields a fresh Player. If reading fails, the exception goes to
    /// ExceptionHelper.MaybeThrow, and a fresh Player is returned if that call returns.
    /// </summary>
    private static Player loadPlayer(CreepPlayerData playerData)
    {
        string fileName = Path.Combine(Application.persistentDataPath, string.Format(_PLAYER_FILE_TEMPLATE, playerData.Identifier));
        FileInfo file = new FileInfo(fileName);
        if (!file.Exists)
        {
            DebugController.Log<CreepPlayerManager>(string.Format("player file: '{0}' not foud, create new player", fileName));
            return new Player();
        }

        try
        {
            using (FileStream fstr = new FileStream(fileName, FileMode.Open))
            using (BinaryReader reader = new BinaryReader(fstr))
            {
                Player result = new Player();
                result.Deserialize(reader);
                return result;
            }
        }
        catch (Exception ex)
        {
            ExceptionHelper.MaybeThrow<CreepPlayerManager>(ex);
            return new Player();
        }
    }

    /// <summary>
    /// A null player is ignored. FileMode.Create replaces any previous file, and write errors are
    /// passed to ExceptionHelper.MaybeThrow.
    /// </summary>
    protected override void SavePlayer(Player player, CreepPlayerData playerData)
    {
        if (player == null)
        {
            return;
        }

        try
        {
            string fileName = Path.Combine(Application.persistentDataPath, string.Format(_PLAYER_FILE_TEMPLATE, playerData.Identifier));
            using (FileStream fstr = new FileStream(fileName, FileMode.Create))
            using (BinaryWriter writer = new BinaryWriter(fstr))
            {
                player.Serialize(writer);
            }
        }
        catch (Exception ex)
        {
            ExceptionHelper.MaybeThrow(ex);
        }
    }

    protected override void SavePlayerData(CreepPlayerData playerData)
    {
        // DeviceID is overwritten with the current device's ID on every save, before serializing.
        playerData.DeviceID = DeviceHelper.GetDeviceID();
        try
        {
            string fileName = Path.Combine(Application.persistentDataPath, string.Format(_PLAYER_DATA_FILE_TEMPLATE, playerData.Identifier));
            using (FileStream fstr = new FileStream(fileName, FileMode.Create))
            using (BinaryWriter writer = new BinaryWriter(fstr))
            {
                playerData.Serialize(writer);
            }
        }
        catch (Exception ex)
        {
            ExceptionHelper.MaybeThrow(ex);
        }
    }

    /// <summary>
    /// Deletes both files for the Guid and logs each one that is missing. The connected-player
    /// count is reported only when the removed data had social IDs.
    /// </summary>
    protected override void RemovePlayer(CreepPlayerData playerData)
    {
        FileInfo file = new FileInfo(Path.Combine(Application.persistentDataPath, string.Format(_PLAYER_FILE_TEMPLATE, playerData.Identifier)));
        if (file.Exists)
        {
            file.Delete();
        }
        else
        {
            DebugController.Log<CreepPlayerManager>(string.Format("can not delete player file: '{0}' : not found", string.Format(_PLAYER_FILE_TEMPLATE, playerData.Identifier)));
        }

        file = new FileInfo(Path.Combine(Application.persistentDataPath, string.Format(_PLAYER_DATA_FILE_TEMPLATE, playerData.Identifier)));
        if (file.Exists)
        {
            file.Delete();
        }
        else
        {
            DebugController.Log<CreepPlayerManager>(string.Format("can not delete player data file: '{0}' : not found", string.Format(_PLAYER_DATA_FILE_TEMPLATE, playerData.Identifier)));
        }

        if (!playerData.IsDefault)
        {
            Singleton<AnalyticsManager>.Instance.SendEvent(_USER_CONNECTED_TO_SOCIAL_PLATFORMS_ANALYTIC_KEY, this.NotDefaultPlayerDatasCount, AnalyticsType.GameAnalytics);
        }
    }

    protected override void AddData(CreepPlayerData baseData, CreepPlayerData needAddData)
    {
        baseData.AddData(needAddData);
    }

    /// <summary>
    /// Appends every later player into players[0] and reports index 0 as the one kept. An empty
    /// array makes players[0] throw.
    /// </summary>
    protected override IEnumerator MergePlayers(Player[] players, Action<int> callback)
    {
        var mainPlayer = players[0];
        for (int i = 1; i < players.Length; i++)
        {
            mainPlayer.Append(players[i]);
        }

        callback(0);
        yield break;
    }

    /// <summary>
    /// Every player is accepted, and the callback runs on the first MoveNext without waiting a
    /// frame.
    /// </summary>
    protected override IEnumerator IsYou(Player player, Action<bool> callback)
    {
        callback(true);
        yield break;
    }

    protected override ISocialManager GetSocialManager()
    {
        return Singleton<CreepSocialManager>.Instance;
    }

    /// <summary>
    /// Deauthorization is handled entirely by the CreepSocialManager singleton, the same instance
    /// GetSocialManager returns.
    /// </summary>
    protected override void Deauthorize(params SocialPlatformType[] platformTypes)
    {
        Singleton<CreepSocialManager>.Instance.Deauthorize(platformTypes);
    }
}
