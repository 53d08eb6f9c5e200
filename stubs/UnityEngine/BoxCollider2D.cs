// Stand-in for Unity's BoxCollider2D, written for this project (not Unity's code): a box in
// world x and y around its object's place.
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset { get; set; }

        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal bool Holds(Vector2 thePoint)
        {
            Vector3 theCenter = transform.position + offset;
            return Mathf.Abs(thePoint.x - theCenter.x) <= size.x / 2f && Mathf.Abs(thePoint.y - theCenter.y) <= size.y / 2f;
        }
    }
}
