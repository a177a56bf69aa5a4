// Stand-in for Unity's static services: UnityEngine.Random, Time, Debug, Application, Screen, Input, the
// platform and language enums, the inspector attributes and the empty UnityEngine.UI / EventSystems namespaces.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        /// <summary>max is excluded; Range(a, b) with b <= a gives a.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>Both ends included.</summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is this fixed step times timeScale, where Unity measures the real frame time;
        /// fixedDeltaTime is also this step and cannot be set, while Unity defaults it to 0.02 and
        /// lets scripts change it.
        /// </summary>
        public const float frameStep = 1f / 30f;
        public static float timeScale = 1f;
        public static float deltaTime { get { return frameStep * timeScale; } }
        public static float fixedDeltaTime { get { return frameStep; } }
        public static float time { get { return (float)FrameLoop.scaledTime; } }
        public static float realtimeSinceStartup { get { return (float)FrameLoop.realTime; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }
    public enum SystemLanguage { English, Spanish, Unknown }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// The platform is always LinuxPlayer here, whatever the program runs on, unlike Unity,
        /// which reports the real one.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static SystemLanguage systemLanguage
        {
            // Only Spanish or English comes back here; Unity reports the device's actual language
            // from a much longer list.
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "es" ? SystemLanguage.Spanish : SystemLanguage.English; }
        }

        /// <summary>The folder named by GAME_DATA_PATH, or ~/.game-data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is always reported as 1920 by 1080, whereas Unity gives the real window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}

// src imports these namespaces but uses nothing in them; a namespace exists for another assembly only
// through a type, so each holds one internal marker.
namespace UnityEngine.UI { internal static class NamespaceMarker { } }
namespace UnityEngine.EventSystems { internal static class NamespaceMarker { } }
