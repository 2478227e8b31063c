// Stand-in for NGUI's UITexture: a widget showing a whole texture, or a material's texture.
using UnityEngine;

public class UITexture : UIWidget
{
    [SerializeField] protected Texture mTexture;
    [SerializeField] protected Material mMaterial;

    public Texture mainTexture
    {
        get { return mTexture != null ? mTexture : mMaterial != null ? mMaterial.mainTexture : null; }
        set { mTexture = value; }
    }

    public Material material { get { return mMaterial; } set { mMaterial = value; } }

    // Sizes the widget to the texture's own pixel size.
    public void MakePixelPerfect()
    {
        var tex = mainTexture;
        if (tex == null) return;
        width = tex.width;
        height = tex.height;
    }

    // Takes the widget out of its panel; it finds its panel again when next asked.
    public void RemoveFromPanel() { mPanel = null; }
}
