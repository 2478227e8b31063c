// Stand-in for NGUI's atlas and font assets: UIAtlas (sprite list, material, replacement), UISpriteData, UIFont, BMSymbol.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [SerializeField] protected Material material;
    [SerializeField] protected List<UISpriteData> mSprites = new List<UISpriteData>();
    [SerializeField] protected UIAtlas mReplacement;

    // When set, this atlas stands for its replacement: sprites and material come from there.
    public UIAtlas replacement { get { return mReplacement; } set { mReplacement = value != this ? value : null; } }

    public Material spriteMaterial { get { return mReplacement != null ? mReplacement.spriteMaterial : material; } }

    public List<UISpriteData> spriteList { get { return mReplacement != null ? mReplacement.spriteList : mSprites; } }

    public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

[System.Serializable]
public class UISpriteData
{
    public string name;
}

public class UIFont : MonoBehaviour
{
    public List<BMSymbol> symbols = new List<BMSymbol>();
}

[System.Serializable]
public class BMSymbol
{
    public string sequence;
}
