// Stand-in for Unity's Random, written for this project (not Unity's code): one seeded generator.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random itsGenerator = new System.Random();

        public static void InitState(int theSeed) { itsGenerator = new System.Random(theSeed); }

        public static float value => (float)itsGenerator.NextDouble();

        public static float Range(float theMin, float theMax) => theMin + (theMax - theMin) * value;
    }
}
