// Stand-in for Unity's built-in components and assets that the scripts touch: cameras, audio,
// the animator, canvases, particles, renderers, materials, textures and the script attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return EngineLoop.LiveComponents().OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera"); }
        }
    }

    public class AudioClip : Object
    {
        public float length;
        /// <summary>For the start: blank placeholder art, a clip with a name and a length.</summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>The clips played, in order, as the listener would have heard them.</summary>
        [NonSerialized] public List<AudioClip> played = new List<AudioClip>();
        float endsAt = -1;
        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
        public void Play() { played.Add(clip); endsAt = Time.time + (clip == null ? 0 : clip.length); }
        public bool isPlaying { get { return Time.time < endsAt; } }
    }

    public class AudioListener : Behaviour { }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] Dictionary<string, float> floats = new Dictionary<string, float>();
        List<string[]> rules = new List<string[]>();
        public string state = "";

        /// <summary>For the start: the controller's rule "parameter true leads to whenTrue, false to whenFalse".</summary>
        public void AddRule(string parameter, string whenTrue, string whenFalse) { rules.Add(new[] { parameter, whenTrue, whenFalse }); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        /// <summary>
        /// The layer argument is ignored, so every layer reports the same single state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state }; }

        void Update()
        {
            // Every rule runs each frame and overwrites the state at once, so the last rule in the
            // list decides it; Unity's controller moves through transitions instead, and float
            // parameters set here never change the state.
            foreach (string[] r in rules) state = GetBool(r[0]) ? r[1] : r[2];
        }
    }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }

    public class Canvas : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float emissionRate = 10;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public float startWidth, endWidth;
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        /// <summary>Blank placeholder art of the given size.</summary>
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// This stub discards min and max, unlike Unity, whose attribute keeps them as fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    /// <summary>Marks the methods that Photon may call by name.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class RPC : Attribute { }
}

namespace UnityEngine.SceneManagement { }
