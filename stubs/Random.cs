// Stand-in for UnityEngine.Random, the engine's random numbers.
namespace UnityEngine
{
    public static class Random
    {
        /// <summary>An int from min up to, not including, max; min itself when max is not above it.</summary>
        public static int Range(int min, int max) => max <= min ? min : System.Random.Shared.Next(min, max);

        public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
    }
}
