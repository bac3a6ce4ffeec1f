// Stand-in for the Unity engine: rendering, audio, animation, particles and Android types that only store values.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Engine types that only hold the values set on them: rendering, audio and particle calls draw
    /// or play nothing, so game code can run without a graphics or audio device.
    /// </summary>
    public enum TextureFormat { ARGB32 = 5 }

    public enum WrapMode { Once = 1, Loop = 2 }

    // Screen and world coordinates are the same headless.
    public sealed class Camera : Behaviour
    {
        public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); } }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }

        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public sealed class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1f;
    }

    public class Shader : Object
    {
        internal Shader() { }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(Shader shader) { this.shader = shader; }

        public Shader shader { get; set; }

        public Texture mainTexture { get; set; }

        public void SetColor(string name, Color value) { colors[name] = value; }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// Every renderer starts with two materials, and materials hands out its own array, so
        /// assigning an element changes the renderer; Unity instead returns a fresh array of
        /// instanced materials each time.
        /// </summary>
        private Material[] m_Materials = { new Material(null), new Material(null) };

        public Material[] materials { get { return m_Materials; } set { m_Materials = value; } }

        public Material material { get { return m_Materials[0]; } set { m_Materials[0] = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class Mesh : Object
    {
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Texture : Object
    {
        internal Texture() { }

        public virtual int width { get; internal set; }

        public virtual int height { get; internal set; }
    }

    public sealed class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }

        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }

        public void Apply() { }
    }

    public sealed class Sprite : Object
    {
        private Sprite() { }

        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    public sealed class AudioClip : Object
    {
        private AudioClip() { }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;

        public void Play() { }
        public void Pause() { }
        public void Stop() { }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public sealed class AnimationClip : Object
    {
        public WrapMode wrapMode { get; set; }
    }

    public sealed class AnimationState
    {
        public float speed { get; set; } = 1f;
    }

    // Plays nothing; clip defaults to a blank clip and GetClip gives a blank clip of that name.
    public sealed class Animation : Behaviour, IEnumerable
    {
        private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public AnimationClip clip { get; set; } = new AnimationClip();

        public AnimationClip GetClip(string name)
        {
            if (!clips.TryGetValue(name, out var c)) clips[name] = c = new AnimationClip { name = name };
            return c;
        }

        public bool Play() { return true; }

        public void Stop() { }

        /// <summary>
        /// Enumerating yields no states, unlike Unity, which yields one AnimationState per clip, so
        /// a foreach over the animation runs zero times.
        /// </summary>
        public IEnumerator GetEnumerator() { return Array.Empty<AnimationState>().GetEnumerator(); }
    }

    public sealed class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color color;

            public MinMaxGradient(Color color) { this.color = color; }
        }

        public struct MainModule
        {
            internal ParticleSystem system;

            public MinMaxGradient startColor { get { return system.startColor; } set { system.startColor = value; } }
        }

        private MinMaxGradient startColor;

        public float startLifetime { get; set; } = 5f;

        public float startSpeed { get; set; } = 5f;

        public MainModule main { get { return new MainModule { system = this }; } }

        public void Play() { }

        public void Stop() { }
    }

    // Reached only when Application.platform is Android, with no Java side: a call asking for an object gets a blank one, for a
    // string an empty one (no such metadata), others default.
    public class AndroidJavaObject : IDisposable
    {
        internal AndroidJavaObject() { }

        public T Call<T>(string methodName, params object[] args) { return Blank<T>(); }
        public T GetStatic<T>(string fieldName) { return Blank<T>(); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return Blank<T>(); }

        private static T Blank<T>()
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject();
            return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
