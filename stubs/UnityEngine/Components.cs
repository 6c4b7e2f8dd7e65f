// Stand-in for the Unity engine's rendering, camera, light, sound and physics components. They hold
// state and do no more, but for the camera's projection and the ray casts against sphere and box
// colliders. No rendering, no sound.
using System.Collections.Generic;

namespace UnityEngine {

    public enum CameraClearFlags { Skybox, SolidColor, Depth, Nothing }
    public enum RenderTextureFormat { Default }

    public class Texture : Object {
        public int width, height;
    }
    public class Texture2D : Texture { }

    public class RenderTexture : Texture {
        /// <summary>
        /// This always makes a new texture with only its size set. Depth and format are ignored and
        /// ReleaseTemporary does nothing, where Unity may hand back a released texture.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depth, RenderTextureFormat format) {
            return new RenderTexture { width = width, height = height };
        }
        public static void ReleaseTemporary(RenderTexture t) { }
    }

    public class Shader : Object {
        public static readonly Dictionary<string, float> globalFloats = new Dictionary<string, float>();
        public static void SetGlobalFloat(string name, float value) { globalFloats[name] = value; }
    }

    /// <summary>Holds its properties by name; it has the ones that were set.</summary>
    public class Material : Object {
        public Shader shader;
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public bool HasProperty(string name) { return properties.ContainsKey(name); }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public float GetFloat(string name) { object v; return properties.TryGetValue(name, out v) ? (float)v : 0; }
        public void SetTexture(string name, Texture value) { properties[name] = value; }
        public Texture GetTexture(string name) { object v; return properties.TryGetValue(name, out v) ? v as Texture : null; }
        public void SetVector(string name, Vector4 value) { properties[name] = value; }
        public Color color {
            get { object v; return properties.TryGetValue("_Color", out v) ? (Color)v : Color.white; }
            set { properties["_Color"] = value; }
        }
    }

    public class Renderer : Behaviour {
        Material instance;
        /// <summary>This renderer's own material, a blank one until one is set.</summary>
        public Material material {
            get { if (instance == null) instance = new Material((Shader)null); return instance; }
            set { instance = value; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public static class Graphics {
        /// <summary>Every Blit: source, destination and material (null for a plain copy).</summary>
        public static readonly List<object[]> blits = new List<object[]>();
        public static void Blit(Texture source, RenderTexture dest) { Blit(source, dest, null); }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { blits.Add(new object[] { source, dest, mat }); }
    }

    public class Camera : Behaviour {
        public float fieldOfView = 60;
        public Color backgroundColor;
        public CameraClearFlags clearFlags;
        public RenderTexture targetTexture;
        public Shader replacementShader;

        /// <summary>The first enabled camera of an active object.</summary>
        public static Camera main {
            // No tag is checked, so any enabled camera can be main, where Unity wants one tagged
            // MainCamera.
            get { List<Camera> all = Engine.Active<Camera>(); return all.Count > 0 ? all[0] : null; }
        }
        /// <summary>
        /// Only field of view, position and rotation are copied, where Unity copies all of the
        /// camera's settings.
        /// </summary>
        public void CopyFrom(Camera other) {
            fieldOfView = other.fieldOfView;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
        }
        /// <summary>
        /// This draws nothing and ignores the tag; it only records the shader.
        /// </summary>
        public void RenderWithShader(Shader shader, string tag) { replacementShader = shader; }

        float Tan { get { return Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>Screen pixels from the bottom left; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p) {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((l.x / (l.z * Tan * Aspect) + 1) / 2 * Screen.width,
                               (l.y / (l.z * Tan) + 1) / 2 * Screen.height, l.z);
        }
        public Ray ScreenPointToRay(Vector3 p) {
            // The ray starts at the camera's position, where Unity starts it on the near clip
            // plane.
            Vector3 d = new Vector3((2 * p.x / Screen.width - 1) * Tan * Aspect, (2 * p.y / Screen.height - 1) * Tan, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public class Light : Behaviour {
        public float intensity = 1;
    }

    public class AudioClip : Object {
        public float length;
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float pitch = 1;
        float startTime = -1;
        public void Play() { startTime = Time.time; }
        /// <summary>True from Play until the clip, at its pitch, has run out.</summary>
        public bool isPlaying {
            get { return startTime >= 0 && clip != null && Time.time - startTime < clip.length / Mathf.Abs(pitch); }
        }
    }

    public static class AudioListener {
        public static float volume = 1;
    }

    /// <summary>A picture placed in viewport units by its transform, plus pixelInset.</summary>
    public class GUITexture : Behaviour {
        public Texture texture;
        public Color color;
        public Rect pixelInset;
        public Rect GetScreenRect() {
            Vector3 p = transform.position, s = transform.localScale;
            return new Rect(p.x * Screen.width - s.x * Screen.width / 2 + pixelInset.x,
                            p.y * Screen.height - s.y * Screen.height / 2 + pixelInset.y,
                            s.x * Screen.width + pixelInset.width, s.y * Screen.height + pixelInset.height);
        }
    }

    public struct Ray {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) { return origin + direction * d; }
    }

    public struct RaycastHit {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public abstract class Collider : Behaviour {
        public bool isTrigger;
        public Vector3 center;
        /// <summary>Distance along the ray to the surface, or -1 when it misses.</summary>
        internal abstract float Cast(Ray ray);
        internal abstract bool Contains(Vector3 p);
    }

    public class SphereCollider : Collider {
        public float radius = 0.5f;
        float WorldRadius {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
        }
        internal override bool Contains(Vector3 p) { return Vector3.Distance(p, transform.TransformPoint(center)) <= WorldRadius; }
        internal override float Cast(Ray ray) {
            Vector3 o = ray.origin - transform.TransformPoint(center);
            float b = Vector3.Dot(o, ray.direction), c = Vector3.Dot(o, o) - WorldRadius * WorldRadius, d = b * b - c;
            if (d < 0) return -1;
            float t = -b - Mathf.Sqrt(d);
            // From inside the sphere this gives the exit distance, so the ray counts as a hit,
            // where Unity's ray casts miss a collider they start in.
            if (t < 0) t = -b + Mathf.Sqrt(d);
            return t;
        }
    }

    /// <summary>An axis-aligned box: the transform's rotation is left out.</summary>
    public class BoxCollider : Collider {
        public Vector3 size = Vector3.one;
        Vector3 Min { get { return transform.TransformPoint(center) - Half; } }
        Vector3 Half { get { Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); } }
        internal override bool Contains(Vector3 p) {
            Vector3 l = p - Min, s = Half * 2;
            return l.x >= 0 && l.y >= 0 && l.z >= 0 && l.x <= s.x && l.y <= s.y && l.z <= s.z;
        }
        internal override float Cast(Ray ray) {
            Vector3 min = Min, max = Min + Half * 2;
            float near = float.MinValue, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++) {
                if (Mathf.Abs(d[i]) < 1e-7f) { if (o[i] < lo[i] || o[i] > hi[i]) return -1; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            if (near > far || far < 0) return -1;
            // From inside the box this returns the exit distance, a hit that Unity would not
            // report.
            return near >= 0 ? near : far;
        }
    }

    public static class Physics {
        /// <summary>The nearest enabled collider of an active object along the ray, triggers too.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit) {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Engine.Active<Collider>()) {
                float d = c.Cast(ray);
                if (d >= 0 && d < hit.distance) hit = new RaycastHit { distance = d, collider = c, point = ray.GetPoint(d) };
            }
            return hit.collider != null;
        }

        /// <summary>Whether a solid (not trigger) collider covers the point.</summary>
        internal static bool Covered(Vector3 p) {
            foreach (Collider c in Engine.Active<Collider>())
                if (!c.isTrigger && c.Contains(p)) return true;
            return false;
        }
    }
}
