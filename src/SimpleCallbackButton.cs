/*
 * Builds the callback once in Awake and calls it with no arguments on every click.
 */
using Assets.ArgoFramework.Scripts.Core;

public class SimpleCallbackButton : CallbackButton
{
    void Awake()
    {
        Callback = new Callback(CallbackObject, CallbackMethod);
    }

    void OnClick()
    {
        Callback.Invoke();
    }


}
