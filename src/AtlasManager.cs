/*
 * Keeps a registry of ArgoAtlas entries keyed by name and controls which atlas textures stay in
 * memory through reference counting. Init builds the registry from the "ArgoAtlases" config and
 * loads each entry's reference UIAtlas prefabs, then strips their textures. It then points each
 * reference atlas's replacement at the SD or HD variant chosen by the resolution provider. The
 * first Retain of an atlas loads its textures into the reference atlases' materials, and the
 * Release that drops the count to zero unloads them. GetAtlas also records sprite usage in a
 * per-atlas table, and pressing L logs the currently loaded atlases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.AppResolutionProviders;
using Assets.ArgoFramework.Scripts.Core.Configuration;
using Assets.ArgoFramework.Scripts.Core.IoC;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

public class AtlasManager : Singleton<AtlasManager>, ILogContext
{
    public const string ArgoAtlasesConfigType = "ArgoAtlases";
    private const string resourcesFolder = "/Resources/";

    /// <summary>
    /// Keys come from ArgoAtlas.Name. When two entries share a name, the first one added is kept.
    /// </summary>
    private Dictionary<string, ArgoAtlas> argoAtlases; // keys are atlas names
    #region Old Debug Code
    /// <summary>
    /// Maps each atlas to a table of sprite name to "returned by GetAtlas". The tables are filled
    /// lazily by initUsedSprites and keyed by the UIAtlas object name, not by the registry name.
    /// </summary>
    private Dictionary<string, Dictionary<string, bool>> unusedSprites = new Dictionary<string, Dictionary<string, bool>>(); // atlas name -> sprite names
    List<string> suitableAtlasNames = new List<string>();
    #endregion
    protected AtlasManager()
    {
        argoAtlases = new Dictionary<string, ArgoAtlas>();
    }

    private void OnApplicationQuit()
    {
    }

    /// <summary>
    /// Each frame, a press of L counts the atlases whose reference count is non-zero and logs their
    /// names.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            var sb = new System.Text.StringBuilder();
            int count = 0;
            foreach (var argoAtlas in argoAtlases.Values)
            {
                if (argoAtlas.IsLoaded)
                {
                    count++;
                    sb.AppendLine(argoAtlas.Name);
                }
            }

            // The header is inserted after the loop because the count is only known once every
            // atlas has been checked.
            sb.Insert(0, "Active atlases: " + count + "\n");

            DebugController.Log<AtlasManager>(sb.ToString(), null);
        }
    }

    /// <summary>
    /// The order matters. Entries must exist before LoadAtlases fills each refAtlases list, and
    /// ChangeReplacementsIfNeeded indexes refAtlases, so it must run last. Recreating the
    /// dictionary discards any earlier entries.
    /// </summary>
    protected override void Init(GameObject root)
    {
        argoAtlases = new Dictionary<string, ArgoAtlas>();

        loadFromConfig();
        loadAllAtlases();
        changeReplacementsIfNeeded();
    }

    /// <summary>
    /// Only flips entries that already exist, so unknown atlas or sprite names are ignored rather
    /// than added.
    /// </summary>
    public void markAsUsed(string atlasName, string spriteName)
    {
        if (unusedSprites.ContainsKey(atlasName) && unusedSprites[atlasName].ContainsKey(spriteName))
        {
            unusedSprites[atlasName][spriteName] = true;
        }
    }
    /// <summary>
    /// The table is filled only while it is empty, so the sprite list is captured once. Sprites
    /// added to the atlas later are not tracked.
    /// </summary>
    public void initUsedSprites(string atlasName, UIAtlas atlas)
    {
        if (!unusedSprites.ContainsKey(atlasName))
        {
            unusedSprites.Add(atlasName, new Dictionary<string, bool>());
        }
        if (unusedSprites[atlasName].Count == 0)
        {
            var allSprites = atlas.spriteList;
            for (int i = 0; i < allSprites.Count; i++)
            {
                if (!unusedSprites[atlasName].ContainsKey(allSprites[i].name))
                {
                    unusedSprites[atlasName].Add(allSprites[i].name, false); // add sprite with "not used"
                }
            }
        }
    }
    /// <summary>
    /// Unknown names are ignored. Calls must pair with Retain, because textures unload when the
    /// count returns to zero.
    /// </summary>
    public void Release(string atlasName)
    {
        if (argoAtlases.ContainsKey(atlasName))
        {
            argoAtlases[atlasName].Release();
        }
    }
    /// <summary>
    /// Unknown names are ignored. Only the first Retain of an atlas loads its textures.
    /// </summary>
    public void Retain(string atlasName)
    {
        if (argoAtlases.ContainsKey(atlasName))
        {
            argoAtlases[atlasName].Retain();
        }
    }

    public bool IsExists(string atlasName)
    {
        return argoAtlases.ContainsKey(atlasName);
    }
    /// <summary>
    /// Returns the name of the first entry whose SD or HD prefab paths end with the atlas's object
    /// name, or an empty string when none matches. The dictionary's enumeration order decides ties.
    /// </summary>
    public string FindAtlasName(UIAtlas atlas)
    {
        var atlasName = string.Empty;
        foreach (var argoAtlas in argoAtlases)
        {
            if (argoAtlas.Value.Contains(atlas))
            {
                atlasName = argoAtlas.Value.Name;
                break;
            }
        }

        return atlasName;
    }

    /// <summary>
    /// Returns null when the name is not registered or no reference atlas holds the sprite. On a
    /// hit, the sprite is marked as used under the found atlas's object name.
    /// </summary>
    public UIAtlas GetAtlas(string atlasName, string spriteName)
    {
        UIAtlas atlas = null;

        if (argoAtlases.ContainsKey(atlasName))
        {
            atlas = argoAtlases[atlasName].GetAtlas(spriteName);
            if (atlas != null)
            {
                initUsedSprites(atlas.name, atlas);
                markAsUsed(atlas.name, spriteName);
            }
        }

        return atlas;
    }

    public void DoNothing()
    {
    }
        #region Old Debug Code
    /// <summary>
    /// Logs every sprite still marked false, but only for atlases listed in suitableAtlasNames.
    /// </summary>
    private void printUnusedSprites()
    {
        DebugController.Log<AtlasManager>(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> SPRITE USAGE START <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<", null);
        foreach (var atlas in unusedSprites)
        {
            if (suitableAtlasNames.Contains(atlas.Key))
            {
                foreach (var sprite in atlas.Value)
                {
                    if (sprite.Value==false)
                    {
                        DebugController.Log<AtlasManager>("Unused " + atlas.Key + " : " + sprite.Key, null);
                    }
                }
            }
        }
        DebugController.Log<AtlasManager>(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> SPRITE USAGE END <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<", null);
    }

    #endregion
    private void loadAllAtlases()
    {
        foreach (var argoAtlas in argoAtlases)
        {
            argoAtlas.Value.LoadAtlases();
        }
    }

    private void changeReplacementsIfNeeded()
    {
        foreach (var argoAtlas in argoAtlases)
        {
            argoAtlas.Value.ChangeReplacementsIfNeeded();
        }
    }

    private void saveInitialReplacements()
    {
        foreach (var argoAtlas in argoAtlases)
        {
            argoAtlas.Value.SaveInitialReplacements();
        }
    }

    private void restoreInitialReplacements()
    {
        foreach (var argoAtlas in argoAtlases)
        {
            argoAtlas.Value.RestoreInitialReplacements();
        }
    }

    /// <summary>
    /// Recurses down to leaf directories, and each leaf becomes one ArgoAtlas named after its
    /// folder. Tabs in subdirectory paths are replaced with '/' before recursing. A duplicate name
    /// keeps the first entry.
    /// </summary>
    private void processDirectory(string targetDirectory)
    {
        string[] subdirs = Directory.GetDirectories(targetDirectory);
        if (subdirs.Length == 0)
        {
            var argoAtlas = new ArgoAtlas(targetDirectory);
            if (!argoAtlases.ContainsKey(argoAtlas.Name))
            {
                argoAtlases.Add(argoAtlas.Name, argoAtlas);
            }
        }
        else
        {
            foreach (var subdir in subdirs)
            {
                string replacedSubdir = subdir.Replace("\t", "/");
                processDirectory(replacedSubdir);
            }
        }
    }

    /// <summary>
    /// The config's dictionary keys are not used; each entry is registered under the Name stored in
    /// its info, and later duplicates are skipped.
    /// </summary>
    private void loadFromConfig()
    {
        var argoAtlasesInfo = ConfigManager.LoadConfig<XmlSerializableDictionary<string, ArgoAtlasInfo>>(AtlasManager.ArgoAtlasesConfigType);
        foreach (var argoAtlasInfo in argoAtlasesInfo)
        {
            var argoAtlas = new ArgoAtlas(argoAtlasInfo.Value);
            if (!argoAtlases.ContainsKey(argoAtlas.Name))
            {
                argoAtlases.Add(argoAtlas.Name, argoAtlas);
            }
        }
    }

    /// <summary>
    /// GetAtlasInfo hands out the atlas's own lists, so the saved config reflects their contents at
    /// the moment of saving.
    /// </summary>
    private void saveToConfig()
    {
        var argoAtlasesInfo = new XmlSerializableDictionary<string, ArgoAtlasInfo>();

        foreach (var argoAtlasNamenArgoAtlas in argoAtlases)
        {
            argoAtlasesInfo.Add(argoAtlasNamenArgoAtlas.Key, argoAtlasNamenArgoAtlas.Value.GetAtlasInfo());
        }

        ConfigManager.SaveConfig(ArgoAtlasesConfigType, argoAtlasesInfo);
    }

    /// <summary>
    /// Serialized form of one atlas. Any list may be null after loading, and the ArgoAtlas
    /// constructor substitutes an empty list.
    /// </summary>
    public struct ArgoAtlasInfo
    {
        public string Name;
        public List<string> TextureSDpaths;
        public List<string> TextureHDpaths;
        public List<string> PathsSD;
        public List<string> PathsHD;
        public List<string> PathsRef;
    }

    /// <summary>
    /// One logical atlas, built from parallel lists. Index i of refAtlases, of the SD/HD prefab
    /// paths and of the chosen texture paths must refer to the same atlas, because takeResources
    /// and ChangeReplacementsIfNeeded address refAtlases by that shared index.
    /// </summary>
    public class ArgoAtlas
    {
        private string name;
        private List<string> textureSDpaths;
        private List<string> textureHDpaths;
        private List<string> pathsSD;
        private List<string> pathsHD;
        private List<string> pathsRef;
        /// <summary>
        /// Parallel to refAtlases: it holds each reference atlas's replacement as recorded by
        /// SaveInitialReplacements.
        /// </summary>
        private List<UIAtlas> initialAtlasReplacements;
        private List<UIAtlas> refAtlases;
        /// <summary>
        /// Number of Retain calls minus Release calls. Textures are resident only while this is
        /// above zero.
        /// </summary>
        private uint refCount;

        public ArgoAtlas(ArgoAtlasInfo argoAtlasInfo)
        {
            textureSDpaths = argoAtlasInfo.TextureSDpaths ?? new List<string>();
            textureHDpaths = argoAtlasInfo.TextureHDpaths ?? new List<string>();
            pathsSD = argoAtlasInfo.PathsSD ?? new List<string>();
            pathsHD = argoAtlasInfo.PathsHD ?? new List<string>();
            pathsRef = argoAtlasInfo.PathsRef ?? new List<string>();
            name = argoAtlasInfo.Name ?? string.Empty;

            refAtlases = new List<UIAtlas>();
            initialAtlasReplacements = new List<UIAtlas>();
            refCount = 0;
        }

        public ArgoAtlas()
        {
            name = string.Empty;
            textureSDpaths = new List<string>();
            textureHDpaths = new List<string>();
            pathsSD = new List<string>();
            pathsHD = new List<string>();
            pathsRef = new List<string>();
            refAtlases = new List<UIAtlas>();
            initialAtlasReplacements = new List<UIAtlas>();
            refCount = 0;
        }

        /// <summary>
        /// Builds an entry from a folder under Resources. Each file path is cut after the last
        /// "/Resources/" and its extension is dropped so that Resources.Load can use it; for
        /// example ".../Resources/UI/Main/Main_SD.prefab" becomes "UI/Main/Main_SD". Files with
        /// other suffixes are ignored.
        /// </summary>
        public ArgoAtlas(string pathToFolder) : this()
        {
            // The name is the last path segment, so a trailing separator, as in "a/b/", yields an
            // empty name.
            var dirs = pathToFolder.Split(new[] { '\\', '/' });
            name = dirs[dirs.Length - 1];

            var fileNames = Directory.GetFiles(pathToFolder);
            foreach (var fileName in fileNames)
            {
                var resultName = fileName.Replace("\\", "/");

                var resourcesIndex = resultName.LastIndexOf(AtlasManager.resourcesFolder, StringComparison.InvariantCulture);
                resultName = resultName.Substring(resourcesIndex + AtlasManager.resourcesFolder.Length); // get path from Resources/

                if (resultName.EndsWith("_SD.prefab"))
                {
                    pathsSD.Add(resultName.Replace(".prefab", string.Empty));
                }
                else if (resultName.EndsWith("_HD.prefab"))
                {
                    pathsHD.Add(resultName.Replace(".prefab", string.Empty));
                }
                else if (resultName.EndsWith("_REF.prefab"))
                {
                    pathsRef.Add(resultName.Replace(".prefab", string.Empty));
                }
                else if (resultName.EndsWith("_SD.png"))
                {
                    textureSDpaths.Add(resultName.Replace(".png", string.Empty));
                }
                else if (resultName.EndsWith("_HD.png"))
                {
                    textureHDpaths.Add(resultName.Replace(".png", string.Empty));
                }
            }

            // Folders named with "Gray" or "Grey" also read textures from the folder with those
            // words removed, for example "Atlases/MainGray" to "Atlases/Main". These are appended
            // after any textures found in the folder itself.
            if (pathToFolder.Contains("Gray") || pathToFolder.Contains("Grey"))
            {
                // the gray atlas takes its textures from the folder of the main atlas
                fileNames = Directory.GetFiles(pathToFolder
                    .Replace("Gray", string.Empty)
                    .Replace("Grey", string.Empty));
                foreach (var fileName in fileNames)
                {
                    var resultName = fileName.Replace("\\", "/");

                    var resourcesIndex = resultName.LastIndexOf(AtlasManager.resourcesFolder, StringComparison.InvariantCulture);
                    resultName = resultName.Substring(resourcesIndex + AtlasManager.resourcesFolder.Length); // get path from Resources/

                    if (resultName.EndsWith("_SD.png"))
                    {
                        textureSDpaths.Add(resultName.Replace(".png", string.Empty));
                    }
                    else if (resultName.EndsWith("_HD.png"))
                    {
                        textureHDpaths.Add(resultName.Replace(".png", string.Empty));
                    }
                }
            }
        }

        public string Name
        {
            get { return name; }
            private set { name = value; }
        }

        /// <summary>
        /// Loaded means retained at least once and not fully released.
        /// </summary>
        public bool IsLoaded
        {
            get { return refCount != 0; }
        }

        /// <summary>
        /// Example: atlases A and B give "{ A, B,  }", with the trailing separator kept.
        /// </summary>
        public string GetLoadedAtlasesNames()
        {
            string atlasesNames = "{ ";

            if (refAtlases != null)
            {
                for (int i = 0; i < refAtlases.Count; i++)
                {
                    atlasesNames += refAtlases[i].name + ", ";
                }
            }
            atlasesNames += " }";

            return atlasesNames;
        }

        /// <summary>
        /// Returns the first reference atlas, in load order, that has the sprite, or null.
        /// </summary>
        public UIAtlas GetAtlas(string spriteName)
        {
            for (int i = 0; i < refAtlases.Count; i++)
            {
                if (refAtlases[i].GetSprite(spriteName) != null)
                {
                    return refAtlases[i];
                }
            }

            return null;
        }

        /// <summary>
        /// A Release at zero is ignored, so the unsigned count cannot wrap around.
        /// </summary>
        public void Release()
        {
            if (refCount > 0)
            {
                refCount--;
                if (refCount == 0)
                {
                    freeResources();
                }
            }
        }

        /// <summary>
        /// takeResources runs before the increment, so only the transition from 0 to 1 loads
        /// textures.
        /// </summary>
        public void Retain()
        {
            if (refCount == 0)
            {
                takeResources();
            }
            refCount++;
        }

        /// <summary>
        /// Matches by suffix against the SD and HD prefab paths only; REF paths are not checked.
        /// </summary>
        public bool Contains(UIAtlas atlas)
        {
            if (atlas == null)
            {
                return false;
            }

            var atlasName = atlas.name;

            for (int i = 0; i < pathsSD.Count; i++)
            {
                if (pathsSD[i].EndsWith(atlasName))
                {
                    return true;
                }
            }

            for (int i = 0; i < pathsHD.Count; i++)
            {
                if (pathsHD[i].EndsWith(atlasName))
                {
                    return true;
                }
            }

            return false;
        }
        public ArgoAtlasInfo GetAtlasInfo()
        {
            return new ArgoAtlasInfo()
            {
                Name = Name,
                TextureHDpaths = textureHDpaths,
                TextureSDpaths = textureSDpaths,
                PathsHD = pathsHD,
                PathsSD = pathsSD,
                PathsRef = pathsRef
            };
        }
        /// <summary>
        /// Appends each time it is called. RestoreInitialReplacements reads the first
        /// refAtlases.Count entries, so this must have run before it.
        /// </summary>
        public void SaveInitialReplacements()
        {
            for (int i = 0; i < refAtlases.Count; i++)
            {
                initialAtlasReplacements.Add(refAtlases[i].replacement);
            }
        }

        /// <summary>
        /// After restoring the replacements, it also unloads the textures.
        /// </summary>
        public void RestoreInitialReplacements()
        {
            for (int i = 0; i < refAtlases.Count; i++)
            {
                refAtlases[i].replacement = initialAtlasReplacements[i];
            }
            freeResources();
        }

        /// <summary>
        /// Loads the REF prefabs in path order and logs and skips any that fail. It ends by
        /// clearing their textures, so the atlases start without textures until the first Retain.
        /// </summary>
        public void LoadAtlases()
        {
            UIAtlas newAtlas = null;
            for (int i = 0; i < pathsRef.Count; i++)
            {
                newAtlas = Resources.Load<UIAtlas>(pathsRef[i]);
                if (newAtlas == null)
                {
                    DebugController.LogError<AtlasManager>("AtlasManager: atlas on path " + pathsRef[i] + " is already loaded or didn't exist!", null);
                }
                else
                {
                    refAtlases.Add(newAtlas);
                }
            }
            freeResources();
        }

        /// <summary>
        /// Picks the HD or SD prefab list, falling back to the other list if the chosen one is
        /// empty. For each index, it compares the current replacement's name with the last path
        /// segment ("UI/Main/Main_HD" gives "Main_HD") and loads only those that differ. It needs
        /// refAtlases to be at least as long as the chosen list, with a replacement set on each
        /// entry.
        /// </summary>
        public void ChangeReplacementsIfNeeded()
        {
            bool isHD = IoCContainer.GetInstance<IAppResolutionProvider>().IsHD();
            var pathsToAtlases = isHD ? pathsHD : pathsSD;
            if (pathsToAtlases.Count == 0) // if don't have SD or HD version - use what we have
            {
                pathsToAtlases = isHD ? pathsSD : pathsHD;
            }

            UIAtlas newAtlas = null;
            bool atlasesChanged = false;
            for (int i = 0; i < pathsToAtlases.Count; i++)
            {
                if (refAtlases[i].replacement.name != pathsToAtlases[i].Substring(pathsToAtlases[i].LastIndexOf('/') + 1))
                {
                    newAtlas = Resources.Load<UIAtlas>(pathsToAtlases[i]);
                    if (newAtlas == null)
                    {
                        DebugController.LogError<AtlasManager>("AtlasManager: texture on path " + pathsToAtlases[i] + " is already loaded or didn't exist!", null);
                    }
                    else
                    {
                        refAtlases[i].replacement = newAtlas;
                        atlasesChanged = true;
                    }
                }
            }

            if (atlasesChanged)
            {
                freeResources();
            }
        }

        /// <summary>
        /// Drops the references only; textures are not unloaded here.
        /// </summary>
        public void UnloadAtlases()
        {
            refAtlases.Clear();
            initialAtlasReplacements.Clear();
        }

        /// <summary>
        /// Loads every HD atlas prefab and then every SD one, and gives each one the texture at the
        /// same index of the matching texture list.
        /// </summary>
        public void LoadAndSetAllTextures()
        {
            loadAndSetAllTextures(pathsHD, textureHDpaths);
            loadAndSetAllTextures(pathsSD, textureSDpaths);
        }

        /// <summary>
        /// Loads every HD and SD atlas prefab and clears its material texture.
        /// </summary>
        public void LoadAndClearAllTextures()
        {
            loadAllAtlasesAndClearTextures(pathsHD);
            loadAllAtlasesAndClearTextures(pathsSD);
        }

        /// <summary>
        /// Uses the same resolution choice and empty-list fallback as ChangeReplacementsIfNeeded.
        /// Texture i goes into the material of refAtlases[i].
        /// </summary>
        private void takeResources()
        {
            bool isHD = IoCContainer.GetInstance<IAppResolutionProvider>().IsHD();
            var pathsToTextures = isHD ? textureHDpaths : textureSDpaths;
            if (pathsToTextures.Count == 0) // if don't have SD or HD version - use what we have
            {
                pathsToTextures = isHD ? textureSDpaths : textureHDpaths;
            }

            for (int i = 0; i < pathsToTextures.Count; i++)
            {
                Texture2D newTexture = Resources.Load<Texture2D>(pathsToTextures[i]);
                if (newTexture == null)
                {
                    DebugController.LogError<AtlasManager>("AtlasManager: texture on path " + pathsToTextures[i] + " is already loaded or didn't exist!", null);
                }
                else
                {
                    refAtlases[i].spriteMaterial.mainTexture = newTexture;
                }
            }
        }

        /// <summary>
        /// Unloads each reference atlas's main texture and nulls the slot, so the next
        /// takeResources loads it again.
        /// </summary>
        private void freeResources()
        {
            for (int i = 0; i < refAtlases.Count; i++)
            {
                var atlasMaterial = refAtlases[i].spriteMaterial;
                if (atlasMaterial.mainTexture != null)
                {
                    Resources.UnloadAsset(atlasMaterial.mainTexture);
                    atlasMaterial.mainTexture = null;
                }
            }
        }

        /// <summary>
        /// Pairs atlas i with texture i. A missing atlas or a texture list shorter than the atlas
        /// list is logged, and that index is skipped.
        /// </summary>
        private static void loadAndSetAllTextures(List<string> atlasPaths, List<string> texturePaths)
        {
            for (int i = 0; i < atlasPaths.Count; i++)
            {
                var atlas = Resources.Load<UIAtlas>(atlasPaths[i]);

                if (atlas == null || texturePaths.Count <= i)
                {
                    DebugController.LogError<AtlasManager>("Can't find texture or atlas name " + atlasPaths[i], null);
                    continue;
                }

                var diffuseTexture = Resources.Load<Texture2D>(texturePaths[i]);
                if (diffuseTexture == null)
                {
                    DebugController.LogError<AtlasManager>("Can't find texture name " + texturePaths[i], null);
                }
                else
                {
                    atlas.spriteMaterial.mainTexture = diffuseTexture;
                }
            }
        }

        /// <summary>
        /// Clears only the material's texture reference; unlike freeResources, it does not call
        /// Resources.UnloadAsset.
        /// </summary>
        private static void loadAllAtlasesAndClearTextures(List<string> atlasPaths)
        {
            for (int i = 0; i < atlasPaths.Count; i++)
            {
                var atlas = Resources.Load<UIAtlas>(atlasPaths[i]);

                if (atlas == null)
                {
                    DebugController.LogError<AtlasManager>("Can't find atlas name " + atlasPaths[i], null);
                    continue;
                }
                atlas.spriteMaterial.mainTexture = null;
            }
        }
    }
}
