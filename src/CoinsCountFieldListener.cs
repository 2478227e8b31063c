using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes;

/// <summary>
/// Слушает обновления значения и отображает его, если есть компонент UILabel
/// </summary>
public class CoinsCountFieldListener : FieldListener
{
    protected override long Value
    {
        get
        {
            // Shows the player's stored coin total, not the coins of the current run.
            return Singleton<Game>.Instance.CoinsCount;
        }
    }

    protected override void Subscribe()
    {
        // Unsubscribed in OnDestroy, so the game singleton drops its reference to this listener.
        Singleton<Game>.Instance.CoinsCountChanged += OnValueChanged;
    }

    protected void OnDestroy()
    {
        // At quit the game singleton may already be gone.
        if (Singleton<Game>.Instance != null)
            Singleton<Game>.Instance.CoinsCountChanged -= OnValueChanged;
    }
}
