/*
 * Loading overlay that covers a scene change with a screenshot. BeforeLoad captures the cameras
 * after the frame has ended and fades the image in over 0.5 s. AfterLoad fades it out over 0.35 s,
 * hides it and drops the texture. BeforeUnload only clears the texture.
 */
using System.Collections;
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using UnityEngine;

public class CreepsLoadingWidget : MonoBehaviour, ILoadingWidget
{
    public UITexture Screenshot;
    private void Awake()
    {
        // The image is stretched to the app's layout width, and its height stays as set on the
        // widget.
        Screenshot.width = (int)App.LayoutW;
        Screenshot.gameObject.SetActive(false);
    }

    public IEnumerator BeforeUnload()
    {
        Screenshot.mainTexture = null;
        yield break;
    }

    public IEnumerator BeforeLoad()
    {
        yield return new WaitForEndOfFrame();
        Screenshot.mainTexture = Singleton<ScreenshotMaker>.Instance.GetCamerasScreenshot();
        // The image starts fully transparent, so the tween fades its alpha from 0 to 1.
        Screenshot.color = new Color(1, 1, 1, 0);
        Screenshot.gameObject.SetActive(true);
        yield return Singleton<SyncCode>.Instance.WaitOperations(
            new AlphaTween(Screenshot, 1, 0.5f, EaseType.Linear).PlayAndReturnSelf());
    }

    public IEnumerator AfterLoad()
    {
        yield return Singleton<SyncCode>.Instance.WaitOperations(
            new AlphaTween(Screenshot.gameObject, 0, 0.35f, EaseType.Linear).PlayAndReturnSelf());
        Screenshot.gameObject.SetActive(false);
        Screenshot.mainTexture = null;
        // The texture reference has just been cleared, which lets Unity's unload of unused assets
        // free the screenshot if nothing else holds it.
        Resources.UnloadUnusedAssets();
    }
}
