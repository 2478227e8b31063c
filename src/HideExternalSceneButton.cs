/*
 * On click, asks the SceneManager singleton to hide the external scene named in sceneName, passing
 * null as the second argument.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

public class HideExternalSceneButton : MonoBehaviour 
{
    public string sceneName;

    void OnClick()
    {
        Singleton<SceneManager>.Instance.HideExternalSceneOnForeground(sceneName, null);
    }
}
