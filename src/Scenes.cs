/*
 * Holds the names of the game's scenes as string constants.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine.SceneManagement;
// ReSharper disable once CheckNamespace
public class Scenes
{
    public const string MAIN = "MainScene";
    public const string START_SCREEN = " StartScreen";
}
