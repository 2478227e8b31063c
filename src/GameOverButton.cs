/*
 * Ends the session on click with force true, which skips the game-end sound.
 */
using ArgoFramework;
using Assets.Scripts.Scenes;
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.Singletons;

public class GameOverButton : MonoBehaviour
{
	void OnClick()
	{
        Singleton<Game>.Instance.GameController.SetSessionState(SessionState.Ended, true);
	}
}
