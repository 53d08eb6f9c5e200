// Stand-in for Unity's SendMessageOptions, written for this project (not Unity's code).
namespace UnityEngine
{
    public enum SendMessageOptions { DontRequireReceiver }
}
