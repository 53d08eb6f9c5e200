// Stand-in for Unity's Collider, written for this project (not Unity's code).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        internal bool IsLive => enabled && !itsDestroyed && gameObject.activeInHierarchy;
    }
}
