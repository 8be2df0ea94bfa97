// Stand-in for Unity: the built-in components and assets that the game's scripts use. Nothing is
// drawn, played or simulated: texts, sounds and animation states are printed through Host.Out.
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Material : Object { }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        /// <summary>Without controller assets a state's tag is its name.</summary>
        public bool IsTag(string tag) { return state == tag; }
    }

    /// <summary>No controller: Play makes a state current; time runs in seconds over a 1 s clip.</summary>
    public class Animator : Behaviour
    {
        internal string state = "";
        internal float time;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1;
        public AnimatorUpdateMode updateMode;

        public void Play(string stateName) { Play(stateName, 0, 0); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            time = normalizedTime;
            Host.Out(name + ": play " + stateName);
        }

        /// <summary>
        /// The trigger stays true once set, because no controller consumes it. In Unity, a
        /// transition that uses a trigger resets it to false.
        /// </summary>
        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Host.Out(this.name + ": trigger " + name);
        }

        public void SetBool(string name, bool value) { if (GetBool(name) != value) Set(name, value); }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetInteger(string name, int value) { if (GetInteger(name) != value) Set(name, value); }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }

        void Set(string name, object value)
        {
            parameters[name] = value;
            Host.Out(this.name + ": " + name + " = " + value.ToString().ToLowerInvariant());
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state, normalizedTime = time };
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        string _text = "";
        public string text { get { return _text; } set { _text = value; Host.texts[this] = value; } }
    }

    public class AudioSource : Behaviour
    {
        AudioClip _clip;
        float _volume = 1;
        internal bool playing;
        public float time;

        public AudioClip clip { get { return _clip; } set { if (value != _clip) time = 0; _clip = value; } }
        public float volume { get { return _volume; } set { _volume = Mathf.Clamp(value, 0, 1); } }
        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; Host.Out(name + ": play " + (clip == null ? "nothing" : clip.name) + " at " + time.ToString("0.00") + " s"); }
        public void Pause() { playing = false; Host.Out(name + ": pause"); }
        public void UnPause() { playing = true; Host.Out(name + ": resume"); }
        public void PlayOneShot(AudioClip clip) { Host.Out(name + ": play " + (clip == null ? "nothing" : clip.name)); }
    }

    /// <summary>
    /// Velocity is only stored and never moves the transform, and AddTorque adds straight to
    /// angularVelocity. In Unity, the physics step integrates both and scales torque by the body's
    /// inertia.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public void AddTorque(float torque) { angularVelocity += torque; }
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public class Texture2D : Object
    {
        readonly int width, height;
        readonly byte[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        /// <summary>Nothing is drawn, so the screen reads as opaque black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int i = 3; i < pixels.Length; i += 4) pixels[i] = 255;
        }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var stream = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        public byte[] EncodeToJPG()
        {
            var stream = new MemoryStream();
            new ImageWriter().WriteJpg(pixels, width, height, ColorComponents.RedGreenBlueAlpha, stream, 75);
            return stream.ToArray();
        }
    }
}
