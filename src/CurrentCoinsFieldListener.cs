using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes;

/// <summary>
/// Слушает обновления значения и отображает его, если есть компонент UILabel
/// </summary>
public class CurrentCoinsFieldListener : FieldListener
{
    protected override long Value
    {
        get
        {
            // Shows the coins collected in the current run.
            return Singleton<Game>.Instance.CurrentCoins;
        }
    }

    protected override void Subscribe()
    {
        // Unsubscribed in OnDestroy, so the game singleton drops its reference to this listener.
        Singleton<Game>.Instance.CurrentCoinsChanged += OnValueChanged;
    }

    protected void OnDestroy()
    {
        // At quit the game singleton may already be gone.
        if (Singleton<Game>.Instance != null)
            Singleton<Game>.Instance.CurrentCoinsChanged -= OnValueChanged;
    }
}
