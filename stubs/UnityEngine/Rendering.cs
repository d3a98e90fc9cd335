// Stand-in for Unity's rendering, animation and sound components and assets: state only, nothing drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A named blank sprite.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { _name = name; }
    }

    public class Texture : Object { }

    /// <summary>A named blank texture.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(string name) { _name = name; }
    }

    /// <summary>A named blank sound.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { _name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>Keeps the parameters set on it; nothing animates.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed = 1f;

        public bool isInitialized { get { return true; } }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        /// <summary>A trigger is kept as a bool set to true.</summary>
        public void SetTrigger(string name) { bools[name] = true; }

        public float GetFloat(string name) { return floats.TryGetValue(name, out var v) ? v : 0f; }
        public int GetInteger(string name) { return ints.TryGetValue(name, out var v) ? v : 0; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
    }

    /// <summary>A playing flag only.</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Sound state only: clip, playing flag (until Stop), mute, loop, volume.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    /// <summary>Screen and world coincide: ScreenToWorldPoint returns the point as given.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first active camera tagged "MainCamera", else the first active camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var g in EngineLoop.AllObjects)
                {
                    if (!g.activeInHierarchy) continue;
                    foreach (var c in g.components)
                    {
                        if (c is Camera cam && cam.enabled && !cam.destroyed)
                        {
                            if (g.tag == "MainCamera") return cam;
                            if (first == null) first = cam;
                        }
                    }
                }
                return first;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }
}
