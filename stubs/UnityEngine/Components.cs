// Stand-in for Unity's engine API: built-in components (colliders, Rigidbody, renderers, Camera, audio, particles) and Physics; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Internal;

namespace UnityEngine
{
    public abstract class Collider : Behaviour
    {
        public bool isTrigger;

        // The world shape, worked out by Prepare once per fixed step: centre and bounding-sphere radius.
        internal Vector3 wc;
        internal float wr;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public abstract Bounds bounds { get; }
        internal abstract void Prepare();
        internal abstract bool Overlaps(Collider other);
        public abstract bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // Also an oriented box: unit axes and half sizes along them.
        private readonly Vector3[] axes = new Vector3[3];
        private Vector3 half;

        public override Bounds bounds
        {
            get
            {
                var m = transform.localToWorldMatrix;
                var b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(m.MultiplyPoint3x4(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
                return b;
            }
        }

        internal override void Prepare()
        {
            var m = transform.localToWorldMatrix;
            wc = m.MultiplyPoint3x4(center);
            for (int i = 0; i < 3; i++)
            {
                var axis = new Vector3(m[0, i], m[1, i], m[2, i]);
                float length = axis.magnitude;
                axes[i] = length > 0f ? axis / length : Vector3.zero;
                half[i] = Mathf.Abs(size[i]) * 0.5f * length;
            }
            wr = half.magnitude;
        }

        internal Vector3 ClosestPoint(Vector3 p)
        {
            var q = wc;
            for (int i = 0; i < 3; i++) q += axes[i] * Mathf.Clamp(Vector3.Dot(p - wc, axes[i]), -half[i], half[i]);
            return q;
        }

        // Separating-axis test of the two oriented boxes (their face normals and the crossings of their edges).
        internal override bool Overlaps(Collider other)
        {
            if (!(other is BoxCollider box)) return other.Overlaps(this);
            var d = box.wc - wc;
            for (int k = 0; k < 15; k++)
            {
                var axis = k < 3 ? axes[k] : k < 6 ? box.axes[k - 3] : Vector3.Cross(axes[(k - 6) / 3], box.axes[(k - 6) % 3]);
                if (axis.sqrMagnitude < 1E-8f) continue;
                float ra = 0f, rb = 0f;
                for (int i = 0; i < 3; i++)
                {
                    ra += half[i] * Mathf.Abs(Vector3.Dot(axes[i], axis));
                    rb += box.half[i] * Mathf.Abs(Vector3.Dot(box.axes[i], axis));
                }
                if (Mathf.Abs(Vector3.Dot(d, axis)) > ra + rb) return false;
            }
            return true;
        }

        // The ray is tested in the box's own space, so rotated and scaled boxes are hit exactly.
        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            var toLocal = transform.worldToLocalMatrix;
            var local = new Ray(toLocal.MultiplyPoint3x4(ray.origin), toLocal.MultiplyVector(ray.direction));
            float d;
            if (!new Bounds(center, size).IntersectRay(local, out d)) return false;
            var point = transform.TransformPoint(local.GetPoint(d));
            float dist = Vector3.Distance(ray.origin, point);
            if (dist > maxDistance) return false;
            // The normal here is always the reversed ray direction, unlike Unity, which reports
            // the normal of the box face that was hit.
            hitInfo = new RaycastHit { collider = this, point = point, distance = dist, normal = -ray.direction };
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        public override Bounds bounds { get { Prepare(); return new Bounds(wc, Vector3.one * (wr * 2f)); } }

        internal override void Prepare()
        {
            var m = transform.localToWorldMatrix;
            wc = m.MultiplyPoint3x4(center);
            float scale = 0f;
            for (int i = 0; i < 3; i++) scale = Mathf.Max(scale, new Vector3(m[0, i], m[1, i], m[2, i]).magnitude);
            wr = radius * scale;
        }

        internal override bool Overlaps(Collider other)
        {
            if (other is SphereCollider s) return (wc - s.wc).magnitude <= wr + s.wr;
            return (((BoxCollider)other).ClosestPoint(wc) - wc).magnitude <= wr;
        }

        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Prepare();
            Vector3 oc = ray.origin - wc;
            float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - wr * wr, disc = b * b - c;
            if (disc < 0f) return false;
            float t = -b - Mathf.Sqrt(disc);
            if (t < 0f) t = -b + Mathf.Sqrt(disc);
            if (t < 0f || t > maxDistance) return false;
            var p = ray.GetPoint(t);
            hitInfo = new RaycastHit { collider = this, point = p, distance = t, normal = (p - wc).normalized };
            return true;
        }
    }

