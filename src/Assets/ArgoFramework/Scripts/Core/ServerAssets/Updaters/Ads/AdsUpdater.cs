/*
 * Loads Advertisement assets from asset bundle files in the directories given by
 * AllDirectoryInfos, then hands itself to ServerAssetsManager for updating. On Awake it runs
 * Executing to completion first, so the locally stored ads are in place before the update is
 * queued. Executing starts one loading coroutine per file and waits for all of them. It then swaps
 * in the new list, rebuilds FixatedAdvertisements from it and raises OnAdsLoaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Collections;
using ArgoFramework;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.ServerAssets.Updaters.Ads
{
    public class AdsUpdater : ServerAssetsUpdater
    {
        public event Action OnAdsLoaded;
        public FixatedCollection<Advertisement> FixatedAdvertisements = new FixatedCollection<Advertisement>(new List<Advertisement>());
        public List<Advertisement> Advertisements = new List<Advertisement>();

        public AdsUpdater() { }

        protected override void Awake()
        {
            base.Awake();
            StartCoroutine(executeAndUpdate());
        }

        private IEnumerator executeAndUpdate()
        {
            yield return StartCoroutine(Executing());

            // Queued only after the first load has finished, so the manager's later Execute
            // reloads on top of an already filled list.
            Singleton<ServerAssetsManager>.Instance.UpdateAssets(this);
        }

        protected override IEnumerator Executing()
        {
            DebugController.Log(GetType(), "StartExecute");
            List<Advertisement> advertisements = new List<Advertisement>();
            List<Coroutine> loaders = new List<Coroutine>();
            foreach (var directoryInfo in AllDirectoryInfos())
            {
                DebugController.Log(string.Format("Load from {0}", directoryInfo.FullName));
                foreach (var fileInfo in directoryInfo.GetFiles())
                {
                    // Every loader is started before any is awaited, so the files load
                    // concurrently. All of them append to the same local list.
                    loaders.Add(StartCoroutine(load(fileInfo, advertisements)));
                }
            }
            // Yielding each started coroutine in turn waits until all of them have finished. Ads
            // end up in the list in the order their files finished loading, not in file order.
            foreach (var loader in loaders) yield return loader;
            // The new list is assigned only after every loader is done, so readers never see a
            // half-filled list.
            Advertisements = advertisements;
            FixatedAdvertisements = new FixatedCollection<Advertisement>(Advertisements);
            if(OnAdsLoaded!=null) OnAdsLoaded();
            DebugController.Log(GetType(), "End Execute");
        }

        private IEnumerator load(System.IO.FileInfo fileInfo, List<Advertisement> advertisements)
        {
            WWW www = new WWW("file://" + fileInfo.FullName);

            DebugController.Log(GetType(), string.Format("Load file {0}", www.url));
            yield return www;
            var assetBundle = www.assetBundle;

            // A file that does not load as an asset bundle gives null here and adds nothing.
            if (assetBundle == null) yield break; 

            foreach (var o in assetBundle.LoadAll())
            {
                var advertisement = o as Advertisement;
                if(advertisement!=null) advertisements.Add(advertisement);
            }
            // Unload(false) frees the bundle but keeps the objects already loaded from it, so the
            // collected Advertisement references stay usable.
            assetBundle.Unload(false);
        }
    }
}
