/*
 * Prefab-backed overlay singleton that blocks input, shows a request-waiting indicator and hosts
 * proxy colliders on an orthographic overlay. Collider locking is reference-counted, so nested
 * Lock and Unlock calls work in pairs. WaitingRequest returns a disposable whose lifetime keeps
 * the RequestWaiter object visible for at least half a second. A shared static counter hides the
 * indicator only after the last waiter ends. Proxy colliders are keyed by the source object's
 * instance id, one per source. The perspective and hand-cursor members throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;

using ArgoFramework;
using UnityEngine;

public class CreepsOverlieSingleton : PrefabSingleton<CreepsOverlieSingleton, CreepsOverlieSingleton.OverlieSingletonPrefabPath>, ILogContext, IOverlieController
{
    #region IPrefabPath implementation

    public class OverlieSingletonPrefabPath : IPrefabPath
    {
        public string GetPrefabPath() { return "Prefabs/Common/OverlieRoot"; }
    }

    #endregion

    public GameObject OrthoGraphicCC;
    public CreepsLoadingWidget LoadingWidget;

    public GameObject ColliderLocker;
    public GameObject RequestWaiter;

    /// <summary>
    /// Counts outstanding LockAllColliders calls. The locker object stays active while this is
    /// above zero.
    /// </summary>
    private int lockIndex;
    /// <summary>
    /// Maps each source GameObject's instance id to the proxy created for it.
    /// </summary>
    private Dictionary<int, OverlieProxyCollider> orthoGraphicProxyColliders = new Dictionary<int, OverlieProxyCollider>();

    #region Singleton

    /// <summary>
    /// Both overlay blockers start hidden when the singleton is created.
    /// </summary>
    protected override void Init(GameObject root)
    {
        this.ColliderLocker.SetActive(false);
        this.RequestWaiter.SetActive(false);
    }

    #endregion

    #region IOverlieController implementation

    public void LockAllColliders()
    {
        DebugController.Log<CreepsOverlieSingleton>(string.Format("++++++++++++++++++ OverlieSingleton.LockAllColliders({0})", this.lockIndex));
        this.ColliderLocker.SetActive(true);
        this.lockIndex++;
    }

    public void UnlockAllColliders()
    {
        DebugController.Log<CreepsOverlieSingleton>(string.Format("++++++++++++++++++ OverlieSingleton.UnlockAllColliders({0})", this.lockIndex));
        // Decrementing first means two locks need two unlocks. Extra unlocks are clamped back to 0
        // so that the next lock still counts correctly.
        --this.lockIndex;

        if (this.lockIndex <= 0)
        {
            this.ColliderLocker.SetActive(false);
            this.lockIndex = 0;
        }
    }

    /// <summary>
    /// Meant for a using block: the indicator appears on construction and hides after disposal,
    /// subject to the minimum display time.
    /// </summary>
    public IDisposable WaitingRequest()
    {
        return new requestWaiter();
    }

    public bool IsAllCollidersLocked()
    {
        // Reports the locker's state in the scene hierarchy rather than lockIndex.
        return this.ColliderLocker.activeInHierarchy;
    }

    /// <summary>
    /// Requires a BoxCollider on the source and an orthographic camera above it in the hierarchy.
    /// It logs and returns without creating anything if either check fails or the source already
    /// has a proxy.
    /// </summary>
    public void AddOrthoGraphicProxyCollider(GameObject source, Bounds bounds, params ProxyColliderActions[] actions)
    {
        var source_collider = source.GetComponent<BoxCollider>();
        var relevantCamera = source.GetRelevantCameraByHierarchy();
        if (null == source_collider || !relevantCamera.orthographic)
        {
            DebugController.LogError("Fatal error! OverlieSingleton.AddOrthoGraphicProxyCollider() : incorrect params");
            return;
        }

        if (this.orthoGraphicProxyColliders.ContainsKey(source.GetInstanceID()))
        {
            DebugController.LogError("Fatal error! OverlieSingleton.AddOrthoGraphicProxyCollider() : proxy collider already exist");
            return;
        }

        // The proxy is instantiated under the orthographic overlay root and configured before it
        // is activated.
        var result = PrefabHelper.LoadPrefab<OverlieProxyCollider>("Prefabs/Common/OverlieProxyCollider", this.GetOrthoGraphicCC(), true);
        result.SetSource(source_collider, bounds, actions);
        result.gameObject.SetActive(true);

        this.orthoGraphicProxyColliders.Add(source.GetInstanceID(), result);
    }

    /// <summary>
    /// Destroys the proxy's GameObject and unregisters it. Returns false when the source has no
    /// proxy.
    /// </summary>
    public bool RemoveOrthoGraphicProxyCollider(GameObject source)
    {
        if (this.orthoGraphicProxyColliders.ContainsKey(source.GetInstanceID()))
        {
            UnityEngine.Object.Destroy(this.orthoGraphicProxyColliders[source.GetInstanceID()].gameObject);
        }

        return this.orthoGraphicProxyColliders.ContainsKey(source.GetInstanceID()) && this.orthoGraphicProxyColliders.Remove(source.GetInstanceID());
    }

    public void AddOrthoGraphicProxyCollider(GameObject source, params ProxyColliderActions[] actions)
    {
        throw new NotSupportedException();
    }

    public void SetPerspectiveProxyCollider(GameObject source, Bounds bounds, params ProxyColliderActions[] actions)
    {
        throw new NotSupportedException();
    }

    public void SetPerspectiveProxyCollider(GameObject source, params ProxyColliderActions[] actions)
    {
        throw new NotSupportedException();
    }

    public ILoadingWidget GetLoadingWidget()
    {
        return this.LoadingWidget;
    }

    public HandCursor GetOrthoGraphicHandCursor()
    {
        throw new NotSupportedException();
    }

    public HandCursor GetPerspectiveHandCursor()
    {
        throw new NotSupportedException();
    }

    public GameObject GetOrthoGraphicCC()
    {
        return this.OrthoGraphicCC;
    }

    #endregion

    #region Private

    /// <summary>
    /// Each instance shows the RequestWaiter object, and the static counter tracks how many
    /// instances have not finished their delayed disposal.
    /// </summary>
    private class requestWaiter : IDisposable
    {
        private const float _MIN_WAITING_TIME = 0.5f;
        private static int _requestWaiterCounter;

        /// <summary>
        /// Makes Dispose idempotent, so that an explicit dispose followed by the finalizer
        /// decrements the counter only once.
        /// </summary>
        private bool isDisposed;
        private DateTime startTime;

        public requestWaiter()
        {
            _requestWaiterCounter++;
            this.startTime = DateTime.Now;
            CreepsOverlieSingleton.Instance.RequestWaiter.SetActive(true);
        }

        ~requestWaiter()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            if (this.isDisposed)
                return;
            // The counter is decremented inside a coroutine on the singleton, so that a short
            // request can still wait out the minimum display time.
            CreepsOverlieSingleton.Instance.StartCoroutine(this.disposeCoroutine());
            this.isDisposed = true;
        }

        private IEnumerator disposeCoroutine()
        {
            DateTime now = DateTime.Now;
            // Pads the display to the minimum. For example, a request disposed 0.2 s after it
            // started waits a further 0.3 s.
            if (now - this.startTime < TimeSpan.FromSeconds(_MIN_WAITING_TIME))
            {
                yield return new WaitForSeconds((float)(this.startTime.AddSeconds(_MIN_WAITING_TIME) - now).TotalSeconds);
            }

            _requestWaiterCounter--;
            // The indicator hides only when no other waiter is still pending.
            if (_requestWaiterCounter <= 0)
            {
                CreepsOverlieSingleton.Instance.RequestWaiter.SetActive(false);
            }
        }
    }

    #endregion
}
