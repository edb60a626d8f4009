// Stand-in for the Unity engine: time, input, PlayerPrefs, Application, Debug and scene loading.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        private static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();

        public static bool GetKeyDown(KeyCode key) { return held.TryGetValue(key, out int frame) && frame == Time.frameCount; }

        public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }

        public static bool anyKey { get { return held.Count > 0; } }

        /// <summary>Stand-in only: the host holds a key down from the next frame on.</summary>
        public static void Press(KeyCode key)
        {
            if (!held.ContainsKey(key)) held[key] = Time.frameCount + 1;
        }

        /// <summary>Stand-in only: the host lets a key go.</summary>
        public static void Release(KeyCode key) { held.Remove(key); }

        internal static void Reset() { held.Clear(); }
    }

    /// <summary>Held in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        private static string dataPath = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn");

        /// <summary>A real folder, made when asked for; the host may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        public static int loadedLevel { get { return Engine.activeScene.buildIndex; } }

        public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }

        public static void LoadLevel(int index) { Engine.RequestLoad(Engine.SceneName(index), false); }

        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name, false); }

        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.RequestLoad(name, true); }

        /// <summary>
        /// Only sets a flag; Unity ends the player, and ignores the call in the editor.
        /// </summary>
        public static void Quit() { Engine.quit = true; }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error; Unity sends the message to its own console and log.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }

        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header) { this.header = header; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return Engine.activeScene; }

        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName, false); }
    }
}
