// Stand-in for Unity's RuntimePlatform, written for this project (not Unity's code).
namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, LinuxPlayer }
}
