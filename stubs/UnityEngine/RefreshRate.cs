// Stand-in for Unity's RefreshRate, written for this project (not Unity's code).
namespace UnityEngine
{
    public struct RefreshRate
    {
        public double value;
    }
}
