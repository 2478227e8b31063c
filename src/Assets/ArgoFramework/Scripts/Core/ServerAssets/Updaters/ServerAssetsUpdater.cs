/*
 * Keeps a local copy of a remote asset catalog in step with the server by comparing checksums,
 * then lets a subclass run its own coroutine over the result. Awake loads the saved checksum map
 * from persistentDataPath/Catalog/Checksum.json. UpdateAssets downloads the server's map, fetches
 * and unzips each folder whose checksum differs, deletes folders the server no longer lists, and
 * saves the map again. Execute runs the subclass's Executing coroutine and raises OnExecuted.
 * UpdateAssets uses the paths set in Awake, so it must run after Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using ArgoFramework;
using AzureCommon;
using Assets.ArgoFramework.Scripts.Core.ConstantsContainers;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.ServerAssets.Updaters
{
    public abstract class ServerAssetsUpdater : MonoBehaviour, ILogContext
    {
        /// <summary>
        /// Names both the remote location passed to AzureHelper.GetFileUrl and the local subfolder
        /// under persistentDataPath; changing it after Awake leaves the checksum file at the old
        /// folder.
        /// </summary>
        [ChooseFromRegisteredList(typeof(IAzureAssetsCatalogs))] public string Catalog;

        private FileInfo checkSumFileInfo;
        /// <summary>
        /// Maps each folder name to the server checksum value it was last extracted with;
        /// UpdateAssets compares against it and writes it back, and AllDirectoryInfos lists its
        /// keys.
        /// </summary>
        private Dictionary<string, object> clientChecksum;

        private string persistentDataPath;


        private Action onUpdatingTried;

        /// <summary>
        /// Raised from UpdateAssets' finally block, so it fires even after a failed download or an
        /// exception, and only on the first call.
        /// </summary>
        public event Action OnUpdatingTried
        {
            add {onUpdatingTried = (Action) Delegate.Combine(onUpdatingTried, value);}
            remove {onUpdatingTried = (Action) Delegate.Remove(onUpdatingTried, value);}
        }

        private Action onExecuted;

        public event Action OnExecuted
        {
            add {onExecuted = (Action) Delegate.Combine(onExecuted, value);}
            remove {onExecuted = (Action) Delegate.Remove(onExecuted, value);}
        }

        public bool UpdatingTried { get; private set; }

        public bool Executed { get; private set; }

        protected abstract IEnumerator Executing();

        protected virtual void Awake()
        {
            persistentDataPath = Application.persistentDataPath;
            checkSumFileInfo = GetLocalFileSystemInfo<FileInfo>("Checksum.json");
            // A missing file or content that is not a JSON object both give an empty map, so every
            // server folder then counts as changed.
            clientChecksum = checkSumFileInfo.Exists
                ? (MiniJSON.Deserialize(File.ReadAllText(checkSumFileInfo.FullName, Encoding.UTF8)) as
                      Dictionary<string, object>) ?? new Dictionary<string, object>()
                : new Dictionary<string, object>();
        }

        public void UpdateAssets()
        {
            if (UpdatingTried) return;

            WebClient client = null;
            try
            {
                client = new WebClient();

                DebugController.Log(GetType(), "load server checksum");

                byte[] data;
                // A failed checksum download ends the attempt without touching local files or
                // Checksum.json, though the finally block still marks it as tried.
                if (!loadFile(client, "Checksum.json", out data))
                    return;

                var serverChecksum = data != null && data.Length > 0
                    ? MiniJSON.Deserialize(Encoding.UTF8.GetString(data)) as Dictionary<string, object>
                    : null;

                // An empty or non-object server checksum is treated as an empty catalog: every
                // recorded local folder is deleted and the map emptied.
                if (serverChecksum == null)
                {
                    DebugController.Log(GetType(), "serverChecksum == null");

                    var list = new Dictionary<string, object>(clientChecksum);
                    clientChecksum.Clear();
                    foreach (var kvp in list)
                        GetLocalFileSystemInfo<DirectoryInfo>(kvp.Key).Delete(true);
                }
                else
                {
                    DebugController.Log(GetType(), "start Synchronize == null");

                    updateServerFiles(serverChecksum, client);
                    clearDeletedFiles(serverChecksum);
                }

                // Reached only if nothing threw; the saved map reflects whatever updateServerFiles
                // finished, including a run cut short by a failed download.
                File.WriteAllText(checkSumFileInfo.FullName, MiniJSON.Serialize(clientChecksum), Encoding.UTF8);
            }
            finally
            {
                DebugController.Log(GetType(), "UpdateAssets ended");
                if (client != null) client.Dispose();
                UpdatingTried = true;
                if (onUpdatingTried != null) onUpdatingTried();
            }
        }

        public void Execute()
        {
            StartCoroutine(execute());
        }

        private IEnumerator execute()
        {
            // Executed is set only after Executing finishes, so two Execute calls before then both
            // run it; later calls skip it but still raise OnExecuted.
            if (!Executed)
            {
                yield return StartCoroutine(Executing());
                Executed = true;
            }

            if (onExecuted != null)
                onExecuted();
        }

        protected T GetLocalFileSystemInfo<T>(string name)
            where T : FileSystemInfo
        {
            var path = string.Format("{0}/{1}/{2}", persistentDataPath, Catalog, name);
            // Uses the type's string constructor; name "Checksum.json" with Catalog "Main" gives
            // persistentDataPath/Main/Checksum.json. Nothing is created on disk.
            return (T) Activator.CreateInstance(typeof(T), path);
        }

        protected List<DirectoryInfo> AllDirectoryInfos()
        {
            var directoryInfos = new List<DirectoryInfo>(clientChecksum.Count);
            foreach (var key in clientChecksum.Keys)
                directoryInfos.Add(GetLocalFileSystemInfo<DirectoryInfo>(key));

            return directoryInfos;
        }

        private void updateServerFiles(Dictionary<string, object> serverChecksum, WebClient client)
        {
            foreach (var item in serverChecksum)
            {
                // Equals compares the deserialized values, so a folder is skipped only when type
                // and value both match.
                if (clientChecksum.ContainsKey(item.Key) && Equals(clientChecksum[item.Key], item.Value))
                    continue;

                byte[] data;
                // A failed download stops the whole loop; folders finished before it keep their
                // new checksums and later ones wait for another run.
                if (!loadFile(client, item.Key, out data))
                    return;

                var fileSystemInfo = GetLocalFileSystemInfo<DirectoryInfo>(item.Key);
                if (!isInsideFolder(fileSystemInfo.FullName, GetLocalFileSystemInfo<DirectoryInfo>(string.Empty).FullName))
                {
                    DebugController.LogError(GetType(), string.Format("Skip {0}: outside of catalog folder", item.Key));
                    continue;
                }

                DebugController.Log(GetType(), "drop old data");
                if (fileSystemInfo.Exists)
                    fileSystemInfo.Delete(true);
                // Removed before extraction so an exception while unzipping leaves the folder
                // unrecorded in memory, not marked current with partial contents.
                clientChecksum.Remove(item.Key);

                DebugController.Log(GetType(), "create new data");
                fileSystemInfo.Create();

                using (var memoryStream = new MemoryStream(data))
                using (var zipStream = new ZipInputStream(memoryStream))
                {
                    var buf = new byte[2048];
                    ZipEntry entry;

                    while ((entry = zipStream.GetNextEntry()) != null)
                    {
                        // Directory entries are skipped; each file's folder is created before the
                        // file is written to its target path.
                        if (!entry.IsFile) continue;

                        // Normalizing and checking each entry's path keeps names containing ".."
                        // from writing outside the target folder.
                        var targetPath = Path.GetFullPath(Path.Combine(fileSystemInfo.FullName, entry.Name));
                        if (!isInsideFolder(targetPath, fileSystemInfo.FullName))
                        {
                            DebugController.LogError(GetType(), string.Format("Skip entry {0}: outside of target folder", entry.Name));
                            continue;
                        }

                        Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                        using (var fileStream = File.Create(targetPath))
                        {
                            while (true)
                            {
                                var len = zipStream.Read(buf, 0, buf.Length);
                                if (len <= 0)
                                    break;

                                fileStream.Write(buf, 0, len);
                            }
                        }
                    }
                }

                clientChecksum[item.Key] = item.Value;
            }
        }

        private static bool isInsideFolder(string path, string folder)
        {
            // Trimming and then appending one separator makes the check match whole folder names:
            // with folder /data/Cat the root is /data/Cat/, so /data/Cat/a passes but
            // /data/Catalog/a and /data/Cat itself fail. The comparison is ordinal, so
            // case-sensitive.
            var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                       + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
        }

        private bool loadFile(WebClient client, string fileName, out byte[] data)
        {
            DebugController.Log(GetType(),
                string.Format("Try load {0}", AzureHelper.GetFileUrl(Catalog, fileName)));
            try
            {
                data = client.DownloadData(AzureHelper.GetFileUrl(Catalog, fileName));
            }
            catch (WebException ex)
            {
                var str = string.Format("Download {0}({1}) return {2}", fileName, AzureHelper.GetFileUrl(Catalog, fileName),
                    ex.Status);

                // Connection failures are logged as warnings and other WebException statuses as
                // errors; exceptions of other types are not caught.
                if (ex.Status == WebExceptionStatus.ConnectFailure)
                    DebugController.LogWarning(GetType(), str);
                else
                    DebugController.LogError(GetType(), str);

                data = null;

                return false;
            }

            return true;
        }

        private void clearDeletedFiles(Dictionary<string, object> serverChecksum)
        {
            var filesForDelete = new List<string>();
            // Keys are collected first because a Dictionary cannot be changed while it is being
            // enumerated.
            foreach (var kvp in clientChecksum)
                if (!serverChecksum.ContainsKey(kvp.Key))
                    filesForDelete.Add(kvp.Key);

            foreach (var file in filesForDelete)
            {
                clientChecksum.Remove(file);
                GetLocalFileSystemInfo<DirectoryInfo>(file).Delete(true);
            }
        }
    }
}
