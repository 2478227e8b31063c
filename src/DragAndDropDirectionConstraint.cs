/// <summary>
/// Limits dragging to vertical only, to horizontal only, or not at all (NONE).
/// </summary>
public enum DragAndDropDirectionConstraint
{
    ONLY_VERTICAL,
    ONLY_HORIZONTAL,
    NONE
}
