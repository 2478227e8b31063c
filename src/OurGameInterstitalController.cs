/*
 * Panel element that shows one advertisement image from AdsUpdater and lets the player open it or
 * dismiss it. Show waits WaitBeforeShow seconds, takes the next ad, sizes the texture
 * pixel-perfect, fits the click collider, places Cross beside the image and fades the content in.
 * Hide and OnClose fade the content out and deactivate it, and OnClose also blocks the UI until
 * the fade ends. Show returns null when there is no updater or no ads.
 */
using System.Collections;
using Assets.ArgoFramework.Scripts.Core.ServerAssets.Updaters.Ads;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using UnityEngine;

public class OurGameInterstitalController : MonoBehaviour, ButtonsPanelController.IButtonsPanelElement
{
    public AdsUpdater AdsUpdater;
    public UIRect Content;
    public UITexture Texture;
    public BoxCollider ClickCollider;
    public GameObject Cross;

    public float WaitBeforeShow;

    private Advertisement current;

    private Vector3 startCrossPosition;
    private float halfCossWith;

    void Awake()
    {
        // Content stays hidden until shown; the cross's start position and half its collider width
        // are stored for placing it beside each image.
        Content.gameObject.SetActive(false);
        startCrossPosition = Cross.transform.localPosition;
        halfCossWith = Cross.GetComponent<BoxCollider>().size.x/2;
    }

    private ISyncScenarioItem show()
    {
        // PlayAndReturnSelf starts the scenario as soon as it is built, before any caller waits on
        // it.
        return new SyncScenario(new ISyncScenarioItem[]
        {
            new TimeWaiterScenarioItem(WaitBeforeShow),
            new ActionScenarioItem(()=>
            {
                // Alpha is set to 0 before activation so the image never shows at full opacity
                // before the fade-in.
                Content.alpha = 0;
                Content.gameObject.SetActive(true);
                current = AdsUpdater.FixatedAdvertisements.GetNext();
                Texture.mainTexture = current.Texture;
                Texture.MakePixelPerfect();
                ClickCollider.size = new Vector3(Texture.width, Texture.height, 1);
                // The collider is centered at half the height, so a 200-pixel-high texture gets
                // center y 100 and covers y 0 to 200.
                ClickCollider.center = new Vector3(0, Texture.height/2f, 0);
                // With the texture at x 0, width 300 and a 40-wide cross collider, x = 0 + 150 +
                // 20 = 170, which puts the cross collider's left edge at the image's right edge; y
                // and z keep their start values.
                Cross.transform.localPosition = new Vector3(Texture.transform.localPosition.x + Texture.width/2f + halfCossWith, startCrossPosition.y, startCrossPosition.z);
            }),
            new AlphaTween(Content, 1, 0.3f)
        }).PlayAndReturnSelf();
    }

    private ISyncScenarioItem close()
    {
        return new SyncScenario(new ISyncScenarioItem[]
        {
            new AlphaTween(Content, 0, 0.3f),
            new ActionScenarioItem(()=>Content.gameObject.SetActive(false))
        }).PlayAndReturnSelf();
    }

    private IEnumerator closeCoroutine()
    {
        // Input is blocked for the whole fade and unblocked once it finishes.
        Singleton<InteractiveUIManager>.Instance.BlockUI();
        yield return this.WaitOperations(close());
        Singleton<InteractiveUIManager>.Instance.UnblockUI();
    }

    public ISyncScenarioItem Show()
    {
        return AdsUpdater == null || AdsUpdater.FixatedAdvertisements.Count == 0 ? null : show();
    }

    public ISyncScenarioItem Hide()
    {
        return close();
    }

    public void OnClick()
    {
        // current is set only when the show scenario runs, so a click must come after a show.
        current.OpenPath();
    }

    public void OnClose()
    {
        StartCoroutine(closeCoroutine());
    }
}
