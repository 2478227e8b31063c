using System;
using System.Collections;
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Players.Cloud;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Players
{
    /// <summary>
    /// Keeps the profiles (player datas) of the device and the player of the current one. It starts on the
    /// default profile. Signing in to a social platform switches to the profile of that account: a new
    /// account gets a new profile that takes over the progress of the default one; a known account, once
    /// IsYou confirms it, gets the default progress merged in (else it is signed out again). Either way the
    /// default profile starts anew. An account signed in while on another account's profile is linked to
    /// that profile. Signing out goes back to the default profile.
    /// </summary>
    public abstract class PlayerManager<TSelf, TPlayer, TPlayerData> : Singleton<TSelf>, ILogContext
        where TSelf : SingletonImpl
        where TPlayer : class, ICloudPlayer, new()
        where TPlayerData : class, ICloudPlayerData, new()
    {
        public delegate void PlayerChangedEventHandler(bool playerDataChanged);

        public event PlayerChangedEventHandler OnPlayerChanged;

        public readonly List<TPlayerData> PlayerDatas = new List<TPlayerData>();

        private TPlayerData currentData;

        public TPlayer CurrentPlayer { get; private set; }

        public int NotDefaultPlayerDatasCount
        {
            get { return PlayerDatas.FindAll(data => !data.IsDefault).Count; }
        }

        protected override void Init(GameObject root)
        {
            LoadPlayerDatas();
            currentData = GetDefaultPlayerData();
            SavePlayerData(currentData);
            CurrentPlayer = LoadPlayer(currentData);
        }

        private void Start()
        {
            GetSocialManager().CurrentUserChanged += onCurrentUserChanged;
            // The player is written when the app pauses; a quit is preceded by a pause.
            Singleton<ArgoApp>.Instance.ApplicationPause += pause =>
            {
                if (pause)
                {
                    SaveCurrentPlayer();
                }
            };
        }

        public void SaveCurrentPlayer()
        {
            SavePlayer(CurrentPlayer, currentData);
        }

        protected abstract void LoadPlayerDatas();

        protected abstract TPlayerData GetDefaultPlayerData();

        protected abstract TPlayerData CreateNewPlayerData(SocialPlatformType platformType, string id);

        protected abstract TPlayer LoadPlayer(TPlayerData playerData);

        protected abstract void SavePlayer(TPlayer player, TPlayerData playerData);

        protected abstract void SavePlayerData(TPlayerData playerData);

        protected abstract void RemovePlayer(TPlayerData playerData);

        protected abstract void AddData(TPlayerData baseData, TPlayerData needAddData);

        protected abstract IEnumerator MergePlayers(TPlayer[] players, Action<int> callback);

        protected abstract IEnumerator IsYou(TPlayer player, Action<bool> callback);

        protected abstract ISocialManager GetSocialManager();

        protected abstract void Deauthorize(params SocialPlatformType[] platformTypes);

        private void onCurrentUserChanged(SocialPlatformType platformType)
        {
            var user = GetSocialManager().GetCurrentUser(platformType);
            if (user != null)
            {
                StartCoroutine(signIn(platformType, user.ID));
            }
            else if (!currentData.IsDefault && new List<SocialPlatformType>(currentData.PlatformTypes).Contains(platformType))
            {
                SaveCurrentPlayer();
                switchTo(GetDefaultPlayerData(), null);
            }
        }

        private IEnumerator signIn(SocialPlatformType platformType, string id)
        {
            if (currentData.ContainsID(platformType, id))
            {
                yield break;
            }
            var data = PlayerDatas.Find(d => d.ContainsID(platformType, id));
            if (data == null)
            {
                if (currentData.IsDefault)
                {
                    // The progress made on the device becomes the new account's.
                    data = CreateNewPlayerData(platformType, id);
                    SavePlayer(CurrentPlayer, data);
                    SavePlayer(new TPlayer(), currentData);
                    switchTo(data, LoadPlayer(data));
                }
                else
                {
                    // Another account of the current profile: linked to it.
                    var added = new TPlayerData();
                    added.AddID(platformType, id);
                    AddData(currentData, added);
                    SavePlayerData(currentData);
                }
                yield break;
            }
            var player = LoadPlayer(data);
            var confirmed = false;
            yield return StartCoroutine(IsYou(player, result => confirmed = result));
            if (!confirmed)
            {
                Deauthorize(platformType);
                yield break;
            }
            if (currentData.IsDefault && !CurrentPlayer.IsEmpty)
            {
                var players = new[] { player, CurrentPlayer };
                var survivor = 0;
                yield return StartCoroutine(MergePlayers(players, index => survivor = index));
                player = players[survivor];
                SavePlayer(player, data);
                SavePlayer(new TPlayer(), currentData);
            }
            else
            {
                SaveCurrentPlayer();
            }
            switchTo(data, player);
        }

        private void switchTo(TPlayerData data, TPlayer player)
        {
            var dataChanged = data != currentData;
            currentData = data;
            CurrentPlayer = player ?? LoadPlayer(data);
            if (OnPlayerChanged != null)
            {
                OnPlayerChanged(dataChanged);
            }
        }
    }
}
