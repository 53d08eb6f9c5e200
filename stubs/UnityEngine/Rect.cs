// Stand-in for Unity's Rect, written for this project (not Unity's code).
using System;

namespace UnityEngine
{
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float theX, float theY, float theWidth, float theHeight) { x = theX; y = theY; width = theWidth; height = theHeight; }

        public bool Contains(Vector2 thePoint) =>
            x <= thePoint.x && thePoint.x < x + width && y <= thePoint.y && thePoint.y < y + height;

        public static bool operator ==(Rect theA, Rect theB) =>
            theA.x == theB.x && theA.y == theB.y && theA.width == theB.width && theA.height == theB.height;
        public static bool operator !=(Rect theA, Rect theB) => !(theA == theB);
        public override bool Equals(object theOther) => theOther is Rect theValue && this == theValue;
        public override int GetHashCode() => HashCode.Combine(x, y, width, height);

        /// <summary>
        /// This prints bare numbers with up to three decimals; Unity's Rect prints them labelled
        /// x:, y:, width: and height: with two.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"({x:0.###}, {y:0.###}, {width:0.###}, {height:0.###})");
    }
}
