// Stand-in for the Unity engine's sound, particles, sprites, camera, resources and scene loading, written
// for this project; not Unity's code. Nothing is drawn or heard: sounds print a line with their name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds, read from the clip file's header.</summary>
        public float length { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>The Resources folder shipped beside the program.</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>One clip per .wav file in that folder, named after the file.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(root, path);
            if (typeof(T) != typeof(AudioClip) || !Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.wav").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (T)(Object)new AudioClip { name = Path.GetFileNameWithoutExtension(f), length = WavLength(f) }).ToArray();
        }

        static float WavLength(string file)
        {
            var bytes = File.ReadAllBytes(file);
            int byteRate = BitConverter.ToInt32(bytes, 28);
            return byteRate > 0 ? (bytes.Length - 44) / (float)byteRate : 0f;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        /// <summary>A looping source plays until it is stopped.</summary>
        public bool loop;
        /// <summary>Plays the clip each time the source is enabled.</summary>
        public bool playOnAwake = true;
        double endsAt = -1;

        /// <summary>True until the clip's length has passed since Play, or until Stop when it loops.</summary>
        public bool isPlaying { get { return clip != null && (loop ? endsAt >= 0 : World.realTime < endsAt); } }

        void OnEnable() { if (playOnAwake) Play(); }

        public void Play()
        {
            if (clip == null) return;
            endsAt = World.realTime + Math.Max(clip.length, 1e-3);
            Console.WriteLine("[sound] " + clip.name);
        }
        public void Stop() { endsAt = -1; }
        public void Pause() { endsAt = -1; }
    }

    public class ParticleSystem : Component
    {
        /// <summary>Seconds a burst stays alive after Play.</summary>
        public float duration = 1f;
        double aliveUntil = -1;

        public void Play() { aliveUntil = World.time + duration; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            aliveUntil = -1;
            if (withChildren) foreach (var p in Children()) p.aliveUntil = -1;
        }
        /// <summary>Alive while this system or a child system is within its duration after Play.</summary>
        public bool IsAlive() { return World.time < aliveUntil || Children().Any(p => World.time < p.aliveUntil); }

        IEnumerable<ParticleSystem> Children()
        {
            var stack = new Stack<Transform>(transform.children);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                foreach (var p in t.gameObject.comps.OfType<ParticleSystem>()) yield return p;
                foreach (var c in t.children) stack.Push(c);
            }
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        /// <summary>The scene's first active camera.</summary>
        public static Camera main
        {
            get { return World.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of this step: destroys every object not kept by DontDestroyOnLoad, then builds the scene the host registered.</summary>
        public static void LoadScene(string sceneName) { World.LoadLater(sceneName); }
    }
}
