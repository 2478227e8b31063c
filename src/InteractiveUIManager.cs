using Assets.ArgoFramework.Scripts.Core.IoC;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

/// <summary>
/// Blocks UI input through the overlay's collider lock (calls nest: each BlockUI needs its
/// UnblockUI) and finds interactive objects by their id.
/// </summary>
public class InteractiveUIManager : Singleton<InteractiveUIManager>
{
    protected InteractiveUIManager() { }

    protected override void Init(GameObject root)
    {
    }

    public void BlockUI()
    {
        IoCContainer.GetInstance<IOverlieController>().LockAllColliders();
    }

    public void UnblockUI()
    {
        IoCContainer.GetInstance<IOverlieController>().UnlockAllColliders();
    }

    /// <summary>
    /// Only active objects are found; null when none has the id.
    /// </summary>
    public InteractiveUIObject GetInteractiveObjectById(string id)
    {
        foreach (var interactiveObject in FindObjectsOfType<InteractiveUIObject>())
            if (interactiveObject.Id == id)
                return interactiveObject;
        return null;
    }
}
