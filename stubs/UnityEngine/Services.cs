// Stand-in for the Unity engine: time, input, logging, application paths, resources, audio that
// prints, the animator's parameters, sprites, text assets and scene loading.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        /// <summary>Each frame is a fixed step of 0.02 s times the time scale.</summary>
        public static float timeScale { get; set; } = 1;
        public static float deltaTime => 0.02f * timeScale;
        public static float time => (float)now;
    }

    public enum KeyCode
    {
        None, Return, KeypadEnter, Tab, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
    }

    /// <summary>Keys down this frame, held, and up this frame; the host sets them between frames.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static void Press(KeyCode key) { down.Add(key); held.Add(key); }
        public static void Release(KeyCode key) { held.Remove(key); up.Add(key); }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Clear() { down.Clear(); held.Clear(); up.Clear(); }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyDown(string name) => down.Contains(Named(name));
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        static KeyCode Named(string name) => name == "enter" ? KeyCode.KeypadEnter : name == "return" ? KeyCode.Return : KeyCode.None;

        static float Axis(KeyCode minus1, KeyCode minus2, KeyCode plus1, KeyCode plus2) =>
            (held.Contains(plus1) || held.Contains(plus2) ? 1 : 0) - (held.Contains(minus1) || held.Contains(minus2) ? 1 : 0);

        public static float GetAxis(string axisName) => GetAxisRaw(axisName);
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.LeftArrow, KeyCode.A, KeyCode.RightArrow, KeyCode.D)
            : Axis(KeyCode.DownArrow, KeyCode.S, KeyCode.UpArrow, KeyCode.W);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>The folder named by GAME_DATA when asked for, else "data" under the current folder.</summary>
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("GAME_DATA") is string path && path != "" ? path : Path.Combine(Directory.GetCurrentDirectory(), "data");
        public static void Quit() => Engine.quitRequested = true;
    }

    public static class Screen
    {
        public static int width => 1920;
    }

    public static class Resources
    {
        /// <summary>A clip named by the path when Resources/&lt;path&gt;.wav lies beside the build.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
            if (typeof(T) != typeof(AudioClip) || !File.Exists(file)) return null;
            return (T)(Object)new AudioClip { name = Path.GetFileName(path) };
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void PlayOneShot(AudioClip clip) => Print(clip);
        public void Play() => Print(clip);

        static void Print(AudioClip clip)
        {
            if (clip == null) Debug.LogError("AudioSource: no clip to play");
            else Console.WriteLine("sound: " + clip.name);
        }
    }

    /// <summary>Takes the parameters and states it is given; nothing is animated.</summary>
    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
        public void SetBool(string name, bool value) { }
        public void SetFloat(string name, float value) { }
        public void Play(string stateName) { }
        public void Play(string stateName, int layer, float normalizedTime) { }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.localScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Stand-in only: the host registers how each scene is built.</summary>
        public static void Register(string name, Action build) => Engine.scenes[name] = build;

        /// <summary>Loads at the end of the frame; an unregistered name logs an error and changes nothing.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!Engine.scenes.ContainsKey(sceneName)) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded");
            else Engine.pendingScene = sceneName;
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
