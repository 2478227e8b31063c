/*
 * Adds a TapableWidget on Awake. On click, unless isLocked, it asks PopupManager to close the
 * popup type set through SetPopupType.
 */
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.Singletons;

public class PopupCloseButton : MonoBehaviour
{
	private string PopupType;
	public bool isLocked = false;

	private void Awake()
	{
		gameObject.AddComponent<TapableWidget>();
	}

	private void OnClick()
	{
		if (!isLocked)
		{
			PopupManager.Instance.ClosePopup(PopupType);
		}
	}
	
	public void SetPopupType(string name)
	{
		PopupType = name;
	}
	
	public string GetPopupType()
	{
		return PopupType;
	}
}
