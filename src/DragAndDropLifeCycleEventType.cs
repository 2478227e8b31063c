/// <summary>
/// Four points around a drag and a drop: before and after each.
/// </summary>
public enum DragAndDropLifeCycleEventType
{
    ON_BEFORE_DRAG,
    ON_AFTER_DRAG,
    ON_BEFORE_DROP,
    ON_AFTER_DROP
}
