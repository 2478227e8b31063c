/*
 * Holds the inspector target object and method name that subclasses turn into a Callback.
 */
using Assets.ArgoFramework.Scripts.Core;
using UnityEngine;

public abstract class CallbackButton : MonoBehaviour
{
    public GameObject CallbackObject;
    public string CallbackMethod;

    protected Callback Callback;
}
