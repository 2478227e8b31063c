using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using UnityEngine;

/// <summary>
/// Tags are empty components put on objects; the objects of one tag are faded together.
/// </summary>
public static class ArgoTagManager
{
    /// <summary>
    /// Fades every active object carrying TTag to alpha 1 or 0 over the given time; the returned
    /// coroutine ends with the fade.
    /// </summary>
    public static Coroutine ChangeVisibilityForObjectsWithTag<TTag>(bool visible, float time) where TTag : Component
    {
        var objects = new List<GameObject>();
        foreach (var tag in Object.FindObjectsOfType<TTag>())
            objects.Add(tag.gameObject);

        return Singleton<SyncCode>.Instance.WaitOperations(AlphaTween.Play(objects, visible ? 1f : 0f, time, EaseType.Linear, TweenEndValueType.To, null));
    }
}
