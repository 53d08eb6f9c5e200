// Stand-in for Unity's Physics2D, written for this project (not Unity's code): a ray of no
// length finds the enabled 2D collider of an active object that holds the point.
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 theOrigin, Vector2 theDirection) => new RaycastHit2D
        {
            collider = Player.All<BoxCollider2D>().FirstOrDefault(theCollider =>
                theCollider.enabled && !theCollider.itsDestroyed && theCollider.gameObject.activeInHierarchy && theCollider.Holds(theOrigin))
        };
    }
}
