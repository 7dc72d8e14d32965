/*
 * Stands in for Unity's static services: Time, Input, Screen, Application, PlayerPrefs (kept in a
 * file in persistentDataPath), Debug and SceneManager. The host sets the input and the data folder
 * through Engine.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        internal static bool down, up, held;
        internal static KeyCode key;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 can read as pressed here, unlike Unity, which also reports the right and
        /// middle buttons as 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKey(KeyCode k) => k != KeyCode.None && key == k;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = ".";

        public static void Quit()
        {
            Engine.quit = true;
            Engine.Print("Application.Quit");
        }

        /// <summary>
        /// Only logs the address, where Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Print("OpenURL " + url);
    }

    /// <summary>
    /// Keys with a typed value ("i:", "f:" or "s:" before it), written to PlayerPrefs.json at each set.
    /// A get of another type than the one stored gives the default, as in Unity.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static Dictionary<string, string> All
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void Forget() => values = null;

        static string Get(string key, string kind) => All.TryGetValue(key, out string v) && v.StartsWith(kind) ? v.Substring(2) : null;

        static void Set(string key, string kind, string value)
        {
            All[key] = kind + value;
            File.WriteAllText(file, JsonSerializer.Serialize(All));
        }

        public static string GetString(string key) => Get(key, "s:") ?? string.Empty;
        public static int GetInt(string key) => int.Parse(Get(key, "i:") ?? "0", CultureInfo.InvariantCulture);
        public static float GetFloat(string key) => float.Parse(Get(key, "f:") ?? "0", CultureInfo.InvariantCulture);
        public static void SetString(string key, string value) => Set(key, "s:", value);
        public static void SetInt(string key, int value) => Set(key, "i:", value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "f:", value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString());
        public static void LogError(object message) => Engine.Print("Error: " + message);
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
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
