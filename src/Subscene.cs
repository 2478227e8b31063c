/*
 * Serializable description of a subscene: a name, its UI panels, controller objects and popup
 * declarations, plus active and external flags. Construction gathers the ISubsceneLifecycle
 * implementations found on the controller objects. Each lifecycle coroutine runs those hooks one
 * after another on the SyncCode singleton, yielding on each before starting the next. The active
 * flag is only stored here; SubsceneManager sets it when showing or hiding and reads it back.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using UnityEngine;

[System.Serializable]
public class Subscene
{
    public string SubsceneName;
    public List<UIPanel> Objects;
    public List<GameObject> Controllers;
    public List<PopupDeclaration> Popups;
    private bool Active;
    private bool External;

    /// <summary>
    /// Starts empty, so the hooks do nothing when Controllers is null or empty; init replaces it
    /// otherwise.
    /// </summary>
    private List<ISubsceneLifecycle> lifecycleControllers = new List<ISubsceneLifecycle>();
    /// <summary>
    /// Controllers has no initializer, so it is null when this runs and the hook list stays empty;
    /// only the four-argument constructor can collect hooks.
    /// </summary>
    public Subscene()
    {
        init(false);
    }

    /// <summary>
    /// Subscenes built in code through this constructor are marked external.
    /// </summary>
    public Subscene(string subsceneName, 
                    List<UIPanel> objects, 
                    List<GameObject> controllers, 
                    List<PopupDeclaration> popups)
    {
        SubsceneName = subsceneName;
        Objects = objects;
        Controllers = controllers;
        Popups = popups;
        init(true);
    }

    public virtual IEnumerator onBeforeShow()
    {
        // Hooks run in list order, and one that never finishes holds back all later ones.
        foreach(ISubsceneLifecycle lifecycleController in lifecycleControllers)
            yield return Singleton<SyncCode>.Instance.StartCoroutine(lifecycleController.onBeforeShow());
    }

    public virtual IEnumerator onAfterShow()
    {
        foreach (ISubsceneLifecycle lifecycleController in lifecycleControllers)
            yield return Singleton<SyncCode>.Instance.StartCoroutine(lifecycleController.onAfterShow());
    }

    public virtual IEnumerator onBeforeHide()
    {
        foreach (ISubsceneLifecycle lifecycleController in lifecycleControllers)
            yield return Singleton<SyncCode>.Instance.StartCoroutine(lifecycleController.onBeforeHide());
    }

    public virtual IEnumerator onAfterHide()
    {
        foreach (ISubsceneLifecycle lifecycleController in lifecycleControllers)
            yield return Singleton<SyncCode>.Instance.StartCoroutine(lifecycleController.onAfterHide());
    }

    public bool IsActive()
    {
        return Active;
    }

    public void SetActive(bool status)
    {
        Active = status;
    }

    public bool IsExternal()
    {
        return External;
    }

    private void init(bool external)
    {
        External = external;

        if(Controllers != null && Controllers.Count > 0)
            lifecycleControllers = InterfaceUtils.GetInterfaces<ISubsceneLifecycle>(Controllers, false);
    }   
}
