using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes;

/// <summary>
/// Слушает обновления значения и отображает его, если есть компонент UILabel
/// </summary>
public class CurrentScoreFieldListener : FieldListener
{
    protected override long Value
    {
        get
        {
            // The score label shows the current stars count.
            return Singleton<Game>.Instance.CurrentStarsCount;
        }
    }

    protected override void Subscribe()
    {
        // Unsubscribed in OnDestroy, so the game singleton drops its reference to this listener.
        Singleton<Game>.Instance.CurrentStarsCountChanged += OnValueChanged;
    }

    protected void OnDestroy()
    {
        // At quit the game singleton may already be gone.
        if (Singleton<Game>.Instance != null)
            Singleton<Game>.Instance.CurrentStarsCountChanged -= OnValueChanged;
    }
}
