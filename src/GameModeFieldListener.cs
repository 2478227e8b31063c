using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.Levels;
using UnityEngine;

public class GameModeFieldListener : MonoBehaviour
{
    public List<GameMode> GameMode;
    protected void Awake()
    {
        // Never unsubscribed, so the game singleton keeps a reference to this object.
        Singleton<Game>.Instance.GameModeChanged += OnValueChanged;
        OnValueChanged();
    }

    void OnValueChanged()
    {
        // Deactivating hides this object unless the current mode is in the list; an empty list
        // always hides it.
        gameObject.SetActive(GameMode.Contains(Singleton<Game>.Instance.GameMode));
    }
}
