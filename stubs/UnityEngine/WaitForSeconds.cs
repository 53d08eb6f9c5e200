// Stand-in for Unity's WaitForSeconds, written for this project (not Unity's code).
namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal readonly float itsSeconds;

        public WaitForSeconds(float theSeconds) { itsSeconds = theSeconds; }
    }
}
