/*
 * Returns a screen-sized offset for moving content in a given direction, computed from a UIRoot's
 * active width or height and cached per root and motion type.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using UnityEngine;

public static class CreepsMovingHepler
{
    /// <summary>
    /// Entries are never removed, so a vector computed once for a root is reused on every later
    /// call, even if that root's size changes.
    /// </summary>
    private static Dictionary<UIRoot, Dictionary<CreepContentMotionType, Vector3>> cache = new Dictionary<UIRoot, Dictionary<CreepContentMotionType, Vector3>>();

    public static Vector3 GetVector(UIRoot uiRoot, CreepContentMotionType motionType)
    {
        var uiRootCache = cache.ContainsKey(uiRoot) ? cache[uiRoot] : cache[uiRoot] = new Dictionary<CreepContentMotionType, Vector3>();


        if (uiRootCache.ContainsKey(motionType))
            return uiRootCache[motionType];

        // ToLeft and ToRight use the active width and Down uses the negative active height; every
        // other type gets the positive height. Example: an active width of 1280 gives (-1280, 0,
        // 0) for ToLeft.
        switch (motionType)
        {
            case CreepContentMotionType.ToLeft:
            {
                return uiRootCache[motionType] = new Vector3(-ArgoHelper.GetActiveWidth(uiRoot), 0);
            }
            case CreepContentMotionType.ToRight:
            {
                return uiRootCache[motionType] = new Vector3(ArgoHelper.GetActiveWidth(uiRoot), 0);
            }
            case CreepContentMotionType.Down:
            {
                    return uiRootCache[motionType] = new Vector3(0, -uiRoot.activeHeight);
            }
            default:
            {
                    return uiRootCache[motionType] = new Vector3(0, uiRoot.activeHeight);
            }
        }
    }
}
