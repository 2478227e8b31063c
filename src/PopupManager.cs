using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.IoC;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

/// <summary>
/// Keeps the declared popups, keyed by type, under the overlay's orthographic camera; a popup is
/// created hidden the first time its type is declared.
/// </summary>
public class PopupManager : Singleton<PopupManager>
{
    private readonly Dictionary<string, Popup> popups = new Dictionary<string, Popup>();

    protected PopupManager() { }

    protected override void Init(GameObject root)
    {
    }

    public void LoadPopups(PopupDeclaration[] declarations)
    {
        foreach (var declaration in declarations)
        {
            if (popups.ContainsKey(declaration.PopupType)) continue;

            var popup = PrefabHelper.LoadPrefab<Popup>(declaration.PrefabPath, IoCContainer.GetInstance<IOverlieController>().GetOrthoGraphicCC(), false);
            popup.Init(declaration);
            popup.Hide();
            popups.Add(declaration.PopupType, popup);
        }
    }

    public void ClosePopup(string popupType)
    {
        if (popups.ContainsKey(popupType))
            popups[popupType].HideWithAnimation();
    }
}
