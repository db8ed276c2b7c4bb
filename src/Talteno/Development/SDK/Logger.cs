global using Talteno.Development.SDK;
using UnityEngine;

namespace Talteno.Development.SDK
{
    /// <summary>
    /// The one Logger: global through the global using above, and the target of the
    /// `using Logger = Talteno.Development.SDK.Logger;` aliases. Safe to call from any thread.
    /// </summary>
    public static class Logger
    {
        private static readonly object _lock = new object();

        public static void Log(params object[] args)
        {
            string line = Join(args);
            lock (_lock) { Debug.Log(line); }
        }

        public static void LogError(params object[] args)
        {
            string line = Join(args);
            lock (_lock) { Debug.LogError(line); }
        }

        /// <summary>
        /// ("a", null, 3) gives "a null 3"; a null array gives "null".
        /// </summary>
        private static string Join(object[] args)
        {
            if (args == null) return "null";
            var parts = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                parts[i] = args[i] == null ? "null" : args[i].ToString();
            }
            return string.Join(" ", parts);
        }
    }
}
