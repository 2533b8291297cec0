// Stand-in for the Unity engine: textures, materials, shaders, cameras and renderers. Shaders are
// art and are not here (Shader.Find gives a named placeholder); nothing is drawn (Blit and Clear
// do nothing), but materials keep the float values the scripts set, as the engine's do; colours
// and textures are only read by drawing, so they are not kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        /// <summary>Takes width and height from a PNG header; anything else is refused.</summary>
        public bool LoadImage(byte[] data, bool markNonReadable = false)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
                return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
        public bool Create() { return true; }
        public void Release() { }
    }

    public class Sprite : Object
    {
        /// <summary>Nothing is drawn, so the sprite keeps none of its texture.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            if (!s_Shaders.TryGetValue(name, out var shader)) s_Shaders[name] = shader = new Shader { name = name };
            return shader;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();

        public Material(Shader shader) { name = shader ? shader.name : ""; }
        public Material(Material source) { name = source.name; m_Values = new Dictionary<string, float>(source.m_Values); }

        public void SetFloat(string name, float value) { m_Values[name] = value; }
        public float GetFloat(string name) { return m_Values.TryGetValue(name, out var v) ? v : 0f; }
        public void SetColor(string name, Color value) { }
        public void SetTexture(string name, Texture value) { }
        public Texture mainTexture { set { SetTexture("_MainTex", value); } }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }
    }

    public class Canvas : Behaviour { }

    public class Renderer : Component
    {
        Material[] m_Materials;
        public bool enabled { get; set; } = true;

        /// <summary>The renderer's own copies, made the first time they are asked for.</summary>
        public Material[] materials
        {
            get
            {
                if (m_Materials == null)
                    m_Materials = new[] { new Material(Shader.Find("Standard")) };
                return m_Materials;
            }
            set { m_Materials = value; }
        }

        public Material material { get { return materials[0]; } set { materials[0] = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> m_Positions = new List<Vector3> { Vector3.zero, Vector3.zero };

        public void SetPosition(int index, Vector3 position)
        {
            while (m_Positions.Count <= index) m_Positions.Add(Vector3.zero);
            m_Positions[index] = position;
        }

        public Vector3 GetPosition(int index) { return m_Positions[index]; }
    }

    public class Font : Object { }
    public class Mesh : Object { }
    public class AudioClip : Object { }
    public class AnimatorOverrideController : Object { }
}
