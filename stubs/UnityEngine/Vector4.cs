// Stand-in for Unity's Vector4, written for this project (not Unity's code): sprite borders only.
namespace UnityEngine
{
    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float theX, float theY, float theZ, float theW) { x = theX; y = theY; z = theZ; w = theW; }
    }
}
