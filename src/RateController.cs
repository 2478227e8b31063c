/*
 * Rate prompt popup: the close button just closes it, while the rate button closes it and runs the
 * social manager's Rate coroutine on completion.
 */
using UnityEngine;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

public class RateController : ExecutablePopup
{
    public void OnCloseClick()
    {
        Close();
    }

    public void OnRateButtonClick()
    {
        Singleton<SyncCode>.Instance.StartCoroutine(Close(null, Singleton<CreepSocialManager>.Instance.Rate()));
    }
}
