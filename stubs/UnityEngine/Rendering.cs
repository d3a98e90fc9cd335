// Stand-in for Unity's rendering, animation and sound components and assets: state only, nothing drawn or heard.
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
        public float speed = 1f;

        public bool isInitialized { get { return true; } }

        /// <summary>The parameters set on it, by name (a trigger reads true).</summary>
        public readonly System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();

        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
    }

    /// <summary>A playing flag only.</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Sound state only: clip, playing flag (until Stop), mute, loop.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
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
