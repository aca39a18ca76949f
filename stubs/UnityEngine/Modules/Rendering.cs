// Stand-in for UnityEngine's rendering types (Unity engine): Camera, Renderer, SpriteRenderer, Sprite, Texture, Material,
// Shader, Gizmos, GL. Plain holders of values; nothing is drawn.

namespace UnityEngine
{
    // Orthographic 2D camera; screen maths use a fixed 1920x1080 screen and ignore the camera's rotation.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float aspect = 16f / 9f;
        private Matrix4x4? customProjection;

        public int pixelWidth => 1920;
        public int pixelHeight => 1080;

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var cam in FindObjectsOfType<Camera>())
                {
                    if (!cam.enabled)
                    {
                        continue;
                    }
                    if (cam.gameObject.tag == "MainCamera")
                    {
                        return cam;
                    }
                    first ??= cam;
                }
                return first;
            }
        }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (customProjection.HasValue)
                {
                    return customProjection.Value;
                }
                var m = Matrix4x4.identity;
                m.m00 = 1f / (orthographicSize * aspect);
                m.m11 = 1f / orthographicSize;
                m.m22 = -2f / (farClipPlane - nearClipPlane);
                m.m23 = -(farClipPlane + nearClipPlane) / (farClipPlane - nearClipPlane);
                return m;
            }
            set { customProjection = value; }
        }

        public void ResetProjectionMatrix() { customProjection = null; }
        public void ResetWorldToCameraMatrix() { }

        private Vector2 HalfSize => new Vector2(orthographicSize * aspect, orthographicSize);

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            Vector2 h = HalfSize;
            return new Vector3(c.x + (p.x * 2f - 1f) * h.x, c.y + (p.y * 2f - 1f) * h.y, c.z + p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            Vector2 h = HalfSize;
            return new Vector3(((p.x - c.x) / h.x + 1f) / 2f, ((p.y - c.y) / h.y + 1f) / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
    }

    public class Renderer : Component
    {
        [SerializeField] private bool isEnabled = true;
        public int sortingLayerID;
        public int sortingOrder;

        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    // Sprite.bounds is local, centred on the pivot; a placeholder sprite is 100x100 px at 100 px per unit (1x1 unit).
    public class Sprite : Object
    {
        public Rect rect = new Rect(0, 0, 100, 100);
        public float pixelsPerUnit = 100f;

        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));
    }

    public class Texture : Object
    {
    }

    public class Shader : Object
    {
        public static int PropertyToID(string name) => Animator.StringToHash(name);
    }

    public class Material : Object
    {
        // Nothing is drawn, so nothing reads a shader value back.
        public void SetFloat(int id, float value) { }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class GL
    {
        public static bool invertCulling;
    }
}
