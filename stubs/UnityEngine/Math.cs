// Stand-in for the Unity engine (UnityEngine), written for this project because Unity can't be had here:
// vectors, Mathf, Random (seeded by InitState, max exclusive for ints) and Time.
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public static class Mathf
    {
        public const float PI = (float)System.Math.PI;
        public static float Cos(float f) => (float)System.Math.Cos(f);
    }

    public static class Random
    {
        static System.Random myRandom = new System.Random();

        /// <summary>
        /// This seeds System.Random, so a seed gives other numbers than Unity's generator would.
        /// </summary>
        public static void InitState(int seed) => myRandom = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive) => myRandom.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        /// <summary>
        /// Not engine-driven as in Unity: it holds what internal code last set, and 0 at first.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }
}
