// Stand-in for Unity's Color32, written for this project (not Unity's code).
namespace UnityEngine
{
    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte theR, byte theG, byte theB, byte theA) { r = theR; g = theG; b = theB; a = theA; }
    }
}
