/// <summary>
/// Three states of a progress point: done, active or not started.
/// </summary>
public enum DiscreteProgressPointState
{
    Done,
    Active,
    NotStarted
}
