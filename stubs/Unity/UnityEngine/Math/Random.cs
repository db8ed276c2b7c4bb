// Stand-in for UnityEngine.Random (Unity engine), for running without Unity.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        /// <summary>An int in [min, max); min when max &lt;= min.</summary>
        public static int Range(int min, int max)
        {
            lock (rng) return max <= min ? min : rng.Next(min, max);
        }

        public static float value { get { lock (rng) return (float)rng.NextDouble(); } }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(value * 2 - 1, value * 2 - 1, value * 2 - 1); while (v.sqrMagnitude > 1f);
                return v;
            }
        }
    }
}