    // No simulation: the rotation is the transform's.
    public class Rigidbody : Component
    {
        public bool useGravity = true, isKinematic;

        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray, maxDistance, DefaultRaycastLayers); }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (var go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.components.OfType<Collider>())
                    if (c.enabled && c.Raycast(ray, out var hit, maxDistance)) hits.Add(hit);
            }
            return hits.ToArray();
        }
    }

    public class Renderer : Behaviour
    {
        [SerializeField] private Material[] m_Materials = new Material[0];
        private bool instanced;
        public Material sharedMaterial { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { m_Materials = new[] { value }; instanced = false; } }

        // As in Unity, reading material gives this renderer its own copy of the shared one.
        public Material material
        {
            get { return materials.FirstOrDefault(); }
            set { sharedMaterial = value; instanced = true; }
        }

        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    m_Materials = m_Materials.Select(m => m == null ? null : Object.Instantiate(m)).ToArray();
                    instanced = true;
                }
                return (Material[])m_Materials.Clone();
            }
            set { m_Materials = value ?? new Material[0]; instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    // Projection without rendering: a camera looks along its +z; viewport (0..1) maps onto pixelRect.
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f, fieldOfView = 60f, nearClipPlane = 0.3f, depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture;

        public static Camera main { get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); } }
        public static Camera[] allCameras { get { return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled).ToArray(); } }

        private float targetWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        private float targetHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        public Rect pixelRect { get { return new Rect(rect.x * targetWidth, rect.y * targetHeight, rect.width * targetWidth, rect.height * targetHeight); } }
        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }
        private float customAspect = -1f;
        public float aspect { get { return customAspect > 0f ? customAspect : pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } set { customAspect = value; } }

        private float HalfHeight(float z) { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z; }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfHeight(v.z);
            var l = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z);
            return transform.position + transform.rotation * l;
        }

        public Vector3 ScreenToViewportPoint(Vector3 s) { var r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
        public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }

        public Ray ViewportPointToRay(Vector3 v)
        {
            var origin = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
        }

        public void Render() { }
    }

    public class AudioListener : Behaviour
    {
        /// <summary>
        /// This is only a stored flag here, and AudioSource.isPlaying never reads it, unlike Unity,
        /// where setting it pauses the audio system.
        /// </summary>
        public static bool pause { get; set; }
    }

    // Keeps the play state: a clip plays from Play until Stop or, when not looping, for the clip's length.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, playOnAwake = true;
        private bool playing, paused;
        private float startedAt, pausedAt;

        public bool isPlaying { get { return playing && !paused && (loop || clip == null || Time.time - startedAt <= clip.length); } }

        public float time
        {
            get { float t = (paused ? pausedAt : Time.time) - startedAt; return clip != null && clip.length > 0f ? t % clip.length : 0f; }
            set { startedAt = Time.time - value; }
        }

        public void Play() { playing = true; paused = false; startedAt = Time.time; }
        public void Stop() { playing = paused = false; }
        public void Pause() { if (playing && !paused) { paused = true; pausedAt = Time.time; } }
    }

    // Keeps the play state only; there are never live particles.
    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Color32 color { get; set; }
        }

        public float duration = 5f;
        public bool loop = true, playOnAwake = true;
        private bool playing, paused;
        private float startedAt;

        public bool isPlaying { get { return playing && !paused && (loop || Time.time - startedAt <= duration); } }

        private IEnumerable<ParticleSystem> Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }; }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (var p in Systems(withChildren)) { p.playing = true; p.paused = false; p.startedAt = Time.time; } }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (var p in Systems(withChildren)) p.paused = p.playing; }
        /// <summary>
        /// This always reports 0 particles and fills nothing, unlike Unity, which copies the live
        /// particles and returns their count. SetParticles likewise ignores its arguments.
        /// </summary>
        public int GetParticles(Particle[] particles) { return 0; }
        public void SetParticles(Particle[] particles, int size) { }
    }
}
