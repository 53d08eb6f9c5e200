// Stand-in for Unity's SphereCollider, written for this project (not Unity's code): a sphere
// around its object's place.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }
}
