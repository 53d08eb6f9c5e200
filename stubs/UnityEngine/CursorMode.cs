// Stand-in for Unity's CursorMode, written for this project (not Unity's code).
namespace UnityEngine
{
    public enum CursorMode { Auto }
}
