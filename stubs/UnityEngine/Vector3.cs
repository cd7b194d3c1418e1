// Stands in for Unity's Vector3: only the members that MathUtils calls, computed for real.
using System;

namespace UnityEngine {
    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

        // A zero vector stays zero.
        public Vector3 normalized {
            get {
                // Unity returns zero for any magnitude up to 1e-5; this stub returns zero only for
                // an exactly zero length, so a very short vector is still scaled up to unit
                // length.
                float length = magnitude;
                return length > 0 ? this / length : zero;
            }
        }

        public void Normalize() {
            this = normalized;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator -(Vector3 a) {
            return new Vector3(-a.x, -a.y, -a.z);
        }

        public static Vector3 operator *(Vector3 v, float f) {
            return new Vector3(v.x * f, v.y * f, v.z * f);
        }

        public static Vector3 operator *(float f, Vector3 v) {
            return v * f;
        }

        public static Vector3 operator /(Vector3 v, float f) {
            return new Vector3(v.x / f, v.y / f, v.z / f);
        }

        public static float Dot(Vector3 a, Vector3 b) {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector3 Cross(Vector3 a, Vector3 b) {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        // Unsigned angle in degrees, 0 to 180.
        public static float Angle(Vector3 from, Vector3 to) {
            return (float)(Math.Atan2(Cross(from, to).magnitude, Dot(from, to)) * 180.0 / Math.PI);
        }

        // Angle with the sign of the turn from from to to about axis.
        public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis) {
            float angle = Angle(from, to);
            return Dot(axis, Cross(from, to)) < 0 ? -angle : angle;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            return a + (b - a) * Mathf.Clamp(t, 0, 1);
        }

        // v less its part along normal.
        public static Vector3 ProjectOnPlane(Vector3 v, Vector3 normal) {
            // A zero normal gives NaN components here, whereas Unity returns v unchanged when the
            // normal's squared length is below float epsilon.
            return v - normal * (Dot(v, normal) / normal.sqrMagnitude);
        }
    }
}
