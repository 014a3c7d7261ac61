// Stand-in for Unity (the host engine): the built-in components the game uses (physics,
// rendering, audio, animation, UI), plain: they keep what they are told; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine {

    public abstract class Collider : Behaviour {
        public bool isTrigger;
        internal abstract Bounds bounds { get; }

        internal static Bounds Box(Transform t, Vector3 center, Vector3 size) {
            Vector3 s = t.lossyScale;
            Vector3 e = Vector3.Scale(size / 2, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            Quaternion r = t.rotation;
            Vector3 ex = r * new Vector3(e.x, 0, 0), ey = r * new Vector3(0, e.y, 0), ez = r * new Vector3(0, 0, e.z);
            Vector3 extents = new Vector3(Math.Abs(ex.x) + Math.Abs(ey.x) + Math.Abs(ez.x),
                Math.Abs(ex.y) + Math.Abs(ey.y) + Math.Abs(ez.y), Math.Abs(ex.z) + Math.Abs(ey.z) + Math.Abs(ez.z));
            return new Bounds(t.position + r * Vector3.Scale(center, s), extents * 2);
        }
    }

    public class BoxCollider : Collider {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Bounds bounds { get { return Box(transform, center, size); } }
    }

    public class SphereCollider : Collider {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        /// <summary>
        /// The sphere is replaced here by the world axis-aligned box around a cube of side
        /// 2·radius, so raycasts and triggers also hit its corners. Unity tests the true sphere,
        /// scaled by the largest axis of the scale.
        /// </summary>
        internal override Bounds bounds { get { return Box(transform, center, Vector3.one * radius * 2); } }
    }

    public abstract class Collider2D : Behaviour {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class CircleCollider2D : Collider2D { }

    public class Collision2D { }

    public static class Physics {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        /// <summary>
        /// Each collider is tested as its axis-aligned bounds, and a ray starting inside them hits
        /// at distance 0, whereas Unity ignores colliders that contain the origin. Distances are
        /// also counted in lengths of the given direction, which Unity normalizes.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Component c in Host.colliders) {
                Collider col = c as Collider;
                if (col == null || col.destroyed || !col.enabled || !col.gameObject.activeInHierarchy) continue;
                if ((layerMask & (1 << col.gameObject.layer)) == 0) continue;
                float t;
                if (Hit(ray, col.bounds, out t) && t <= maxDistance && t < nearest) {
                    nearest = t;
                    hitInfo = new RaycastHit { collider = col, distance = t, point = ray.origin + ray.direction * t };
                }
            }
            return nearest != float.MaxValue;
        }

        static bool Hit(Ray ray, Bounds b, out float t) {
            float tmin = 0, tmax = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++) {
                if (Math.Abs(d[i]) < 1e-8f) {
                    if (o[i] < lo[i] || o[i] > hi[i]) { t = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            t = tmin;
            return tmin <= tmax;
        }

        internal static void Step() {
            List<Component> live = new List<Component>();
            List<Bounds> bounds = new List<Bounds>();
            foreach (Component c in Host.colliders) {
                Behaviour b = (Behaviour)c;
                if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                live.Add(c);
                if (c is Collider) bounds.Add(((Collider)c).bounds);
                else bounds.Add(new Bounds(c.transform.position, Vector3.one * ((Collider2D)c).radius * 2));
            }
            Host.Triggers(live, bounds);
        }
    }

    public class Camera : Behaviour {
        public float fieldOfView = 60;
        public bool orthographic;
        public Color backgroundColor;
        public float nearClipPlane = 0.3f;
        public int pixelWidth = 1080, pixelHeight = 1920;

        // the first enabled camera tagged MainCamera
        public static Camera main {
            get {
                foreach (GameObject go in Host.objects) {
                    if (go.destroyed || go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        /// <summary>
        /// The perspective formula is used even when orthographic is set, unlike Unity; the screen
        /// size is fixed at 1080 by 1920.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) {
            float halfHeight = position.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float perPixel = 2 * halfHeight / pixelHeight;
            return transform.position + transform.forward * position.z
                + transform.right * ((position.x - pixelWidth / 2f) * perPixel) + transform.up * ((position.y - pixelHeight / 2f) * perPixel);
        }
    }

    public class Canvas : Behaviour { }

    public class Material : Object {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material() { }
        public Material(Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
    }

    public class MaterialPropertyBlock {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) { float f; return floats.TryGetValue(propertyName, out f) ? f : 0; }
        internal void CopyFrom(MaterialPropertyBlock other) { foreach (var kv in other.floats) floats[kv.Key] = kv.Value; }
    }

    public class Renderer : Behaviour {
        public Material sharedMaterial = new Material();
        bool ownMaterial;
        MaterialPropertyBlock block;

        // as in Unity, the first use of .material gives this renderer its own copy
        public Material material {
            get { if (!ownMaterial) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; } return sharedMaterial; }
            set { sharedMaterial = value; ownMaterial = true; }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties) { block = properties; }
        public void GetPropertyBlock(MaterialPropertyBlock dest) { if (block != null) dest.CopyFrom(block); }

        internal override Component CloneComponent(GameObject owner) {
            Renderer r = (Renderer)base.CloneComponent(owner);
            r.ownMaterial = false;
            return r;
        }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer {
        public float startWidth = 1;
        public Color startColor = Color.white;
        public float time = 1;
    }

    public class ParticleSystem : Component {
        public bool isPlaying { get; private set; }
        internal float rate = 10;
        public void Play() { isPlaying = true; }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct EmissionModule {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public float rateOverTime { get { return system.rate; } set { system.rate = value; } }
        }
    }

    public struct AnimatorStateInfo {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour {
        string state = "";
        public void Play(string stateName) { Play(stateName, -1, 0); }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Once a clip is given, isPlaying stays true, since nothing ends playback here; in Unity
        /// it turns false when the clip finishes.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
    }

    public class Sprite : Object { }
}

namespace UnityEngine.UI {
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic {
        public Sprite sprite;
        public float fillAmount = 1;
    }
    public class Button : Behaviour { public bool interactable = true; }
}

namespace UnityEngine.EventSystems {
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
}

namespace UnityEngine.Purchasing {
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
}

namespace UnityEngine.Rendering {
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
