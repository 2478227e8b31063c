using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Singletons
{
    public abstract class SingletonImpl : MonoBehaviour
    {
        /// <summary>
        /// Receives the owning GameObject through SendMessage right after the singleton is created.
        /// </summary>
        protected abstract void Init(GameObject root);
    }
}
