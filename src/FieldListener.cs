using UnityEngine;

[RequireComponent(typeof(UILabel))]
/// <summary>
/// Слушает обновления значения и отображает его, если есть компонент UILabel
/// </summary>
public abstract class FieldListener : MonoBehaviour
{
    /// <summary>
    /// Формат, в котором складывается значение
    /// </summary>
    public string Format = "{0}";

    protected UILabel Label;
    protected long LastWritedValue;

    protected abstract long Value { get; }

    protected virtual void Awake()
    {
        // The label must be fetched before the first refresh; RequireComponent guarantees it
        // exists.
        Label = GetComponent<UILabel>();
        Subscribe();
        // Draws the current value at once, since subscribing alone waits for the next change.
        OnValueChanged();
    }

    protected abstract void Subscribe();

    protected virtual void OnValueChanged()
    {
        LastWritedValue = Value;
        // Format receives the value as argument 0, e.g. "x{0}" with 5 shows "x5".
        Label.text = string.Format(Format, LastWritedValue);
    }
}
