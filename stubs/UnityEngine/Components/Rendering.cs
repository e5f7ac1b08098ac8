// Stand-in for UnityEngine rendering types (Unity engine): Camera (pinhole maths), Light, renderers, Mesh, Material, Shader, textures,
// Sprite, ParticleSystem. Nothing is drawn; values are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGBA32 = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;

        Vector2 HalfSize(float z) => new Vector2(Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2) * z * aspect, Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2) * z);
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 h = HalfSize(Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z);
            return new Vector3(0.5f + p.x / (2 * h.x), 0.5f + p.y / (2 * h.y), p.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 h = HalfSize(position.z);
            return transform.position + transform.rotation * new Vector3((position.x - 0.5f) * 2 * h.x, (position.y - 0.5f) * 2 * h.y, position.z);
        }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material[] m_Materials = new Material[0];
        int m_Instanced;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set { m_Materials = new[] { value }; m_Instanced = 0; } }
        // As in Unity, the first use of material(s) on a renderer gives it its own copies.
        public Material material
        {
            get { if (m_Materials.Length == 0) m_Materials = new Material[1]; return materials[0]; }
            set { m_Materials = new[] { value }; m_Instanced = GetInstanceID(); }
        }
        public Material[] materials
        {
            get
            {
                if (m_Instanced != GetInstanceID())
                    for (int i = 0; i < m_Materials.Length; i++) m_Materials[i] = m_Materials[i] == null ? new Material() : new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
                m_Instanced = GetInstanceID();
                return (Material[])m_Materials.Clone();
            }
            set { m_Materials = (Material[])(value ?? new Material[0]).Clone(); m_Instanced = GetInstanceID(); }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }
    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];
        public int positionCount { get => m_Positions.Length; set => Array.Resize(ref m_Positions, Math.Max(0, value)); }
        public void SetPositions(Vector3[] positions) { for (int i = 0; i < positions.Length && i < m_Positions.Length; i++) m_Positions[i] = positions[i]; }
    }
    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// Unity's mesh getter makes and assigns a copy of the shared mesh on first use; here it
        /// returns the shared mesh itself, creating one only when none is set.
        /// </summary>
        public Mesh mesh { get => sharedMesh ?? (sharedMesh = new Mesh()); set => sharedMesh = value; }
    }

    public class Mesh : Object { }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        public static int PropertyToID(string name)
        {
            lock (s_Ids) { if (!s_Ids.TryGetValue(name, out int id)) s_Ids[name] = id = s_Ids.Count + 1; return id; }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> m_Values = new Dictionary<int, object>();
        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            foreach (var kv in source.m_Values) m_Values[kv.Key] = kv.Value;
        }
        T Get<T>(int id, T def) => m_Values.TryGetValue(id, out var v) && v is T t ? t : def;
        public Color color { get => Get(Shader.PropertyToID("_Color"), Color.white); set => m_Values[Shader.PropertyToID("_Color")] = value; }
        public void SetFloat(int id, float value) => m_Values[id] = value;
        public float GetFloat(int id) => Get(id, 0f);
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
    }

    public class Texture : Object
    {
        public int width { get; set; } = 1;
        public int height { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D() : this(1, 1) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width; this.height = height;
        }
        /// <summary>
        /// Pixels are never stored here, so SetPixel and Apply have no effect, unlike Unity.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { }
        public void Apply() { }
        public bool Resize(int w, int h) { width = w; height = h; return true; }
        // Reads the size from a PNG header; other images keep their size.
        public bool LoadImage(byte[] data)
        {
            // Any array of 24 or more bytes returns true here, even if it is not an image, whereas
            // Unity returns false for data it cannot decode.
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
                Resize(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
            return true;
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; } = new Rect(0, 0, 100, 100);
        public Vector2 pivot { get; private set; } = new Vector2(50, 50);
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0),
            new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        /// <summary>
        /// The texture argument is not kept, so the sprite refers to no texture, unlike Unity.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
            => new Sprite { rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
    }

    public class ParticleSystem : Component
    {
        bool m_Playing;
        public bool isPlaying => m_Playing;
        /// <summary>
        /// Once played it stays playing here, since nothing clears the flag; Unity stops a
        /// non-looping system after its duration.
        /// </summary>
        public void Play() { foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.m_Playing = true; }
    }
}
