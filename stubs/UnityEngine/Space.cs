/*
 * Stand-in for Unity's maths, camera and physics: vectors, Quaternion.Euler, colours, a camera
 * looking straight down whose ScreenPointToRay and WorldToScreenPoint invert each other, BoxCollider
 * raycasts on layers, a Rigidbody whose moves stop just short of the first collider in the way,
 * Renderer and Material.
 */
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public static bool operator ==(Vector2 a, Vector2 b)
        {
            // Compares exactly, whereas Unity's Vector2 equality is approximate and treats vectors
            // closer than about 1e-5 as equal.
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Vector2 a, Vector2 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector2 v && v == this;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { float m = magnitude; return m > 1e-5f ? this / m : zero; }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude < 1e-5f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return a + (b - a) * t;
        }

        public override bool Equals(object other)
        {
            return other is Vector3 v && v == this;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }

        public override string ToString()
        {
            return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>Rotation by z, then x, then y degrees, as Unity composes Euler angles.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(p.x, p.y, p.z);
        }
    }

    public static class Mathf
    {
        public static int Abs(int value) { return Math.Abs(value); }
        public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1f;
        }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        public static Color white { get { return new Color(1, 1, 1); } }

        /// <summary>
        /// Compares each channel exactly, while Unity's Color equality goes through an approximate
        /// Vector4 comparison, so nearly equal colours are equal there but not here.
        /// </summary>
        public static bool operator ==(Color a, Color b) { return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a; }
        public static bool operator !=(Color a, Color b) { return !(a == b); }
        public override bool Equals(object other) { return other is Color c && c == this; }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
    }

    public struct Rect
    {
        public float width;
        public float height;

        /// <summary>
        /// x and y are dropped: this Rect keeps only its size, unlike Unity's, which also stores
        /// its position.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
    }

    /// <summary>A camera looking straight down (-y); 100 screen pixels are one world unit.</summary>
    public class Camera : Behaviour
    {
        const float PixelsPerUnit = 100f;

        public static Camera main
        {
            get
            {
                return Loop.Active().Where(go => go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        public Ray ScreenPointToRay(Vector3 screen)
        {
            Vector3 eye = transform.position;
            // Unity's ScreenPointToRay uses the camera's rotation and projection; this one ignores
            // both, so every ray starts at the camera's height and points straight down. Example:
            // on the default 1080 x 1920 screen, point (640, 960) gives a ray starting 1 unit
            // along +x from the eye.
            Vector3 origin = new Vector3(eye.x + (screen.x - Screen.width / 2f) / PixelsPerUnit, eye.y, eye.z + (screen.y - Screen.height / 2f) / PixelsPerUnit);
            return new Ray(origin, Vector3.down);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 eye = transform.position;
            return new Vector3((world.x - eye.x) * PixelsPerUnit + Screen.width / 2f, (world.z - eye.z) * PixelsPerUnit + Screen.height / 2f, eye.y - world.y);
        }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "BoardPlane" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        /// <summary>The nearest active BoxCollider (axis-aligned) on the layers that the ray meets within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float best = float.MaxValue;
            direction = direction.normalized;
            foreach (GameObject go in Loop.Active())
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null || !box.enabled || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                float? t = box.Intersect(origin, direction);
                if (t.HasValue && t.Value <= maxDistance && t.Value < best)
                {
                    best = t.Value;
                    // The hit holds only the point; Unity's RaycastHit also gives the collider,
                    // distance and normal, which here stay unset.
                    hitInfo = new RaycastHit { point = origin + direction * t.Value };
                }
            }
            return best != float.MaxValue;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Slab test against the box's world bounds: the distance along the ray, or null from inside
        /// the box, along a face, or leaving a face.
        /// </summary>
        internal float? Intersect(Vector3 origin, Vector3 direction)
        {
            Vector3 scale = transform.localScale;
            Vector3 c = transform.position + center;
            Vector3 half = new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z) / 2;
            float near = 0, far = float.MaxValue;
            bool inside = true;
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { direction.x, direction.y, direction.z };
            float[] min = { c.x - half.x, c.y - half.y, c.z - half.z };
            float[] max = { c.x + half.x, c.y + half.y, c.z + half.z };
            for (int i = 0; i < 3; i++)
            {
                inside &= o[i] > min[i] && o[i] < max[i];
                if (Math.Abs(d[i]) < 1e-7f)
                {
                    if (o[i] <= min[i] || o[i] >= max[i])
                    {
                        return null;
                    }
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i];
                float t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far || far <= 0)
                {
                    return null;
                }
            }
            return inside ? null : near;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        /// <summary>How far short of a collider a move stops, so that the body stays outside its box despite rounding.</summary>
        const float Skin = 0.001f;

        /// <summary>Moves towards the target, stopping just short of a collider in the way, as the physics step would.</summary>
        public void MovePosition(Vector3 target)
        {
            Vector3 move = target - position;
            RaycastHit hit;
            if (move.magnitude > 0 && Physics.Raycast(position, move, out hit, move.magnitude + Skin))
            {
                target = position + move.normalized * Math.Min(move.magnitude, (hit.point - position).magnitude - Skin);
            }
            // The position changes at once, whereas Unity applies MovePosition during the next
            // physics update.
            transform.position = target;
        }
    }

    public class Material : ICloneable
    {
        public Color color = Color.white;

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field, so renderers share whatever is assigned here, whereas Unity's
        /// renderer.material hands back a per-renderer copy on first access.
        /// </summary>
        public Material material = new Material();
    }
}
