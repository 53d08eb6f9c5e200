// Stand-in for Unity's AudioClip, written for this project (not Unity's code): a name only.
namespace UnityEngine
{
    public class AudioClip : Object { }
}
