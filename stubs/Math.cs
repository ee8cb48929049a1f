// Stand-in for the Unity engine's math types (UnityEngine): Vector3, Quaternion, Mathf and Color,
// handing the math on to System.Numerics where it fits.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z)
        {
        }

        internal N.Vector3 v { get { return new N.Vector3(x, y, z); } }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return N.Vector3.Distance(a.v, b.v);
        }

        /// <summary>A critically damped spring toward target over Time.deltaTime that never overshoots it.</summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            var dt = Time.deltaTime;
            var omega = 2f / Math.Max(0.0001f, smoothTime);
            var x = omega * dt;
            var decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            var change = current.v - target.v;
            var temp = (currentVelocity.v + omega * change) * dt;
            var velocity = (currentVelocity.v - omega * temp) * decay;
            var output = target.v + (change + temp) * decay;
            if (N.Vector3.Dot(target.v - current.v, output - target.v) > 0)
            {
                output = target.v;
                velocity = N.Vector3.Zero;
            }
            currentVelocity = new Vector3(velocity);
            return new Vector3(output);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        internal Quaternion(N.Quaternion q)
        {
            x = q.X;
            y = q.Y;
            z = q.Z;
            w = q.W;
        }

        N.Quaternion q { get { return new N.Quaternion(x, y, z, w); } }

        public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

        /// <summary>Degrees about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0f, 1f)));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.q * b.q);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            return new Vector3(N.Vector3.Transform(point.v, rotation.q));
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:F3}, {y:F3}, {z:F3}, {w:F3})");
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f;

        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
        }
    }
}
