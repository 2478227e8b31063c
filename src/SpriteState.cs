/*
 * Serializable snapshot of one ArgoSprite's sprite name, size, local position and active flag,
 * which SetState applies to that sprite.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.UI.Widgets;
using System;
using UnityEngine;

[Serializable]
public class SpriteState
{
    public ArgoSprite Sprite;
    public string SpriteName;
    public int Width;
    public int Heigh;
    public int X;
    public int Y;
    public bool Active = true;

    public void SetState()
    {
        if (Sprite == null)
        {
            DebugController.LogError("SpriteState ArgoSprite with name " + SpriteName + " is NULL");
            return;
        }
        Sprite.SpriteName = SpriteName;
        // A width or height of zero keeps the sprite's current size. The position is always
        // overwritten, with Z set to 0.
        Sprite.Width = (Width == 0) ? Sprite.Width : Width;
        Sprite.Height = (Heigh == 0) ? Sprite.Height : Heigh;
        Sprite.transform.localPosition = new Vector3(X, Y);
        Sprite.gameObject.SetActive(Active);
    }
}
