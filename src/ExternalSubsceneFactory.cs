using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using ArgoFramework;
using UnityEngine;

/// <summary>
/// Builds external subscenes from prefabs kept under this object. The subscene name is the prefab's
/// Resources path; its outermost UIPanels are the subscene's panels and the objects carrying an
/// ISubsceneObjectController or ISubsceneLifecycle are its controllers.
/// </summary>
public class ExternalSubsceneFactory : MonoBehaviour
{
    private readonly Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();

    public Subscene LoadExternalSubscene(string subsceneName)
    {
        var panels = new List<UIPanel>();
        var controllers = new List<GameObject>();
        var root = PrefabHelper.Instantiate((GameObject)Resources.Load(subsceneName), gameObject, false);
        if (root == null)
        {
            DebugController.LogError("ExternalSubsceneFactory: no prefab " + subsceneName);
        }
        else
        {
            roots[subsceneName] = root;
            panels = HierarchyHelper.GetFirstComponentsInChildren<UIPanel>(root);
            // As the local subscenes: awoken with the prefab, the panels then wait hidden for their show.
            foreach (var panel in panels)
            {
                panel.gameObject.SetActive(false);
                panel.alpha = 0;
            }
            foreach (var behaviour in root.GetComponentsInChildren<MonoBehaviour>(true))
                if ((behaviour is ISubsceneObjectController || behaviour is ISubsceneLifecycle) && !controllers.Contains(behaviour.gameObject))
                    controllers.Add(behaviour.gameObject);
        }
        return new Subscene(subsceneName, panels, controllers, null);
    }

    public void UnloadExternalSubscene(string subsceneName)
    {
        GameObject root;
        if (roots.TryGetValue(subsceneName, out root))
        {
            roots.Remove(subsceneName);
            Destroy(root);
        }
    }
}
