// Stand-in for UnityEngine.Mathf: Unity's float maths helpers, with Unity's constants and rounding.
using System;

namespace UnityEngine
{
    public struct Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI * 2F / 360F;
        public const float Rad2Deg = 1F / Deg2Rad;
        // Unity on desktop: the smallest denormal float.
        public static readonly float Epsilon = float.Epsilon;

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Tan(float f) { return (float)Math.Tan(f); }
        public static float Asin(float f) { return (float)Math.Asin(f); }
        public static float Acos(float f) { return (float)Math.Acos(f); }
        public static float Atan(float f) { return (float)Math.Atan(f); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Log(float f, float p) { return (float)Math.Log(f, p); }
        // Math.Round rounds halves to even, as Unity's does.
        public static float Round(float f) { return (float)Math.Round(f); }

        public static float Min(float a, float b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }

        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }

        public static float Clamp01(float value) { return Clamp(value, 0F, 1F); }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        // t brought into 0..length by whole lengths (angles into one turn).
        public static float Repeat(float t, float length)
        {
            // Unity computes t - Floor(t / length) * length and clamps it to 0..length; this
            // remainder form skips the clamp, so a negative length differs: Repeat(5, -3) gives 2
            // here and 0 in Unity.
            float r = t % length;
            return r < 0F ? r + length : r;
        }
    }
}
