// Stand-in for Unity (UnityEngine): the built-in components (physics, renderers, camera, audio, particles), assets and attributes.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        // Moves the object each frame (no gravity, no forces).
        public Vector3 velocity { get; set; }
    }

    // A box: the unit cube scaled by the object's world scale.
    public class Collider : Component
    {
        [SerializeField] private bool on = true;

        public bool enabled { get { return on; } set { on = value; } }

        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
        internal Collision(Collider collider) { this.collider = collider; }

        public Collider collider { get; }
    }

    public class Renderer : Component
    {
        [SerializeField] private Material[] shared = new Material[0];
        private bool instanced;

        // Reading gives this renderer's own copies of its materials, made on the first read after a set.
        public Material material { get { Material[] m = materials; return m.Length > 0 ? m[0] : null; } set { materials = new[] { value }; } }

        public Material[] materials
        {
            get
            {
                if (!instanced) { shared = Array.ConvertAll(shared, m => m == null ? null : new Material(m)); instanced = true; }
                return shared;
            }
            set { shared = (Material[])value.Clone(); instanced = false; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }

        public Material(Material source)
        {
            color = source.color;
            shader = source.shader;
            name = source.name + " (Instance)";
        }
    }

    public class Shader : Object
    {
        private static readonly System.Collections.Generic.Dictionary<string, Shader> shaders = new System.Collections.Generic.Dictionary<string, Shader>();

        /// <summary>
        /// Any name gives a shader here, made and cached on first use, while Unity's Shader.Find
        /// returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Camera : Behaviour
    {
        public float depth;
    }

    public class AudioClip : Object
    {
    }

    // Plays from Play until Stop.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        private bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }

        public void Stop() { playing = false; }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] private Color start = Color.white;

        public Color startColor { get { return start; } set { start = value; } }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    public sealed class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;

        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
}
