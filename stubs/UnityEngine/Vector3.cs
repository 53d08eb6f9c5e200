// Stand-in for Unity's Vector3, written for this project (not Unity's code).
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float theX, float theY, float theZ) { x = theX; y = theY; z = theZ; }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public float magnitude => (float)Math.Sqrt((double)x * x + (double)y * y + (double)z * z);

        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 theA, Vector3 theB) => new Vector3(theA.x + theB.x, theA.y + theB.y, theA.z + theB.z);
        public static Vector3 operator -(Vector3 theA, Vector3 theB) => new Vector3(theA.x - theB.x, theA.y - theB.y, theA.z - theB.z);
        public static Vector3 operator *(Vector3 theA, float theB) => new Vector3(theA.x * theB, theA.y * theB, theA.z * theB);
        public static Vector3 operator /(Vector3 theA, float theB) => new Vector3(theA.x / theB, theA.y / theB, theA.z / theB);

        public static implicit operator Vector3(Vector2 theValue) => new Vector3(theValue.x, theValue.y, 0f);
        public static implicit operator Vector2(Vector3 theValue) => new Vector2(theValue.x, theValue.y);

        public override string ToString() => FormattableString.Invariant($"({x:0.0}, {y:0.0}, {z:0.0})");
    }
}
