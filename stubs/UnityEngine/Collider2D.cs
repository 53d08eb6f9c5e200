// Stand-in for Unity's Collider2D, written for this project (not Unity's code).
namespace UnityEngine
{
    public class Collider2D : Component
    {
        public bool enabled { get; set; } = true;
    }
}
