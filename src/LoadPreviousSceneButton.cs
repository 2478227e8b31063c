/*
 * On click, plays the DEFAULT_TAP UI sound, then asks the SceneManager singleton to load the
 * previous scene.
 */
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

public class LoadPreviousSceneButton : MonoBehaviour
{
    public LoadPreviousSceneButtonStyle Style;

    public ArgoSprite Background;
    public ArgoSprite Icon;

    void OnClick()
    {
        UIAudioPlayer.Instance.PlaySound("DEFAULT_TAP");
        Singleton<SceneManager>.Instance.LoadPreviousScene();
    }
}
