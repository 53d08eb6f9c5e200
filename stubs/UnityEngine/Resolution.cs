// Stand-in for Unity's Resolution, written for this project (not Unity's code).
namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;

        public RefreshRate refreshRateRatio => new RefreshRate { value = 60.0 };
    }
}
