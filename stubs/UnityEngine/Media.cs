// Stand-in for the Unity engine's camera, animation, audio and rendering types: state only, with
// sound written as a log line; Shader.Find knows a few of Unity's built-in shader names.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;

        // A destroyed source plays nothing.
        public bool isPlaying => playing && !destroyed;

        public void Play()
        {
            playing = true;
            Debug.Log(name + " plays " + clip?.name);
        }

        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip clip) => Debug.Log(name + " plays " + clip?.name + " once");
    }

    public class Sprite : Object { }

    public class Shader : Object
    {
        static readonly string[] builtin = { "Standard", "Unlit/Color", "Unlit/Texture", "Sprites/Default", "UI/Default", "Hidden/BlitCopy" };

        public static Shader Find(string name) => builtin.Contains(name) ? new Shader { name = name } : null;
    }

    public class Material : Object
    {
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }
    }
}
