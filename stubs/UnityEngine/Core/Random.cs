// Part of the stand-in for the Unity engine: Random.
namespace UnityEngine
{
    public sealed class Random
    {
        private static System.Random s_Random = new System.Random();

        public static void InitState(int seed) { s_Random = new System.Random(seed); }
        [System.Obsolete("Use InitState")]

        public static float value { get { return (float)s_Random.NextDouble(); } }
        /// <summary>
        /// Never returns max here, while Unity's float Range includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }

        public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
    }
}
