// Stand-in for the Unity engine: animations, sound, renderers, materials, textures and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName;
        public float time;
        public int intParameter;
    }

    public class AnimationClip : Object
    {
        public float length;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent e) => events.Add(e);
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1;
        public float time;
        internal AnimationClip clip;
        public float length => clip.length;
    }

    /// <summary>Plays one clip at a time until its length, sending its events to the object; then the queued one.</summary>
    public class Animation : Component
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private AnimationState playing;
        private string queued;

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;

        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { name = newName, clip = clip };

        public bool Play(string animation)
        {
            playing = this[animation];
            if (playing != null) playing.time = 0;
            return playing != null;
        }

        public void CrossFade(string animation)
        {
            // Switches at once with no blending, unlike Unity, which fades between the two clips
            // over a default of 0.3 seconds.
            if (!IsPlaying(animation)) Play(animation);
        }

        public void CrossFadeQueued(string animation) => queued = animation;

        public bool IsPlaying(string name) => playing != null && playing.name == name;

        internal void Advance(float seconds)
        {
            if (playing == null) return;
            float before = playing.time;
            playing.time += seconds * playing.speed;
            AnimationState s = playing;
            foreach (AnimationEvent e in s.clip.events.Where(e => (e.time > before || before == 0) && e.time <= s.time))
                gameObject.SendMessage(e.functionName, e.intParameter);
            if (playing == s && s.time >= s.length)
            {
                playing = null;
                if (queued != null) Play(queued);
                queued = null;
            }
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>The device's sound is not here: playing is silent.</summary>
    public class AudioSource : Component
    {
        public float pitch = 1;
        public bool loop;
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>From an image file: the size comes from a PNG header, else Unity's 8x8 stand-in for an unreadable image.</summary>
        internal Texture2D(byte[] data) : this(8, 8)
        {
            if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Color color = Color.white;
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetTexture(string propertyName, Texture texture) => textures[propertyName] = texture;
        public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out Texture t) ? t : null;
    }

    public class Renderer : Component
    {
        public Material[] materials = { new Material() };
        /// <summary>
        /// Gives the shared first material itself, unlike Unity, whose getter hands back a copy
        /// made for this renderer.
        /// </summary>
        public Material material { get => materials[0]; set => materials[0] = value; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>A file under Resources/ beside the program, by name without extension: a .txt is a TextAsset, an image a Texture2D.</summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            // A path with folders never matches here, unlike Unity.
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == path) : null;
            if (file == null) return null;
            if (Path.GetExtension(file) == ".txt") return new TextAsset { name = path, text = File.ReadAllText(file) };
            return new Texture2D(File.ReadAllBytes(file)) { name = path };
        }
    }
}
