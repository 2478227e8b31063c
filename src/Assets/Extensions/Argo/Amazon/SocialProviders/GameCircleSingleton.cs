/*
 * Sets up the singleton by adding a GameCircleManager component to the root object it is given.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;

using UnityEngine;

namespace Assets.Extensions.Argo.Amazon.SocialProviders
{
	public class GameCircleSingleton : Singleton<GameCircleSingleton>
	{
        protected override void Init(GameObject root)
        {
            root.AddComponent<GameCircleManager>();
        }
    }
}
