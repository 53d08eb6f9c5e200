// Stand-in for Unity's Vector2Int, written for this project (not Unity's code).
namespace UnityEngine
{
    public struct Vector2Int
    {
        public int x;
        public int y;

        public Vector2Int(int theX, int theY) { x = theX; y = theY; }

        public static bool operator ==(Vector2Int theA, Vector2Int theB) => theA.x == theB.x && theA.y == theB.y;
        public static bool operator !=(Vector2Int theA, Vector2Int theB) => !(theA == theB);
        public override bool Equals(object theOther) => theOther is Vector2Int theValue && this == theValue;
        public override int GetHashCode() => x * 31 + y;
    }
}
