// Stand-in for Unity's TextureFormat, written for this project (not Unity's code).
namespace UnityEngine
{
    public enum TextureFormat { RGBA32 }
}
