// Stand-in for the engine's runtime services: time, application, screen, input, log, resources,
// JSON, coroutine waits and scene loading. Nothing is drawn and no device is used: what would
// leave the machine is printed.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        // SOLAR_SYSTEM_DATA points it elsewhere
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("SOLAR_SYSTEM_DATA");
                path ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SolarSystem");
                return Directory.CreateDirectory(path).FullName;
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open in browser: " + url);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 in this stub, unlike Unity, where Screen.width and Screen.height
        /// report the size of the actual screen or window.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Input
    {
        public static bool GetButtonDown(string buttonName)
        {
            return Engine.buttonsDown.Contains(buttonName);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return Engine.Load<T>(path);
        }
    }

    // public fields, [NonSerialized] ones left out

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions plain = Options(false);
        private static readonly JsonSerializerOptions pretty = Options(true);

        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : plain);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, plain);
        }

        /// <summary>
        /// Only public fields are written and read here. Unity's JsonUtility also serializes
        /// private fields marked with SerializeField, which this stub leaves out.
        /// </summary>
        private static JsonSerializerOptions Options(bool indented)
        {
            DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(info =>
            {
                foreach (JsonPropertyInfo property in info.Properties.ToList())
                {
                    if (!(property.AttributeProvider is FieldInfo field) || field.IsDefined(typeof(NonSerializedAttribute))) { info.Properties.Remove(property); }
                }
            });
            return new JsonSerializerOptions { IncludeFields = true, WriteIndented = indented, TypeInfoResolver = resolver };
        }
    }

    // coroutine waits

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public class WaitForEndOfFrame
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // the scene is swapped at the end of the first frame that allows its activation
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.nextScene = sceneName;
            return Engine.sceneOperation = new AsyncOperation();
        }
    }
}
