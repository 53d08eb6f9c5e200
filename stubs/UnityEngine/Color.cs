// Stand-in for Unity's Color, written for this project (not Unity's code).
namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float theR, float theG, float theB) : this(theR, theG, theB, 1f) { }

        public Color(float theR, float theG, float theB, float theA) { r = theR; g = theG; b = theB; a = theA; }

        public static Color Lerp(Color theA, Color theB, float theT)
        {
            theT = Mathf.Clamp01(theT);
            return new Color(theA.r + (theB.r - theA.r) * theT, theA.g + (theB.g - theA.g) * theT,
                theA.b + (theB.b - theA.b) * theT, theA.a + (theB.a - theA.a) * theT);
        }
    }
}
