// Part of the plain stand-in for the Unity 3 engine: its static services (input, time, screen,
// levels, prefs, resources, log), fed by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static Touch[] touches { get { return Engine.touches; } }
        public static int touchCount { get { return Engine.touches.Length; } }
        public static Vector3 acceleration { get { return Engine.acceleration; } }

        public static Touch GetTouch(int index)
        {
            return Engine.touches[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return Engine.keys.Contains(key.ToString().ToLower());
        }

        public static bool GetKeyDown(string name)
        {
            return Engine.keys.Contains(name);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static float time { get { return (float)Engine.time; } }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 960 by 640, whereas Unity reports the real display or window
        /// size.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static bool isEditor { get { return false; } }

        public static void LoadLevel(string name)
        {
            Engine.RequestLevel(Engine.SceneIndex(name));
        }

        public static void LoadLevel(int index)
        {
            Engine.RequestLevel(index);
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary and are lost when the process ends, whereas Unity
        /// saves them between runs.
        /// </summary>
        static Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            if (!loaded.TryGetValue(path, out asset))
            {
                asset = Engine.Load(path);
                GameObject prefab = asset as GameObject;
                if (prefab != null)
                {
                    prefab.MakeAsset();
                }
                loaded[path] = asset;
            }
            return asset;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void Break()
        {
        }
    }
}
