// Stand-in for Unity's AudioListener, written for this project (not Unity's code): the master volume.
namespace UnityEngine
{
    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }
}
