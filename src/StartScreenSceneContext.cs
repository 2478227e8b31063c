/// <summary>
/// Carries no data, since the start scene only opens MainScene.
/// </summary>
public class StartScreenSceneContext
{}
