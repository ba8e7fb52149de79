// Stand-in for the Unity engine: built-in components and assets (Camera, Renderer, Material,
// textures, colliders and Physics raycasts, audio, ParticleSystem, Gizmos). Nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Orthographic camera looking along its forward axis (+z unrotated) from its position; the whole
    /// screen shows 2*orthographicSize world units vertically.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// Defaults to orthographic, unlike Unity, whose new cameras are perspective; the
        /// projection methods below ignore this flag and always project orthographically.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float depth;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        public static Camera main
        {
            get
            {
                var cams = Engine.Cameras().ToList();
                // Falls back to any camera when none is tagged MainCamera, unlike Unity, which
                // returns null then.
                return cams.FirstOrDefault(c => c.tag == "MainCamera") ?? cams.FirstOrDefault();
            }
        }

        public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }

        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float k = UnitsPerPixel;
            return transform.position + transform.rotation * new Vector3((s.x - Screen.width / 2f) * k, (s.y - Screen.height / 2f) * k, s.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var v = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            float k = UnitsPerPixel;
            return new Vector3(v.x / k + Screen.width / 2f, v.y / k + Screen.height / 2f, v.z);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), transform.forward);
        }
    }

    /// <summary>Implemented by renderer stand-ins (tk2d) that know their local-space bounds.</summary>
    internal interface IRenderBounds
    {
        Bounds LocalBounds { get; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;

        public Material material { get { return mat ?? (mat = new Material { name = name }); } set { mat = value; } }

        /// <summary>World bounds: from a tk2d component on the same object, else a point at the position.</summary>
        public Bounds bounds
        {
            get
            {
                var src = go.components.OfType<IRenderBounds>().FirstOrDefault(c => !((Component)c).destroyed);
                if (src == null) return new Bounds(transform.position, Vector3.zero);
                var b = src.LocalBounds;
                var s = Vector3.Scale(b.size, transform.lossyScale);
                return new Bounds(transform.TransformPoint(b.center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        [NonSerialized] byte[] data;
        public TextureFormat format { get; private set; }

        internal Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }

        /// <summary>Keeps the bytes (no decoding).</summary>
        public bool LoadImage(byte[] bytes)
        {
            // Width and height keep their constructed values, unlike Unity, which decodes the
            // image and resizes the texture.
            data = bytes;
            return bytes != null && bytes.Length > 0;
        }
        public byte[] EncodeToPNG() { return data ?? new byte[0]; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual bool Raycast(Ray ray, out float distance) { distance = 0; return false; }
    }

    /// <summary>Axis-aligned in world space: centre through the transform, size times lossy scale.</summary>
    public sealed class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override bool Raycast(Ray ray, out float distance)
        {
            var c = transform.TransformPoint(center);
            var s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - Math.Abs(s.x), c.y - Math.Abs(s.y), c.z - Math.Abs(s.z) };
            float[] hi = { c.x + Math.Abs(s.x), c.y + Math.Abs(s.y), c.z + Math.Abs(s.z) };
            // Starting tmin at 0 turns a ray that begins inside the box into a hit at distance 0,
            // unlike Unity, whose raycasts skip colliders containing the origin.
            float tmin = 0, tmax = float.MaxValue;
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return false;
            }
            distance = tmin;
            return true;
        }
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override bool Raycast(Ray ray, out float distance)
        {
            var ls = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(ls.x), Math.Max(Math.Abs(ls.y), Math.Abs(ls.z)));
            var oc = ray.origin - transform.TransformPoint(center);
            float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = b * b - c;
            distance = 0;
            if (disc < 0) return false;
            float sq = (float)Math.Sqrt(disc), t = -b - sq;
            if (t < 0) t = -b + sq;
            if (t < 0) return false;
            // A ray starting inside the sphere hits at distance 0 here, unlike Unity, which skips
            // such colliders.
            distance = Math.Max(0, -b - sq);
            return true;
        }
    }

    public static class Physics
    {
        /// <summary>Enabled colliders of active objects hit by the ray within distance, nearest first (layers ignored).</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Engine.Colliders())
            {
                float t;
                if (c.Raycast(ray, out t) && t <= distance)
                    hits.Add(new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t) });
            }
            // Sorted nearest first, while Unity's RaycastAll gives no guaranteed order.
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        internal AudioClip() { length = 1f; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public void Play() { }
    }

    public sealed class ParticleSystem : Component { }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
