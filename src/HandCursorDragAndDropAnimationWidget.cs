/// <summary>
/// Drags from the source to the target over and over, the same motion as the swipe.
/// </summary>
public class HandCursorDragAndDropAnimationWidget : HandCursorSwipeAnimationWidget
{
}
