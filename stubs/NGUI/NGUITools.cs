// Stand-in for NGUI's NGUITools: activity helpers and the search for a component up the hierarchy.
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static bool GetActive(Behaviour mb)
    {
        return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
    }

    // The first T on go or on one of its parents, active or not.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (var t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            var c = t.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }
}
