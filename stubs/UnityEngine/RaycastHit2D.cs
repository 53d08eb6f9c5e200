// Stand-in for Unity's RaycastHit2D, written for this project (not Unity's code).
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }
}
