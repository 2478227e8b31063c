// Stand-in for NGUI's UISprite: a widget showing one sprite of an atlas, optionally partly filled.
using UnityEngine;

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    [SerializeField] protected string mSpriteName;
    [SerializeField] protected float mFillAmount = 1f;

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}
