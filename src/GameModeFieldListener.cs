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
        // Unsubscribed in OnDestroy, so the game singleton drops its reference to this object.
        Singleton<Game>.Instance.GameModeChanged += OnValueChanged;
        OnValueChanged();
    }

    protected void OnDestroy()
    {
        // At quit the game singleton may already be gone.
        if (Singleton<Game>.Instance != null)
            Singleton<Game>.Instance.GameModeChanged -= OnValueChanged;
    }

    void OnValueChanged()
    {
        // Deactivating hides this object unless the current mode is in the list; an empty list
        // always hides it.
        gameObject.SetActive(GameMode.Contains(Singleton<Game>.Instance.GameMode));
    }
}
