/*
 * Provides the shared Chartboost SDK component: Init adds ChartboostSDK.Chartboost to the given
 * root object, and Load has an empty body.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using ChartboostSDK;
using UnityEngine;

namespace Assets.Extensions.Argo.Chartboost.AdsProviders
{
    internal class ChartboostSingleton : Singleton<ChartboostSingleton>
    {
        public ChartboostSingleton()
        {
        }
			
        protected override void Init(GameObject root)
        {
            root.AddComponent<ChartboostSDK.Chartboost>();
        }
		
        public void Load()
        {
            
        }
    }
}
