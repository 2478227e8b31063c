/*
 * An ad entry for one game: a texture to show and a Path. OpenPath logs a click event carrying the
 * asset's name, then opens Path.
 */
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.Analytics;
using Assets.ArgoFramework.Scripts.Core.Singletons;

namespace Assets.ArgoFramework.Scripts.Core.ServerAssets.Updaters.Ads
{
    public class Advertisement : ScriptableObject
    {
        public string Path;
        public Texture2D Texture;

        public void OpenPath()
        {
            Singleton<AnalyticsManager>.Instance.SendEvent(string.Format("Creeps:Advertising:OurGames:{0}:Clicked", name));
            Application.OpenURL(Path);
        }
    }
}
