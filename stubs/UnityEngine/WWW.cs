// Stand-in for Unity's engine API: WWW and WWWForm doing real HTTP (HttpClient) to this machine's stand-ins only; file:// URLs read the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly Task task;
        private byte[] data = new byte[0];
        private string failure;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            task = Fetch(url, postData, headers ?? new Dictionary<string, string>());
        }

        private async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile)
                {
                    data = await File.ReadAllBytesAsync(uri.LocalPath);
                    return;
                }
                // No network here: only this machine's stand-ins (loopback) answer.
                if (!uri.IsLoopback) throw new HttpRequestException("no network here (" + uri.Host + ")");
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null) request.Content = new ByteArrayContent(postData);
                foreach (var h in headers)
                    if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (var response = await client.SendAsync(request))
                {
                    data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.GetBaseException().Message;
            }
        }

        public string url { get; private set; }
        // Frames here run faster than a real device's, so the answer (from a stand-in on this machine) is awaited
        // when first asked for: a request made in one frame is done by the next time the game looks.
        public bool isDone { get { return task.Wait(TimeSpan.FromSeconds(30)); } }
        public string error { get { return isDone ? failure : null; } }
        public string text { get { return isDone ? Encoding.UTF8.GetString(data) : ""; } }
        // A bundle here is JSON: { "assets": [ settings objects as in the Resources' .asset.json, with "name" ] }.
        public AssetBundle assetBundle
        {
            get
            {
                try
                {
                    var assets = JObject.Parse(text)["assets"] as JArray;
                    return assets == null ? null : new AssetBundle(assets.Select(a => (Object)Internal.AssetLoader.BuildAsset((JObject)a)).ToArray());
                }
                catch (JsonException) { return null; }
            }
        }
        public override bool keepWaiting { get { return !isDone; } }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
    }

    public sealed class WWWForm
    {
        private readonly List<KeyValuePair<string, byte[]>> fields = new List<KeyValuePair<string, byte[]>>();
        private readonly List<string> fileNames = new List<string>(), types = new List<string>();
        private readonly string boundary = "----form" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value) { Add(fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { Add(fieldName, contents, fileName ?? "file.dat", mimeType ?? "application/octet-stream"); }

        private void Add(string name, byte[] value, string fileName, string type)
        {
            fields.Add(new KeyValuePair<string, byte[]>(name, value));
            fileNames.Add(fileName);
            types.Add(type);
        }

        private bool multipart { get { return fileNames.Any(f => f != null); } }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded" } }; }
        }

        public byte[] data
        {
            get
            {
                if (!multipart)
                    return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(f.Value)))));
                var s = new MemoryStream();
                for (int i = 0; i < fields.Count; i++)
                {
                    var head = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fields[i].Key + "\""
                        + (fileNames[i] != null ? "; filename=\"" + fileNames[i] + "\"\r\nContent-Type: " + types[i] : "") + "\r\n\r\n";
                    s.Write(Encoding.UTF8.GetBytes(head));
                    s.Write(fields[i].Value);
                    s.Write(Encoding.UTF8.GetBytes("\r\n"));
                }
                s.Write(Encoding.UTF8.GetBytes("--" + boundary + "--\r\n"));
                return s.ToArray();
            }
        }
    }

    public sealed class AssetBundle : Object
    {
        private readonly Object[] assets;
        internal AssetBundle(Object[] assets) { this.assets = assets; }
        public Object[] LoadAll() { return (Object[])assets.Clone(); }
        /// <summary>
        /// Does nothing here; Unity's call unloads the bundle and, when asked, the objects loaded
        /// from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
