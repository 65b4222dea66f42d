// Stand-in for the Unity engine: vectors, rotations, colours, time and random numbers.
// Vector and rotation math hands on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);

        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && v == this;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";

        internal N.Vector3 n => new N.Vector3(x, y, z);
        internal static Vector3 of(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => new Vector2(0, 0);
        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Unity's order: z first, then x, then y, as yaw, pitch and roll are in System.Numerics
        public static Quaternion Euler(float x, float y, float z) =>
            of(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            if (f.sqrMagnitude == 0) return identity;
            return Euler(-MathF.Asin(f.y) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
            of(N.Quaternion.Slerp(a.n, b.n, Mathf.Clamp(t, 0, 1)));
        public static Quaternion Inverse(Quaternion q) => of(N.Quaternion.Inverse(q.n));

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * new Vector3(1, 0, 0);
                float ex = MathF.Asin(Mathf.Clamp(-f.y, -1, 1)) * Mathf.Rad2Deg;
                float ey = MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg;
                float ez = MathF.Atan2(r.y, u.y) * Mathf.Rad2Deg;
                return new Vector3(wrap(ex), wrap(ey), wrap(ez));
            }
        }

        static float wrap(float a) => (a % 360 + 360) % 360;

        public static Quaternion operator *(Quaternion a, Quaternion b) => of(N.Quaternion.Multiply(a.n, b.n));
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.of(N.Vector3.Transform(v.n, q.n));
        public static bool operator ==(Quaternion a, Quaternion b) => MathF.Abs(N.Quaternion.Dot(a.n, b.n)) > 1 - 1e-6f;
        public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
        public override bool Equals(object o) => o is Quaternion q && q == this;
        public override int GetHashCode() => HashCode.Combine(x, y, z, w);

        internal N.Quaternion n => new N.Quaternion(x, y, z, w);
        internal static Quaternion of(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;

        // Halves go to the even number, as Unity's does
        public static float Round(float f) => MathF.Round(f);
        public static float Abs(float f) => MathF.Abs(f);
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);

        public static float DeltaAngle(float current, float target)
        {
            float d = ((target - current) % 360 + 360) % 360;
            return d > 180 ? d - 360 : d;
        }

        // A critically damped spring toward target, taking the shorter way round
        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
        {
            target = current + DeltaAngle(current, target);
            smoothTime = MathF.Max(0.0001f, smoothTime);
            float omega = 2f / smoothTime, dt = Time.deltaTime;
            float k = omega * dt;
            float decay = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);
            float change = current - target;
            float temp = (currentVelocity + omega * change) * dt;
            currentVelocity = (currentVelocity - omega * temp) * decay;
            float result = target + (change + temp) * decay;
            if ((target - current > 0) == (result > target))
            {
                result = target;
                currentVelocity = 0;
            }
            return result;
        }
    }

    public static class Random
    {
        /// <summary>
        /// Built on System.Random, so a seed gives different numbers from those Unity's own
        /// generator gives.
        /// </summary>
        static System.Random generator = new System.Random(0);

        public static void InitState(int seed) => generator = new System.Random(seed);

        // The top is left out; a reversed range counts down from min and does not throw
        public static int Range(int min, int max) => max == min ? min : min + (int)(generator.NextDouble() * (max - min));
        /// <summary>
        /// max is never returned here, while Unity's float Range can return it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Time
    {
        /// <summary>
        /// Always the fixed 0.02 here, unlike Unity, where deltaTime outside FixedUpdate is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime => fixedDeltaTime;
        public static float fixedDeltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>
        /// Draws nothing; Unity draws the ray in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color blue => new Color(0, 0, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color white => new Color(1, 1, 1);
    }

    // Blends from the colour at 0 to the colour at 1
    public class Gradient
    {
        public Color start = Color.red;
        public Color end = new Color(0, 1, 0);

        public Color Evaluate(float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Color(start.r + (end.r - start.r) * t, start.g + (end.g - start.g) * t,
                start.b + (end.b - start.b) * t, start.a + (end.a - start.a) * t);
        }
    }
}
