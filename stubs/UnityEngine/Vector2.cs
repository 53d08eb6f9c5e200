// Stand-in for Unity's Vector2, written for this project (not Unity's code).
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float theX, float theY) { x = theX; y = theY; }

        public static Vector2 zero => new Vector2(0f, 0f);
    }
}
