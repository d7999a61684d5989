// Stand-in for the Unity engine's value types and maths (Vector2, Vector3, Vector3Int, Quaternion,
// Mathf, Random, Time, Color); written from the project's calls, not from the engine's source.
using System;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3Int {
        public int x, y, z;
        public Vector3Int(int x, int y, int z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Vector3 : IEquatable<Vector3> {
        public float x, y, z;
        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        /// <summary>
        /// Any axis other than 0 or 1 reads z here, whereas Unity throws IndexOutOfRangeException
        /// for an index outside 0 to 2.
        /// </summary>
        public float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => Normalize(this);
        public static Vector3 Normalize(Vector3 value) {
            float length = value.magnitude;
            return length > 1E-05f ? value / length : zero;
        }
        public static float Distance(Vector3 a, Vector3 b) {
            return (a - b).magnitude;
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        /// <summary>
        /// Compares components exactly, unlike Unity, whose == treats two vectors as equal when
        /// their difference is within a tiny tolerance.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.Equals(b);
        public static bool operator !=(Vector3 a, Vector3 b) => !a.Equals(b);
        public bool Equals(Vector3 other) => x == other.x && y == other.y && z == other.z;
        public override bool Equals(object other) => other is Vector3 vector && Equals(vector);
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    /// <summary>
    /// Keeps only the look direction, which is all that the project reads back.
    /// </summary>
    public struct Quaternion {
        internal Vector3 forward;
        public static Quaternion identity => new Quaternion { forward = Vector3.forward };
        public static Quaternion LookRotation(Vector3 forward) {
            return forward == Vector3.zero ? identity : new Quaternion { forward = forward.normalized };
        }
        /// <summary>
        /// The upwards vector is ignored, unlike Unity, which uses it to set the roll; only the
        /// look direction is kept.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
            return LookRotation(forward);
        }
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
        public static float InverseLerp(float a, float b, float value) => a == b ? 0 : Clamp((value - a) / (b - a), 0, 1);
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
    }

    public static class Random {
        static readonly System.Random generator = new System.Random();
        /// <summary>
        /// The maximum is excluded.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
        /// <summary>
        /// Both ends are included.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * generator.Next(int.MaxValue) / (int.MaxValue - 1f);
    }

    public static class Time {
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
    }
}
