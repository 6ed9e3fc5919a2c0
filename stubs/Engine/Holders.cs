// Stand-in for the engine's plain holders (assets, renderers, cameras, audio, animators, particles, settings): they keep the values set; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, while Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class RenderTexture : Texture { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        internal Renderer owner; // the renderer whose own copy this is

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
        public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
        public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 o) ? o : Vector2.zero; }

        internal override Object cloneAsset() { return new Material(this); }
    }

    public class Mesh : Object
    {
        // The arrays are copied in and out, as the engine does, so a held array is never shared.
        Vector3[] _vertices = new Vector3[0], _normals = new Vector3[0];
        int[] _triangles = new int[0];
        internal MeshFilter owner; // the filter whose own copy this is

        public Vector3[] vertices { get { return (Vector3[])_vertices.Clone(); } set { _vertices = (Vector3[])value.Clone(); } }
        public Vector3[] normals { get { return (Vector3[])_normals.Clone(); } set { _normals = (Vector3[])value.Clone(); } }
        public int[] triangles { get { return (int[])_triangles.Clone(); } set { _triangles = (int[])value.Clone(); } }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>The first read gives this filter its own copy of the shared mesh.</summary>
        public Mesh mesh
        {
            get
            {
                Mesh m = sharedMesh;
                if (m != null && m.owner != this)
                    sharedMesh = new Mesh { name = m.name + " Instance", vertices = m.vertices, normals = m.normals, triangles = m.triangles, owner = this };
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }

    public class Renderer : Component
    {
        // Replaced, never changed in place, so a cloned renderer never shares edits with its original.
        Material[] mats = new Material[0];

        public bool enabled { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { Material[] m = mats.Length > 0 ? (Material[])mats.Clone() : new Material[1]; m[0] = value; mats = m; }
        }
        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }
        /// <summary>The first read gives this renderer its own copy of the shared material, as the engine does.</summary>
        public Material material
        {
            get
            {
                Material m = sharedMaterial;
                if (m != null && m.owner != this)
                    sharedMaterial = new Material(m) { name = m.name + " (Instance)", owner = this };
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    [System.Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

    /// <summary>A perspective camera looking along its transform's forward; the projections are plain formulas.</summary>
    public class Camera : Behaviour
    {
        const float near = 0.3f;

        public float fieldOfView { get; set; } = 60f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public DepthTextureMode depthTextureMode { get; set; }
        public float aspect { get { return rect.width * Screen.width / (rect.height * Screen.height); } }

        /// <summary>The first enabled camera tagged MainCamera in the scene.</summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 local = new Vector3((2f * v.x - 1f) * v.z * t * aspect, (2f * v.y - 1f) * v.z * t, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(toViewport(p)); }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float vx = 0.5f + 0.5f * local.x / (local.z * t * aspect), vy = 0.5f + 0.5f * local.y / (local.z * t);
            return new Vector3((rect.x + vx * rect.width) * Screen.width, (rect.y + vy * rect.height) * Screen.height, local.z);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 v = toViewport(p), origin = ViewportToWorldPoint(new Vector3(v.x, v.y, near));
            return new Ray(origin, origin - transform.position);
        }

        Vector3 toViewport(Vector3 p)
        {
            return new Vector3((p.x / Screen.width - rect.x) / rect.width, (p.y / Screen.height - rect.y) / rect.height, p.z);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        /// <summary>True after Play until Stop.</summary>
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Unity clears isPlaying when a clip that does not loop ends; here only Stop clears it.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// This does nothing here, while Unity plays the clip once at the current volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Animator : Behaviour
    {
        readonly HashSet<string> triggers = new HashSet<string>();
        string state;
        int layer;
        float normalizedTime;
        double time;

        public void SetTrigger(string name) { triggers.Add(name); }
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            state = stateName; this.layer = layer; this.normalizedTime = normalizedTime;
        }
        public void SetTime(double time) { this.time = time; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// The count here only grows, while in Unity particles die when their lifetime ends, so the
        /// count falls again.
        /// </summary>
        public void Emit(int count) { particleCount += count; }
    }

    public static class RenderSettings
    {
        public static Color ambientSkyColor { get; set; }
        public static Color ambientEquatorColor { get; set; }
        public static Color ambientGroundColor { get; set; }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here at 1280 by 720, while Unity reports the real window or display
        /// size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        static Texture2D texture;
        static Vector2 hotspot;
        public static bool visible { get; set; } = true;
        /// <summary>
        /// This stores the texture and hotspot, ignores cursorMode and changes nothing on screen,
        /// while Unity replaces the shown cursor.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { Cursor.texture = texture; Cursor.hotspot = hotspot; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }
}
