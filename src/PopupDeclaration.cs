/// <summary>
/// A popup a subscene needs: its type and the Resources path of its prefab.
/// </summary>
[System.Serializable]
public class PopupDeclaration
{
    public string PopupType;
    public string PrefabPath;
}
