// Stand-in for Unity's Time, written for this project (not Unity's code):
// a fixed frame of 1/60 s; the game runs as fast as it can, not in real time.
namespace UnityEngine
{
    public static class Time
    {
        internal static long itsFrame;

        public static float deltaTime => 1f / 60f;

        public static float time => (float)(itsFrame / 60.0);
    }
}
