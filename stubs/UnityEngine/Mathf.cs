// Stands in for Unity's Mathf: only the members that MathUtils calls, handed on to System.Math.
using System;

namespace UnityEngine {
    public static class Mathf {
        public const float Infinity = float.PositiveInfinity;

        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Acos(float f) { return (float)Math.Acos(f); }
        public static float Exp(float f) { return (float)Math.Exp(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }

        // 1 for zero and above, -1 below.
        public static float Sign(float f) {
            return f >= 0 ? 1f : -1f;
        }

        // Bounds are not swapped: below min gives min, else above max gives max.
        public static float Clamp(float value, float min, float max) {
            if (value < min) {
                return min;
            } else if (value > max) {
                return max;
            }
            return value;
        }

        public static float Lerp(float a, float b, float t) {
            return a + (b - a) * Clamp(t, 0, 1);
        }

        // target - current wrapped into (-180, 180].
        public static float DeltaAngle(float current, float target) {
            float delta = (target - current) % 360f;
            if (delta > 180f) {
                delta -= 360f;
            } else if (delta <= -180f) {
                delta += 360f;
            }
            return delta;
        }
    }
}
