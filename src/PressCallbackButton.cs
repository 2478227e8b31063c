/*
 * Forwards both press-down and release to the configured method, passing the pressed flag as the
 * argument.
 */
using Assets.ArgoFramework.Scripts.Core;

public class PressCallbackButton : CallbackButton
{
    void Awake()
    {
        Callback = new Callback(CallbackObject, CallbackMethod);
    }

    void OnPress(bool isPresed)
    {
        Callback.Invoke(isPresed);
    }


}
