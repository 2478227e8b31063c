/// <summary>
/// Holds a level number for the external start screen scene.
/// </summary>
public class ExternalStartScreenSceneContext
{
    public int Level;
}
