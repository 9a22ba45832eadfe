// A plain stand-in for the Unity engine, not Unity: the value types the scripts use.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).length;
        public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) =>
            inDirection - inNormal.Times(2 * Dot(inDirection, inNormal));

        internal float length => MathF.Sqrt(Dot(this, this));
        internal Vector3 Times(float f) => new Vector3(x * f, y * f, z * f);
        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    // Only the turn about the vertical axis (yaw, in degrees) matters to the scripts.
    public struct Quaternion
    {
        internal readonly float yaw;
        internal Quaternion(float yaw) => this.yaw = (yaw % 360 + 360) % 360;

        public static Quaternion LookRotation(Vector3 forward) =>
            new Quaternion(MathF.Atan2(forward.x, forward.z) * 180 / MathF.PI);

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            float turn = ((b.yaw - a.yaw) % 360 + 540) % 360 - 180;
            return new Quaternion(a.yaw + turn * Mathf.Clamp01(t));
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green => new Color(0, 1, 0, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public struct Rect
    {
        /// <summary>
        /// The arguments are ignored, unlike Unity's Rect, which stores the position and size.
        /// </summary>
        public Rect(float x, float y, float width, float height) { }
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }
}
