// Stand-in for UnityEngine.Mathf, the engine's float maths.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
        internal static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        /// <summary>Goes from 0 up to length and back down, over and over, as t grows.</summary>
        public static float PingPong(float t, float length)
        {
            float phase = t % (length * 2);
            if (phase < 0) phase += length * 2;
            return length - Math.Abs(phase - length);
        }
    }
}
