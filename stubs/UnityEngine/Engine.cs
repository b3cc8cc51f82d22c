// Stand-in for the Unity engine's static services: time, random numbers, the log, saved prefs
// (kept in memory for the run), the application and scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>
        /// The frame's length times timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// The upper bound is left out.
        /// </summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        /// <summary>
        /// The application id; the host sets it.
        /// </summary>
        public static string identifier = string.Empty;
        public static int loadedLevel { get; internal set; }

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static AsyncOperation LoadLevelAsync(string levelName) => LoadLevelAsync(Host.IndexOf(levelName));

        /// <summary>
        /// The scene replaces the current one a few frames later; an unknown one never finishes.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation { scene = index };
            if (index >= 0 && index < Host.Scenes.Count)
            {
                Host.loads.Add(op);
            }
            return op;
        }
    }

    public class AsyncOperation
    {
        internal int scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => LoadScene(Host.IndexOf(sceneName));

        /// <summary>
        /// The scene replaces the current one at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < Host.Scenes.Count)
            {
                Host.pendingScene = sceneBuildIndex;
            }
        }
    }
}
