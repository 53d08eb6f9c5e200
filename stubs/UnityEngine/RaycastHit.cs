// Stand-in for Unity's RaycastHit, written for this project (not Unity's code).
namespace UnityEngine
{
    public struct RaycastHit
    {
        public float distance { get; internal set; }

        public Collider collider { get; internal set; }

        public Transform transform => collider.transform;
    }
}
