// Stand-in for UnityEngine.Time, Application, Screen, SleepTimeout, QualitySettings, ThreadPriority,
// NetworkReachability, Debug and Resources (Unity engine), for running without Unity.
using System;

namespace UnityEngine
{
    /// <summary>Game time, advanced by Host.Step.</summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static bool isEditor => false;
        public static bool isPlaying => true;
        /// <summary>Frames per second of Host.Run; 60 when not above zero.</summary>
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        /// <summary>Pixels; the host may set them.</summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public sealed class QualitySettings : Object
    {
        static int s_level;
        public static void SetQualityLevel(int index) => s_level = index;
        public static int GetQualityLevel() => s_level;
    }

    /// <summary>Writes to stdout (errors prefixed "ERROR: "), from any thread.</summary>
    public static class Debug
    {
        static readonly object s_lock = new object();

        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogError(object message) => Write("ERROR: " + (message?.ToString() ?? "Null"));
        public static void LogException(Exception exception) => Write("ERROR: " + exception);
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

        static void Write(string line)
        {
            lock (s_lock) Console.Out.WriteLine(line);
        }
    }

    /// <summary>Returns what the host registered with Host.RegisterResource, else null.</summary>
    public static class Resources
    {
        public static Object Load(string path) => Host.s_resources.TryGetValue(path, out Object o) && o ? o : null;

        /// <summary>A GameObject registered under the path also answers for its root components' types.</summary>
        public static T Load<T>(string path) where T : Object
        {
            Object o = Load(path);
            if (o is T t) return t;
            return o is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)) ? go.GetComponent<T>() : null;
        }
    }
}
