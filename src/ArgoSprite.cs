using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

/// <summary>
/// NGUI sprite whose atlas is named through AtlasManager. An Argo atlas may be split over several
/// reference atlases, so the atlas is looked up again for each sprite name.
/// </summary>
public class ArgoSprite : UISprite
{
    public string AtlasName;

    /// <summary>
    /// Retains the named atlas (so its textures are loaded) and releases the one used before.
    /// </summary>
    public string Atlas
    {
        set
        {
            if (!string.IsNullOrEmpty(AtlasName))
                Singleton<AtlasManager>.Instance.Release(AtlasName);
            AtlasName = value;
            Singleton<AtlasManager>.Instance.Retain(AtlasName);
            updateAtlas();
        }
    }

    public string SpriteName
    {
        set
        {
            spriteName = value;
            updateAtlas();
        }
    }

    public Color Color
    {
        get { return color; }
        set { color = value; }
    }

    public float FillAmount
    {
        get { return fillAmount; }
        set { fillAmount = value; }
    }

    public int Width
    {
        get { return width; }
        set { width = value; }
    }

    public int Height
    {
        get { return height; }
        set { height = value; }
    }

    public UIWidget Sprite
    {
        get { return this; }
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    private void updateAtlas()
    {
        if (string.IsNullOrEmpty(AtlasName)) return;

        var found = Singleton<AtlasManager>.Instance.GetAtlas(AtlasName, spriteName);
        if (found != null)
            atlas = found;
    }
}
