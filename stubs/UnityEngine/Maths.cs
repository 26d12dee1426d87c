// Stand-in for the Unity engine's maths types (Vector2, Vector3, Quaternion, Mathf, Random, Color):
// only the members that src/, the host and the tests call, with Unity's conventions (left-handed, Euler
// angles in degrees applied Z, X, Y). Rotation work is handed on to System.Numerics.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => num.Length();

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";

        internal Num.Vector3 num => new Num.Vector3(x, y, z);
        internal static Vector3 from(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // CreateFromYawPitchRoll turns about Z, then X, then Y: Unity's Euler order.
        public static Quaternion Euler(float x, float y, float z) =>
            from(Num.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
        public static Quaternion Inverse(Quaternion q) => from(Num.Quaternion.Inverse(q.num));
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => from(Num.Quaternion.Lerp(a.num, b.num, Mathf.Clamp01(t)));

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            var z = Num.Vector3.Normalize(forward.num);
            var x = Num.Vector3.Normalize(Num.Vector3.Cross(upwards.num, z));
            var y = Num.Vector3.Cross(z, x);
            // System.Numerics takes row vectors, so the rows are the images of the axes.
            return from(Num.Quaternion.CreateFromRotationMatrix(new Num.Matrix4x4(
                x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => from(a.num * b.num);
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.from(Num.Vector3.Transform(v.num, q.num));

        // Read back from the rotation matrix R = Ry * Rx * Rz, each angle in 0..360.
        public Vector3 eulerAngles => new Vector3(
            degrees(MathF.Asin(Math.Clamp(-2 * (y * z - w * x), -1, 1))),
            degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
            degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

        static float degrees(float radians) => (radians * Mathf.Rad2Deg % 360 + 360) % 360;

        internal Num.Quaternion num => new Num.Quaternion(x, y, z, w);
        static Quaternion from(Num.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;

        public static float Abs(float f) => Math.Abs(f);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Floor(float f) => MathF.Floor(f);
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
        public static int RoundToInt(float f) => (int)MathF.Round(f);
        /// <summary>
        /// Math.Clamp throws ArgumentException when min is greater than max, while Unity's
        /// Mathf.Clamp never throws and returns a value instead.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Clamp01(float value) => Math.Clamp(value, 0, 1);

        // 2-D gradient noise: each lattice corner hashes to one of four diagonal gradients, blended
        // with the quintic fade curve. The raw value lies in -1..1 and is moved to 0..1.
        public static float PerlinNoise(float x, float y)
        {
            int xi = FloorToInt(x), yi = FloorToInt(y);
            float xf = x - xi, yf = y - yi, u = fade(xf), v = fade(yf);
            float bottom = lerp(corner(xi, yi, xf, yf), corner(xi + 1, yi, xf - 1, yf), u);
            float top = lerp(corner(xi, yi + 1, xf, yf - 1), corner(xi + 1, yi + 1, xf - 1, yf - 1), u);
            return Clamp01(lerp(bottom, top, v) * 0.5f + 0.5f);
        }

        static float fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);
        static float lerp(float a, float b, float t) => a + (b - a) * t;

        static float corner(int xi, int yi, float dx, float dy)
        {
            int h = unchecked(xi * 374761393 + yi * 668265263);
            h = unchecked((h ^ (h >> 13)) * 1274126177);
            h ^= h >> 16;
            return ((h & 1) == 0 ? dx : -dx) + ((h & 2) == 0 ? dy : -dy);
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// NextDouble never returns 1, so this value lies in 0 up to but not including 1, while
        /// Unity's Random.value can return both 0 and 1.
        /// </summary>
        public static float value => (float)generator.NextDouble();
    }
}
