// Stand-in for Unity's engine API: assets (TextAsset, textures, Material, Shader, Mesh, AudioClip, Font); blank, nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class TextAsset : Object
    {
        private readonly byte[] data;
        internal TextAsset(byte[] data) { this.data = data; }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    // Pixels are kept, so SetPixel/GetPixel and EncodeToPNG work; ReadPixels reads a blank screen.
    public class Texture2D : Texture
    {
        private Color32[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.format = format;
            Resize(width, height);
        }

        public TextureFormat format { get; private set; }

        public bool Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color32[w * h];
            return true;
        }

        /// <summary>
        /// Out-of-range coordinates are always clamped to the nearest edge pixel here, whereas
        /// Unity clamps or repeats them according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        /// <summary>
        /// This reads the single pixel at the truncated position, with no interpolation, unlike
        /// Unity, which blends the neighbouring pixels. For example, u = 0.5 on a 4-wide texture
        /// reads column 2.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * width), (int)(v * height)); }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        /// <summary>
        /// This does nothing here because GetPixel reads the kept array directly. In Unity, Apply
        /// uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, Color.black);
        }

        /// <summary>
        /// The recalculateMipMaps argument is ignored here.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { ReadPixels(source, destX, destY); }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++) { var p = pixels[y * width + x]; raw.Write(new[] { p.r, p.g, p.b, p.a }, 0, 4); }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            Put(header, 0, width); Put(header, 4, height);
            header[8] = 8; header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Put(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[4];
            Put(b, 0, data.Length);
            s.Write(b, 0, 4);
            var body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            s.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFF;
            foreach (var x in body)
            {
                crc ^= x;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            Put(b, 0, (int)~crc);
            s.Write(b, 0, 4);
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture active { get; set; }
        public void DiscardContents() { }
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// This always returns a new shader with the given name, even when no such shader exists,
        /// unlike Unity, which returns null for an unknown name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    // Properties are kept by name; nothing is drawn.
    public class Material : Object
    {
        private Dictionary<string, object> props = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { CopyPropertiesFromMaterial(source); shader = source.shader; name = source.name; }

        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        private T Get<T>(string key, T fallback) { return props.TryGetValue(key, out var v) && v is T t ? t : fallback; }
        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetFloat(string name, float value) { props[name] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetTextureScale(string name, Vector2 value) { props[name + "_ST_scale"] = value; }
        public Vector2 GetTextureScale(string name) { return Get(name + "_ST_scale", Vector2.one); }
        public void CopyPropertiesFromMaterial(Material m) { props = new Dictionary<string, object>(m.props); }

        internal override Object CloneObject()
        {
            var c = (Material)base.CloneObject();
            c.props = new Dictionary<string, object>(props);
            return c;
        }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
    }

    public sealed class AudioClip : Object
    {
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }

        // A dynamic font: every character can be drawn.
        public bool HasCharacter(char c) { return true; }
    }
}
